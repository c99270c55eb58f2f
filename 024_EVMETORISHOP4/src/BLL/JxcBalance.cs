/*
 * Closes a stock balance period for each branch in a list. For each branch it runs one transaction
 * that deletes the period's rows from the given week or month table. It then inserts one row per
 * item, built from four sources: the previous period's closing stock, the day sums, approved PI
 * and RO purchase sheets, and approved DI, DO and JO stock sheets. A branch that fails is added to
 * failed and the loop moves on. The result reports whether at least one branch was closed.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.DAL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>The close both balances share (week and month tables hold the same columns).</summary>
    internal static class JxcBalance
    {
        /// <summary>
        /// table is spliced into the SQL text three times, so it must name a table with the balance
        /// columns. period is the oper_date value written to the new rows, and is also compared
        /// with earlier rows to find the opening stock.
        /// </summary>
        public static bool Close(string table, DateTime begin, DateTime end, string branchNos, string period, ref string failed)
        {
            failed = "";
            int closed = 0;
            // Each branch gets its own transaction, so a failure in one branch leaves the branches
            // already closed in place.
            foreach (string branch in BdSql.Split(branchNos))
            {
                try
                {
                    // the day sums keep their day as yyyy-MM-dd text, which the period's bounds are compared with as text
                    var ps = new[] { BdSql.P("@b", branch), BdSql.P("@p", period), BdSql.P("@from", begin.ToString("yyyy-MM-dd")),
                                     BdSql.P("@to", end.Date.AddDays(1).ToString("yyyy-MM-dd")), BdSql.P("@end", end.Date),
                                     BdSql.P("@fromDay", begin.Date), BdSql.P("@toDay", end.Date.AddDays(1)) };
                    // The delete comes first and shares the transaction with the insert. Closing
                    // the same period again replaces its rows instead of doubling them, and a
                    // failed insert rolls the delete back. @to and @toDay are the day after end,
                    // so each range includes all of end's day and excludes the next one. Opening
                    // stock comes from the largest earlier oper_date. For example, opening 10,
                    // purchases 5, deliveries in 2, deliveries out 1, losses 1, orders 3 and POS 4
                    // give a closing settle_qty of 8.
                    DBHelper.ExecuteSqlTran(new List<KeyValuePair<string, SqlParameter[]>>
                    {
                        new KeyValuePair<string, SqlParameter[]>("DELETE FROM " + table + " WHERE branch_no = @b AND oper_date = @p", ps),
                        // each item of the period before, of the day sums and of the sheets approved in the period: the stock it opened
                        // with, its sales, its purchases (PI less RO), deliveries in (DI) and out (DO) and losses (JO), and the stock it closes at
                        new KeyValuePair<string, SqlParameter[]>(
                            "INSERT INTO " + table + " (branch_no, item_no, oper_date, start_date, end_date, init_qty, so_qty, so_amt, pos_qty, pos_amt, " +
                            "pi_qty, pi_amt, mi_qty, mi_amt, mo_qty, mo_amt, oo_qty, oo_amt, settle_qty, com_flag) " +
                            "SELECT @b, item_no, @p, @from, @end, SUM(init_qty), SUM(so_qty), SUM(so_amt), SUM(pos_qty), SUM(pos_amt), SUM(pi_qty), SUM(pi_amt), " +
                            "SUM(mi_qty), SUM(mi_amt), SUM(mo_qty), SUM(mo_amt), SUM(oo_qty), SUM(oo_amt), " +
                            "SUM(init_qty + pi_qty + mi_qty - mo_qty - oo_qty - so_qty - pos_qty), '0' FROM (" +
                            "SELECT p.item_no, ISNULL(p.settle_qty, 0) AS init_qty, 0 AS so_qty, 0 AS so_amt, 0 AS pos_qty, 0 AS pos_amt, 0 AS pi_qty, 0 AS pi_amt, " +
                            "0 AS mi_qty, 0 AS mi_amt, 0 AS mo_qty, 0 AS mo_amt, 0 AS oo_qty, 0 AS oo_amt FROM " + table + " p WHERE p.branch_no = @b " +
                            "AND p.oper_date = (SELECT MAX(x.oper_date) FROM " + table + " x WHERE x.branch_no = @b AND x.oper_date < @p) " +
                            "UNION ALL SELECT d.item_no, 0, ISNULL(d.so_qty, 0), ISNULL(d.so_amt, 0), ISNULL(d.pos_qty, 0) - ISNULL(d.pos_ret_qty, 0), " +
                            "ISNULL(d.pos_amt, 0) - ISNULL(d.pos_ret_amt, 0), 0, 0, 0, 0, 0, 0, 0, 0 " +
                            "FROM t_da_jxc_daysum d WHERE d.branch_no = @b AND d.oper_date >= @from AND d.oper_date < @to " +
                            "UNION ALL SELECT d.item_no, 0, 0, 0, 0, 0, (CASE m.trans_no WHEN 'PI' THEN 1 ELSE -1 END) * ISNULL(d.real_qty, 0), " +
                            "(CASE m.trans_no WHEN 'PI' THEN 1 ELSE -1 END) * ISNULL(d.sub_amt, 0), 0, 0, 0, 0, 0, 0 " +
                            "FROM t_pm_sheet_master m JOIN t_pm_sheet_detail d ON d.sheet_no = m.sheet_no WHERE m.branch_no = @b AND m.trans_no IN ('PI', 'RO') " +
                            "AND m.approve_flag = '1' AND m.work_date >= @fromDay AND m.work_date < @toDay " +
                            "UNION ALL SELECT d.item_no, 0, 0, 0, 0, 0, 0, 0, " +
                            "CASE m.trans_no WHEN 'DI' THEN ISNULL(d.real_qty, 0) ELSE 0 END, CASE m.trans_no WHEN 'DI' THEN ISNULL(d.sub_amt, 0) ELSE 0 END, " +
                            "CASE m.trans_no WHEN 'DO' THEN ISNULL(d.real_qty, 0) ELSE 0 END, CASE m.trans_no WHEN 'DO' THEN ISNULL(d.sub_amt, 0) ELSE 0 END, " +
                            "CASE m.trans_no WHEN 'JO' THEN ISNULL(d.real_qty, 0) ELSE 0 END, CASE m.trans_no WHEN 'JO' THEN ISNULL(d.sub_amt, 0) ELSE 0 END " +
                            "FROM t_im_sheet_master m JOIN t_im_sheet_detail d ON d.sheet_no = m.sheet_no WHERE m.branch_no = @b AND m.trans_no IN ('DI', 'DO', 'JO') " +
                            "AND m.approve_flag = '1' AND m.work_date >= @fromDay AND m.work_date < @toDay) i GROUP BY item_no",
                            PagingHelper.Copy(ps))
                    });
                    // The branch is counted only after the transaction call has returned without
                    // an exception.
                    closed++;
                }
                catch (SqlException ex)
                {
                    // Only SqlException is caught, and any other exception ends the whole loop.
                    // Messages are joined as "branch:message" with commas, for example
                    // "B1:msg,B2:msg".
                    failed += (failed == "" ? "" : ",") + branch + ":" + ex.Message;
                }
            }
            // The result is true if any branch closed, even when others are listed in failed. An
            // empty branch list gives false with failed empty.
            return closed > 0;
        }
    }
}
