using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// t_rm_plan_shareset: the table's entity.
    /// </summary>
    public class t_rm_plan_shareset : JalviNo.CalteNo.Entity.t_rm_plan_shareset
    {
    }
}
