using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// 系统参数 t_sys_system
    /// </summary>
    [Serializable]
    public class t_sys_system : JalviNo.CalteNo.Entity.t_sys_system
    {
    }
}
