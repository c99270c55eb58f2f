/*
 * Builds a branch's request (DY) proposal and saves it. Each proposal method runs one query
 * assembled from Columns, Where and PatternCond. The rows go to PMSheetMasterBll.Proposal through
 * Lines, get the supplying branch from Supplier, and are priced at base_price in Priced. The page
 * sends the chosen lines back as '^'-separated text to InsertDYOrderDetail, which writes one
 * master and its details per sheet number in one transaction. GetDYOrderList then shows those
 * sheets. Parameters are added to one list as the SQL grows, so each piece that adds a clause also
 * adds its values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 要货向导 (DYGuide): proposes what a branch should ask its supplying branch for, by stock target or by sales, and writes
    /// the lines as 分店要货申请单 (DY, t_im_sheet_master / t_im_sheet_detail).
    /// </summary>
    public class SendGuideBll
    {
        /// <summary>
        /// The page hands its class and brand filters as "like 'a%' or item_clsno like 'b%'"; their patterns become
        /// parameters ("like '%'" means no filter).
        /// </summary>
        private static string PatternCond(string column, string fragment, string prefix, List<SqlParameter> ps)
        {
            // Each like '...' match is one alternative; a null or empty fragment has no match and
            // so gives no condition.
            var likes = new List<string>();
            foreach (Match m in Regex.Matches(fragment ?? "", @"like\s+'((?:[^']|'')*)'", RegexOptions.IgnoreCase))
            {
                // The pattern is unquoted ('' becomes ') and trimmed. Example: with prefix cl and
                // three parameters already in ps, "like '01%' or item_clsno like '02%'" gives "
                // AND (i.item_clsno LIKE @cl3 OR i.item_clsno LIKE @cl4)".
                string pattern = m.Groups[1].Value.Replace("''", "'").Trim();
                // A pattern of '%' or nothing anywhere in the list drops the whole filter, even
                // when earlier patterns have already matched.
                if (pattern == "%" || pattern == "") return "";
                // Names take ps.Count, which grows with every parameter, so they stay distinct
                // across both calls and all matches.
                string name = "@" + prefix + ps.Count;
                likes.Add(column + " LIKE " + name);
                ps.Add(BdSql.P(name, pattern));
            }
            return likes.Count == 0 ? "" : " AND (" + string.Join(" OR ", likes) + ")";
        }

        private static string Where(string branchNo, string classList, string brandList, string supNo, List<SqlParameter> ps)
        {
            // Rows whose sale_flag is '1' or '2' are left out, and a null sale_flag counts as '0'.
            ps.Add(BdSql.P("@branch_no", (branchNo ?? "").Trim()));
            string where = " WHERE b.branch_no = @branch_no AND ISNULL(i.sale_flag, '0') NOT IN ('1', '2')" + PatternCond("i.item_clsno", classList, "cl", ps)
                           + PatternCond("i.item_brand", brandList, "bd", ps);
            // The supplier limit applies only when a supplier number is given, and it is matched
            // against the item's main supplier.
            if (!string.IsNullOrEmpty(supNo))
            {
                where += " AND i.main_supcust = @sup_no";
                ps.Add(BdSql.P("@sup_no", supNo.Trim()));
            }
            return where;
        }

        /// <summary>
        /// The DY lines add item_spec (the delivery pack) and the supplier's price (base_price) as valid_price; main_supcusts
        /// names the supplying branch, which the page hands back as the sheet's d_branch_no.
        /// </summary>
        private static DataTable Lines(DataTable dt, string supplyBranch)
        {
            // Proposal runs first; the supplying branch then overwrites main_supcusts on every row
            // it returned.
            dt = PMSheetMasterBll.Proposal(dt, true, "要货向导");
            foreach (DataRow row in dt.Rows)
            {
                row["main_supcusts"] = supplyBranch;
            }
            return dt;
        }

        /// <summary>
        /// A missing shipment_spec counts as a pack of 1, and a missing base_price falls back to
        /// the item's price.
        /// </summary>
        private const string Columns =
            ", ISNULL(i.shipment_spec, 1) AS item_spec, ISNULL(i.base_price, i.price) AS base_price";

        /// <summary>
        /// 按库存存量指标要货: up to the branch's upper stock limit where its stock fell below the lower one; the supplier is
        /// <paramref name="branchHeader"/> (the chain head, else head office).
        /// </summary>
        public DataTable SelectOrderDetailByDYStorTarget(string startDate, string endDate, string loginBranchNo, string branchNo, string classList,
            string brandList, string supNo, string branchHeader, bool isBranchLeague, string tradeType)
        {
            var ps = new List<SqlParameter>();
            // need_qty fills up to max_qty, but only items whose stock is below min_qty are
            // listed, with a missing stock or min_qty counting as 0. Example: min 10, max 50 and
            // stock 4 give need_qty 46; with stock 12 the item is not listed.
            string sql = "SELECT " + PMSheetMasterBll.GuideColumns + Columns + ", 0 AS sale_qnty, t.max_qty - ISNULL(st.stock_qty, 0) AS need_qty " +
                         "FROM t_im_stock_target t JOIN t_bd_item_info i ON i.item_no = t.item_no JOIN t_bd_branch_info b ON b.branch_no = t.branch_no" +
                         PMSheetMasterBll.GuideJoins + Where(branchNo, classList, brandList, supNo, ps) + " AND ISNULL(st.stock_qty, 0) < ISNULL(t.min_qty, 0)";
            return Priced(Lines(DBHelper.GetData(sql + " ORDER BY i.main_supcust, i.item_no", ps.ToArray()), Supplier(branchHeader)));
        }

        /// <summary>按销量要货: what the branch sold between the dates, less its stock.</summary>
        public DataTable SelectOrderDetailByDYSales(string startDate, string endDate, string loginBranchNo, string branchNo, string classList,
            string brandList, string supNo, string branchHeader, bool isBranchLeague, string tradeType)
        {
            // The date parameters go in first, and Where then adds @branch_no and the filter
            // parameters to the same list.
            var ps = new List<SqlParameter> { BdSql.P("@sdate", startDate), BdSql.P("@edate", endDate) };
            // Sales with sell_way 'B' are subtracted. The test oper_date < end date + 1 day takes
            // in the whole end day. need_qty is sales less stock and is not filtered: sold 30 with
            // stock 12 gives 18, and sold 5 with stock 12 gives -7.
            string sql = "SELECT " + PMSheetMasterBll.GuideColumns + Columns + ", f.sale_qnty, f.sale_qnty - ISNULL(st.stock_qty, 0) AS need_qty FROM " +
                         "(SELECT branch_no, item_no, SUM(CASE WHEN sell_way = 'B' THEN -sale_qnty ELSE sale_qnty END) AS sale_qnty FROM t_rm_saleflow " +
                         "WHERE oper_date >= @sdate AND oper_date < DATEADD(day, 1, @edate) GROUP BY branch_no, item_no) f " +
                         "JOIN t_bd_item_info i ON i.item_no = f.item_no JOIN t_bd_branch_info b ON b.branch_no = f.branch_no" +
                         PMSheetMasterBll.GuideJoins + Where(branchNo, classList, brandList, supNo, ps);
            return Priced(Lines(DBHelper.GetData(sql + " ORDER BY i.main_supcust, i.item_no", ps.ToArray()), Supplier(branchHeader)));
        }

        private static string Supplier(string branchHeader)
        {
            // With no chain head given, head office 0000 is the supplier.
            return string.IsNullOrEmpty(branchHeader) ? "0000" : branchHeader.Trim();
        }

        /// <summary>A branch asks at the supplier's price (base_price), and its amounts follow.</summary>
        private static DataTable Priced(DataTable dt)
        {
            foreach (DataRow row in dt.Rows)
            {
                // Both price columns take base_price. Example: real_qty 6 at base_price 2.50 gives
                // sub_amt 15.00.
                row["valid_price"] = row["base_price"];
                row["sub_amt"] = Convert.ToDecimal(row["real_qty"]) * Convert.ToDecimal(row["base_price"]);
            }
            return dt;
        }

        /// <summary>
        /// Writes the lines (item^^order_qty^large_qty^main_supcust^real_qty^item_size^price^sub_amt^tax^sale_price^supplying
        /// branch^branch^sheet_no) as 分店要货申请单 of <paramref name="branchNo"/>, one per sheet number, valid until
        /// <paramref name="validDate"/>; all or nothing. Returns the lines written.
        /// </summary>
        public int InsertDYOrderDetail(string loginBranchNo, string operId, string[] lines, string branchNo, string validDate)
        {
            // Statements are only collected here, and nothing reaches the database before
            // ExecuteSqlTran.
            var statements = new List<KeyValuePair<string, SqlParameter[]>>();
            var amounts = new Dictionary<string, decimal>();
            var rows = new List<string[]>();
            // First pass: keep the lines that have all 14 fields and total sub_amt (field 8) per
            // sheet number (field 13). Shorter or empty lines are skipped without notice, and an
            // unparsable amount counts as 0.
            foreach (string line in lines ?? new string[0])
            {
                if (string.IsNullOrEmpty(line)) continue;
                string[] f = line.Split('^');
                if (f.Length < 14) continue;
                rows.Add(f);
                amounts[f[13].Trim()] = (amounts.ContainsKey(f[13].Trim()) ? amounts[f[13].Trim()] : 0) + Dec(f[8]);
            }
            // row_id runs on across all sheets rather than restarting per sheet: lines for sheets
            // A, A, B get row ids 1, 2, 3.
            int rowId = 0;
            // Second pass: the first line of each sheet emits that sheet's master with its full
            // total. The key is then removed, so later lines of the same sheet add only details,
            // and each master comes before its own details.
            foreach (string[] f in rows)
            {
                string sheetNo = f[13].Trim();
                if (amounts.ContainsKey(sheetNo))
                {
                    // branch_no is the given branch, else the line's field 12; d_branch_no is
                    // field 11, else the login branch. other1 holds the valid date.
                    statements.Add(new KeyValuePair<string, SqlParameter[]>(
                        "INSERT INTO t_im_sheet_master (sheet_no, trans_no, db_no, branch_no, d_branch_no, sheet_amt, approve_flag, order_status, oper_id, " +
                        "order_man, oper_date, branch_flag, other1, memo) VALUES (@sheet_no, 'DY', '+', @branch_no, @d_branch_no, @sheet_amt, '0', '0', " +
                        "@oper_id, @oper_id, @now, @login, @valid_date, '要货向导')",
                        new[]
                        {
                            BdSql.P("@sheet_no", sheetNo), BdSql.P("@branch_no", string.IsNullOrEmpty(branchNo) ? f[12].Trim() : branchNo.Trim()),
                            BdSql.P("@d_branch_no", f[11].Trim() == "" ? loginBranchNo : f[11].Trim()), BdSql.P("@sheet_amt", amounts[sheetNo]),
                            BdSql.P("@oper_id", operId), BdSql.P("@now", DateTime.Now), BdSql.P("@login", loginBranchNo), BdSql.P("@valid_date", validDate)
                        }));
                    amounts.Remove(sheetNo);
                }
                // Field 7 fills both orgi_price and valid_price, and other1 holds the line's main
                // supplier (field 4).
                statements.Add(new KeyValuePair<string, SqlParameter[]>(
                    "INSERT INTO t_im_sheet_detail (sheet_no, row_id, item_no, order_qty, large_qty, real_qty, orgi_price, valid_price, sub_amt, tax, sale_price, other1) " +
                    "VALUES (@sheet_no, @row_id, @item_no, @order_qty, @large_qty, @real_qty, @price, @price, @sub_amt, @tax, @sale_price, @main_supcust)",
                    new[]
                    {
                        BdSql.P("@sheet_no", sheetNo), BdSql.P("@row_id", ++rowId), BdSql.P("@item_no", f[0].Trim()), BdSql.P("@order_qty", Dec(f[2])),
                        BdSql.P("@large_qty", Dec(f[3])), BdSql.P("@real_qty", Dec(f[5])), BdSql.P("@price", Dec(f[7])), BdSql.P("@sub_amt", Dec(f[8])),
                        BdSql.P("@tax", Dec(f[9])), BdSql.P("@sale_price", Dec(f[10])), BdSql.P("@main_supcust", f[4].Trim())
                    }));
            }
            // With no usable line the database is never touched.
            if (rows.Count == 0) return 0;
            DBHelper.ExecuteSqlTran(statements);
            return rows.Count;
        }

        private static decimal Dec(string s)
        {
            decimal d;
            // A null, blank or unparsable value becomes 0, and parsing follows the current
            // culture.
            return decimal.TryParse((s ?? "").Trim(), out d) ? d : 0;
        }

        /// <summary>The 要货申请单 the guide made (<paramref name="sheetNos"/>: one number or a quoted list).</summary>
        public PagingBase GetDYOrderList(string sheetNos, PagingBase page)
        {
            var ps = new List<SqlParameter>();
            // Only DY sheets are listed. The LEFT JOINs keep a sheet whose branch is missing from
            // t_bd_branch_info, showing a null name.
            string sql = "SELECT m.sheet_no, m.trans_no, m.branch_no, b.branch_name, m.d_branch_no, d.branch_name AS d_branch_name, m.sheet_amt, " +
                         "m.order_status, m.approve_flag, m.oper_id, m.oper_date, m.other1 AS valid_date, m.memo FROM t_im_sheet_master m " +
                         "LEFT JOIN t_bd_branch_info b ON b.branch_no = m.branch_no LEFT JOIN t_bd_branch_info d ON d.branch_no = m.d_branch_no " +
                         "WHERE m.trans_no = 'DY' AND m.sheet_no IN (" + BdSql.In("s", BdSql.Split(sheetNos), ps) + ")";
            PagingHelper.Fill(page, sql, "sheet_no", ps.ToArray());
            return page;
        }
    }
}
