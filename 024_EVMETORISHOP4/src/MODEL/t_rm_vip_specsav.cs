using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// t_rm_vip_specsav: the table's entity.
    /// </summary>
    public class t_rm_vip_specsav : JalviNo.CalteNo.Entity.Vip.t_rm_vip_specsav
    {
    }
}
