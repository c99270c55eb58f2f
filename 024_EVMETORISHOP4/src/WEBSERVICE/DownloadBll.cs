using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using static EVMETOR.ISHOP4.BLL.BdSql;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;
using EVMETOR.Common.ComFun;
using EVMETOR.Common.DB;
using EVMETOR.ISHOP4.DAL;
using ICSharpCode.SharpZipLib.Zip;

namespace EVMETOR.ISHOP4.WEBSERVICE
{
    /// <summary>
    /// POS 数据下载 (021 DownloadService): each GetZip* reads the rows of its tables for the till's store, writes them
    /// as one DataSet (XML with its schema, a DataTable per table, entry "name.xml") into a zip under the service's
    /// webservice/zip folder and answers the zip's file name; an incremental call with nothing new answers "".
    /// Increments follow the change log t_sys_cm_data (com_no counts up, com_table names the table, key1 the changed
    /// row's key): minFlowId and oldTS..targetTS are com_no bounds, minBkDateTime a date column's bound.
    /// </summary>
    public partial class DownloadBll
    {
        #region 公共
        private static long ToLong(string value)
        {
            long v;
            return long.TryParse((value ?? "").Trim(), out v) ? v : 0;
        }

        private static string SafeName(string value)
        {
            string s = (value ?? "").Trim();
            foreach (char c in Path.GetInvalidFileNameChars()) s = s.Replace(c, '_');
            return s.Replace("..", "_");
        }

        /// <summary>
        /// 表数据: rows of table matching where; unless all, only those whose key is logged in t_sys_cm_data with
        /// from &lt; com_no (&lt;= to when to &gt; 0). table and key are names fixed in this class.
        /// </summary>
        private static DataTable Rows(string table, string where, string key, bool all, long from, long to, params SqlParameter[] param)
        {
            var sql = new StringBuilder("select * from " + table + " where 1=1");
            var ps = new List<SqlParameter>(param);
            if (!string.IsNullOrEmpty(where)) sql.Append(" and (" + where + ")");
            if (!all)
            {
                sql.Append(" and " + key + " in (select key1 from t_sys_cm_data where com_table = @com_table and com_no > @from_no");
                ps.Add(P("@com_table", table));
                ps.Add(P("@from_no", from));
                if (to > 0)
                {
                    sql.Append(" and com_no <= @to_no");
                    ps.Add(P("@to_no", to));
                }
                sql.Append(")");
            }
            DataTable dt = DBHelper.GetData(sql.ToString(), ps.ToArray());
            dt.TableName = table;
            return dt;
        }

        /// <summary>表数据 changed after minDate by dateColumn (all rows when all).</summary>
        private static DataTable RowsAfter(string table, string where, string dateColumn, bool all, DateTime minDate, params SqlParameter[] param)
        {
            var ps = new List<SqlParameter>(param);
            string cond = string.IsNullOrEmpty(where) ? "" : "(" + where + ")";
            if (!all)
            {
                cond += (cond == "" ? "" : " and ") + dateColumn + " > @min_date";
                ps.Add(P("@min_date", minDate));
            }
            return Rows(table, cond, null, true, 0, 0, ps.ToArray());
        }

        /// <summary>明细: rows of table whose column holds one of the values (the keys of the master rows).</summary>
        private static DataTable Children(string table, string column, DataTable master, string masterColumn)
        {
            List<string> keys = master.Rows.Cast<DataRow>().Select(r => r[masterColumn].ToString()).Distinct().ToList();
            if (keys.Count == 0) return Rows(table, "1=0", null, true, 0, 0);
            var ps = keys.Select((k, i) => P("@k" + i, k)).ToArray();
            return Rows(table, column + " in (" + string.Join(",", ps.Select(p => p.ParameterName)) + ")", null, true, 0, 0, ps);
        }

        private static void DeleteZip(string strPath, string deleteZipFileName)
        {
            if (string.IsNullOrEmpty(deleteZipFileName)) return;
            string file = Path.Combine(strPath, Path.GetFileName(deleteZipFileName));
            if (File.Exists(file)) File.Delete(file);
        }

        private static string ZipEntries(string strPath, string fileName, IEnumerable<KeyValuePair<string, byte[]>> entries)
        {
            Directory.CreateDirectory(strPath);
            using (FileStream output = File.Create(Path.Combine(strPath, fileName)))
            using (var zip = new ZipOutputStream(output))
            {
                zip.SetLevel(6);
                foreach (var entry in entries)
                {
                    zip.PutNextEntry(new ZipEntry(entry.Key) { DateTime = DateTime.Now, Size = entry.Value.Length });
                    zip.Write(entry.Value, 0, entry.Value.Length);
                    zip.CloseEntry();
                }
                zip.Finish();
            }
            return fileName;
        }

