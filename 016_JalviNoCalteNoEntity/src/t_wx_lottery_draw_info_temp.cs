/*
 * Entity recording a flow number, card id, sale amount and operation date, keyed by a
 * database-generated flow_id of precision 16, scale 0.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{/// <summary>
    /// 销售抽奖临时表
    /// </summary>
    public class t_wx_lottery_draw_info_temp : BaseEntity
    {
        [Precision(16, 0)]
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public decimal flow_id { get; set; }

        public string flow_no { get; set; }

        public string card_id { get; set; }

        public decimal sale_amount { get; set; }

        /// <summary>
        /// oper_date is non-nullable, so an unset value becomes DateTime.MinValue.
        /// </summary>
        public DateTime oper_date { get; set; }
    }
}
