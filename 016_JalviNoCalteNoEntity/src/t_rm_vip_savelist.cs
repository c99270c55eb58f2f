using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_rm_vip_savelist 会员储值流水
    /// </summary>
    public class t_rm_vip_savelist : BaseEntity
    {
        /// <summary>
        /// 流水号
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public decimal flow_id { get; set; }

        /// <summary>
        /// 单据号
        /// </summary>
        public string flow_no { get; set; }

        /// <summary>
        /// 会员卡内码
        /// </summary>
        public string card_id { get; set; }

        /// <summary>
        /// 储值金额
        /// </summary>
        public decimal? consum_amt { get; set; }

        /// <summary>
        /// 机构编号
        /// </summary>
        public string branch_no { get; set; }

        /// <summary>
        /// 操作员
        /// </summary>
        public string oper_id { get; set; }
    }
}
