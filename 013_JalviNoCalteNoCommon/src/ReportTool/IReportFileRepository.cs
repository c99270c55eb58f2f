/*
 * Declares per-user listing of export file info, fetching a file's string by file name, and
 * deleting by file name.
 */
using System;
using System.Collections.Generic;

namespace JalviNo.CalteNo.Common.ReportTool
{
    public interface IReportFileRepository
    {
        IEnumerable<ExportFileInfo> GetExportInfo(string UserID);

        String GetFile(string fileName);

        void DeleteFile(string fileName);
    }

}
