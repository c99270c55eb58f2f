/*
 * Lists the DO sheets of t_im_sheet_master with the sending and receiving branch names, filtered
 * by whichever conditions are present. The method builds one parameterized query, appending a
 * clause and its parameter per condition, and hands it to PagingHelper.Fill with the page.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL.Adm
{
    /// <summary>
    /// 门店配送信息: the 配送出库 (DO) sheets sent to a branch, for the branch to follow its deliveries.
    /// </summary>
    public class DIInformationBll
    {
        /// <summary>
        /// Conditions: branch_no (the receiving branch; head office "0000" sees all), sheet_no, outBranch_no (the sending
        /// branch) and orderStatus.
        /// </summary>
        public PagingBase GetBranchDIInfo(PagingBase page, Dictionary<string, string> conditions)
        {
            var ps = new List<SqlParameter>();
            // Both joins are LEFT JOINs, so a sheet whose branch number has no branch row is still
            // listed, with a null name.
            string sql = "SELECT m.sheet_no, m.voucher_no, m.branch_no AS out_branch_no, o.branch_name AS out_branch_name, m.d_branch_no, " +
                         "d.branch_name AS d_branch_name, m.sheet_amt, m.order_status, m.approve_flag, m.oper_id, m.oper_date, m.work_date, m.memo " +
                         "FROM t_im_sheet_master m LEFT JOIN t_bd_branch_info o ON o.branch_no = m.branch_no " +
                         "LEFT JOIN t_bd_branch_info d ON d.branch_no = m.d_branch_no WHERE m.trans_no = 'DO'";
            string value;
            // An absent, empty or "0000" branch adds no filter; the value is trimmed first, so "
            // 0000 " also means head office.
            if (conditions.TryGetValue("branch_no", out value) && !string.IsNullOrEmpty(value) && value.Trim() != "0000")
            {
                sql += " AND m.d_branch_no = @branch_no";
                ps.Add(BdSql.P("@branch_no", value.Trim()));
            }
            if (conditions.TryGetValue("sheet_no", out value) && !string.IsNullOrEmpty(value))
            {
                sql += " AND m.sheet_no LIKE @sheet_no";
                // A contains-match: "12" finds any sheet number holding 12.
                ps.Add(BdSql.P("@sheet_no", "%" + value.Trim() + "%"));
            }
            if (conditions.TryGetValue("outBranch_no", out value) && !string.IsNullOrEmpty(value))
            {
                sql += " AND m.branch_no = @out_branch_no";
                ps.Add(BdSql.P("@out_branch_no", value.Trim()));
            }
            // An absent or empty value, or "-1", adds no status filter.
            if (conditions.TryGetValue("orderStatus", out value) && !string.IsNullOrEmpty(value) && value != "-1")
            {
                // A null order_status compares as '0', so asking for "0" also finds sheets with no
                // status.
                sql += " AND ISNULL(m.order_status, '0') = @order_status";
                ps.Add(BdSql.P("@order_status", value.Trim()));
            }
            PagingHelper.Fill(page, sql, "sheet_no", ps.ToArray());
            return page;
        }
    }
}
