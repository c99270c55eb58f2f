using System;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_sys_customer 客户信息
    /// </summary>
    public class t_sys_customer : BaseEntity
    {
        /// <summary>
        /// 公司名称
        /// </summary>
        [Key]
        public string name { get; set; }
    }
}
