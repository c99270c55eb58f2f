using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// t_rm_vip_specsav_master: the table's entity.
    /// </summary>
    public class t_rm_vip_specsav_master : JalviNo.CalteNo.Entity.t_rm_vip_specsav_master
    {
    }
}
