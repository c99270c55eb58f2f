using System;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_rm_vip_stored 计次储值单
    /// </summary>
    public class t_rm_vip_stored : BaseEntity
    {
        /// <summary>
        /// 单据号
        /// </summary>
        [Key]
        public string sheet_no { get; set; }
    }
}
