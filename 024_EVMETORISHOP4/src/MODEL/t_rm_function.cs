using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// t_rm_function: the table's entity.
    /// </summary>
    public class t_rm_function : JalviNo.CalteNo.Entity.t_rm_function
    {
    }
}
