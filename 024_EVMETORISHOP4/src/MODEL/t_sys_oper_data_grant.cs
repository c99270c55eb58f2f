using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// 操作员数据权限 t_sys_oper_data_grant (data_type 0 supplier, 1 customer, 2 item class, 3 brand).
    /// </summary>
    [Serializable]
    public class t_sys_oper_data_grant : JalviNo.CalteNo.Entity.t_sys_oper_data_grant
    {
    }
}
