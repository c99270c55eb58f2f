using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// 在线连接: t_sys_connection, one row per logged-in operator. OperId and IpAddr are the online-operator query's filters
    /// (IpAddr a LIKE pattern).
    /// </summary>
    [Serializable]
    public class t_sys_connection : JalviNo.CalteNo.Entity.t_sys_connection
    {
        public string OperId { get; set; }
        public string IpAddr { get; set; }
    }
}
