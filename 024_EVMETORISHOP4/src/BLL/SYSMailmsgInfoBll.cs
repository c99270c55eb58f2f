using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 系统公告: notices from one store to others (t_sys_mailmsg_info, a row per receiving store) and the
    /// stores' read marks (t_sys_mailmsg_log: msg_id = the notice's flow_id, oper_id = the reading store).
    /// </summary>
    public class SYSMailmsgInfoBll
    {
        /// <summary>One notice with the receiving store's name (msg_branchName).</summary>
        public DataTable GetMailMsg(string flowId)
        {
            return DBHelper.GetData("select m.*, b.branch_name as msg_branchName from t_sys_mailmsg_info m left join t_bd_branch_info b on b.branch_no = m.msg_branch "
                + "where m.flow_id = @flow_id", new SqlParameter("@flow_id", Id(flowId)));
        }

        /// <summary>Marks the notice read by the store (once).</summary>
        public bool SetHasRead(string flowId, string branchNo)
        {
            return DBHelper.ExecuteSql("insert into t_sys_mailmsg_log (msg_id, msg_flag, oper_id, oper_date) select @msg_id, '1', @branch_no, @oper_date "
                + "where not exists (select 1 from t_sys_mailmsg_log where msg_id = @msg_id and oper_id = @branch_no)",
                new SqlParameter("@msg_id", Id(flowId)), new SqlParameter("@branch_no", branchNo), new SqlParameter("@oper_date", DateTime.Now)) >= 0;
        }

        /// <summary>Sends the notice to each store of the list (numbers joined with ','), all or none.</summary>
        public bool InsertMailMsg(t_sys_mailmsg_info info, string branchNos)
        {
            var statements = (branchNos ?? string.Empty).Split(',').Select(b => b.Trim()).Where(b => b.Length > 0).Distinct()
                .Select(branch => new KeyValuePair<string, SqlParameter[]>("insert into t_sys_mailmsg_info (msg_branch, msg_oper, msg_subject, msg_detail, msg_from, oper_id, oper_date, com_flag) "
                    + "values (@msg_branch, @msg_oper, @msg_subject, @msg_detail, @msg_from, @oper_id, @oper_date, '0')", new[]
                    {
                        new SqlParameter("@msg_branch", branch), new SqlParameter("@msg_oper", (object)info.msg_oper ?? DBNull.Value),
                        new SqlParameter("@msg_subject", (object)info.msg_subject ?? DBNull.Value), new SqlParameter("@msg_detail", (object)info.msg_detail ?? DBNull.Value),
                        new SqlParameter("@msg_from", (object)info.msg_from ?? DBNull.Value), new SqlParameter("@oper_id", (object)info.oper_id ?? DBNull.Value),
                        new SqlParameter("@oper_date", info.oper_date ?? DateTime.Now)
                    })).ToList();
            return statements.Count > 0 && DBHelper.ExecuteSqlTran(statements) == statements.Count;
        }

        /// <summary>
        /// The notices the store received or sent, newest first, with read_flag 1 once the store read them.
        /// </summary>
        public void GetMailMsgList(PagingBase page, string branchNo, string operId)
        {
            PagingHelper.Fill(page, "select m.flow_id, m.msg_subject, m.msg_from, f.branch_name as msg_from_name, m.msg_branch, b.branch_name as msg_branchName, m.oper_id, "
                + "m.oper_date, case when exists (select 1 from t_sys_mailmsg_log l where l.msg_id = m.flow_id and l.oper_id = @branch_no) then '1' else '0' end as read_flag "
                + "from t_sys_mailmsg_info m left join t_bd_branch_info b on b.branch_no = m.msg_branch left join t_bd_branch_info f on f.branch_no = m.msg_from "
                + "where m.msg_branch = @branch_no or m.msg_from = @branch_no", "oper_date desc", new SqlParameter("@branch_no", branchNo ?? string.Empty));
        }

        /// <summary>Deletes the notices of the ids (joined with ',') with their read marks; the rows deleted.</summary>
        public int DelMailMsg(string flowIds)
        {
            var ids = (flowIds ?? string.Empty).Split(',').Select(i => i.Trim().Trim('\'')).Where(i => i.Length > 0).Select(Id).ToList();
            if (ids.Count == 0)
            {
                return 0;
            }
            string list = string.Join(", ", ids.Select((i, n) => "@id" + n));
            Func<SqlParameter[]> param = () => ids.Select((i, n) => new SqlParameter("@id" + n, i)).ToArray();
            DBHelper.ExecuteSql("delete from t_sys_mailmsg_log where msg_id in (" + list + ")", param());
            return DBHelper.ExecuteSql("delete from t_sys_mailmsg_info where flow_id in (" + list + ")", param());
        }

        private static decimal Id(string flowId)
        {
            decimal id;
            return decimal.TryParse((flowId ?? string.Empty).Trim(), out id) ? id : -1;
        }
    }
}
