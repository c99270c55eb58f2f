using JalviNo.CalteNo.Common;

namespace EVMETOR.Common.Common
{
    /// <summary>
    /// 日志: a line of a category (e.g. "Promotion") in the information log.
    /// </summary>
    public static class LogHelper
    {
        public static void WriteLog(string category, string message)
        {
            Logger.Info("[" + category + "] " + message);
        }
    }
}
