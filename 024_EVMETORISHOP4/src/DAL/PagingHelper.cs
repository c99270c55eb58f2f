using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.DAL
{
    /// <summary>
    /// 分页: runs a query for a PagingBase. The query is wrapped as a derived table, the page's FiltrateWhere
    /// and OrderStr apply to its columns; RowCount is the count of all matching rows, ResultDt holds the
    /// page (or every row when GeAllData), and each DicSum key that names a result column gets that column's
    /// total over all matching rows.
    /// </summary>
    public static class PagingHelper
    {
        public static void Fill(PagingBase page, string sql, string defaultOrder, params SqlParameter[] param)
        {
            string where = string.IsNullOrWhiteSpace(page.FiltrateWhere) ? "" : " where " + page.FiltrateWhere;
            string from = " from (" + sql + ") t" + where;
            string order = !string.IsNullOrWhiteSpace(page.OrderStr) ? page.OrderStr : defaultOrder;
            string rowsSql = "select *" + from;
            if (!page.GeAllData && page.PageSize > 0)
            {
                int index = Math.Max(page.PageIndex, 0);
                rowsSql += " order by " + order + " offset " + (index * page.PageSize) + " rows fetch next " + page.PageSize + " rows only";
            }
            else if (!string.IsNullOrWhiteSpace(order))
            {
                rowsSql += " order by " + order;
            }
            page.ResultDt = DBHelper.GetData(rowsSql, Copy(param));

            var sums = (page.DicSum ?? new Dictionary<string, decimal>()).Keys
                .Where(k => page.ResultDt.Columns.Contains(k)).ToList();
            string totalSql = "select count(1)" + string.Concat(sums.Select((k, i) => ", sum([" + k + "]) as s" + i)) + from;
            DataTable totals = DBHelper.GetData(totalSql, Copy(param));
            page.RowCount = Convert.ToInt32(totals.Rows[0][0]);
            for (int i = 0; i < sums.Count; i++)
            {
                object value = totals.Rows[0][i + 1];
                page.DicSum[sums[i]] = value == DBNull.Value ? 0 : Convert.ToDecimal(value);
            }
        }

        /// <summary>
        /// A SqlParameter belongs to one command, so each statement gets its own copies.
        /// </summary>
        public static SqlParameter[] Copy(SqlParameter[] param)
        {
            return param == null ? null : param.Select(p => (SqlParameter)((ICloneable)p).Clone()).ToArray();
        }
    }
}
