using System;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_sys_sheet_no 单据编号
    /// </summary>
    public class t_sys_sheet_no : BaseEntity
    {
        /// <summary>
        /// 单据类型
        /// </summary>
        [Key]
        public string sheet_id { get; set; }
    }
}
