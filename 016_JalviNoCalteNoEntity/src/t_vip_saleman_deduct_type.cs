using JalviNo.CalteNo.Common.Data;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using JalviNo.CalteNo.Common;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 销售员扣点类型表
    /// </summary>
    public class t_vip_saleman_deduct_type : BaseEntity
    {
        /// <summary>
        /// 扣点编号
        /// </summary>
        public string deduct_no { get; set; }

        /// <summary>
        /// 扣点名称
        /// </summary>
        public string deduct_name { get; set; }

        /// <summary>
        /// 启用标志
        /// </summary>
        public string use_flag { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }
    }
}
