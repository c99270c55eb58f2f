using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using EVMETOR.ISHOP4.DAL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 历史数据清理的统计结果: DeleteRow the rows (files) dated before the cutoff, TotalRow all of them,
    /// TotalSpace / ClearSpace the space they take and the space the cleaning frees.
    /// </summary>
    public class DataSpace
    {
        public long DeleteRow { get; set; }
        public long TotalRow { get; set; }
        public string TotalSpace { get; set; }
        public string ClearSpace { get; set; }
    }

    /// <summary>
    /// 历史数据清理 (系统管理 - 数据清理). Each category deletes what is dated before the cutoff (yyyy-MM-dd, the day
    /// itself is kept): 收银流水 t_rm_saleflow and t_rm_payflow, 收银日志 t_rm_operator_log, 业务流水 t_im_flow, 系统日志
    /// t_sys_operator_log, 业务单据 the approved t_im_sheet and t_pm_sheet sheets with their details, 会员账款
    /// t_rm_vip_acclist; 导出文件 the files under the site's ExportFiles folder and 下载临时数据 the POS download zips under
    /// webservice/zip. The table categories run in one transaction each.
    /// </summary>
    public class SYSCleanDataBll
    {
        private static readonly string[] PosFlowTables = { "t_rm_saleflow", "t_rm_payflow" };
        private static readonly string[] SheetTables = { "t_im_sheet", "t_pm_sheet" };

        #region 统计
        public DataSpace GetPostFlowInfo(string date)
        {
            return TableInfo(date, PosFlowTables.Select(t => Where(t, "oper_date")).ToArray());
        }

        public DataSpace GetPosLogInfo(string date)
        {
            return TableInfo(date, Where("t_rm_operator_log", "oper_date"));
        }

        public DataSpace GetImFlowInfo(string date)
        {
            return TableInfo(date, Where("t_im_flow", "oper_date"));
        }

        public DataSpace GetSysOperLogInfo(string date)
        {
            return TableInfo(date, Where("t_sys_operator_log", "oper_date"));
        }

        public DataSpace GetSheetDataInfo(string date)
        {
            return TableInfo(date, SheetTables.Select(t => new[] { t + "_master", "approve_flag = '1' and oper_date < @date" }).ToArray());
        }

        public DataSpace GetAccountDataInfo(string date)
        {
            return TableInfo(date, Where("t_rm_vip_acclist", "ope_date"));
        }

        public DataSpace GetExportFilesInfo(string date)
        {
            return FolderInfo("ExportFiles", Cutoff(date));
        }

        public DataSpace GetCmDataInfo(string date)
        {
            return FolderInfo(Path.Combine("webservice", "zip"), Cutoff(date));
        }
        #endregion

        #region 删除
        public int DeletePosFlow(string date)
        {
            return DeleteTran(date, PosFlowTables.Select(t => "delete from " + t + " where oper_date < @date").ToArray());
        }

        public int DelectPosLog(string date)
        {
            return DeleteTran(date, "delete from t_rm_operator_log where oper_date < @date");
        }

        public int DelectImFlow(string date)
        {
            return DeleteTran(date, "delete from t_im_flow where oper_date < @date");
        }

        public int DelectSysOperLog(string date)
        {
            return DeleteTran(date, "delete from t_sys_operator_log where oper_date < @date");
        }

        public int DeleteSheetData(string date)
        {
            var sqls = new List<string>();
            foreach (string t in SheetTables)
            {
                sqls.Add("delete from " + t + "_detail where sheet_no in (select sheet_no from " + t + "_master where approve_flag = '1' and oper_date < @date)");
                sqls.Add("delete from " + t + "_master where approve_flag = '1' and oper_date < @date");
            }
            return DeleteTran(date, sqls.ToArray());
        }

        public int DeleteAccountData(string date)
        {
            return DeleteTran(date, "delete from t_rm_vip_acclist where ope_date < @date");
        }

        public int DelectExportFiles(string date)
        {
            return DeleteFiles("ExportFiles", Cutoff(date));
        }

        /// <summary>下载临时数据: the download zips older than the given number of days.</summary>
        public int DelectCmData(int days)
        {
            return DeleteFiles(Path.Combine("webservice", "zip"), DateTime.Today.AddDays(-days));
        }
        #endregion

        private static DateTime Cutoff(string date)
        {
            return Convert.ToDateTime(date).Date;
        }

        private static string[] Where(string table, string dateColumn)
        {
            return new[] { table, dateColumn + " < @date" };
        }

        /// <summary>
        /// Row counts per table. The space figures are these counts per table too ("table rows, ..."): the
        /// database stand-in answers no sp_spaceused, so the rows are what can be measured.
        /// </summary>
        private static DataSpace TableInfo(string date, params string[][] tables)
        {
            var ds = new DataSpace();
            var total = new List<string>();
            var clear = new List<string>();
            foreach (string[] t in tables)
            {
                long all = Convert.ToInt64(DBHelper.GetSingle("select count(*) from " + t[0]));
                long old = Convert.ToInt64(DBHelper.GetSingle("select count(*) from " + t[0] + " where " + t[1], new SqlParameter("@date", Cutoff(date))));
                ds.TotalRow += all;
                ds.DeleteRow += old;
                total.Add(t[0] + " " + all + "行");
                clear.Add(t[0] + " " + old + "行");
            }
            ds.TotalSpace = string.Join(", ", total);
            ds.ClearSpace = string.Join(", ", clear);
            return ds;
        }

        private static int DeleteTran(string date, params string[] sqls)
        {
            DateTime cutoff = Cutoff(date);
            return DBHelper.ExecuteSqlTran(sqls.Select(s => new KeyValuePair<string, SqlParameter[]>(s, new[] { new SqlParameter("@date", cutoff) })).ToList());
        }

        /// <summary>The folder under the site root (the application's base directory).</summary>
        private static FileInfo[] Files(string folder)
        {
            var dir = new DirectoryInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder));
            return dir.Exists ? dir.GetFiles("*", SearchOption.AllDirectories) : new FileInfo[0];
        }

        private static DataSpace FolderInfo(string folder, DateTime cutoff)
        {
            FileInfo[] files = Files(folder);
            FileInfo[] old = files.Where(f => f.LastWriteTime < cutoff).ToArray();
            return new DataSpace
            {
                TotalRow = files.Length,
                DeleteRow = old.Length,
                TotalSpace = Size(files.Sum(f => f.Length)),
                ClearSpace = Size(old.Sum(f => f.Length))
            };
        }

        private static int DeleteFiles(string folder, DateTime cutoff)
        {
            int n = 0;
            foreach (FileInfo f in Files(folder).Where(f => f.LastWriteTime < cutoff))
            {
                f.Delete();
                n++;
            }
            return n;
        }

        private static string Size(long bytes)
        {
            return bytes >= 1024 * 1024 ? (bytes / 1048576.0).ToString("0.00") + "MB" : (bytes / 1024.0).ToString("0.00") + "KB";
        }
    }
}
