/*
 * Stores a web report setting for a branch and an operator, a web_repflag and a report_flowid,
 * with a database-generated identity flow_id as its key.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// t_sys_oper_web 实体类
    /// </summary>
    public class t_sys_oper_web : BaseEntity
    {
        [Key]
        [DatabaseGeneratedAttribute(DatabaseGeneratedOption.Identity)]
        public decimal flow_id { get; set; }
        public string branch_no { get; set; }
        public string oper_id { get; set; }
        public string web_repflag { get; set; }
        public decimal report_flowid { get; set; }

    }
}