        /// <summary>
        /// 压缩: the tables as DataSet name (XML with schema) in strPath\branch_pos_name.zip. "" and no file when
        /// the call is incremental and no table has a row.
        /// </summary>
        private static string Zip(string strPath, string branchNo, string posId, string name, bool isGetAll, params DataTable[] tables)
        {
            if (!isGetAll && tables.All(t => t.Rows.Count == 0)) return "";
            var ds = new DataSet(name);
            foreach (DataTable t in tables) ds.Tables.Add(t);
            byte[] xml;
            using (var ms = new MemoryStream())
            {
                ds.WriteXml(ms, XmlWriteMode.WriteSchema);
                xml = ms.ToArray();
            }
            string fileName = string.Format("{0}_{1}_{2}.zip", SafeName(branchNo), SafeName(posId), name);
            return ZipEntries(strPath, fileName, new[] { new KeyValuePair<string, byte[]>(name + ".xml", xml) });
        }

        /// <summary>时间戳 bounds: an empty or 0 oldTS downloads every row.</summary>
        private static bool IsAll(string oldTS)
        {
            return ToLong(oldTS) <= 0;
        }
        #endregion

        #region 检验值 / 变更日志
        /// <summary>检验值: the store's row counts and the last change number, for the till to compare with its copy.</summary>
        public t_sys_chk_value GetCheckValue(string branchNo)
        {
            var b = (branchNo ?? "").Trim();
            return new t_sys_chk_value
            {
                branch_no = b,
                item_count = Convert.ToInt32(DBHelper.GetSingle("select count(*) from t_bd_item_info")),
                price_count = Convert.ToInt32(DBHelper.GetSingle("select count(*) from t_pc_branch_price where branch_no = @branch_no", P("@branch_no", b))),
                vip_count = Convert.ToInt32(DBHelper.GetSingle("select count(*) from t_rm_vip_info")),
                max_com_no = Convert.ToInt64(DBHelper.GetSingle("select coalesce(max(com_no), 0) from t_sys_cm_data")),
                chk_date = DateTime.Now
            };
        }

        /// <summary>下载标志: releases the pending item number changes (t_bd_item_update_flow, com_flag 1) to the tills.</summary>
        public bool UpdateItemFlag()
        {
            DBHelper.ExecuteSql("update t_bd_item_update_flow set com_flag = '1' where com_flag is null or com_flag <> '1'");
            return true;
        }

        /// <summary>最大时间戳 of a table: its last change number.</summary>
        public string GetMaxTS(string tableName)
        {
            return Convert.ToInt64(DBHelper.GetSingle("select coalesce(max(com_no), 0) from t_sys_cm_data where com_table = @com_table", P("@com_table", tableName))).ToString();
        }

        /// <summary>
        /// 起始时间戳 of a transfer: the till's oldTS, or the table's last change number when the log no longer reaches
        /// that far; "0" (everything) when the till has none.
        /// </summary>
        public string GetDataTransIniTs(string oldTS, string tableName)
        {
            long old = ToLong(oldTS);
            if (old <= 0) return "0";
            long max = ToLong(GetMaxTS(tableName));
            return (old > max ? max : old).ToString();
        }

        public bool IsCmData(string branchNo, string posId, string tableName, long minFlowId)
        {
            return Convert.ToInt32(DBHelper.GetSingle("select count(*) from t_sys_cm_data where com_table = @com_table and com_no > @min",
                P("@com_table", tableName), P("@min", minFlowId))) > 0;
        }

        /// <summary>
        /// 断点续传: the number of changes past the till's breakpoints; each item of arrBreakPoint is "table,com_no".
        /// </summary>
        public long GetAddDownDataNum(string branchNo, string posId, ArrayList arrBreakPoint)
        {
            long sum = 0;
            foreach (object point in arrBreakPoint ?? new ArrayList())
            {
                string[] parts = (point ?? "").ToString().Split(',');
                if (parts.Length < 2) continue;
                sum += Convert.ToInt64(DBHelper.GetSingle("select count(*) from t_sys_cm_data where com_table = @com_table and com_no > @min",
                    P("@com_table", parts[0].Trim()), P("@min", ToLong(parts[1]))));
            }
            return sum;
        }

        /// <summary>变更日志 between oldTS and targetTS (the deletions the till replays too).</summary>
        public string GetCM_Data_New(string branchNo, string posId, string oldTS, string targetTS, string strPath, string deleteZipFileName)
        {
            DeleteZip(strPath, deleteZipFileName);
            long to = ToLong(targetTS);
            DataTable dt = DBHelper.GetData("select * from t_sys_cm_data where com_no > @from_no" + (to > 0 ? " and com_no <= @to_no" : "") + " order by com_no",
                P("@from_no", ToLong(oldTS)), P("@to_no", to));
            dt.TableName = "t_sys_cm_data";
            return Zip(strPath, branchNo, posId, "cm_data", false, dt);
        }
        #endregion

