using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// t_rm_saleman: the table's entity.
    /// </summary>
    public class t_rm_saleman : JalviNo.CalteNo.Entity.t_rm_saleman
    {
    }
}
