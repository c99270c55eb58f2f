using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity.Vip
{
    /// <summary>
    /// 会员升级记录
    /// </summary>
    public class t_rm_vipupgrade_record : BaseEntity
    {
        /// <summary>
        /// 流水号
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public decimal flow_id { get; set; }

        /// <summary>
        /// 会员卡号
        /// </summary>
        public string card_id { get; set; }

        /// <summary>
        /// 旧卡种
        /// </summary>
        public string old_cardtype { get; set; }

        /// <summary>
        /// 新卡种
        /// </summary>
        public string new_cardtype { get; set; }

        /// <summary>
        /// 升级类型
        /// </summary>
        public string upgrade_type { get; set; }

        /// <summary>
        /// 操作日期
        /// </summary>
        public DateTime? oper_date { get; set; }

        /// <summary>
        /// 是否自动升级
        /// </summary>
        public string auto_flag { get; set; }

        /// <summary>
        /// 说明
        /// </summary>
        public string memo { get; set; }
    }
}
