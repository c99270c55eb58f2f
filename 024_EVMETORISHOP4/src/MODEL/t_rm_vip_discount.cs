using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// t_rm_vip_discount: the table's entity.
    /// </summary>
    public class t_rm_vip_discount : JalviNo.CalteNo.Entity.t_rm_vip_discount
    {
    }
}
