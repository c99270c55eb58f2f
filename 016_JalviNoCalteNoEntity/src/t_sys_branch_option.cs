using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_sys_branch_option 机构参数
    /// </summary>
    public class t_sys_branch_option : BaseEntity
    {
        /// <summary>
        /// 机构编号
        /// </summary>
        [Key]
        [Column(Order = 0)]
        public string branch_no { get; set; }

        /// <summary>
        /// 参数编号
        /// </summary>
        [Key]
        [Column(Order = 1)]
        public string var_id { get; set; }
    }
}
