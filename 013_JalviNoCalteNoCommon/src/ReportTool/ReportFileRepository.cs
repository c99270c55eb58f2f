/*
 * Lists, locates and deletes report export files in the web application's ExportFiles folder. One
 * shared instance resolves that folder at first use and creates it with an access rule if it is
 * missing. GetExportInfo rescans the folder on each call and keeps only files that
 * ReportToolsManager can tie to a module and a user. DeleteFile resolves the folder again and
 * ignores names that point outside it, while GetFile only builds a relative link.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;

namespace JalviNo.CalteNo.Common.ReportTool
{
    public class ReportFileRepository : IReportFileRepository
    {
        /// <summary>
        /// Lazy creates the instance once, and its constructor reads HttpContext.Current, so the
        /// first use of Instance must happen inside a request.
        /// </summary>
        private static readonly Lazy<ReportFileRepository> lazy = new Lazy<ReportFileRepository>(() => new ReportFileRepository());

        public static ReportFileRepository Instance { get { return lazy.Value; } }

        /// <summary>
        /// Physical folder captured at construction and scanned by GetExportInfo; DeleteFile
        /// resolves the folder again instead.
        /// </summary>
        private string basePath;

        private ReportFileRepository()
        {
            basePath = GetServerExportPath();
        }

        public IEnumerable<ExportFileInfo> GetExportInfo(string UserID)
        {
            List<ExportFileInfo> lstFiles = GetExistReportFiles(basePath);
            // User IDs are matched exactly and case-sensitively, and the newest-first order from
            // the scan is kept.
            var rs = lstFiles.Where(x => x.BelongUserID == UserID);
            return rs;
        }

        public string GetFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return "";
            return GetClientExportFilePath(fileName);
        }
        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="fileName"></param>
        public void DeleteFile(string fileName)
        {
            // Trimming and then appending one separator makes the prefix test below match the
            // folder itself, not a sibling such as ExportFilesOld.
            string exportPath = Path.GetFullPath(GetServerExportPath()).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string filePath = Path.GetFullPath(Path.Combine(exportPath, fileName));
            // A name that resolves outside the folder, such as "..\\web.config", returns without
            // deleting or reporting anything.
            if (!filePath.StartsWith(exportPath, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            if (File.Exists(filePath))
            {
                // Delete failures such as a locked file are swallowed, so callers get no sign that
                // the file remains.
                try
                {
                    File.Delete(filePath);
                }
                catch (Exception)
                {

                }
            }
        }

        private List<ExportFileInfo> GetExistReportFiles(string basePath)
        {
            List<ExportFileInfo> returnList = new List<ExportFileInfo>();
            FileInfo[] fileInfos = new DirectoryInfo(basePath).GetFiles();

            List<FileInfo> FileList = new List<FileInfo>(fileInfos);
            //排序
            FileList.Sort((a, b) => b.CreationTime.CompareTo(a.CreationTime));
            List<string> files = new List<string>();
            FileList.ForEach(x => { files.Add(x.FullName); });

            // Inside the lambda, return skips only the current file, so files whose names yield no
            // module or user are left out.
            files.ToList().ForEach(x => {
                string fileName = Path.GetFileName(x);
                string moduleName = ReportToolsManager.Instance.GetModuleNameFromFileOrPath(x, true);
                string userID = ReportToolsManager.Instance.GetUserIDFromFileOrPath(x, true);
                if (string.IsNullOrEmpty(moduleName) || string.IsNullOrEmpty(userID))
                    return;
                var config = ReportToolsManager.Instance.GetConfigInfo(fileName);
                // Without a config entry for the file, the status falls back to 2.
                int status = config == null ? 2 : config.Status;
                returnList.Add(new ExportFileInfo() { BelongUserID = userID, FileName = fileName, ModuleName = moduleName, Status = status });
            });
            return returnList;
        }

        private string GetServerExportPath()
        {
            string newPath = HttpContext.Current.Server.MapPath("~/ExportFiles");
            if (!Directory.Exists(newPath))
            {
                var dirInfo = Directory.CreateDirectory(newPath);
                // ContainerInherit with InheritOnly applies the IIS_IUSRS Modify rule to
                // subfolders created later rather than to this folder itself.
                var dirSecurity = new System.Security.AccessControl.DirectorySecurity();
                dirSecurity.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule("IIS_IUSRS",
                                                                                                 System.Security.AccessControl.FileSystemRights.Modify,
                                                                                                 System.Security.AccessControl.InheritanceFlags.ContainerInherit,
                                                                                                 System.Security.AccessControl.PropagationFlags.InheritOnly,
                                                                                                 System.Security.AccessControl.AccessControlType.Allow));
                dirInfo.SetAccessControl(dirSecurity);
            }
            return newPath;
        }
        private string GetClientExportFilePath(string fileName)
        {
            // Builds a URL-style relative path for the client and does not check that the file
            // exists.
            return "ExportFiles/" + fileName;
        }
    }
}
