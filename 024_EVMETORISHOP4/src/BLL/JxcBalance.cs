using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.DAL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>The close both balances share (week and month tables hold the same columns).</summary>
    internal static class JxcBalance
    {
        public static bool Close(string table, DateTime begin, DateTime end, string branchNos, string period, ref string failed)
        {
            failed = "";
            int closed = 0;
            foreach (string branch in BdSql.Split(branchNos))
            {
                try
                {
                    // the day sums keep their day as yyyy-MM-dd text, which the period's bounds are compared with as text
                    var ps = new[] { BdSql.P("@b", branch), BdSql.P("@p", period), BdSql.P("@from", begin.ToString("yyyy-MM-dd")),
                                     BdSql.P("@to", end.Date.AddDays(1).ToString("yyyy-MM-dd")), BdSql.P("@end", end.Date) };
                    DBHelper.ExecuteSqlTran(new List<KeyValuePair<string, SqlParameter[]>>
                    {
                        new KeyValuePair<string, SqlParameter[]>("DELETE FROM " + table + " WHERE branch_no = @b AND oper_date = @p", ps),
                        new KeyValuePair<string, SqlParameter[]>(
                            "INSERT INTO " + table + " (branch_no, item_no, oper_date, start_date, end_date, init_qty, so_qty, so_amt, pos_qty, pos_amt, settle_qty, com_flag) " +
                            "SELECT @b, d.item_no, @p, @from, @end, ISNULL(p.settle_qty, 0), SUM(ISNULL(d.so_qty, 0)), SUM(ISNULL(d.so_amt, 0)), " +
                            "SUM(ISNULL(d.pos_qty, 0) - ISNULL(d.pos_ret_qty, 0)), SUM(ISNULL(d.pos_amt, 0) - ISNULL(d.pos_ret_amt, 0)), " +
                            "ISNULL(p.settle_qty, 0) - SUM(ISNULL(d.so_qty, 0) + ISNULL(d.pos_qty, 0) - ISNULL(d.pos_ret_qty, 0)), '0' " +
                            "FROM t_da_jxc_daysum d LEFT JOIN " + table + " p ON p.branch_no = @b AND p.item_no = d.item_no " +
                            "AND p.oper_date = (SELECT MAX(x.oper_date) FROM " + table + " x WHERE x.branch_no = @b AND x.oper_date < @p) " +
                            "WHERE d.branch_no = @b AND d.oper_date >= @from AND d.oper_date < @to GROUP BY d.item_no, p.settle_qty",
                            PagingHelper.Copy(ps)),
                        // the items of the period before that did not move in this one carry their stock over
                        new KeyValuePair<string, SqlParameter[]>(
                            "INSERT INTO " + table + " (branch_no, item_no, oper_date, start_date, end_date, init_qty, so_qty, so_amt, pos_qty, pos_amt, settle_qty, com_flag) " +
                            "SELECT @b, p.item_no, @p, @from, @end, p.settle_qty, 0, 0, 0, 0, p.settle_qty, '0' FROM " + table + " p WHERE p.branch_no = @b " +
                            "AND p.oper_date = (SELECT MAX(x.oper_date) FROM " + table + " x WHERE x.branch_no = @b AND x.oper_date < @p) " +
                            "AND NOT EXISTS (SELECT 1 FROM t_da_jxc_daysum d WHERE d.branch_no = @b AND d.item_no = p.item_no AND d.oper_date >= @from AND d.oper_date < @to)",
                            PagingHelper.Copy(ps))
                    });
                    closed++;
                }
                catch (SqlException ex)
                {
                    failed += (failed == "" ? "" : ",") + branch + ":" + ex.Message;
                }
            }
            return closed > 0;
        }
    }
}
