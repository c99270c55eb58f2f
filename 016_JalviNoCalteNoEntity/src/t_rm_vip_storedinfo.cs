using System;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_rm_vip_storedinfo 计次服务档案
    /// </summary>
    public class t_rm_vip_storedinfo : BaseEntity
    {
        /// <summary>
        /// 服务编号
        /// </summary>
        [Key]
        public string server_no { get; set; }
    }
}
