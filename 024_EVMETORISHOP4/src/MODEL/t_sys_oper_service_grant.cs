using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// 操作员服务权限 t_sys_oper_service_grant
    /// </summary>
    [Serializable]
    public class t_sys_oper_service_grant : JalviNo.CalteNo.Entity.t_sys_oper_service_grant
    {
    }
}
