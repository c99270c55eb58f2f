using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// 门店储值授权 t_sys_saving_grant
    /// </summary>
    [Serializable]
    public class t_sys_saving_grant : JalviNo.CalteNo.Entity.t_sys_saving_grant
    {
    }
}
