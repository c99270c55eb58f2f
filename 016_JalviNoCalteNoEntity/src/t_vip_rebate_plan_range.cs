using JalviNo.CalteNo.Common.Data;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using JalviNo.CalteNo.Common;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 班级\单品\某商品
    /// </summary>
    public class t_vip_rebate_plan_range : BaseEntity
    {
        /// <summary>
        /// 促销方案号
        /// </summary>
        public string plan_no { get; set; }

        /// <summary>
        /// 编码编号
        /// </summary>
        public string code_no { get; set; }
    }
}
