using System;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_bd_vip_tag 会员标签
    /// </summary>
    public class t_bd_vip_tag : BaseEntity
    {
        /// <summary>
        /// 标签编号
        /// </summary>
        [Key]
        public string tag_id { get; set; }
    }
}
