/*
 * Holds one export request's file name, module, status code and tick timestamps, and builds two
 * locations from the file name: a physical path under the site's ExportFiles folder and a relative
 * web path. The physical folder is found through the current HTTP request's MapPath once, created
 * if it is missing, and kept in a static field that all instances share. The static constructor
 * does this lookup on first use of the type, so that first use needs a live HttpContext. A new
 * instance starts at status -2, with the request time set to now and the creation time set to -1.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Web;

namespace JalviNo.CalteNo.Common.ReportTool
{
    /// <summary>
    /// 文件导出的结果
    /// </summary>
    public class ExportResultInfo
    {
        private static string _root;

        /// <summary>
        /// RequestTime is the current local time in ticks, FileCreatedTime -1 means no file has
        /// been made yet, and -2 is the not-requested state from the status list.
        /// </summary>
        public ExportResultInfo()
        {
            RequestTime = DateTime.Now.Ticks;
            FileCreatedTime = -1;
            Status = -2;
        }

        static ExportResultInfo()
        {
            // The lookup runs before any member is used, so the folder exists and _root is set;
            // after that, instances never need HttpContext again.
            GetServerExportPath();
        }

        /// <summary>
        /// 文件名称
        /// </summary>
        public String FileName
        {
            get;
            set;
        }

        /// <summary>
        /// 导出文件位置:完整路径
        /// </summary>
        public String FileServerPath
        {
            get
            {
                // A null or empty FileName gives an empty string instead of a path that points at
                // the folder itself.
                if (string.IsNullOrEmpty(FileName))
                {
                    return string.Empty;
                }
                return System.IO.Path.Combine(GetServerExportPath(), FileName);
            }
        }

        /// <summary>
        /// 导出文件位置:客户端路径（相对路径）
        /// </summary>
        public String FileOutPutPath
        {
            get
            {
                if (string.IsNullOrEmpty(FileName))
                {
                    return string.Empty;
                }
                // For example, FileName "r.xlsx" gives "ExportFiles/r.xlsx", relative to the site
                // root and with a forward slash.
                return GetClientExportFilePath(FileName);
            }
        }

        /// <summary>
        ///  Excel所属模块 尽量用集合里的名称
        /// </summary>
        public String ModuleName
        {
            get;
            set;
        }

        /// <summary>
        /// 状态:
        /// 请求中 0
        /// 请求失败 -1
        /// 未请求，说明页面上已经不需要这个导出，也可以删除掉了 -2
        /// 请求成功 1
        /// 已下载 2
        /// 已掉内存 3
        /// </summary>
        public Int32 Status
        {
            get;
            set;
        }

        /// <summary>
        /// 请求时间 时间单位，用ticks表示:每一个 Ticks 表示 100 毫微秒
        /// </summary>
        public Int64 RequestTime
        {
            get;
            set;
        }

        /// <summary>
        /// 文件生成时间 时间单位，用ticks表示:每一个 Ticks 表示 100 毫微秒
        /// </summary>
        public Int64 FileCreatedTime
        {
            get;
            set;
        }

        /// <summary>
        /// 真实导出文件的地址
        /// </summary>
        /// <returns></returns>
        private static string GetServerExportPath()
        {
            // Once the path is cached, it is returned without using HttpContext.
            if (!String.IsNullOrEmpty(_root))
            {
                return _root;
            }

            //文件导出服务器地址
            string InternalExportPath = HttpContext.Current.Server.MapPath("~/ExportFiles");
            // Only a folder created here gets the IIS_IUSRS Modify rule; a folder that already
            // exists keeps its own permissions.
            if (!Directory.Exists(InternalExportPath))
            {
                DirectoryInfo di = Directory.CreateDirectory(InternalExportPath);
                DirectorySecurity ds = new DirectorySecurity();
                ds.AddAccessRule(new FileSystemAccessRule("IIS_IUSRS", FileSystemRights.Modify, InheritanceFlags.ContainerInherit, PropagationFlags.InheritOnly, AccessControlType.Allow));
                di.SetAccessControl(ds);
            }
            _root = InternalExportPath;
            return InternalExportPath;
        }

        /// <summary>
        /// 获取客户端需要访问的路径（相对根目录）
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private static string GetClientExportFilePath(string fileName)
        {
            return $"ExportFiles/{fileName}";
        }
    }
}