        #region 图片 / 广告
        /// <summary>
        /// 商品图片: the pictures (~/Photo/Item/item_no.*) of the items changed after minFlowId (all when 0), zipped;
        /// "" when there is none.
        /// </summary>
        public string GetDataPic(string strPath, string branchNo, string posId, long minFlowId)
        {
            string dir = Path.GetFullPath(Path.Combine(strPath, "..", "..", "Photo", "Item"));
            if (!Directory.Exists(dir)) return "";
            var items = new HashSet<string>(Rows("t_bd_item_info", null, "item_no", minFlowId <= 0, minFlowId, 0)
                .Rows.Cast<DataRow>().Select(r => r["item_no"].ToString().Trim()), StringComparer.OrdinalIgnoreCase);
            var files = Directory.GetFiles(dir).Where(f => items.Contains(Path.GetFileNameWithoutExtension(f))).ToList();
            if (files.Count == 0) return "";
            return ZipEntries(strPath, string.Format("{0}_{1}_pic.zip", SafeName(branchNo), SafeName(posId)),
                files.Select(f => new KeyValuePair<string, byte[]>(Path.GetFileName(f), File.ReadAllBytes(f))));
        }

        /// <summary>
        /// 文件清单 of a folder and its subfolders: "virtualPath|length|yyyyMMddHHmmss" per file, joined by "&amp;".
        /// </summary>
        public string GetFoldAll(string dir, string virtualRoot)
        {
            if (!Directory.Exists(dir)) return "";
            string root = Path.GetFullPath(dir).TrimEnd(Path.DirectorySeparatorChar);
            return string.Join("&", Directory.GetFiles(root, "*", SearchOption.AllDirectories).OrderBy(f => f).Select(f =>
            {
                var info = new FileInfo(f);
                string rel = f.Substring(root.Length).Replace(Path.DirectorySeparatorChar, '/');
                return virtualRoot.TrimEnd('/') + rel + "|" + info.Length + "|" + info.LastWriteTime.ToString("yyyyMMddHHmmss");
            }).ToArray());
        }

        /// <summary>双屏广告 of a type (t_sys_pos_advertisement): adver_content and com_no (its number).</summary>
        public DataTable GetBFNameInfo(string adverType)
        {
            return DBHelper.GetData("select flow_id as com_no, adver_content from t_sys_pos_advertisement where adver_type = @adver_type order by flow_id",
                P("@adver_type", adverType));
        }

        /// <summary>双屏广告 of a type for one store: those whose store list names it, or that list no store.</summary>
        public DataTable GetBFNameInfo(string adverType, string branchNo)
        {
            return DBHelper.GetData("select flow_id as com_no, adver_content from t_sys_pos_advertisement where adver_type = @adver_type" +
                " and (branch_list is null or branch_list = '' or ',' + branch_list + ',' like @branch) order by flow_id",
                P("@adver_type", adverType), P("@branch", "%," + (branchNo ?? "").Trim() + ",%"));
        }
        #endregion

        #region 价格 (SQLite)
        /// <summary>
        /// 门店价格 as a SQLite database (table t_pc_branch_price in the tills' layout), zipped: the store's prices
        /// changed after minBkDateTime (all when isGetAll).
        /// </summary>
        public string GetBranchPriceSqlLite(string branchNo, string posId, bool isGetAll, string strPath, DateTime minBkDateTime)
        {
            DataTable dt = RowsAfter("t_pc_branch_price", "branch_no = @branch_no", "modify_date", isGetAll, minBkDateTime, P("@branch_no", branchNo));
            if (!isGetAll && dt.Rows.Count == 0) return "";
            Directory.CreateDirectory(strPath);
            string name = string.Format("{0}_{1}_price", SafeName(branchNo), SafeName(posId));
            string dbFile = Path.Combine(strPath, name + ".db");
            if (File.Exists(dbFile)) File.Delete(dbFile);
            var dal = new AutoDoBranchDownDataDal();
            var sqlite = new SqlLiteHelper { ConnectionString = dal.GetSQLiteConnect(dbFile) };
            try
            {
                sqlite.OpenLite();
                dal.Create_t_pc_branch_price(sqlite);
                string[] cols = { "branch_no", "item_no", "price", "base_price", "sale_price", "vip_price", "scheme_price", "vip_price2", "vip_price3", "vip_price4", "vip_price5", "price_list", "sale_flag" };
                string sql = "insert or replace into t_pc_branch_price (" + string.Join(",", cols) + ") values (" + string.Join(",", cols.Select(c => "@" + c)) + ")";
                var list = dt.Rows.Cast<DataRow>().Select(r => new SqlLiteTranParam
                {
                    sql = sql,
                    param = cols.Select(c => new SQLiteParameter("@" + c, r[c])).ToArray()
                }).ToList();
                if (list.Count > 0) sqlite.ExecuteSqlTran(list);
            }
            finally
            {
                sqlite.CloseLite();
            }
            try
            {
                return ZipEntries(strPath, name + ".zip", new[] { new KeyValuePair<string, byte[]>(name + ".db", File.ReadAllBytes(dbFile)) });
            }
            finally
            {
                File.Delete(dbFile);
            }
        }
        #endregion
    }
}
