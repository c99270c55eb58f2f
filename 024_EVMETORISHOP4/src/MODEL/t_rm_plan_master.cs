using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// t_rm_plan_master: the table's entity with the columns the pages use beyond it.
    /// </summary>
    [Serializable]
    public class t_rm_plan_master : JalviNo.CalteNo.Entity.t_rm_plan_master
    {
        public string branch_list { get; set; }
        public string no_check { get; set; }
    }
}
