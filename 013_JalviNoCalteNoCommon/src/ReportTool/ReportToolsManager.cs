/*
 * Process-wide registry for report exports. A lazily created single instance keeps export results
 * keyed by file name, ignoring case, and parses the module name and user id back out of export
 * file names laid out as module_user_time.ext.
 */
using System;
using System.Collections.Concurrent;
using System.IO;

namespace JalviNo.CalteNo.Common.ReportTool
{
    /// <summary>
    /// 导出文件管理: 导出文件名为 模块名_用户标识_时间.扩展名, 每个导出请求的结果按文件名登记
    /// </summary>
    public class ReportToolsManager
    {
        /// <summary>
        /// Lazy&lt;T&gt; in its default mode builds the instance once, even when several threads
        /// ask for it at the same time.
        /// </summary>
        private static readonly Lazy<ReportToolsManager> lazy = new Lazy<ReportToolsManager>(() => new ReportToolsManager());

        public static ReportToolsManager Instance { get { return lazy.Value; } }

        /// <summary>
        /// 导出请求结果, key 文件名
        /// </summary>
        private readonly ConcurrentDictionary<string, ExportResultInfo> configs = new ConcurrentDictionary<string, ExportResultInfo>(StringComparer.OrdinalIgnoreCase);

        private ReportToolsManager()
        {
        }

        /// <summary>
        /// 从文件名或路径取模块名
        /// </summary>
        /// <param name="fileOrPath">文件名或路径</param>
        /// <param name="isPath">是否为路径</param>
        public string GetModuleNameFromFileOrPath(string fileOrPath, bool isPath)
        {
            return GetNamePart(fileOrPath, isPath, 0);
        }

        /// <summary>
        /// 从文件名或路径取用户标识
        /// </summary>
        /// <param name="fileOrPath">文件名或路径</param>
        /// <param name="isPath">是否为路径</param>
        public string GetUserIDFromFileOrPath(string fileOrPath, bool isPath)
        {
            return GetNamePart(fileOrPath, isPath, 1);
        }

        /// <summary>
        /// 取导出请求结果, 没有登记返回 null
        /// </summary>
        public ExportResultInfo GetConfigInfo(string fileName)
        {
            ExportResultInfo info;
            // Empty names are rejected first because ConcurrentDictionary throws on a null key.
            if (string.IsNullOrEmpty(fileName) || !configs.TryGetValue(fileName, out info))
            {
                return null;
            }
            return info;
        }

        private static string GetNamePart(string fileOrPath, bool isPath, int index)
        {
            if (string.IsNullOrEmpty(fileOrPath))
            {
                return string.Empty;
            }
            string name = Path.GetFileNameWithoutExtension(isPath ? Path.GetFileName(fileOrPath) : fileOrPath);
            // Parts are taken by position, e.g. Sales_u01_120000.xlsx gives Sales and u01; a
            // module name holding an underscore shifts the parts, and fewer than three parts yield
            // an empty string.
            string[] parts = name.Split('_');
            if (parts.Length < 3)
            {
                return string.Empty;
            }
            return parts[index];
        }
    }
}
