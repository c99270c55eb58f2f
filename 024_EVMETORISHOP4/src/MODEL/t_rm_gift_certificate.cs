using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// t_rm_gift_certificate: the table's entity.
    /// </summary>
    public class t_rm_gift_certificate : JalviNo.CalteNo.Entity.t_rm_gift_certificate
    {
    }
}
