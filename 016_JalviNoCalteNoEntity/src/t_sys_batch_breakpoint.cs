/*
 * A serializable row that holds a batch breakpoint's flow_id, an optional operation time and a
 * status string.
 */
using System;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// t_sys_batch_breakpoint 实体类
    /// </summary>
    [Serializable]
    public class t_sys_batch_breakpoint : BaseEntity
    {
        public decimal flow_id { set; get; }
        public DateTime? oper_date { set; get; }
        public string status { set; get; }
    }
}
