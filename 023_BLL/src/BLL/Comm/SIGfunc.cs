/*
 * Static facade that forwards parameter lookups and loose conversions to EVMETOR.AutoMess.SIGfunc
 * and holds one shared cloud-member instance. Each method passes its arguments unchanged and
 * returns the callee's result, so null, empty or failing input behaves exactly as the forwarded
 * method does.
 */
using System;

namespace BLL
{
    /// <summary>
    /// 001's SIGfunc (system parameters and conversions), plus the cloud-member component this service
    /// starts for "ES" databases (Program.InitCloudVIp).
    /// </summary>
    public static class SIGfunc
    {
        /// <summary>
        /// Shared process-wide through a static property with a public setter; it stays null until
        /// some code assigns it, so callers must check before use.
        /// </summary>
        public static JalviNo.eShop.CloudVIpService.Main CloudMain { get; set; }

        public static string GetSysParm(string varId, string defaultValue) { return EVMETOR.AutoMess.SIGfunc.GetSysParm(varId, defaultValue); }
        public static string GetMessSysParm(string varId, string defaultValue) { return EVMETOR.AutoMess.SIGfunc.GetMessSysParm(varId, defaultValue); }
        public static string GetCardIDByMobile(string mobile) { return EVMETOR.AutoMess.SIGfunc.GetCardIDByMobile(mobile); }
        public static string[] ResolveSysValue(string value) { return EVMETOR.AutoMess.SIGfunc.ResolveSysValue(value); }
        public static int TryInt(object obj) { return EVMETOR.AutoMess.SIGfunc.TryInt(obj); }
        public static string TryStr(object obj) { return EVMETOR.AutoMess.SIGfunc.TryStr(obj); }
        public static DateTime? TryDateTime(object obj) { return EVMETOR.AutoMess.SIGfunc.TryDateTime(obj); }
    }
}
