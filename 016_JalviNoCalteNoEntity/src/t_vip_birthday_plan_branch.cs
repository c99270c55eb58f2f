using JalviNo.CalteNo.Common.Data;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using JalviNo.CalteNo.Common;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 生日活动_分店存储表
    /// </summary>
    public class t_vip_birthday_plan_branch : BaseEntity
    {
        /// <summary>
        /// 促销方案号
        /// </summary>
        [Key, Column(Order = 0)]
        public string plan_no { get; set; }

        /// <summary>
        /// 门店编号
        /// </summary>
        [Key, Column(Order = 1)]
        public string branch_no { get; set; }
    }
}
