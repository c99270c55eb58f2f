using JalviNo.CalteNo.Common.Data;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using JalviNo.CalteNo.Common;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 生日活动商品赠送
    /// </summary>
    public class t_vip_birthday_plan_detail : BaseEntity
    {
        /// <summary>
        /// 方案号
        /// </summary>
        [Key, Column(Order = 0)]
        public string plan_no { get; set; }

        /// <summary>
        /// 促销方式
        /// </summary>
        public PlanType plan_type { get; set; }

        /// <summary>
        /// 编码代号
        /// </summary>
        [Key, Column(Order = 1)]
        public string code_no { get; set; }
    }
}
