using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// t_rm_delivery_staff: the table's entity.
    /// </summary>
    public class t_rm_delivery_staff : JalviNo.CalteNo.Entity.t_rm_delivery_staff
    {
    }
}
