using System;
using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace EVMETOR.Common
{
    /// <summary>
    /// The library's and its services' log: one text file a day, log\yyyyMMdd.log under the host's
    /// base directory. Logging never throws to the caller.
    /// </summary>
    public static class LogDal
    {
        private static readonly object _lock = new object();

        public static string LogDirectory
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log"); }
        }

        /// <summary>
        /// One line: time, kind, title, flag ("U" user / "A" automatic), then the message and the two
        /// extra texts the callers pass (an operator or key, and the source).
        /// </summary>
        public static void SaveLog(string message, LogType logType, string title, string flag, string operId, string source)
        {
            Write(string.Format("[{0}] {1} ({2}) {3} {4} {5}", logType, title, flag, message, operId, source));
        }

        public static void WriteLine(string format, params object[] args)
        {
            Write(args == null || args.Length == 0 ? format : string.Format(format, args));
        }

        public static void WriteLine(Exception ex)
        {
            Write(ex == null ? string.Empty : ex.ToString());
        }

        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        private static void Write(string line)
        {
            try
            {
                lock (_lock)
                {
                    Directory.CreateDirectory(LogDirectory);
                    File.AppendAllText(Path.Combine(LogDirectory, DateTime.Now.ToString("yyyyMMdd") + ".log"),
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + line + Environment.NewLine, Encoding.UTF8);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
