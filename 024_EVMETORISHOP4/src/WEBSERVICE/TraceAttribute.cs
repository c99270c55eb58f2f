using System;

namespace EVMETOR.ISHOP4.WEBSERVICE
{
    /// <summary>
    /// 日志跟踪级别: bit n of the setting list (comma list of n, see WSMonitorExtension) selects
    /// the calls marked with flag 2^n; NONE logs nothing and ALL logs every call.
    /// </summary>
    [Flags]
    public enum TraceLevel
    {
        NONE = 0,
        Debug = 1 << 1,
        Verbose = 1 << 2,
        Warn = 1 << 3,
        Err = 1 << 4,
        Exception = 1 << 5,
        KeyPoint = 1 << 6,
        Sys = 1 << 7,
        Download = 1 << 8,
        ITEM = 1 << 9,
        PAY = 1 << 10,
        VIP = 1 << 11,
        Sheet = 1 << 12,
        Prc = 1 << 13,
        PX = 1 << 14,
        WOrder = 1 << 15,
        Other = 1 << 16,
        ALL = int.MaxValue
    }

    /// <summary>
    /// 日志跟踪标记: the trace levels a web method's calls are logged under.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class, Inherited = true)]
    public class TraceAttribute : Attribute
    {
        public TraceAttribute()
        {
        }

        public TraceAttribute(TraceLevel traceLevel)
        {
            TraceLevel = traceLevel;
        }

        public TraceLevel TraceLevel { get; set; }
    }
}
