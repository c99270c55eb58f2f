using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// t_rm_plan_exceptgoods: the table's entity with the columns the pages use beyond it.
    /// </summary>
    public class t_rm_plan_exceptgoods : JalviNo.CalteNo.Entity.t_rm_plan_exceptgoods
    {
        public string Item_no { get; set; }
        public string Plan_no { get; set; }
    }
}
