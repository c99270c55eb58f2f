using JalviNo.CalteNo.Common.Data;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using JalviNo.CalteNo.Common;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 返利活动_排除商品
    /// </summary>
    public class t_vip_rebate_plan_exclude : BaseEntity
    {
        /// <summary>
        /// 促销方案号
        /// </summary>
        public string plan_no { get; set; }

        /// <summary>
        /// 商品编号
        /// </summary>
        public string item_no { get; set; }
    }
}
