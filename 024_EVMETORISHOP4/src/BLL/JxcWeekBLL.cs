using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.DAL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 进销存周结 (t_da_jxc_week, period = the week tag) and 重算 of a branch's day sums (t_da_jxc_daysum) from its POS sale
    /// flows, with the days waiting for a rerun (t_sys_modifydaysum).
    /// </summary>
    public class JxcWeekBLL
    {
        private readonly JxcMonthBLL _month = new JxcMonthBLL();

        public DataTable GetBranchList(string loginBranchNo)
        {
            return _month.GetBranchList(loginBranchNo);
        }

        public DataTable GetBranchListByAreaNo(string areaNo, string loginBranchNo)
        {
            return _month.GetBranchListByAreaNo(areaNo, loginBranchNo);
        }

        /// <summary>The branches whose day sums can be rerun: head office every branch, else the login branch.</summary>
        public DataTable GetBranchListJxc(string loginBranchNo)
        {
            if ((loginBranchNo ?? "").Trim() == "0000")
            {
                return _month.GetBranchInfo();
            }
            return DBHelper.GetData("SELECT branch_no, branch_name FROM t_bd_branch_info WHERE branch_no = @b", BdSql.P("@b", loginBranchNo.Trim()));
        }

        /// <summary>The days waiting for a rerun per branch (within the granted branches, a quoted list; all when null).</summary>
        public DataTable GetLosLog(string grantBranches)
        {
            var ps = new List<SqlParameter>();
            string sql = "SELECT branch_no, '需重算日期：' + MIN(oper_date) + ' 至 ' + MAX(oper_date) AS memo FROM t_sys_modifydaysum WHERE ISNULL(runflag, '0') = '0'";
            if (!string.IsNullOrEmpty(grantBranches))
            {
                sql += " AND branch_no IN (" + BdSql.In("g", BdSql.Split(grantBranches), ps) + ")";
            }
            return DBHelper.GetData(sql + " GROUP BY branch_no ORDER BY branch_no", ps.ToArray());
        }

        /// <summary>
        /// Rebuilds the branch's POS day sums from <paramref name="startDate"/> on out of its sale flows and marks its waiting
        /// days done. False (with the reason) when there was nothing to rebuild.
        /// </summary>
        public bool JxcBranchWeekBanlace(string branchNo, string startDate, ref string message)
        {
            DateTime from;
            if (!DateTime.TryParse(startDate, out from))
            {
                message = "重算日期无效";
                return false;
            }
            var ps = new[] { BdSql.P("@b", (branchNo ?? "").Trim()), BdSql.P("@from", from.Date) };
            int rows = DBHelper.ExecuteSqlTran(new List<KeyValuePair<string, SqlParameter[]>>
            {
                new KeyValuePair<string, SqlParameter[]>("DELETE FROM t_da_jxc_daysum WHERE branch_no = @b AND oper_date >= @from", ps),
                new KeyValuePair<string, SqlParameter[]>(
                    "INSERT INTO t_da_jxc_daysum (branch_no, item_no, oper_date, so_qty, so_amt, pos_qty, pos_amt, pos_ret_qty, pos_ret_amt) " +
                    "SELECT branch_no, item_no, CONVERT(varchar(10), oper_date, 23), 0, 0, " +
                    "SUM(CASE WHEN sell_way = 'B' THEN 0 ELSE sale_qnty END), SUM(CASE WHEN sell_way = 'B' THEN 0 ELSE sale_money END), " +
                    "SUM(CASE WHEN sell_way = 'B' THEN sale_qnty ELSE 0 END), SUM(CASE WHEN sell_way = 'B' THEN sale_money ELSE 0 END) " +
                    "FROM t_rm_saleflow WHERE branch_no = @b AND oper_date >= @from GROUP BY branch_no, item_no, CONVERT(varchar(10), oper_date, 23)",
                    PagingHelper.Copy(ps)),
                new KeyValuePair<string, SqlParameter[]>("UPDATE t_sys_modifydaysum SET runflag = '1' WHERE branch_no = @b AND oper_date >= @from",
                    PagingHelper.Copy(new[] { BdSql.P("@b", (branchNo ?? "").Trim()), BdSql.P("@from", from.ToString("yyyy-MM-dd")) }))
            });
            message = rows > 0 ? "" : "无数据需要重算";
            return rows > 0;
        }

        /// <summary>Records the rerun: the branch's last rerun date (system value "&lt;branch&gt;_rerundate") and the operator log.</summary>
        public void UpOperatorLog(string branchNo)
        {
            PubClass.SetSystemValue((branchNo ?? "").Trim() + "_rerundate", DateTime.Today.ToString("yyyy-MM-dd"));
            PubClass.GetOperLog("重算", "机构[" + branchNo + "]进销存重算", "U", "重算成功", "t_da_jxc_daysum", "后台数据库日志");
        }

        /// <summary>Closes the week (tag <paramref name="weekTag"/>) for each branch of the list; see <see cref="JxcMonthBLL.MonthBanlace"/>.</summary>
        public bool WeekBanlace(DateTime begin, DateTime end, string branchNos, string weekTag, ref string failed)
        {
            return JxcBalance.Close("t_da_jxc_week", begin, end, branchNos, weekTag, ref failed);
        }
    }
}
