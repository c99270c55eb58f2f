using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_da_jxc_daysum 进销存日汇总
    /// </summary>
    public class t_da_jxc_daysum : BaseEntity
    {
        /// <summary>
        /// 商品编号
        /// </summary>
        [Key]
        [Column(Order = 0)]
        public string item_no { get; set; }

        /// <summary>
        /// 日期
        /// </summary>
        [Key]
        [Column(Order = 1)]
        public string oper_date { get; set; }

        /// <summary>
        /// 机构编号
        /// </summary>
        [Key]
        [Column(Order = 2)]
        public string branch_no { get; set; }

        /// <summary>
        /// 批发数量
        /// </summary>
        public decimal? so_qty { get; set; }

        /// <summary>
        /// 批发金额
        /// </summary>
        public decimal? so_amt { get; set; }

        /// <summary>
        /// 零售数量
        /// </summary>
        public decimal? pos_qty { get; set; }

        /// <summary>
        /// 零售金额
        /// </summary>
        public decimal? pos_amt { get; set; }

        /// <summary>
        /// 零售退货数量
        /// </summary>
        public decimal? pos_ret_qty { get; set; }

        /// <summary>
        /// 零售退货金额
        /// </summary>
        public decimal? pos_ret_amt { get; set; }

        /// <summary>
        /// 零售赠送数量
        /// </summary>
        public decimal? pos_send_qty { get; set; }
    }
}
