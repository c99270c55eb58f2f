/*
 * One stored value of a POS setting for a branch and POS, with the operator and date of the
 * change.
 */
using JalviNo.CalteNo.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;

namespace JalviNo.CalteNo.Entity
{
    public class t_sys_pos_setting_value: BaseEntity
    {
        /// <summary>
        /// Identity key assigned by the database on insert and read back after saving.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Precision(16, 0)]
        [Column(Order = 0)]
        public decimal id { get; set; }
        /// <summary>
        /// Same long type as the id of t_sys_pos_setting.
        /// </summary>
        public long setting_id { get; set; }
        public string sys_var_id { get; set; }
        public string sys_var_value { get; set; }
        public string branch_no { get; set; }
        public string pos_id { get; set; }
        public DateTime oper_date { get; set; }
        public string oper_id { get; set; }
    }
}
