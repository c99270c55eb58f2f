/*
 * Forwards to System.Diagnostics.Trace, so output reaches whatever listeners are configured. Trace
 * calls are dropped when TRACE is not defined at compile time.
 */
using Newtonsoft.Json;
using System.Diagnostics;

namespace JalviNo.CalteNo.Common
{
    public static class TraceHelper
    {
        static TraceHelper()
        {
        }

        public static void WriteLine(object o)
        {
            Trace.WriteLine(o);
        }

        public static void WriteLine(string o)
        {
            Trace.WriteLine(o);
        }

        public static void WriteLine(string format, params object[] props)
        {
            Trace.WriteLine(string.Format(format, props));
        }
    }
}
