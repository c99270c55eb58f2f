/*
 * Reads pending records from a point-of-sale SQLite database given by file path, marks them once
 * handled, and appends errors to a log file beside that database. Each public method creates its
 * own SqlLiteHelper, opens the file, runs its SQL and closes the connection in finally, so the
 * class keeps no state between calls. Read methods select rows whose com_flag or upload flag is
 * not yet set; the matching Update methods then mark those rows by flow number or flow_id, and
 * DeleteFlowLog later removes marked rows older than a day count such as the one GetPosDeleteDay
 * returns. Most failures are caught and passed to WriteUploadLog, leaving a null, empty or default
 * result; GetCavWithPayFlow instead lets errors reach its caller. Text values are put into SQL
 * through EscapeSql.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using EVMETOR.Common.DB;
namespace JalviNo.CalteNo.Transfer
{
    public class ScanLocalData
    {
        /// <summary>
        /// 获取销售流水号
        /// </summary>
        public string GetFlowNo(string path)
        {
            // Stays empty when no pending row exists or the query fails, so callers get "" rather
            // than null.
            string flowNO = string.Empty;
            SqlLiteHelper helper = new SqlLiteHelper();
            try
            {
                helper.ConnectionString = "Data Source=" + path + ";Emulator=True;Encoding=UTF8;";
                helper.OpenLite();

                // The five-second margin skips rows written in the last five seconds of local
                // time. The query sets no order, so if several flows are pending, this SQL does
                // not decide which one supplies the value.
                string sqlstr = @"SELECT flow_no FROM t_rm_payflow WHERE datetime(oper_date) < datetime('now','-5 second','localtime') and com_flag <> '1' ";
                object objAdmitInfo = helper.GetObjectSingle(sqlstr);
                // Both a missing result and a database NULL are treated as no flow number.
                if (!object.Equals(objAdmitInfo, null) && !object.Equals(objAdmitInfo, DBNull.Value))
                {
                    flowNO = objAdmitInfo.ToString();
                }
            }
            catch (Exception ex)
            {
                WriteUploadLog(path, "获取销售流水号", ex.Message.ToString());
            }
            finally
            {
                helper.CloseLite();
                helper = null;
            }
            return flowNO;
        }

        /// <summary>
        /// Returns distinct flow_no and memo pairs for pending payment rows in flow_no order, or
        /// null if the query fails.
        /// </summary>
        public DataTable GetFlow(string path, int days)
        {
            DataTable dt = null;
            SqlLiteHelper helper = new SqlLiteHelper();
            try
            {
                helper.ConnectionString = "Data Source=" + path + ";Emulator=True;Encoding=UTF8;";
                helper.OpenLite();

                // Rows with a NULL or empty flow_no are dropped by ifnull. Rows whose com_flag is
                // NULL are also left out, because NULL <> '1' is not true in SQL.
                string sqlstr = @"SELECT distinct flow_no,memo FROM t_rm_payflow WHERE datetime(oper_date) < datetime('now','-5 second','localtime') and com_flag <> '1' and ifnull(flow_no,'')<>''  order by flow_no ";
                // A positive days value adds a lower time bound. For example, days = 3 keeps rows
                // from the last three local days up to five seconds ago. Zero or a negative value
                // keeps the query without a lower bound.
                if (days > 0)
                {
                    sqlstr = string.Format(@"SELECT distinct flow_no,memo FROM t_rm_payflow WHERE datetime(oper_date) > datetime('now','localtime','-{0} days') and datetime(oper_date) < datetime('now','-5 second','localtime') and com_flag <> '1'  and ifnull(flow_no,'')<>'' order by flow_no ", days);
                }
                dt = helper.Query(sqlstr);
            }
            catch (Exception ex)
            {
                // A failure returns null rather than a partly filled table.
                dt = null;
                WriteUploadLog(path, "获取销售流水号", ex.Message.ToString());
            }
            finally
            {
                helper.CloseLite();
                helper = null;
            }
            return dt;
        }

        /// <summary>
        /// 获取销售流水
        /// </summary>
        public DataTable GetSaleFlow(string flowNo, string path)
        {
            DataTable dt = null;
            SqlLiteHelper helper = new SqlLiteHelper();
            try
            {
                helper.ConnectionString = "Data Source=" + path + ";Emulator=True;Encoding=UTF8;";
                helper.OpenLite();
                // Returns every sale row of the flow whatever its com_flag. The result is null if
                // opening or querying fails.
                string sqlstr = string.Format(@"SELECT * FROM t_rm_saleflow WHERE flow_no = '{0}' ", EscapeSql(flowNo));
                dt = helper.Query(sqlstr);
            }
            catch (Exception ex)
            {
                WriteUploadLog(path, "获取销售流水", ex.Message.ToString());
            }
            finally
            {
                helper.CloseLite();
                helper = null;
            }
            return dt;
        }

        /// <summary>
        /// 获取付款流水
        /// </summary>
        public DataTable GetPayFlow(string flowNo, string path)
        {
            DataTable dt = null;
            SqlLiteHelper helper = new SqlLiteHelper();
            try
            {
                helper.ConnectionString = "Data Source=" + path + ";Emulator=True;Encoding=UTF8;";
                helper.OpenLite();
                // Returns every payment row of the flow, including rows already marked, because
                // there is no com_flag filter.
                string sqlstr = string.Format(@"SELECT * FROM t_rm_payflow WHERE flow_no = '{0}' ", EscapeSql(flowNo));
                dt = helper.Query(sqlstr);
            }
            catch (Exception ex)
            {
                WriteUploadLog(path, "获取付款流水", ex.Message.ToString());
            }
            finally
            {
                helper.CloseLite();
                helper = null;
            }
            return dt;
        }

        /// <summary>
        /// 获取销售日志
        /// </summary>
        public DataTable GetOperatorLog(string path)
        {
            DataTable dt = null;
            SqlLiteHelper helper = new SqlLiteHelper();
            try
            {
                helper.ConnectionString = "Data Source=" + path + ";Emulator=True;Encoding=UTF8;";
                helper.OpenLite();
                // Picks operator log rows not yet marked; UpdateOperatorLog later marks them by
                // their flow_no values.
                string sqlstr = @"SELECT * FROM t_rm_operator_log WHERE com_flag <> '1'";
                dt = helper.Query(sqlstr);
            }
            catch (Exception ex)
            {
                WriteUploadLog(path, "获取销售日志", ex.Message.ToString());
            }
            finally
            {
                helper.CloseLite();
                helper = null;
            }
            return dt;
        }

        /// <summary>
        /// 获取前台对账记录
        /// </summary>
        public DataTable GetPosAccount(string path)
        {
            DataTable dt = null;
            SqlLiteHelper helper = new SqlLiteHelper();
            try
            {
                helper.ConnectionString = "Data Source=" + path + ";Emulator=True;Encoding=UTF8;";
                helper.OpenLite();
                // Picks unmarked account rows; UpdatePosAccount later marks them one by one by
                // flow_id.
                string sqlstr = @"SELECT * FROM t_rm_pos_account WHERE com_flag <> '1'";
                dt = helper.Query(sqlstr);
            }
            catch (Exception ex)
            {
                WriteUploadLog(path, "获取前台对账记录", ex.Message.ToString());
            }
            finally
            {
                helper.CloseLite();
                helper = null;
            }
            return dt;
        }

        /// <summary>
        /// 获取前台日志删除天数
        /// </summary>
        public int GetPosDeleteDay(string path)
        {
            // Seven is returned when there is no pos_delete_day row, the value is NULL, or the
            // query fails.
            int day = 7;
            SqlLiteHelper helper = new SqlLiteHelper();
            try
            {
                helper.ConnectionString = "Data Source=" + path + ";Emulator=True;Encoding=UTF8;";
                helper.OpenLite();

                string sqlstr = @"SELECT sys_var_value FROM t_sys_system WHERE sys_var_id = 'pos_delete_day' ";
                object result = helper.GetObjectSingle(sqlstr);
                if (!object.Equals(result, null) && !object.Equals(result, DBNull.Value))
                {
                    // A value that does not parse makes TryParse set day to 0, and the check below
                    // raises it to 1. For example, "abc" gives 1, "-3" gives 1 and "30" gives 30.
                    int.TryParse(result.ToString(), out day);
                }
            }
            catch (Exception ex)
            {
                WriteUploadLog(path, "获取前台删除日志天数", ex.Message.ToString());
            }
            finally
            {
                helper.CloseLite();
                helper = null;
            }
            if (day<=0)
            {
                day = 1;
            }
            return day;
        }

        /// <summary>
        /// 更新上传销售流水标志
        /// </summary>
        public bool UpdateFlow(string flowNo, string path)
        {
            SqlLiteHelper helper = new SqlLiteHelper();
            SQLiteTransaction tran = null;
            try
            {
                helper.ConnectionString = "Data Source=" + path + ";Emulator=True;Encoding=UTF8;";
                helper.OpenLite();
                // All four updates share one transaction, so the sale, payment, lottery and
                // no-points rows of the flow are marked together or not at all.
                tran = helper.Conn.BeginTransaction();

                string safeFlowNo = EscapeSql(flowNo);
                List<string> sql = new List<string>();
                sql.Add(string.Format("UPDATE t_rm_saleflow SET com_flag = '1' WHERE flow_no = '{0}' ", safeFlowNo));
                sql.Add(string.Format("UPDATE t_rm_payflow SET com_flag = '1' WHERE flow_no = '{0}' ", safeFlowNo));
                sql.Add(string.Format("UPDATE t_wx_lottery_his SET com_flag = '1' WHERE flow_no = '{0}' ", safeFlowNo));
                sql.Add(string.Format("UPDATE t_rm_saleflow_noacc SET com_flag = '1' WHERE flow_no = '{0}' ", safeFlowNo));
                foreach (string item in sql)
                {
                    helper.ExecuteSql(tran, item);
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                // Rollback undoes any of the four updates that already ran, so the flow stays
                // pending everywhere and is picked up again later.
                if (tran != null)
                    tran.Rollback();
                WriteUploadLog(path, "更新上传销售流水标志", ex.Message.ToString());
            }
            finally
            {
                helper.CloseLite();
                GC.Collect();
                GC.WaitForPendingFinalizers();
                helper = null;
                if (tran!=null)
                {
                    tran.Dispose();
                }
            }
            // The result is true on every path, including after a rollback; a failure shows only
            // in the log file.
            return true;
        }

        /// <summary>
        /// 更新上传日志标志
        /// </summary>
        public bool UpdateOperatorLog(DataTable dtLog, string path)
        {
            SqlLiteHelper helper = new SqlLiteHelper();
            try
            {
                helper.ConnectionString = "Data Source=" + path + ";Emulator=True;Encoding=UTF8;";
                helper.OpenLite();
                // Flow numbers are sent in IN-lists of up to ten, so each UPDATE covers at most
                // ten log rows' flow numbers.
                int cunt = 0;
                string flownNo = "";
                for (int i = 0; i < dtLog.Rows.Count; i++)
                {
                    cunt++;
                    // Builds a quoted, comma-separated list such as 'F1','F2', escaping each
                    // value. Every row sharing one of these flow_no values gets marked, not only
                    // the rows in dtLog.
                    flownNo += (flownNo == "" ? "" : ",") + "'" + EscapeSql(dtLog.Rows[i]["flow_no"].ToString()) + "'";
                    // A batch is flushed when it reaches ten entries or at the last row. For
                    // example, 23 rows give three UPDATEs of 10, 10 and 3 values, and an empty
                    // table runs none.
                    if (cunt >= 10 || i == dtLog.Rows.Count - 1)
                    {
                        string sqlstr = string.Format(@"UPDATE t_rm_operator_log SET com_flag = '1' WHERE flow_no in ({0}) ", flownNo);
                        helper.ExecuteSql(sqlstr);
                        flownNo = "";
                        cunt = 0;
                        // Pauses half a second after each batch, so 23 rows wait 1.5 seconds.
                        // Batches run without a transaction: if a later batch fails, earlier ones
                        // stay marked.
                        System.Threading.Thread.Sleep(500);
                    }
                }
            }
            catch (Exception ex)
            {
                WriteUploadLog(path, "更新上传日志标志", ex.Message.ToString());
            }
            finally
            {
                helper.CloseLite();
                GC.Collect();
                GC.WaitForPendingFinalizers();
                helper = null;
            }
            return true;
        }

        /// <summary>
        /// 更新前台对账标志
        /// </summary>
        public bool UpdatePosAccount(DataTable dtPosAccount, string path)
        {
            SqlLiteHelper helper = new SqlLiteHelper();
            try
            {
                helper.ConnectionString = "Data Source=" + path + ";Emulator=True;Encoding=UTF8;";
                helper.OpenLite();
                // Runs one UPDATE per row without a transaction. The table needs a flow_id column;
                // a missing column or a failing row stops the loop, and rows already updated stay
                // marked.
                foreach (DataRow item in dtPosAccount.Rows)
                {
                    string sqlstr = string.Format(@"UPDATE t_rm_pos_account SET com_flag = '1' WHERE flow_id = '{0}' ", EscapeSql(item["flow_id"].ToString()));
                    helper.ExecuteSql(sqlstr);
                }

            }
            catch (Exception ex)
            {
                WriteUploadLog(path, "更新前台对账记录标志", ex.Message.ToString());
            }
            finally
            {
                helper.CloseLite();
                helper = null;
            }
            return true;
        }

        /// <summary>
        /// 删除指定天数到期的日志
        /// </summary>
        public bool DeleteFlowLog(int beforeDay, string path)
        {
            SqlLiteHelper helper = new SqlLiteHelper();
            try
            {
                helper.ConnectionString = "Data Source=" + path + ";Emulator=True;Encoding=UTF8;";
                helper.OpenLite();
                List<string> sql = new List<string>();
                // Only marked rows (com_flag = '1') are deleted, so pending rows remain whatever
                // their age. For example, with beforeDay = 7, a marked row is deleted when its
                // oper_date falls on a date earlier than seven days before today. Here 'now' has
                // no 'localtime' modifier, so that date is taken in UTC, unlike the local-time
                // reads above.
                sql.Add(string.Format("delete from t_rm_saleflow WHERE com_flag = '1' AND date(oper_date) < date('now','-{0} day') ", beforeDay));
                sql.Add(string.Format("delete from t_rm_payflow WHERE com_flag = '1' AND date(oper_date) < date('now','-{0} day') ", beforeDay));
                sql.Add(string.Format("delete from t_rm_operator_log WHERE com_flag = '1' AND date(oper_date) < date('now','-{0} day') ", beforeDay));
                sql.Add(string.Format("delete from t_rm_pos_account WHERE com_flag = '1' AND date(oper_date) < date('now','-{0} day') ", beforeDay));
                sql.Add(string.Format("delete from t_wx_lottery_his WHERE com_flag = '1' AND date(oper_date) < date('now','-{0} day') ", beforeDay));
                // Each DELETE runs by itself; if one fails, the later tables in the list are
                // skipped and earlier deletions remain.
                foreach (string item in sql)
                {
                    helper.ExecuteSql(item);
                }
            }
            catch (Exception ex)
            {
                WriteUploadLog(path, "删除7天前的日志", ex.Message.ToString());
            }
            finally
            {
                helper.CloseLite();
                helper = null;
            }
            return true;
        }

        /// <summary>
        /// 记录上传日志
        /// </summary>
        public long WriteUploadLog(string strPath, string strLogTitle, string strLog)
        {
            try
            {
                // The folder is everything before the last backslash. A path with no backslash
                // makes LastIndexOf return -1, Substring throws, and the empty catch drops the
                // entry without writing anything.
                string directoryName = strPath.Substring(0, strPath.LastIndexOf("\\"));
                if (!Directory.Exists(directoryName))
                {
                    Directory.CreateDirectory(directoryName);
                }
                // The log file is opened in append mode, so entries accumulate. Each call writes a
                // title line and then a timestamped message line.
                // Entries go to a .log file beside the given path, never into a database file.
                string logPath = Path.ChangeExtension(strPath, ".log");
                // For example, a database at D:\pos\data.db is logged to D:\pos\data.log.
                FileStream fileStream = new FileStream(logPath, FileMode.Append, FileAccess.Write);
                StreamWriter streamWriter = new StreamWriter(fileStream);
                streamWriter.WriteLine(strLogTitle);
                streamWriter.WriteLine((DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + strLog));
                streamWriter.Close();
                fileStream.Close();
            }
            catch
            {
            }
            // Returns 0 whether or not the entry was written, since every error is swallowed
            // above.
            return 0L;
        }


        /// <summary>
        /// 获取系统参数
        /// </summary>
        /// <param name="path">数据库路径</param>
        /// <param name="id">参数ID</param>
        public string GetSystemValue(string id, string path, string defaultValue = "")
        {
            DataTable dt = null;
            SqlLiteHelper helper = new SqlLiteHelper();
            // The caller's default is kept when no row matches or the query fails. Otherwise the
            // first column of the first row is used, and a database NULL becomes "" through
            // ToString.
            string val = defaultValue;
            try
            {
                helper.ConnectionString = "Data Source=" + path + ";Emulator=True;Encoding=UTF8;";
                helper.OpenLite();
                string sqlstr = string.Format(@"SELECT sys_var_value FROM t_sys_system WHERE sys_var_id = '{0}' ", EscapeSql(id));
                dt = helper.Query(sqlstr);
                if (dt != null && dt.Rows.Count > 0)
                {
                    val = dt.Rows[0][0].ToString();
                }
            }
            catch (Exception ex)
            {
                WriteUploadLog(path, "获取付款流水", ex.Message.ToString());
            }
            finally
            {
                helper.CloseLite();
                helper = null;
            }
            return val;
        }

        /// <summary>
        /// 获取抽奖记录
        /// </summary>
        public DataTable GetLottery(string flowNo, string path)
        {
            DataTable dt = null;
            SqlLiteHelper helper = new SqlLiteHelper();
            try
            {
                helper.ConnectionString = "Data Source=" + path + ";Emulator=True;Encoding=UTF8;";
                helper.OpenLite();
                // Only rows with com_flag exactly '0' are returned, so rows with a NULL flag are
                // left out along with marked ones.
                string sqlstr = string.Format(@"SELECT * FROM t_wx_lottery_his WHERE flow_no = '{0}' and com_flag='0' ", EscapeSql(flowNo));
                dt = helper.Query(sqlstr);
            }
            catch (Exception ex)
            {
                WriteUploadLog(path, "获取付款流水", ex.Message.ToString());
            }
            finally
            {
                helper.CloseLite();
                helper = null;
            }
            return dt;
        }

        /// <summary>
        /// 更新上传抽奖异常数据
        /// </summary>
        /// <param name="flow_nos">流水号的列表</param>
        /// <param name="flag">把标志位修改成这个值</param>
        public bool UpdateAward(List<string> flow_nos, bool flag, string path)
        {
            // The SQL is built before the try, so a null flow_nos list throws to the caller
            // without being logged. For example, A1 and B'2 give in ('A1','B''2'), and an empty
            // list gives in (''), which matches only rows whose flow_no is an empty string.
            string sql = string.Format(@"update wxsf_reward_lose set 
                                        upload_flag=@upload_flag,
                                        updated_time=@updated_time
                                    where flow_no in ('{0}')", string.Join("','", flow_nos.ConvertAll<string>(EscapeSql)));
            SqlLiteHelper helper = new SqlLiteHelper();
            SQLiteTransaction tran = null;
            try
            {
                helper.ConnectionString = "Data Source=" + path + ";Emulator=True;Encoding=UTF8;";
                helper.OpenLite();
                tran = helper.Conn.BeginTransaction();
                // The flag and time go in as parameters, so only the flow numbers are embedded in
                // the SQL text. A true flag stores "1" and a false flag stores "0", both with the
                // same timestamp.
                helper.ExecuteSql(tran, sql, new SQLiteParameter("@upload_flag", DbType.AnsiStringFixedLength, 1) { Value = flag ? "1" : "0" },
                    new SQLiteParameter("@updated_time", DbType.DateTime) { Value = DateTime.Now });
                tran.Commit();
            }
            catch (Exception ex)
            {
                if (tran != null)
                    tran.Rollback();
                WriteUploadLog(path, "更新上传抽奖异常数据", ex.Message.ToString());
            }
            finally
            {
                helper.CloseLite();
                GC.Collect();
                GC.WaitForPendingFinalizers();
                helper = null;
                if (tran != null)
                {
                    tran.Dispose();
                }
            }
            return true;
        }

        /// <summary>
        /// Returns lottery-loss rows for one flow, or all rows not yet uploaded when no flow number
        /// is given; the result is null on failure.
        /// </summary>
        public DataTable GetLotteryLoss(string flowNo, string path)
        {
            DataTable dt = null;
            SqlLiteHelper helper = new SqlLiteHelper();
            try
            {
                helper.ConnectionString = "Data Source=" + path + ";Emulator=True;Encoding=UTF8;";
                helper.OpenLite();
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                // Starting with 1=1 lets each branch below add its condition with a leading "and".
                sb.Append("SELECT * FROM wxsf_reward_lose WHERE 1=1 ");
                // With a flow number, rows match whatever their upload_flag; without one, only
                // rows with upload_flag '0' are returned.
                if (!string.IsNullOrEmpty(flowNo))
                {
                    sb.AppendFormat(" and flow_no = '{0}' ", EscapeSql(flowNo));
                }
                else
                {
                    sb.Append(" and upload_flag='0' ");
                }
                dt = helper.Query(sb.ToString());
            }
            catch (Exception ex)
            {
                WriteUploadLog(path, "获取抽奖信息", ex.Message.ToString());
            }
            finally
            {
                helper.CloseLite();
                helper = null;
            }
            return dt;
        }

        /// <summary>
        /// 获取销售不积分流水
        /// </summary>
        public DataTable GetSaleFlowNoAcc(string flowNo, string path)
        {
            DataTable dt = null;
            SqlLiteHelper helper = new SqlLiteHelper();
            try
            {
                helper.ConnectionString = "Data Source=" + path + ";Emulator=True;Encoding=UTF8;";
                helper.OpenLite();
                // Like GetLottery, this returns only rows whose com_flag is exactly '0'.
                string sqlstr = string.Format(@"SELECT * FROM t_rm_saleflow_noacc WHERE flow_no = '{0}' and com_flag='0' ", EscapeSql(flowNo));
                dt = helper.Query(sqlstr);
            }
            catch (Exception ex)
            {
                WriteUploadLog(path, "获取销售不积分数据", ex.Message.ToString());
            }
            finally
            {
                helper.CloseLite();
                helper = null;
            }
            return dt;
        }

        /// <summary>
        /// 功能运用记录
        /// </summary>
        private bool canUpload(string path)
        {
            SqlLiteHelper helper = new SqlLiteHelper();
            try
            {
                helper.ConnectionString = "Data Source=" + path + ";Emulator=True;Encoding=UTF8;";
                helper.OpenLite();
                // Finds the oldest oper_date among records not yet uploaded; this date decides
                // whether GetPosfuncoperRecord sends anything.
                string sql = "select min(oper_date) as min_oper_date from t_sys_posfuncoper_record where up_flag='0'";
                object val = helper.GetObjectSingle(sql);
                if (val != null)
                {
                    DateTime tmp = DateTime.Now;
                    // If the value does not parse, TryParse sets tmp to DateTime.MinValue. The age
                    // test below then passes, so uploading is allowed.
                    DateTime.TryParse(val.ToString(), out tmp);
                    // Days counts only whole days. For example, an oldest record 14 days and 23
                    // hours old gives 14 and blocks upload, while one 15 days old allows it.
                    if (DateTime.Now.Subtract(tmp).Days >= 15)
                    {
                        return true;//15天后才开始上传
                    }
                    return false;
                }
                return false;
            }
            catch (Exception ex)
            {
                WriteUploadLog(path, "获取前台功能使用统计表", ex.Message.ToString());
            }
            finally
            {
                helper.CloseLite();
                helper = null;
            }
            return false;
        }
        public DataSet GetPosfuncoperRecord(string path)
        {
            DataSet ds = new DataSet();
            DataTable dt = null;
            DataTable dtRecord = null;
            SqlLiteHelper helper = new SqlLiteHelper();
            try
            {
                // When uploading is not yet allowed, the set holds a single empty table; otherwise
                // it holds two tables. The finally block still runs on this early return.
                if (!canUpload(path))
                {
                    dt = new DataTable();
                    ds.Tables.Add(dt);
                    return ds;
                }
                helper.ConnectionString = "Data Source=" + path + ";Emulator=True;Encoding=UTF8;";
                helper.OpenLite();
                // The first table totals hit_count per product_id and frm_code. The second holds
                // the raw rows, whose flow_id values UpdatePosfuncoperRecord uses to mark them.
                string act = @"SELECT product_id,frm_code,sum(hit_count) AS hit_count FROM t_sys_posfuncoper_record WHERE up_flag = '0' GROUP BY product_id,frm_code ";
                string detail = @"SELECT * FROM t_sys_posfuncoper_record WHERE up_flag = '0' ";
                dt = helper.Query(act);
                dtRecord = helper.Query(detail);
                ds.Tables.Add(dt);
                ds.Tables.Add(dtRecord);
            }
            catch (Exception ex)
            {
                WriteUploadLog(path, "获取前台功能使用统计表", ex.Message.ToString());
            }
            finally
            {
                helper.CloseLite();
                helper = null;
            }
            return ds;
        }
        public bool UpdatePosfuncoperRecord(DataTable dtFuncRecord, string path)
        {
            SqlLiteHelper helper = new SqlLiteHelper();
            try
            {
                helper.ConnectionString = "Data Source=" + path + ";Emulator=True;Encoding=UTF8;";
                helper.OpenLite();
                foreach (DataRow item in dtFuncRecord.Rows)
                {
                    // Marks each record by its flow_id with one UPDATE per row and no transaction,
                    // so a failure part way through leaves earlier rows marked.
                    string sqlstr = string.Format(@"UPDATE t_sys_posfuncoper_record SET up_flag = '1' WHERE flow_id = '{0}' ", EscapeSql(item["flow_id"].ToString()));
                    helper.ExecuteSql(sqlstr);
                }
            }
            catch (Exception ex)
            {
                WriteUploadLog(path, "更新前台功能使用统计表标志", ex.Message.ToString());
            }
            finally
            {
                helper.CloseLite();
                helper = null;
            }
            return true;
        }
        public string GetUploadLogUrl(string path)
        {
            string url = "";
            SqlLiteHelper helper = new SqlLiteHelper();
            try
            {
                helper.ConnectionString = "Data Source=" + path + ";Emulator=True;Encoding=UTF8;";
                helper.OpenLite();
                string sqlStr = @"select sys_var_value from t_sys_system where sys_var_id='ws_uploadLog'";
                // If the lookup gives null, ToString throws, the empty catch swallows it, and ""
                // is returned.
                url = helper.GetObjectSingle(sqlStr).ToString();
            }
            catch (Exception)
            {
            }
            finally
            {
                helper.CloseLite();
                helper = null;
            }
            return url;
        }
        public DataTable GetUploadInfo(string path)
        {
            // Starts as an empty table, so a failure before Query returns an empty table rather
            // than null.
            DataTable dt = new DataTable();
            SqlLiteHelper helper = new SqlLiteHelper();
            try
            {
                helper.ConnectionString = "Data Source=" + path + ";Emulator=True;Encoding=UTF8;";
                helper.OpenLite();
                string sqlStr = @"select * from t_uploadInfo where upload_flag=0";
                dt = helper.Query(sqlStr);
            }
            catch (Exception)
            {
            }
            finally
            {
                helper.CloseLite();
                helper = null;
            }
            return dt;
        }
        public bool updateUploadInfo(string fileName, string pos, string lockNum, string path, string updateTime, int flag)
        {
            SqlLiteHelper helper = new SqlLiteHelper();
            try
            {
                helper.ConnectionString = "Data Source=" + path + ";Emulator=True;Encoding=UTF8;";
                helper.OpenLite();
                // The three text keys and updateTime are quoted and escaped. flag is written as an
                // unquoted number; the true result does not show whether any row matched.
                string sqlStr = string.Format(@"update t_uploadInfo set upload_flag={4},update_time='{3}' where fileName='{0}'  and pos='{1}' and lockNum ='{2}'", EscapeSql(fileName), EscapeSql(pos), EscapeSql(lockNum), EscapeSql(updateTime), flag);
                helper.ExecuteSql(sqlStr);
            }
            catch (Exception)
            {
            }
            finally
            {
                helper.CloseLite();
                helper = null;
            }
            return true;
        }
        #region 飞利浦指静脉日志上传
        /// <summary>
        /// 获取需要上传pos端飞利浦指静脉日志列表
        /// </summary>
        public List<JalviNo.CalteNo.Entity.Cav.CavDetail> GetCavWithPayFlow(string dbPath)
        {
            SqlLiteHelper helper = new SqlLiteHelper();
            try
            {
                // Groups temporary payment rows with cav_flag '0' into one line per flow, branch,
                // time, POS and cashier, summing convert_amt, newest first.
                var NoUploadNowFlows = @"
select a.flow_no,a.branch_no,a.oper_date ,a.posid,a.cashier_no,sum( a.convert_amt ) as convert_amt
from t_temp_payflow a 
where 1=1 and a.cav_flag='0' 
group by a.flow_no,a.branch_no,a.oper_date ,a.posid,a.cashier_no
order by a.oper_date desc ";
                helper.ConnectionString = "Data Source=" + dbPath + ";Emulator=True;Encoding=UTF8;";
                helper.OpenLite();
                var noUploadNow = helper.Query(NoUploadNowFlows);

                // Runs the same grouping on t_cav_payflow, so each source gives one summed line
                // per flow.
                var UhavedUploadNowFlows = @"
select  a.flow_no,a.branch_no,a.oper_date ,a.posid,a.cashier_no,sum( a.convert_amt ) as convert_amt
from t_cav_payflow a 
where a.cav_flag='0' 
group by a.flow_no,a.branch_no,a.oper_date ,a.posid,a.cashier_no
order by a.oper_date desc ";
                var hasedUploadNow = helper.Query(UhavedUploadNowFlows);

                // Maps each grouped row to a CavDetail. branch_no is trimmed, then padded with
                // spaces or cut to exactly four characters. For example, "12" becomes "12  " and
                // "123456" becomes "1234".
                Func<DataTable, List<JalviNo.CalteNo.Entity.Cav.CavDetail>> funSet2modelList = (dt) =>
                {
                    var result = new List<JalviNo.CalteNo.Entity.Cav.CavDetail>();
                    if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {

                            var detail = new JalviNo.CalteNo.Entity.Cav.CavDetail()
                            {
                                flow_no = JalviNo.CalteNo.Common.SIString.TryStr(dt.Rows[i]["flow_no"]).Trim(),
                                oper_date = JalviNo.CalteNo.Common.SIString.TryDateTime(dt.Rows[i]["oper_date"]),
                                branch_no = JalviNo.CalteNo.Common.SIString.TryStr(dt.Rows[i]["branch_no"]).Trim().PadRight(4, " ".ToCharArray()[0]).Substring(0, 4),
                                posid = JalviNo.CalteNo.Common.SIString.TryStr(dt.Rows[i]["posid"]).Trim(),
                                cashier_no = JalviNo.CalteNo.Common.SIString.TryStr(dt.Rows[i]["cashier_no"]).Trim(),
                                convert_amt = JalviNo.CalteNo.Common.SIString.TryDec(dt.Rows[i]["convert_amt"]),
                            };
                            result.Add(detail);
                        }
                    }
                    return result;
                };

                var noUploadNowModes = new List<JalviNo.CalteNo.Entity.Cav.CavDetail>();
               var hasedUploadNowModes = new List<JalviNo.CalteNo.Entity.Cav.CavDetail>();

               var details = new List<JalviNo.CalteNo.Entity.Cav.CavDetail>();
                if (noUploadNow != null && noUploadNow.Rows != null && noUploadNow.Rows.Count > 0)
                {
                    noUploadNowModes = funSet2modelList(noUploadNow);
                    // The Substring(0, 4) here works because the mapper already made branch_no
                    // four characters long. The cav_type value records which source table the line
                    // came from.
                    noUploadNowModes.ForEach(p => { p.branch_no = p.branch_no.Substring(0, 4); p.cav_type =(int)JalviNo.CalteNo.Entity.Cav.CavUploadType.CurrentNoPayFlow; });
                    details.AddRange(noUploadNowModes);
                }
                if (hasedUploadNow != null && hasedUploadNow.Rows != null && hasedUploadNow.Rows.Count > 0)
                {
                    hasedUploadNowModes = funSet2modelList(hasedUploadNow);
                    hasedUploadNowModes.ForEach(p => { p.branch_no = p.branch_no.Substring(0, 4); p.cav_type = (int)JalviNo.CalteNo.Entity.Cav.CavUploadType.CurrentHasPayFlow; });
                    details.AddRange(hasedUploadNowModes);
                }
                // Lines from t_temp_payflow come first, then lines from t_cav_payflow, each in its
                // own newest-first order. An empty list means neither source had pending rows.
                return details;
            }
            catch (System.Exception ec)
            {
                // Unlike the other methods, errors are not logged here and go to the caller; the
                // finally block still closes the connection.
                throw ec;
            }
            finally
            {
                if (helper != null)
                {
                    helper.CloseLite();
                    helper = null;
                }
            }
        }

        #endregion

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // A null value is returned unchanged, and string.Format writes null as empty text, so
            // a null flow number becomes flow_no = ''. Other values have each single quote
            // doubled, for example a'b becomes a''b.
            if (value == null)
            {
                return value;
            }
            return value.Replace("'", "''");
        }
    }
}
