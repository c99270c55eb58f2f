/*
 * Detail row on BaseBusinessDetail for a plus scheme line, holding a stop flag and date, the
 * scheme price, a memo, and monthly and yearly caps on discount quantity and spending, with all
 * four caps tagged Precision(16, 4).
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
    public class t_rm_vip_plusdetail : BaseBusinessDetail
    {

        #region Model

        /// <summary>
        /// 终止标志（0-正常，1-已终止）
        /// </summary>		
        public string stop_flag { get; set; }

        /// <summary>
        /// 终止日期
        /// </summary>		
        public DateTime? stop_date { get; set; }
        /// <summary>
        /// 方案售价
        /// </summary>		
        [Precision(16, 4)]
        public decimal plus_price { get; set; }
        /// <summary>
        /// 备注
        /// </summary>		
        public string memo { get; set; }

        /// <summary>
        /// [NotMapped] keeps real_qty and sub_amt out of the table mapping, so they live only on
        /// the object and start null on every loaded row until code fills them.
        /// </summary>
        [NotMapped]
        public decimal? real_qty { get; set; }
        [NotMapped]
        public decimal? sub_amt { get; set; }
        /// <summary>
        /// 月度累计优惠量
        /// </summary>		
        [Precision(16, 4)]
        public decimal limit_month_qty { get; set; }

        /// <summary>
        /// 月度累计消费金额
        /// </summary>		
        [Precision(16, 4)]
        public decimal limit_month_consume { get; set; }
        /// <summary>
        /// 年度累计优惠量
        /// </summary>		
        [Precision(16, 4)]
        public decimal limit_year_qty { get; set; }

        /// <summary>
        /// 年度累计消费金额
        /// </summary>		
        [Precision(16, 4)]
        public decimal limit_year_consume { get; set; }
        #endregion Model
    }
}
