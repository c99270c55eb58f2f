/*
 * Reads the running assembly's file version resource and compares dotted version strings to decide
 * whether an update is needed. GetVersion returns the resource's Comments text, not its numeric
 * file version. CompareVersion parses both inputs through GetVersionNumber into four integers and
 * compares them as zero-padded text.
 */
using System;
using System.Reflection;
using System.Diagnostics;

namespace JalviNo.CalteNo.Common
{
    public class AssemblyHelper
    {
        private static FileVersionInfo getFileVersionInfo()
        {
            var executingAssembly = Assembly.GetExecutingAssembly();
            var fileVersionInfo = FileVersionInfo.GetVersionInfo(executingAssembly.Location);

            return fileVersionInfo;
        }

        /// <summary>
        /// 获取版本号
        /// </summary>
        /// <returns></returns>
        public static string GetVersion()
        {
            FileVersionInfo fileVersionInfo = getFileVersionInfo();
            if (fileVersionInfo == null)
            {
                return string.Empty;
            }

            // The version string is taken from the Comments field, so it depends entirely on what
            // the build writes into that field.
            string version = fileVersionInfo.Comments;
            return version;
        }

        /// <summary>
        /// 是否需要更新
        /// </summary>
        /// <param name="localV"></param>
        /// <param name="serverV"></param>
        /// <returns></returns>
        public static bool CompareVersion(string localV, string serverV)
        {
            var local = GetVersionNumber(localV);

            var server = GetVersionNumber(serverV);

            string localVersion = local.Item1.ToString().PadLeft(2, '0') + local.Item2.ToString().PadLeft(2, '0') + local.Item3.ToString().PadLeft(2, '0') + local.Item4.ToString().PadLeft(2, '0');
            string serverVersion = server.Item1.ToString().PadLeft(2, '0') + server.Item2.ToString().PadLeft(2, '0') + server.Item3.ToString().PadLeft(2, '0') + server.Item4.ToString().PadLeft(2, '0');

            // Returns true only when local sorts strictly before server, so equal versions report
            // that no update is needed.
            if (localVersion.CompareTo(serverVersion) < 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 提取版本号，不足4位补0
        /// </summary>
        /// <param name="ver"></param>
        /// <returns></returns>
        private static Tuple<int, int, int, int> GetVersionNumber(string ver)
        {
            // Null, empty or blank input yields (0,0,0,0). Absent trailing parts also default to
            // "0", so "2.1" becomes (2,1,0,0), and any parts beyond the fourth are ignored.
            Tuple<int, int, int, int> vtuple = Tuple.Create<int, int, int, int>(0, 0, 0, 0);

            if (string.IsNullOrWhiteSpace(ver))
            {
                return vtuple;
            }

            string[] vArray = ver.Split(new char[] { '.' });

            int num1 = SIConverter.TryInt((vArray.Length > 0) ? vArray[0] : "0");
            int num2 = SIConverter.TryInt((vArray.Length > 1) ? vArray[1] : "0");
            int num3 = SIConverter.TryInt((vArray.Length > 2) ? vArray[2] : "0");
            int num4 = SIConverter.TryInt((vArray.Length > 3) ? vArray[3] : "0");

            return Tuple.Create<int, int, int, int>(num1, num2, num3, num4);
        }
    }
}
