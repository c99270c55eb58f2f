using JalviNo.CalteNo.Common.Data;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using JalviNo.CalteNo.Common;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 生日促销执行情况表
    /// </summary>
    public class t_vip_birthday_plan_flow : BaseEntity
    {
        /// <summary>
        /// 流水号
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Key]
        public long flow_id { get; set; }

        /// <summary>
        /// 方案号
        /// </summary>
        public string plan_no { get; set; }

        /// <summary>
        /// 会员卡号
        /// </summary>
        public string card_id { get; set; }

        /// <summary>
        /// 门店编号
        /// </summary>
        public string branch_no { get; set; }

        /// <summary>
        /// 代金券流水号及获取使用记录
        /// </summary>
        public string flow_no { get; set; }

        /// <summary>
        /// 操作日期
        /// </summary>
        public DateTime oper_date { get; set; }
    }
}
