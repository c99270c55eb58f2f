using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 首页统计图 (MainPage/MainChart.aspx): the month's sales and profit by day, the sales of each branch, the payables and
    /// receivables, purchases, the franchisees' balances and the stock value. The branch comes as a LIKE pattern ("%",
    /// "0001%"), or, with trade type "99", as the area (branch_clsno) of an area operator; the data grants (h, built by
    /// BasePage.GetDataGrantConditions) narrow to DataGrantBranch and to the granted item classes or brands.
    /// </summary>
    public class MainCharBll
    {
        #region 条件

        private static string Get(Dictionary<string, string> h, string key)
        {
            string value;
            return h != null && h.TryGetValue(key, out value) && value != null ? value.Trim() : "";
        }

        /// <summary>The branches the login reaches, on the column.</summary>
        private static string BranchCond(string column, string branchNo, string tradeType, Dictionary<string, string> h, List<SqlParameter> ps)
        {
            string where = "";
            branchNo = (branchNo ?? "").Trim();
            if (tradeType == "99")
            {
                where += " AND " + column + " IN (SELECT branch_no FROM t_bd_branch_info WHERE ISNULL(branch_clsno, '') LIKE @area)";
                ps.Add(BdSql.P("@area", branchNo + "%"));
            }
            else if (branchNo != "" && branchNo != "%")
            {
                where += " AND " + column + " LIKE @branch_no";
                ps.Add(BdSql.P("@branch_no", branchNo));
            }
            string grant = Get(h, "DataGrantBranch");
            if (grant != "")
            {
                where += " AND " + column + " IN (" + BdSql.In("gb", BdSql.Split(grant), ps) + ")";
            }
            return where;
        }

        /// <summary>The granted item classes or brands, on the item column.</summary>
        private static string ItemCond(string column, Dictionary<string, string> h, List<SqlParameter> ps)
        {
            string type = Get(h, "DataGrantType");
            if (type == "0" && Get(h, "ItemClsDataGrant") != "")
                return " AND EXISTS (SELECT 1 FROM t_bd_item_info gi WHERE gi.item_no = " + column + " AND " + BdSql.Grant("gi.item_clsno", Get(h, "ItemClsDataGrant"), "gc", ps) + ")";
            if (type == "1" && Get(h, "ItemBrandDataGrant") != "" && !Get(h, "ItemBrandDataGrant").Equals("ALL", StringComparison.OrdinalIgnoreCase))
                return " AND EXISTS (SELECT 1 FROM t_bd_item_info gi WHERE gi.item_no = " + column + " AND gi.item_brand IN (" + BdSql.In("gr", BdSql.Split(Get(h, "ItemBrandDataGrant")), ps) + "))";
            return "";
        }

        /// <summary>The period; an empty begin is the first of this month, an empty end the month's end, a date alone its whole day.</summary>
        private static string PeriodCond(string column, string beginDate, string endDate, List<SqlParameter> ps)
        {
            DateTime begin = Begin(beginDate);
            DateTime end;
            string op = "<=";
            if (string.IsNullOrWhiteSpace(endDate))
            {
                end = begin.AddMonths(1);
                op = "<";
            }
            else
            {
                end = DateTime.Parse(endDate, CultureInfo.InvariantCulture);
                if (end.TimeOfDay == TimeSpan.Zero && endDate.Trim().Length <= 10)
                {
                    end = end.AddDays(1);
                    op = "<";
                }
            }
            ps.Add(BdSql.P("@begin_date", begin));
            ps.Add(BdSql.P("@end_date", end));
            return " AND " + column + " >= @begin_date AND " + column + " " + op + " @end_date";
        }

        private static DateTime Begin(string beginDate)
        {
            return string.IsNullOrWhiteSpace(beginDate)
                ? new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1)
                : DateTime.Parse(beginDate, CultureInfo.InvariantCulture);
        }

        /// <summary>A return (sell_way B) counts against.</summary>
        private const string Sign = "CASE WHEN f.sell_way = 'B' THEN -1 ELSE 1 END";
        private const string SaleAmt = "SUM(" + Sign + " * ISNULL(f.sale_money, 0))";
        private const string CostAmt = "SUM(" + Sign + " * ISNULL(f.sale_qnty, 0) * ISNULL(f.cost_price, 0))";

        private static decimal Dec(object value)
        {
            return value == null || value == DBNull.Value ? 0 : Convert.ToDecimal(value);
        }

        #endregion

        #region 日销售、日毛利

        /// <summary>
        /// One row: the period's total (column 0, empty when nothing was sold), then one column per day of the begin's month
        /// ("1", "2", ...) with that day's amount.
        /// </summary>
        private static DataTable ByDay(string amount, string beginDate, string endDate, string branchNo, string tradeType, Dictionary<string, string> h)
        {
            var ps = new List<SqlParameter>();
            DataTable days = DBHelper.GetData("SELECT DAY(f.oper_date) AS sale_day, " + amount + " AS amt FROM t_rm_saleflow f WHERE 1 = 1"
                + PeriodCond("f.oper_date", beginDate, endDate, ps) + BranchCond("f.branch_no", branchNo, tradeType, h, ps) + ItemCond("f.item_no", h, ps)
                + " GROUP BY DAY(f.oper_date)", ps.ToArray());
            DateTime begin = Begin(beginDate);
            var result = new DataTable();
            result.Columns.Add("total_amt", typeof(decimal));
            int count = DateTime.DaysInMonth(begin.Year, begin.Month);
            for (int d = 1; d <= count; d++) result.Columns.Add(d.ToString(), typeof(decimal));
            DataRow row = result.NewRow();
            if (days.Rows.Count > 0)
            {
                decimal total = 0;
                for (int d = 1; d <= count; d++) row[d.ToString()] = 0m;
                foreach (DataRow r in days.Rows)
                {
                    string day = Convert.ToInt32(r["sale_day"]).ToString();
                    if (result.Columns.Contains(day)) row[day] = Dec(row[day]) + Dec(r["amt"]);
                    total += Dec(r["amt"]);
                }
                row[0] = total;
            }
            result.Rows.Add(row);
            return result;
        }

        /// <summary>日销售: the sales of each day (see ByDay).</summary>
        public DataTable GetBranchSaleK(string beginDate, string endDate, string branchNo, string tradeType, Dictionary<string, string> h)
        {
            return ByDay(SaleAmt, beginDate, endDate, branchNo, tradeType, h);
        }

        /// <summary>日毛利: the profit (sales less cost) of each day (see ByDay).</summary>
        public DataTable GetBranchProfK(string beginDate, string endDate, string branchNo, string tradeType, Dictionary<string, string> h)
        {
            return ByDay(SaleAmt + " - " + CostAmt, beginDate, endDate, branchNo, tradeType, h);
        }

        /// <summary>
        /// The points of a chart line from a ByDay row: one row (ymonth = the day and <paramref name="unit"/>, ysaleamt = its
        /// amount) per day column.
        /// </summary>
        public DataSet getdataitemmouth(DataRow row, string unit)
        {
            var dt = new DataTable();
            dt.Columns.Add("ymonth", typeof(string));
            dt.Columns.Add("ysaleamt", typeof(decimal));
            int day;
            foreach (DataColumn c in row.Table.Columns)
            {
                if (int.TryParse(c.ColumnName, out day)) dt.Rows.Add(day + unit, Dec(row[c]));
            }
            var ds = new DataSet();
            ds.Tables.Add(dt);
            return ds;
        }

        #endregion

        #region 门店销售

        /// <summary>
        /// The branches with their sales, cost and profit (avg_profitamt) of the period, and IsClose.
        /// </summary>
        public void GetBranchSaleData(PagingBase page, string beginDate, string endDate, string branchNo, string tradeType, Dictionary<string, string> h)
        {
            var ps = new List<SqlParameter>();
            string flows = "SELECT f.branch_no, " + SaleAmt + " AS sale_amt, " + CostAmt + " AS cost_amt FROM t_rm_saleflow f WHERE 1 = 1"
                + PeriodCond("f.oper_date", beginDate, endDate, ps) + ItemCond("f.item_no", h, ps) + " GROUP BY f.branch_no";
            string sql = "SELECT b.branch_no, b.branch_name, ISNULL(b.IsClose, '0') AS IsClose, ISNULL(s.sale_amt, 0) AS sale_amt, ISNULL(s.cost_amt, 0) AS cost_amt,"
                + " ISNULL(s.sale_amt, 0) - ISNULL(s.cost_amt, 0) AS avg_profitamt FROM t_bd_branch_info b LEFT JOIN (" + flows + ") s ON s.branch_no = b.branch_no"
                + " WHERE 1 = 1" + BranchCond("b.branch_no", branchNo, tradeType, h, ps);
            PagingHelper.Fill(page, sql, "branch_no", ps.ToArray());
        }

        #endregion

        #region 往来、进货、库存

        /// <summary>The approved stock sheets of the types: the first counts for, the second against.</summary>
        private static decimal SheetAmt(string plus, string minus, string beginDate, string endDate, string branchNo, string tradeType, Dictionary<string, string> h)
        {
            var ps = new List<SqlParameter> { BdSql.P("@plus", plus), BdSql.P("@minus", minus) };
            return Dec(DBHelper.GetSingle("SELECT SUM(CASE WHEN m.trans_no = @minus THEN -1 ELSE 1 END * ISNULL(m.sheet_amt, 0)) FROM t_im_sheet_master m"
                + " WHERE m.trans_no IN (@plus, @minus) AND m.approve_flag = '1'" + PeriodCond("m.oper_date", beginDate, endDate, ps)
                + BranchCond("m.branch_no", branchNo, tradeType, h, ps), ps.ToArray()));
        }

        /// <summary>The approved settlement sheets (t_fm_recpay_master) of the type.</summary>
        private static decimal SettledAmt(string transNo, string beginDate, string endDate, string branchNo, string tradeType, Dictionary<string, string> h)
        {
            var ps = new List<SqlParameter> { BdSql.P("@trans_no", transNo) };
            return Dec(DBHelper.GetSingle("SELECT SUM(ISNULL(m.sheet_amt, 0)) FROM t_fm_recpay_master m WHERE m.trans_no = @trans_no AND m.approve_flag = '1'"
                + PeriodCond("m.oper_date", beginDate, endDate, ps) + BranchCond("m.branch_no", branchNo, tradeType, h, ps), ps.ToArray()));
        }

        /// <summary>
        /// Four rows of should_amt: 应付款 (purchases PI less returns RO less supplier payments CP), 应收款 (wholesale SO less
        /// returns RI less receipts RP), 总进货 (PI less RO) and 总销售 (the retail sales).
        /// </summary>
        public DataTable ShowAllData(string beginDate, string endDate, string branchNo, string tradeType, Dictionary<string, string> h)
        {
            decimal purchase = SheetAmt("PI", "RO", beginDate, endDate, branchNo, tradeType, h);
            decimal wholesale = SheetAmt("SO", "RI", beginDate, endDate, branchNo, tradeType, h);
            var ps = new List<SqlParameter>();
            decimal sales = Dec(DBHelper.GetSingle("SELECT " + SaleAmt + " FROM t_rm_saleflow f WHERE 1 = 1" + PeriodCond("f.oper_date", beginDate, endDate, ps)
                + BranchCond("f.branch_no", branchNo, tradeType, h, ps) + ItemCond("f.item_no", h, ps), ps.ToArray()));

            var dt = new DataTable();
            dt.Columns.Add("should_amt", typeof(decimal));
            dt.Rows.Add(purchase - SettledAmt("CP", beginDate, endDate, branchNo, tradeType, h));
            dt.Rows.Add(wholesale - SettledAmt("RP", beginDate, endDate, branchNo, tradeType, h));
            dt.Rows.Add(purchase);
            dt.Rows.Add(sales);
            return dt;
        }

        /// <summary>
        /// The franchisees' open balance in the internal flows (t_fm_internal_flow, supcust_no the branch) of the period:
        /// "C" what they owe (pay_type other than 1), "S" what is owed to them (pay_type 1, such as the rebates).
        /// </summary>
        public DataTable GetMoneyInSelf(string beginDate, string endDate, string branchNo, string kind, string tradeType)
        {
            var ps = new List<SqlParameter>();
            string type = kind == "S" ? " AND m.pay_type = 1" : " AND ISNULL(m.pay_type, 0) <> 1";
            return DBHelper.GetData("SELECT ISNULL(SUM(ISNULL(m.should_amt, 0) - ISNULL(m.already_amt, 0) - ISNULL(m.discount_amt, 0)), 0) AS should_amt"
                + " FROM t_fm_internal_flow m WHERE 1 = 1" + type + PeriodCond("m.oper_date", beginDate, endDate, ps)
                + BranchCond("m.supcust_no", branchNo, tradeType, null, ps), ps.ToArray());
        }

        /// <summary>总库存: the cost value (cost_amt) of the stock of the branches.</summary>
        public DataTable GetStockMoney(string branchNo, string tradeType, Dictionary<string, string> h)
        {
            var ps = new List<SqlParameter>();
            return DBHelper.GetData("SELECT ISNULL(SUM(ISNULL(s.cost_amt, 0)), 0) AS cost_amt FROM t_im_branch_stock s WHERE 1 = 1"
                + BranchCond("s.branch_no", branchNo, tradeType, h, ps) + ItemCond("s.item_no", h, ps), ps.ToArray());
        }

        #endregion
    }
}
