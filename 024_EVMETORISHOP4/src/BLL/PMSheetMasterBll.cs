/*
 * Serves the purchase sheet pages in two parts: small look-ups of stock, cost, stock limits,
 * supplier names and sheet state, and the purchase guide. Each guide method builds a SELECT from
 * GuideColumns, GuideJoins and GuideWhere, then hands the rows to Proposal, which turns need_qty
 * into whole purchase packs and drops lines with no need. The page posts the chosen lines back as
 * '^'-separated text to InsertOrderDetail, which writes PO masters and details in one
 * ExecuteSqlTran call. After the requested-quantity method has made its orders, UpdateDYComflag
 * marks the DY sheets it read as handled. Each query gathers its parameters in one list that the
 * helpers append to, so every helper uses its own name prefix.
 */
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
    /// 采购单据 (t_pm_sheet_master / t_pm_sheet_detail): stock and price look-ups for the sheet pages, and the
    /// purchase guide (采购向导), which proposes order lines by one of several methods and writes them as 采购订单 (PO).
    /// </summary>
    public class PMSheetMasterBll
    {
        #region 库存与价格

        /// <summary>
        /// Turns a single value into text: "" when GetSingle returns null, else the decimal with at
        /// most four decimals and no trailing zeros. For example, 12.5000 becomes "12.5" and 3
        /// becomes "3".
        /// </summary>
        private static string Scalar(string sql, params SqlParameter[] ps)
        {
            object value = DBHelper.GetSingle(sql, ps);
            return value == null ? "" : Convert.ToDecimal(value).ToString("0.####");
        }

        /// <summary>Stock of the item in the branch as text ("" when the branch holds no stock row).</summary>
        public string GetStockQtyByRO(string itemNo, string branchNo)
        {
            // Matches branch_no exactly, so a branch prefix does not cover its stores here.
            return Scalar("SELECT stock_qty FROM t_im_branch_stock WHERE item_no = @item_no AND branch_no = @branch_no",
                BdSql.P("@item_no", itemNo), BdSql.P("@branch_no", branchNo));
        }

        public decimal GetStockQty(string itemNo, string branchNo)
        {
            // Same query as GetStockQtyByRO, but a missing row gives 0 instead of "".
            object value = DBHelper.GetSingle("SELECT stock_qty FROM t_im_branch_stock WHERE item_no = @item_no AND branch_no = @branch_no",
                BdSql.P("@item_no", itemNo), BdSql.P("@branch_no", branchNo));
            return value == null ? 0 : Convert.ToDecimal(value);
        }

        /// <summary>Moving average cost in the branch; the item's purchase price where the branch has none.</summary>
        public string GetAvgCost(string itemNo, string branchNo)
        {
            string cost = Scalar("SELECT avg_cost FROM t_im_branch_stock WHERE item_no = @item_no AND branch_no = @branch_no",
                BdSql.P("@item_no", itemNo), BdSql.P("@branch_no", branchNo));
            // The fallback applies only when there is no stock row at all. A stored avg_cost of 0
            // comes back as "0" and is kept.
            return cost != "" ? cost : GetInPirce(itemNo);
        }

        /// <summary>档案进价: the item's purchase price.</summary>
        public string GetInPirce(string itemNo)
        {
            return Scalar("SELECT price FROM t_bd_item_info WHERE item_no = @item_no", BdSql.P("@item_no", itemNo));
        }

        /// <summary>库存上限 of the item in the branch (its stock target, else the branch stock row).</summary>
        public string GetStockMax(string itemNo, string branchNo)
        {
            return StockLimit("max_qty", itemNo, branchNo);
        }

        /// <summary>库存下限 of the item in the branch (its stock target, else the branch stock row).</summary>
        public string GetStockMin(string itemNo, string branchNo)
        {
            return StockLimit("min_qty", itemNo, branchNo);
        }

        private static string StockLimit(string column, string itemNo, string branchNo)
        {
            var ps = new[] { BdSql.P("@item_no", itemNo), BdSql.P("@branch_no", branchNo) };
            // column is pasted into the SQL text; the only callers pass "max_qty" or "min_qty".
            // MAX collapses several target rows of the item and branch into the largest value.
            string value = Scalar("SELECT MAX(" + column + ") FROM t_im_stock_target WHERE item_no = @item_no AND branch_no = @branch_no", ps);
            if (value == "")
            {
                // The second query gets PagingHelper.Copy(ps) instead of the same array, because
                // ADO.NET lets an SqlParameter belong to only one command's collection at a time.
                value = Scalar("SELECT " + column + " FROM t_im_branch_stock WHERE item_no = @item_no AND branch_no = @branch_no",
                    PagingHelper.Copy(ps));
            }
            // With neither a target nor a stock row, the limit reads as "0", never "".
            return value == "" ? "0" : value;
        }

        /// <summary>The branch may not buy the item: 停售 (1), 淘汰 (2) or 停购 (3) there (see BDItemInfoBll.GetItemStatus).</summary>
        public bool IsStopGoods(string itemNo, string branchNo)
        {
            // BdSql.First gives null when the status table is empty. The flag is then "", which
            // lets the purchase go ahead.
            DataRow row = BdSql.First(new BDItemInfoBll().GetItemStatus(itemNo, branchNo));
            string flag = row == null ? "" : BdSql.Str(row["sale_flag"]);
            // Only the three flag values block the purchase; "0", "" and any other value allow it.
            return flag == "1" || flag == "2" || flag == "3";
        }

        #endregion

        #region 单据

        /// <summary>The sheet (采购订单 or 要货单 the guides made) still exists.</summary>
        public bool Exists(string sheetNo)
        {
            // A single round trip adds the counts from both master tables, so a number found in
            // either the purchase or the stock sheets counts as existing.
            object n = DBHelper.GetSingle(
                "SELECT (SELECT COUNT(*) FROM t_pm_sheet_master WHERE sheet_no = @sheet_no) + (SELECT COUNT(*) FROM t_im_sheet_master WHERE sheet_no = @sheet_no)",
                BdSql.P("@sheet_no", (sheetNo ?? "").Trim()));
            return Convert.ToInt32(n) > 0;
        }

        /// <summary>How often the sheet was printed (the count SheetManageBLL.PrintNumInc raises); 0 for a sheet type it does not keep.</summary>
        public int GetPrintNum(string sheetNo)
        {
            try
            {
                // A step of 0 is passed, so the call is used here only to read the current count.
                return new SheetManageBLL().PrintNumInc(sheetNo, 0);
            }
            catch (ArgumentException)
            {
                return 0;
            }
        }

        /// <summary>
        /// Name of a supplier the login may order from: any supplier at head office; a franchise branch
        /// (IsBranchLeague) only its own settlement suppliers or those without one. "" when none.
        /// </summary>
        public string GetSupcustName(string supcustNo, Dictionary<string, string> conditions)
        {
            // supcust_flag 'S' keeps the look-up to suppliers.
            string sql = "SELECT sup_name FROM t_bd_supcust_info WHERE supcust_no = @no AND supcust_flag = 'S'";
            var ps = new List<SqlParameter> { BdSql.P("@no", (supcustNo ?? "").Trim()) };
            string branch, league;
            // The limit applies only when IsBranchLeague is "true" (in any case) and a
            // currentBranchNo other than "0000" is present. A missing key or head office "0000"
            // leaves every supplier open.
            if (conditions != null && conditions.TryGetValue("IsBranchLeague", out league) && league.Equals("true", StringComparison.OrdinalIgnoreCase)
                && conditions.TryGetValue("currentBranchNo", out branch) && branch != "0000")
            {
                // Suppliers with no settle_branch stay open to every franchise branch.
                sql += " AND (ISNULL(settle_branch, '') = '' OR settle_branch = @branch)";
                ps.Add(BdSql.P("@branch", branch));
            }
            object name = DBHelper.GetSingle(sql, ps.ToArray());
            return name == null ? "" : name.ToString().Trim();
        }

        /// <summary>The orders the guide made: <paramref name="sheetNos"/> is the list "'PO..','PO..'".</summary>
        public PagingBase GetOrderList(string sheetNos, PagingBase page)
        {
            var ps = new List<SqlParameter>();
            // The LEFT JOINs keep an order even when its branch or supplier row is missing;
            // branch_name and sup_name are then null.
            string sql = "SELECT m.sheet_no, m.trans_no, m.branch_no, b.branch_name, m.supcust_no, s.sup_name, m.sheet_amt, m.order_status, " +
                         "m.approve_flag, m.oper_id, m.oper_date, m.valid_date, m.memo " +
                         "FROM t_pm_sheet_master m LEFT JOIN t_bd_branch_info b ON b.branch_no = m.branch_no " +
                         "LEFT JOIN t_bd_supcust_info s ON s.supcust_no = m.supcust_no " +
                         "WHERE m.sheet_no IN (" + BdSql.In("s", BdSql.Split(sheetNos), ps) + ")";
            // Fills the caller's page object, keyed on sheet_no, and returns that same object.
            PagingHelper.Fill(page, sql, "sheet_no", ps.ToArray());
            return page;
        }

        /// <summary>
        /// Writes the guide's lines as 采购订单: each line is
        /// item^trans_qty^supplier name^large_qty^real_qty^memo^valid_price^sub_amt^tax^sale_price^supcust_no^branch_no^sheet_no,
        /// one master per sheet number (its supplier and branch from its first line), valid until <paramref name="validDate"/>.
        /// All or nothing; returns the lines written.
        /// </summary>
        public int InsertOrderDetail(string loginBranchNo, string operId, string[] lines, string validDate)
        {
            // The statements are collected in order and run together at the end, so a failure in
            // any of them affects the whole batch.
            var statements = new List<KeyValuePair<string, SqlParameter[]>>();
            var masters = new Dictionary<string, decimal>();
            var order = new List<string[]>();
            // First pass: keeps the usable lines and totals sub_amt (field 7) per sheet number.
            // The master amount is therefore known before its INSERT is built.
            foreach (string line in lines ?? new string[0])
            {
                if (string.IsNullOrEmpty(line)) continue;
                string[] f = line.Split('^');
                // Lines with fewer than 13 fields are skipped silently and do not count in the
                // result.
                if (f.Length < 13) continue;
                order.Add(f);
                string sheetNo = f[12].Trim();
                // Example: lines A(PO1, 100), B(PO2, 50) and C(PO1, 20) give the totals PO1 = 120
                // and PO2 = 50.
                masters[sheetNo] = (masters.ContainsKey(sheetNo) ? masters[sheetNo] : 0) + Dec(f[7]);
            }
            // A single timestamp is shared by every master of the call.
            DateTime now = DateTime.Now;
            // row_id counts across all lines of the call, not per sheet. In the example, A, B and
            // C get 1, 2 and 3.
            int rowId = 0;
            foreach (string[] f in order)
            {
                string sheetNo = f[12].Trim();
                // Only the first line of a sheet creates its master, taking the branch (field 11)
                // and supplier (field 10) from that line. Lines of a sheet need not be adjacent.
                if (masters.ContainsKey(sheetNo))
                {
                    statements.Add(new KeyValuePair<string, SqlParameter[]>(
                        "INSERT INTO t_pm_sheet_master (sheet_no, trans_no, branch_no, d_branch_no, supcust_no, sheet_amt, order_status, approve_flag, " +
                        "oper_id, order_man, oper_date, valid_date, memo) " +
                        "VALUES (@sheet_no, 'PO', @branch_no, @login, @supcust_no, @sheet_amt, '0', '0', @oper_id, @oper_id, @oper_date, @valid_date, @memo)",
                        new[]
                        {
                            BdSql.P("@sheet_no", sheetNo), BdSql.P("@branch_no", f[11].Trim()), BdSql.P("@login", loginBranchNo),
                            BdSql.P("@supcust_no", f[10].Trim()), BdSql.P("@sheet_amt", masters[sheetNo]), BdSql.P("@oper_id", operId),
                            BdSql.P("@oper_date", now), BdSql.P("@valid_date", string.IsNullOrEmpty(validDate) ? (object)null : validDate),
                            BdSql.P("@memo", "采购向导")
                        }));
                    // Removing the key is what stops a second master for the same sheet. The
                    // statements then run as master PO1, A, master PO2, B, C.
                    masters.Remove(sheetNo);
                }
                // Field 6 fills both orgi_price and valid_price, and the supplier name (field 2)
                // is kept in other1. Non-numeric numbers become 0 through Dec.
                statements.Add(new KeyValuePair<string, SqlParameter[]>(
                    "INSERT INTO t_pm_sheet_detail (sheet_no, row_id, item_no, order_qty, large_qty, real_qty, orgi_price, valid_price, sub_amt, tax, sale_price, other1, memo) " +
                    "VALUES (@sheet_no, @row_id, @item_no, @order_qty, @large_qty, @real_qty, @price, @price, @sub_amt, @tax, @sale_price, @sup_name, @memo)",
                    new[]
                    {
                        BdSql.P("@sheet_no", sheetNo), BdSql.P("@row_id", ++rowId), BdSql.P("@item_no", f[0].Trim()), BdSql.P("@order_qty", Dec(f[1])),
                        BdSql.P("@large_qty", Dec(f[3])), BdSql.P("@real_qty", Dec(f[4])), BdSql.P("@price", Dec(f[6])), BdSql.P("@sub_amt", Dec(f[7])),
                        BdSql.P("@tax", Dec(f[8])), BdSql.P("@sale_price", Dec(f[9])), BdSql.P("@sup_name", f[2].Trim()), BdSql.P("@memo", f[5].Trim())
                    }));
            }
            // With no usable line, nothing is sent to the database.
            if (order.Count == 0) return 0;
            DBHelper.ExecuteSqlTran(statements);
            return order.Count;
        }

        private static decimal Dec(string s)
        {
            decimal d;
            // Parses with the current culture; empty, null or unreadable text gives 0 instead of
            // an exception.
            return decimal.TryParse((s ?? "").Trim(), out d) ? d : 0;
        }

        #endregion

        #region 采购向导

        /// <summary>
        /// The guide's line columns as the page reads them: main_supcusts is the main supplier's number, main_supcust and
        /// sup_name its name; allstock_qty the item's stock over all branches.
        /// </summary>
        internal const string GuideColumns =
            "b.branch_no, b.branch_name, i.item_no, i.item_subno, i.item_name, i.unit_no, i.item_size, " +
            "ISNULL(i.purchase_spec, 1) AS purchase_spec, i.main_supcust AS main_supcusts, s.sup_name AS main_supcust, s.sup_name, " +
            "ISNULL(i.purchase_tax, 0) AS tax, ISNULL(i.price, 0) AS price, ISNULL(i.price, 0) AS valid_price, ISNULL(i.sale_price, 0) AS sale_price, " +
            "i.po_cycle, ISNULL(st.stock_qty, 0) AS stock_qty, ISNULL(st.route_qty, 0) AS route_qty, " +
            "(SELECT SUM(x.stock_qty) FROM t_im_branch_stock x WHERE x.item_no = i.item_no) AS allstock_qty";

        /// <summary>
        /// The GuideColumns aliases s and st come from these joins, while every caller must supply
        /// i (item) and b (branch). Because these are LEFT JOINs, items without a main supplier or
        /// a stock row stay in the result, with stock 0 through ISNULL.
        /// </summary>
        internal const string GuideJoins =
            " LEFT JOIN t_bd_supcust_info s ON s.supcust_no = i.main_supcust" +
            " LEFT JOIN t_im_branch_stock st ON st.branch_no = b.branch_no AND st.item_no = i.item_no";

        /// <summary>The guide's empty line table, for 手工输入.</summary>
        public DataTable SelectOrderDetailByM()
        {
            // Has the guide's columns plus the ones Proposal adds (need_qty and jc_qty excepted),
            // so hand-entered lines fit the same grid. po_cycle is text here.
            var dt = new DataTable();
            foreach (string c in new[] { "branch_no", "branch_name", "item_no", "item_subno", "item_name", "unit_no", "item_size", "main_supcusts", "main_supcust", "sup_name", "po_cycle", "memo", "pur_type" })
            {
                dt.Columns.Add(c, typeof(string));
            }
            foreach (string c in new[] { "purchase_spec", "tax", "price", "valid_price", "sale_price", "stock_qty", "route_qty", "allstock_qty", "sale_qnty", "large_qty", "real_qty", "qty", "sub_amt" })
            {
                dt.Columns.Add(c, typeof(decimal));
            }
            return dt;
        }

        /// <summary>
        /// The filters all guide methods share: branches ("ALL" or a list), class prefixes, brands, the main supplier, and the
        /// login's data grants (DataGrantBranch, ItemClsDataGrant / ItemBrandDataGrant).
        /// </summary>
        private static string GuideWhere(string branchList, string clsList, string brandList, string supcustNo,
            Dictionary<string, string> grants, List<SqlParameter> ps)
        {
            // Items stopped, weeded out or barred from purchase in the item master never appear,
            // whatever the other filters.
            string where = " WHERE ISNULL(i.sale_flag, '0') NOT IN ('1', '2', '3')";
            // An empty list or "ALL" means no branch filter.
            if (!string.IsNullOrEmpty(branchList) && !branchList.Equals("ALL", StringComparison.OrdinalIgnoreCase))
            {
                where += " AND b.branch_no IN (" + BdSql.In("br", BdSql.Split(branchList), ps) + ")";
            }
            where += Prefixes("i.item_clsno", "cl", clsList, ps);
            if (!string.IsNullOrEmpty(brandList) && !brandList.Equals("ALL", StringComparison.OrdinalIgnoreCase))
            {
                where += " AND i.item_brand IN (" + BdSql.In("bd", BdSql.Split(brandList), ps) + ")";
            }
            // The filter is on the item's main supplier only.
            if (!string.IsNullOrEmpty(supcustNo))
            {
                where += " AND i.main_supcust = @supcust_no";
                ps.Add(BdSql.P("@supcust_no", supcustNo));
            }
            string grant;
            // With null grants, as UpdateDYComflag passes, no grant filter is added.
            if (grants != null)
            {
                if (grants.TryGetValue("DataGrantBranch", out grant) && !string.IsNullOrEmpty(grant))
                {
                    where += " AND b.branch_no IN (" + BdSql.In("gb", BdSql.Split(grant), ps) + ")";
                }
                // The class and brand grants are both applied whenever present; an empty value or
                // "ALL" adds nothing.
                if (grants.TryGetValue("ItemClsDataGrant", out grant))
                {
                    where += Prefixes("i.item_clsno", "gc", grant, ps);
                }
                if (grants.TryGetValue("ItemBrandDataGrant", out grant) && !string.IsNullOrEmpty(grant) && !grant.Equals("ALL", StringComparison.OrdinalIgnoreCase))
                {
                    where += " AND i.item_brand IN (" + BdSql.In("gr", BdSql.Split(grant), ps) + ")";
                }
            }
            return where;
        }

        internal static string Prefixes(string column, string prefix, string list, List<SqlParameter> ps)
        {
            if (string.IsNullOrEmpty(list) || list.Trim().Equals("ALL", StringComparison.OrdinalIgnoreCase)) return "";
            var parts = new List<string>();
            int i = 0;
            foreach (string v in BdSql.Split(list))
            {
                string name = "@" + prefix + i++;
                parts.Add(column + " LIKE " + name);
                ps.Add(BdSql.P(name, v + "%"));
            }
            // A list that splits into nothing adds no condition rather than an empty "AND ()".
            return parts.Count == 0 ? "" : " AND (" + string.Join(" OR ", parts) + ")";
        }

        /// <summary>
        /// Fills the order quantities: qty is the need in stock units (less the stock in transit unless
        /// <paramref name="ignoreRoute"/>), rounded up to whole purchase packs (large_qty); lines with no need are dropped.
        /// </summary>
        internal static DataTable Proposal(DataTable dt, bool ignoreRoute, string purType)
        {
            // Adds the output columns only where missing, so the same table can go through more
            // than once.
            foreach (string c in new[] { "large_qty", "real_qty", "qty", "sub_amt" })
            {
                if (!dt.Columns.Contains(c)) dt.Columns.Add(c, typeof(decimal));
            }
            if (!dt.Columns.Contains("memo")) dt.Columns.Add("memo", typeof(string));
            if (!dt.Columns.Contains("pur_type")) dt.Columns.Add("pur_type", typeof(string));
            // Loops over a copy of the rows because rows are deleted inside the loop.
            foreach (DataRow row in dt.Rows.Cast<DataRow>().ToList())
            {
                decimal need = Convert.ToDecimal(row["need_qty"]);
                // Example: need 25 with 5 in transit gives 20, unless ignoreRoute keeps 25.
                if (!ignoreRoute) need -= Convert.ToDecimal(row["route_qty"]);
                decimal spec = Convert.ToDecimal(row["purchase_spec"]);
                // A zero or negative pack size counts as 1, so the division never fails.
                if (spec <= 0) spec = 1;
                if (need <= 0)
                {
                    row.Delete();
                    continue;
                }
                // Rounds up to whole packs: 20 with a pack size of 6 gives 4 packs, 24 units, and
                // sub_amt 24 × valid_price.
                decimal large = Math.Ceiling(need / spec);
                row["large_qty"] = large;
                row["real_qty"] = large * spec;
                row["qty"] = large * spec;
                row["sub_amt"] = large * spec * Convert.ToDecimal(row["valid_price"]);
                row["pur_type"] = purType;
            }
            // Makes the deletions final, so the caller sees only the lines that have a need.
            dt.AcceptChanges();
            return dt;
        }

        /// <summary>
        /// 按库存存量指标采购: up to the stock target's upper limit where stock fell below its lower limit; with
        /// <paramref name="deductWarehouse"/> the head office's stock (jc_qty) is taken off the need first.
        /// </summary>
        public DataTable SelectOrderDetailByStorTarget(string operId, string sdate, string edate, string sdate2, string edate2, string branchList,
            string clsList, string brandList, string supcustNo, bool ignoreRoute, bool deductWarehouse, Dictionary<string, string> grants)
        {
            var ps = new List<SqlParameter>();
            // Warehouse w joins only for branches other than "0000", so the head office never
            // subtracts its own stock.
            string jc = deductWarehouse ? "ISNULL(w.stock_qty, 0)" : "0";
            // Example: max 100, min 20, stock 15 and warehouse 30 give a need of 55, or 85 without
            // deductWarehouse. Rows at or above min_qty are left out by the last condition.
            string sql = "SELECT " + GuideColumns + ", 0 AS sale_qnty, ISNULL(w.stock_qty, 0) AS jc_qty, " +
                         "t.max_qty - ISNULL(st.stock_qty, 0) - " + jc + " AS need_qty " +
                         "FROM t_im_stock_target t JOIN t_bd_item_info i ON i.item_no = t.item_no JOIN t_bd_branch_info b ON b.branch_no = t.branch_no" +
                         GuideJoins + " LEFT JOIN t_im_branch_stock w ON w.branch_no = '0000' AND w.item_no = i.item_no AND b.branch_no <> '0000'" +
                         GuideWhere(branchList, clsList, brandList, supcustNo, grants, ps) +
                         " AND ISNULL(st.stock_qty, 0) < ISNULL(t.min_qty, 0)";
            // Sorting by branch, supplier and item keeps the lines of one future order together.
            return Proposal(DBHelper.GetData(sql + " ORDER BY b.branch_no, i.main_supcust, i.item_no", ps.ToArray()), ignoreRoute, "按库存存量指标采购");
        }

        /// <summary>按销量采购: what the branches sold between sdate2 and edate2, less their stock.</summary>
        public DataTable SelectOrderDetailBySales(string operId, string sdate, string edate, string sdate2, string edate2, string branchList,
            string clsList, string brandList, string supcustNo, bool ignoreRoute, Dictionary<string, string> grants)
        {
            // This method reads only the second period (sdate2 to edate2); DATEADD makes the end
            // date's whole day count.
            var ps = new List<SqlParameter> { BdSql.P("@sdate", sdate2), BdSql.P("@edate", edate2) };
            // Returns (sell_way 'B') count against, so a net sale of 40 with stock 10 gives a need
            // of 30.
            string sql = "SELECT " + GuideColumns + ", f.sale_qnty, f.sale_qnty - ISNULL(st.stock_qty, 0) AS need_qty FROM " +
                         "(SELECT branch_no, item_no, SUM(CASE WHEN sell_way = 'B' THEN -sale_qnty ELSE sale_qnty END) AS sale_qnty FROM t_rm_saleflow " +
                         "WHERE oper_date >= @sdate AND oper_date < DATEADD(day, 1, @edate) GROUP BY branch_no, item_no) f " +
                         "JOIN t_bd_item_info i ON i.item_no = f.item_no JOIN t_bd_branch_info b ON b.branch_no = f.branch_no" +
                         GuideJoins + GuideWhere(branchList, clsList, brandList, supcustNo, grants, ps);
            return Proposal(DBHelper.GetData(sql + " ORDER BY b.branch_no, i.main_supcust, i.item_no", ps.ToArray()), ignoreRoute, "按销量采购");
        }

        /// <summary>
        /// 按分店要货量采购: the quantities of approved, not yet handled 分店要货单 (DY) made between sdate and edate; with
        /// <paramref name="byBranch"/> one order per asking branch, else all of them ordered for the login's warehouse ("0000")
        /// unless gen_sheet is "1".
        /// </summary>
        public DataTable SelectOrderDetailByBranchNo(string operId, string sdate, string edate, string sdate2, string edate2, string branchList,
            string clsList, string brandList, string supcustNo, string genSheet, bool byBranch, bool ignoreRoute, Dictionary<string, string> grants)
        {
            // gen_sheet "1" also gives one order per asking branch.
            return Requested(sdate, edate, branchList, clsList, brandList, supcustNo, byBranch || genSheet == "1", ignoreRoute, grants);
        }

        /// <summary>按分店要货量生成分店订单: the DY quantities per asking branch.</summary>
        public DataTable SelectOrderDIDetailByBranchNo(string operId, string sdate, string edate, string sdate2, string edate2, string branchList,
            string clsList, string brandList, string supcustNo, bool ignoreRoute, Dictionary<string, string> grants)
        {
            return Requested(sdate, edate, branchList, clsList, brandList, supcustNo, true, ignoreRoute, grants);
        }

        private static DataTable Requested(string sdate, string edate, string branchList, string clsList, string brandList, string supcustNo,
            bool perBranch, bool ignoreRoute, Dictionary<string, string> grants)
        {
            var ps = new List<SqlParameter> { BdSql.P("@sdate", sdate), BdSql.P("@edate", edate) };
            // When not per branch, all requests are grouped under "0000". The row then carries
            // branch 0000's name and stock, and GuideWhere's branch filters test "0000".
            string branch = perBranch ? "m.branch_no" : "'0000'";
            // route_qty is added here, and Proposal subtracts it again unless ignoreRoute. The
            // proposal is therefore the requested quantity, or that quantity plus what is in
            // transit when ignoreRoute is set.
            string sql = "SELECT " + GuideColumns + ", 0 AS sale_qnty, r.need_qty + ISNULL(st.route_qty, 0) AS need_qty FROM " +
                         "(SELECT " + branch + " AS branch_no, d.item_no, SUM(d.real_qty) AS need_qty FROM t_im_sheet_master m " +
                         "JOIN t_im_sheet_detail d ON d.sheet_no = m.sheet_no WHERE m.trans_no = 'DY' AND m.approve_flag = '1' " +
                         "AND ISNULL(m.com_flag, '0') = '0' AND m.oper_date >= @sdate AND m.oper_date < DATEADD(day, 1, @edate) " +
                         "GROUP BY " + branch + ", d.item_no) r " +
                         "JOIN t_bd_item_info i ON i.item_no = r.item_no JOIN t_bd_branch_info b ON b.branch_no = r.branch_no" +
                         GuideJoins + GuideWhere(branchList, clsList, brandList, supcustNo, grants, ps);
            return Proposal(DBHelper.GetData(sql + " ORDER BY b.branch_no, i.main_supcust, i.item_no", ps.ToArray()), ignoreRoute, "按分店要货量采购");
        }

        /// <summary>按批发订单采购: approved 批发订单 (SO) of the period that are not yet handled, less the stock.</summary>
        public DataTable SelectOrderDetailByWsm(string operId, string sdate, string edate, string sdate2, string edate2, string branchList,
            string clsList, string brandList, string supcustNo, bool ignoreRoute, Dictionary<string, string> grants)
        {
            var ps = new List<SqlParameter> { BdSql.P("@sdate", sdate), BdSql.P("@edate", edate) };
            // Only approved SO lines with order_status '0' in the first period count; they are
            // grouped by the order's branch and netted against that branch's stock.
            string sql = "SELECT " + GuideColumns + ", 0 AS sale_qnty, r.need_qty - ISNULL(st.stock_qty, 0) AS need_qty FROM " +
                         "(SELECT m.branch_no, d.item_no, SUM(d.real_qty) AS need_qty FROM t_wm_sheet_master m " +
                         "JOIN t_wm_sheet_detail d ON d.sheet_no = m.sheet_no WHERE m.trans_no = 'SO' AND m.approve_flag = '1' " +
                         "AND ISNULL(m.order_status, '0') = '0' AND m.oper_date >= @sdate AND m.oper_date < DATEADD(day, 1, @edate) " +
                         "GROUP BY m.branch_no, d.item_no) r " +
                         "JOIN t_bd_item_info i ON i.item_no = r.item_no JOIN t_bd_branch_info b ON b.branch_no = r.branch_no" +
                         GuideJoins + GuideWhere(branchList, clsList, brandList, supcustNo, grants, ps);
            return Proposal(DBHelper.GetData(sql + " ORDER BY b.branch_no, i.main_supcust, i.item_no", ps.ToArray()), ignoreRoute, "按批发订单采购");
        }

        /// <summary>
        /// 按补货分析采购: items whose stock does not cover their average daily sale of the last 30 days for the
        /// purchase cycle (po_cycle days, 7 when unset).
        /// </summary>
        public DataTable SelectOrderDetailByAnalyse(string operId, string branchList, string clsList, string brandList, string supcustNo,
            bool ignoreRoute, Dictionary<string, string> grants)
        {
            // The 30-day window starts at midnight today minus 30 days.
            var ps = new List<SqlParameter> { BdSql.P("@from", DateTime.Today.AddDays(-30)) };
            // Example: 60 sold with po_cycle unset gives 60 / 30 × 7 = 14, and stock 4 leaves a
            // need of 10.
            string sql = "SELECT " + GuideColumns + ", f.sale_qnty, " +
                         "f.sale_qnty / 30 * (CASE WHEN ISNULL(i.po_cycle, 0) > 0 THEN i.po_cycle ELSE 7 END) - ISNULL(st.stock_qty, 0) AS need_qty FROM " +
                         "(SELECT branch_no, item_no, SUM(CASE WHEN sell_way = 'B' THEN -sale_qnty ELSE sale_qnty END) AS sale_qnty FROM t_rm_saleflow " +
                         "WHERE oper_date >= @from GROUP BY branch_no, item_no) f " +
                         "JOIN t_bd_item_info i ON i.item_no = f.item_no JOIN t_bd_branch_info b ON b.branch_no = f.branch_no" +
                         GuideJoins + GuideWhere(branchList, clsList, brandList, supcustNo, grants, ps);
            return Proposal(DBHelper.GetData(sql + " ORDER BY b.branch_no, i.main_supcust, i.item_no", ps.ToArray()), ignoreRoute, "按补货分析采购");
        }

        /// <summary>
        /// After 按分店要货量采购 made its orders: marks the 分店要货单 (DY) it read as handled (com_flag '1'), with the same
        /// period, branches, classes, brands and supplier.
        /// </summary>
        public int UpdateDYComflag(string operId, string sdate, string edate, string sdate2, string edate2, string branchList,
            string clsList, string brandList, bool ignoreRoute, string supcustNo)
        {
            var ps = new List<SqlParameter> { BdSql.P("@sdate", sdate), BdSql.P("@edate", edate) };
            // Uses GuideWhere without grants and turns its leading " WHERE " into " AND " so it
            // can follow "WHERE 1 = 1". b is the asking branch of each DY sheet here.
            string where = GuideWhere(branchList, clsList, brandList, supcustNo, null, ps).Replace(" WHERE ", " AND ");
            // A whole sheet is marked as soon as any of its lines passes the filters, and only
            // unhandled approved DY sheets of the period are touched.
            string sql = "UPDATE t_im_sheet_master SET com_flag = '1' WHERE trans_no = 'DY' AND approve_flag = '1' AND ISNULL(com_flag, '0') = '0' " +
                         "AND oper_date >= @sdate AND oper_date < DATEADD(day, 1, @edate) AND sheet_no IN (SELECT d.sheet_no FROM t_im_sheet_detail d " +
                         "JOIN t_im_sheet_master m ON m.sheet_no = d.sheet_no JOIN t_bd_item_info i ON i.item_no = d.item_no " +
                         "JOIN t_bd_branch_info b ON b.branch_no = m.branch_no WHERE 1 = 1" + where + ")";
            // Returns the number of DY masters changed.
            return DBHelper.ExecuteSql(sql, ps.ToArray());
        }

        #endregion
    }
}
