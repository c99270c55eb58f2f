using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// t_rm_giftcert_genset: the table's entity.
    /// </summary>
    public class t_rm_giftcert_genset : JalviNo.CalteNo.Entity.t_rm_giftcert_genset
    {
    }
}
