/*
 * Keeps a store's queue of numbers in t_qu_queue, its queue kinds in t_qu_info and its settings in
 * t_sys_branch_queue, all through parameterised SQL. Every public method goes through Query,
 * Execute or Scalar. Each of these opens and disposes its own repository, so no two statements
 * share a connection or a transaction. InsertQueue creates a number in state '0'. GetQueueWaitNum
 * counts the waiting numbers ahead of it, and UpdateQueueState moves it on. Requeue closes a
 * number's row with state '3' and adds a fresh waiting row under the same queue_no. Reads scoped
 * to today use the half-open window from midnight up to, but not including, the next midnight.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.WEBSERVICE.Model;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Infrastructure.Repositories;

namespace EVMETOR.ISHOP4.WEBSERVICE.BLL
{
    /// <summary>
    /// 排队叫号业务层 (021 QueueCallService): numbers taken per store and server, their states,
    /// the store's queue kinds and screen settings.
    /// </summary>
    public class QueueCallBll
    {
        /// <summary>
        /// Runs a text command and returns its rows as a DataTable; the repository is already
        /// disposed when the caller reads the table.
        /// </summary>
        private static DataTable Query(string sql, params SqlParameter[] param)
        {
            using (var repository = new EvmetorRepository())
            {
                return repository.Database.SqlQueryForDatatable(sql, CommandType.Text, param);
            }
        }

        /// <summary>
        /// Returns the affected row count that ExecuteSqlCommand reports; every caller passes
        /// SqlParameter objects through the object[] list.
        /// </summary>
        private static int Execute(string sql, params object[] param)
        {
            using (var repository = new EvmetorRepository())
            {
                return repository.Database.ExecuteSqlCommand(sql, param);
            }
        }

        /// <summary>
        /// Reads the first column of the first row; an empty result and a database NULL both come
        /// back as null, which callers turn into 0 or a fallback with ??.
        /// </summary>
        private static object Scalar(string sql, params SqlParameter[] param)
        {
            DataTable dt = Query(sql, param);
            return dt.Rows.Count == 0 || dt.Rows[0][0] == DBNull.Value ? null : dt.Rows[0][0];
        }

        /// <summary>
        /// Swaps null for DBNull.Value, because an SqlParameter whose Value is null is not sent as
        /// SQL NULL and the command fails for a missing parameter.
        /// </summary>
        private static object Db(object value)
        {
            return value ?? DBNull.Value;
        }

        /// <summary>
        /// 取号: a new number of the store and server for the sheet, the server number followed by
        /// today's sequence of that server (3 digits).
        /// </summary>
        public string InsertQueue(string sheet_no, string branch_no, string server_no)
        {
            // Today is read once so both bounds of the count belong to the same day.
            DateTime today = DateTime.Today;
            // Counts every row of this store and server taken today, including rows added by
            // Requeue, so each such row also moves the next number on; a null server_no is counted
            // and stored as the empty string.
            int count = Convert.ToInt32(Scalar("select count(*) from t_qu_queue where branch_no = @branch_no and server_no = @server_no and qu_time >= @d1 and qu_time < @d2",
                new SqlParameter("@branch_no", branch_no), new SqlParameter("@server_no", server_no ?? ""), new SqlParameter("@d1", today), new SqlParameter("@d2", today.AddDays(1))) ?? 0);
            // Example: server_no "B" with four rows today gives "B005"; past 999 the format keeps
            // all digits, so the next one is "B1000".
            string queueNo = (server_no ?? "") + (count + 1).ToString("000");
            // The new row starts in state '0', the waiting state that GetQueueWaitNum and the
            // validState check of GetQueueByNo look for.
            Execute("insert into t_qu_queue (queue_no, sheet_no, branch_no, server_no, state, qu_time) values (@queue_no, @sheet_no, @branch_no, @server_no, '0', @qu_time)",
                new SqlParameter("@queue_no", queueNo), new SqlParameter("@sheet_no", Db(sheet_no)), new SqlParameter("@branch_no", Db(branch_no)),
                new SqlParameter("@server_no", server_no ?? ""), new SqlParameter("@qu_time", DateTime.Now));
            return queueNo;
        }

        /// <summary>
        /// 今日排队: the numbers taken today, all stores.
        /// </summary>
        public DataTable GetQueueInfo()
        {
            return Query("select * from t_qu_queue where qu_time >= @d1 and qu_time < @d2 order by flow_id",
                new SqlParameter("@d1", DateTime.Today), new SqlParameter("@d2", DateTime.Today.AddDays(1)));
        }

        public string GetQueueSetting(string branch_no, string var_id)
        {
            object value = Scalar("select var_value from t_sys_branch_queue where branch_no = @branch_no and var_id = @var_id",
                new SqlParameter("@branch_no", branch_no), new SqlParameter("@var_id", var_id));
            // A missing row and a stored NULL both give null, which GetSysValue takes as "not set
            // for this store".
            return value == null ? null : value.ToString();
        }

        public int SetQueueSetting(string branch_no, string var_id, string var_value)
        {
            // Update first and insert only when no row matched; an inserted row gets NULL for
            // var_name and memo, and the return is the row count of whichever command ran last.
            int rows = Execute("update t_sys_branch_queue set var_value = @var_value where branch_no = @branch_no and var_id = @var_id",
                new SqlParameter("@var_value", Db(var_value)), new SqlParameter("@branch_no", branch_no), new SqlParameter("@var_id", var_id));
            if (rows == 0)
            {
                rows = AddSysParam(new t_sys_branch_queue { branch_no = branch_no, var_id = var_id, var_value = var_value });
            }
            return rows;
        }

        public DataTable GetQuInfo(string branchNo)
        {
            return Query("select * from t_qu_info where branch_no = @branch_no order by qu_no", new SqlParameter("@branch_no", branchNo));
        }

        /// <summary>
        /// 今日储值服务: the stored-service records of the store today (shown beside the queue).
        /// </summary>
        public DataTable GetVipStoredFlow(string branchNo)
        {
            return Query("select * from t_rm_vip_stored where branch_no = @branch_no and oper_date >= @d1 and oper_date < @d2 order by flow_id",
                new SqlParameter("@branch_no", branchNo), new SqlParameter("@d1", DateTime.Today), new SqlParameter("@d2", DateTime.Today.AddDays(1)));
        }

        /// <summary>
        /// 保存号段: the store's queue kinds become the list given.
        /// </summary>
        public int SaveQuInfo(List<t_qu_info> listQueue, string branch_no)
        {
            // The store's existing kinds are deleted before the list is inserted, each in its own
            // command, so a failure part way leaves only the kinds inserted so far.
            Execute("delete from t_qu_info where branch_no = @branch_no", new SqlParameter("@branch_no", branch_no));
            int rows = 0;
            // A null list just clears the store's kinds; the return counts inserted rows only.
            foreach (t_qu_info info in listQueue ?? new List<t_qu_info>())
            {
                rows += Execute("insert into t_qu_info (branch_no, qu_no, qu_name, server_no, memo) values (@branch_no, @qu_no, @qu_name, @server_no, @memo)",
                    new SqlParameter("@branch_no", branch_no), new SqlParameter("@qu_no", Db(info.qu_no)), new SqlParameter("@qu_name", Db(info.qu_name)),
                    new SqlParameter("@server_no", Db(info.server_no)), new SqlParameter("@memo", Db(info.memo)));
            }
            return rows;
        }

        /// <summary>
        /// 查号: today's row of a number; validQuTime keeps it only when taken within QueueDuration
        /// minutes, validState only while it is waiting.
        /// </summary>
        public DataTable GetQueueByNo(string queueNo, bool validQuTime, bool validState, int QueueDuration)
        {
            string sql = "select * from t_qu_queue where queue_no = @queue_no and qu_time >= @d1";
            // Example: QueueDuration 30 at 10:00 admits rows taken from 9:30 on, and shortly after
            // midnight this window reaches back into the previous day; without validQuTime the
            // bound is midnight today.
            DateTime from = validQuTime ? DateTime.Now.AddMinutes(-QueueDuration) : DateTime.Today;
            if (validState)
            {
                sql += " and state = '0'";
            }
            // Newest row first, so after a Requeue the waiting copy comes before the closed one.
            return Query(sql + " order by flow_id desc", new SqlParameter("@queue_no", queueNo), new SqlParameter("@d1", from));
        }

        /// <summary>
        /// 排队查询: the numbers taken between two dates (whole days), of a number and a state when given.
        /// </summary>
        public DataTable GetQueueByNo(string queueNo, string state, DateTime startDate, DateTime endDate)
        {
            // An empty queue_no or state turns that filter off, and null is sent as empty; endDate
            // counts as a whole day, so equal start and end dates cover that one day.
            return Query("select * from t_qu_queue where qu_time >= @d1 and qu_time < @d2 and (@queue_no = '' or queue_no = @queue_no) and (@state = '' or state = @state) order by flow_id",
                new SqlParameter("@d1", startDate.Date), new SqlParameter("@d2", endDate.Date.AddDays(1)),
                new SqlParameter("@queue_no", queueNo ?? ""), new SqlParameter("@state", state ?? ""));
        }

        /// <summary>
        /// 等候人数: the numbers of the store and server still waiting before queue_no today.
        /// </summary>
        public int GetQueueWaitNum(string branch_no, string server_no, string queue_no)
        {
            // The bound is the newest flow_id of queue_no in this store today, from any server,
            // and the count is the waiting rows of the given server below it; when queue_no has no
            // row today, coalesce makes the bound 0.
            return Convert.ToInt32(Scalar("select count(*) from t_qu_queue where branch_no = @branch_no and server_no = @server_no and state = '0' and qu_time >= @d1 and flow_id < (select coalesce(max(flow_id), 0) from t_qu_queue where branch_no = @branch_no and queue_no = @queue_no and qu_time >= @d1)",
                new SqlParameter("@branch_no", branch_no), new SqlParameter("@server_no", server_no ?? ""), new SqlParameter("@queue_no", queue_no), new SqlParameter("@d1", DateTime.Today)) ?? 0);
        }

        public int UpdateQueueState(long flowId, string state)
        {
            // Returns 0 when no row has this flow_id; state is written as given, without checks.
            return Execute("update t_qu_queue set state = @state where flow_id = @flow_id", new SqlParameter("@state", state), new SqlParameter("@flow_id", flowId));
        }

        /// <summary>
        /// 重新排队: the number goes to the end of the line, waiting again.
        /// </summary>
        public int Requeue(t_qu_queue queue)
        {
            // Closes the old row as '3' in its own command, then inserts a copy with the current
            // time and state '0'; only the insert's row count is returned.
            Execute("update t_qu_queue set state = '3' where flow_id = @flow_id", new SqlParameter("@flow_id", queue.flow_id));
            return Execute("insert into t_qu_queue (queue_no, sheet_no, branch_no, server_no, state, qu_time, memo) values (@queue_no, @sheet_no, @branch_no, @server_no, '0', @qu_time, @memo)",
                new SqlParameter("@queue_no", Db(queue.queue_no)), new SqlParameter("@sheet_no", Db(queue.sheet_no)), new SqlParameter("@branch_no", Db(queue.branch_no)),
                new SqlParameter("@server_no", queue.server_no ?? ""), new SqlParameter("@qu_time", DateTime.Now), new SqlParameter("@memo", Db(queue.memo)));
        }

        public object GetQueueState(long flowId)
        {
            // Null when the flow_id is missing or its state is NULL.
            return Scalar("select state from t_qu_queue where flow_id = @flow_id", new SqlParameter("@flow_id", flowId));
        }

        /// <summary>
        /// 参数值: the store's queue setting, else the system setting of the same id.
        /// </summary>
        public object GetSysValue(string id, string branchNo)
        {
            // Only a null from GetQueueSetting falls through, so an empty string stored for the
            // store still wins over the system value.
            return GetQueueSetting(branchNo, id) ?? new PosServiceBll().GetSystemValue(id, null);
        }

        public int AddSysParam(t_sys_branch_queue sysParam)
        {
            return Execute("insert into t_sys_branch_queue (branch_no, var_id, var_name, var_value, memo) values (@branch_no, @var_id, @var_name, @var_value, @memo)",
                new SqlParameter("@branch_no", sysParam.branch_no), new SqlParameter("@var_id", sysParam.var_id), new SqlParameter("@var_name", Db(sysParam.var_name)),
                new SqlParameter("@var_value", Db(sysParam.var_value)), new SqlParameter("@memo", Db(sysParam.memo)));
        }

        public DataTable GetSysValues(string branchNo, params string[] ids)
        {
            // A null or empty id list reads every setting of the store.
            ids = ids ?? new string[0];
            var param = new List<SqlParameter> { new SqlParameter("@branch_no", branchNo) };
            // Each id becomes its own parameter, added to param as a side effect, and ToList runs
            // that before param is turned into an array; example: ids x and y give "var_id in
            // (@id0, @id1)".
            var names = ids.Select((id, i) => { param.Add(new SqlParameter("@id" + i, id)); return "@id" + i; }).ToList();
            string sql = "select var_id, var_value from t_sys_branch_queue where branch_no = @branch_no";
            if (names.Count > 0)
            {
                sql += " and var_id in (" + string.Join(", ", names) + ")";
            }
            return Query(sql + " order by var_id", param.ToArray());
        }

        public DataTable GetOperatorInfo(string operId)
        {
            return Query("select oper_id, oper_name, oper_status, oper_type, branch_no from t_sys_operator where oper_id = @oper_id", new SqlParameter("@oper_id", operId));
        }

        public DataTable GetBranchInfo(string branchNo)
        {
            return Query("select * from t_bd_branch_info where branch_no = @branch_no", new SqlParameter("@branch_no", branchNo));
        }

        public DataTable GetBranchList()
        {
            // No parameters are passed, so Query gets an empty array.
            return Query("select * from t_bd_branch_info order by branch_no");
        }
    }
}
