using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.DAL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 进销存月结 (t_da_jxc_month): closes a month (period yyyyMM) per branch and item from the day sums
    /// (t_da_jxc_daysum) and the sheets approved in it; the opening quantity is the closing quantity of the month before, the
    /// closing one opening + purchases and deliveries in - deliveries out, losses and sales. Also the branch lists the balance pages offer.
    /// </summary>
    public class JxcMonthBLL
    {
        /// <summary>
        /// Head office: "ALL" and every branch; any other login: itself.
        /// </summary>
        public DataTable GetBranchList(string loginBranchNo)
        {
            if ((loginBranchNo ?? "").Trim() == "0000")
            {
                return WithAll(DBHelper.GetData("SELECT branch_no, branch_name FROM t_bd_branch_info ORDER BY branch_no"));
            }
            return DBHelper.GetData("SELECT branch_no, branch_name FROM t_bd_branch_info WHERE branch_no = @b", BdSql.P("@b", loginBranchNo.Trim()));
        }

        /// <summary>An area operator at head office: "ALL" and the branches of the area.</summary>
        public DataTable GetBranchListByAreaNo(string areaNo, string loginBranchNo)
        {
            return WithAll(DBHelper.GetData("SELECT branch_no, branch_name FROM t_bd_branch_info WHERE branch_clsno LIKE @area ORDER BY branch_no",
                BdSql.P("@area", (areaNo ?? "").Trim() + "%")));
        }

        /// <summary>A chain head (trade type 1): "ALL", itself and the branches under it.</summary>
        public DataTable GetChainMainBranchList(string loginBranchNo)
        {
            return WithAll(DBHelper.GetData("SELECT branch_no, branch_name FROM t_bd_branch_info WHERE branch_no = @b OR branch_header = @b ORDER BY branch_no",
                BdSql.P("@b", (loginBranchNo ?? "").Trim())));
        }

        /// <summary>Every branch.</summary>
        public DataTable GetBranchInfo()
        {
            return DBHelper.GetData("SELECT branch_no, branch_name FROM t_bd_branch_info ORDER BY branch_no");
        }

        internal static DataTable WithAll(DataTable dt)
        {
            if (dt.Rows.Count > 1)
            {
                DataRow all = dt.NewRow();
                all["branch_no"] = "ALL";
                all["branch_name"] = "全部机构";
                dt.Rows.InsertAt(all, 0);
            }
            return dt;
        }

        /// <summary>The month's closed rows of the branch, or of any branch for "ALL" (none when the month is not closed there).</summary>
        public DataTable GetMonthInfo(string monthly, string branchNo)
        {
            return DBHelper.GetData("SELECT branch_no, oper_date, MIN(start_date) AS start_date, MAX(end_date) AS end_date, COUNT(*) AS item_count " +
                                    "FROM t_da_jxc_month WHERE oper_date = @m AND (branch_no = @b OR @b = 'ALL') GROUP BY branch_no, oper_date",
                BdSql.P("@m", (monthly ?? "").Trim()), BdSql.P("@b", (branchNo ?? "").Trim()));
        }

        /// <summary>
        /// Closes the month for each branch of the list ("0001,0002,"), replacing an earlier close of that month. The
        /// branches that failed are listed in <paramref name="failed"/>; true when at least one branch was closed.
        /// </summary>
        public bool MonthBanlace(DateTime begin, DateTime end, string branchNos, string monthly, ref string failed)
        {
            return JxcBalance.Close("t_da_jxc_month", begin, end, branchNos, monthly, ref failed);
        }
    }
}
