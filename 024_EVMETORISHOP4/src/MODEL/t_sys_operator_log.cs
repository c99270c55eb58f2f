using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// 操作日志 t_sys_operator_log
    /// </summary>
    [Serializable]
    public class t_sys_operator_log : JalviNo.CalteNo.Entity.t_sys_operator_log
    {
    }
}
