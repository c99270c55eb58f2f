using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// 角色 t_sys_role
    /// </summary>
    [Serializable]
    public class t_sys_role : JalviNo.CalteNo.Entity.t_sys_role
    {
    }
}
