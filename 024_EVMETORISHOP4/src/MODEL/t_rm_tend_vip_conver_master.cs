using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// t_rm_tend_vip_conver_master: the table's entity.
    /// </summary>
    public class t_rm_tend_vip_conver_master : JalviNo.CalteNo.Entity.t_rm_tend_vip_conver_master
    {
    }
}
