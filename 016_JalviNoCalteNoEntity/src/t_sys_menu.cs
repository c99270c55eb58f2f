using System;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_sys_menu 菜单
    /// </summary>
    public class t_sys_menu : BaseEntity
    {
        /// <summary>
        /// 菜单编号
        /// </summary>
        [Key]
        public string menu_id { get; set; }
    }
}
