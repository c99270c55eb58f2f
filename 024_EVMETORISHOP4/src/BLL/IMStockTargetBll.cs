using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.DAL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 库存存量指标 (t_im_stock_target): the lower and upper stock limit of an item in a branch (and item place), and the
    /// sales the limits are worked out from.
    /// </summary>
    public class IMStockTargetBll
    {
        private const string TargetColumns =
            "t.branch_no, b.branch_name, t.place_no, t.item_no, i.item_subno, i.item_name, i.unit_no, i.item_size, t.min_qty, t.max_qty, " +
            "t.display_flag, ISNULL(s.stock_qty, 0) AS stock_qty";

        private const string TargetFrom =
            " FROM t_im_stock_target t JOIN t_bd_item_info i ON i.item_no = t.item_no LEFT JOIN t_bd_branch_info b ON b.branch_no = t.branch_no" +
            " LEFT JOIN t_im_branch_stock s ON s.branch_no = t.branch_no AND s.item_no = t.item_no";

        /// <summary>The item's stock target in the branch (no rows when it has none).</summary>
        public DataTable SelectOrderMessage(string itemNo, string branchNo)
        {
            return SelectMessage(itemNo, branchNo);
        }

        public DataTable SelectMessage(string itemNo, string branchNo)
        {
            return DBHelper.GetData("SELECT " + TargetColumns + TargetFrom + " WHERE t.item_no = @item_no AND t.branch_no = @branch_no ORDER BY t.place_no",
                BdSql.P("@item_no", (itemNo ?? "").Trim()), BdSql.P("@branch_no", (branchNo ?? "").Trim()));
        }

        public DataTable SelectMessage(string itemNo, string branchNo, string placeNo)
        {
            return DBHelper.GetData("SELECT " + TargetColumns + TargetFrom + " WHERE t.item_no = @item_no AND t.branch_no = @branch_no AND ISNULL(t.place_no, '') = @place_no",
                BdSql.P("@item_no", (itemNo ?? "").Trim()), BdSql.P("@branch_no", (branchNo ?? "").Trim()), BdSql.P("@place_no", (placeNo ?? "").Trim()));
        }

        /// <summary>
        /// The item (by number, sub number or barcode) with its current limits in the branch (0 when it has none):
        /// item_no, item_name, item_subno, unit_no, item_size, min_qty, max_qty.
        /// </summary>
        public DataTable SelectItemNo(string itemNo, string branchNo)
        {
            return DBHelper.GetData(
                "SELECT i.item_no, i.item_name, i.item_subno, i.unit_no, i.item_size, ISNULL(t.min_qty, 0) AS min_qty, ISNULL(t.max_qty, 0) AS max_qty " +
                "FROM t_bd_item_info i LEFT JOIN t_im_stock_target t ON t.item_no = i.item_no AND t.branch_no = @branch_no " +
                "WHERE i.item_no = @no OR i.item_subno = @no OR i.item_no IN (SELECT item_no FROM t_bd_item_barcode WHERE item_barcode = @no)",
                BdSql.P("@no", (itemNo ?? "").Trim()), BdSql.P("@branch_no", (branchNo ?? "").Trim()));
        }

        private static decimal DailySale(string itemNo, string branchLike, int days)
        {
            object sold = DBHelper.GetSingle(
                "SELECT SUM(CASE WHEN sell_way = 'B' THEN -sale_qnty ELSE sale_qnty END) FROM t_rm_saleflow " +
                "WHERE item_no = @item_no AND branch_no LIKE @branch AND oper_date >= @from",
                BdSql.P("@item_no", (itemNo ?? "").Trim()), BdSql.P("@branch", branchLike), BdSql.P("@from", DateTime.Today.AddDays(-days)));
            return sold == null || days <= 0 ? 0 : Convert.ToDecimal(sold) / days;
        }

        /// <summary>
        /// 日均销量 of the item in the branches whose number starts with <paramref name="branchPrefix"/>, over the last
        /// month_average_sales days (30 when unset).
        /// </summary>
        public string GetItemNoSale(string branchPrefix, string itemNo)
        {
            int days;
            if (!int.TryParse(CommonBLL.GetSystemValue("month_average_sales", "30"), out days) || days <= 0) days = 30;
            return Math.Round(DailySale(itemNo, (branchPrefix ?? "").Trim() + "%", days), 4).ToString();
        }

        /// <summary>按日均销售: the average daily sale of the last <paramref name="saleDay"/> days, for <paramref name="overDay"/> days.</summary>
        public decimal GetItemNoSale(string itemNo, string branchNo, decimal saleDay, decimal overDay)
        {
            return Math.Ceiling(DailySale(itemNo, (branchNo ?? "").Trim(), (int)saleDay) * overDay);
        }

        /// <summary>
        /// 按周转天数: the average daily quantity delivered to the branch (approved 配送出库 DO) over the last
        /// <paramref name="saleDay"/> days, for <paramref name="overDay"/> days.
        /// </summary>
        public decimal GetItemDOSale(string itemNo, string branchNo, decimal saleDay, decimal overDay)
        {
            if (saleDay <= 0) return 0;
            object sent = DBHelper.GetSingle(
                "SELECT SUM(d.real_qty) FROM t_im_sheet_master m JOIN t_im_sheet_detail d ON d.sheet_no = m.sheet_no " +
                "WHERE m.trans_no = 'DO' AND m.approve_flag = '1' AND m.d_branch_no = @branch_no AND d.item_no = @item_no AND m.oper_date >= @from",
                BdSql.P("@branch_no", (branchNo ?? "").Trim()), BdSql.P("@item_no", (itemNo ?? "").Trim()), BdSql.P("@from", DateTime.Today.AddDays(-(int)saleDay)));
            return sent == null ? 0 : Math.Ceiling(Convert.ToDecimal(sent) / saleDay * overDay);
        }

        /// <summary>Writes the limits of the rows (item_no, min_qty, max_qty[, display_flag]) for the branch and place, all or none.</summary>
        public void UpdateStockTarget(string branchNo, string placeNo, DataTable rows)
        {
            var statements = new List<KeyValuePair<string, SqlParameter[]>>();
            foreach (DataRow row in rows.Rows)
            {
                if (row.RowState == DataRowState.Deleted) continue;
                string itemNo = BdSql.Str(row["item_no"]);
                if (itemNo == "") continue;
                SqlParameter[] key = { BdSql.P("@branch_no", (branchNo ?? "").Trim()), BdSql.P("@place_no", (placeNo ?? "").Trim()), BdSql.P("@item_no", itemNo) };
                statements.Add(new KeyValuePair<string, SqlParameter[]>(
                    "DELETE FROM t_im_stock_target WHERE branch_no = @branch_no AND ISNULL(place_no, '') = @place_no AND item_no = @item_no", key));
                statements.Add(new KeyValuePair<string, SqlParameter[]>(
                    "INSERT INTO t_im_stock_target (branch_no, place_no, item_no, min_qty, max_qty, display_flag) VALUES (@branch_no, @place_no, @item_no, @min_qty, @max_qty, @display_flag)",
                    new List<SqlParameter>(PagingHelper.Copy(key))
                    {
                        BdSql.P("@min_qty", Dec(row, "min_qty")), BdSql.P("@max_qty", Dec(row, "max_qty")),
                        BdSql.P("@display_flag", rows.Columns.Contains("display_flag") ? BdSql.Str(row["display_flag"]) : "1")
                    }.ToArray()));
            }
            if (statements.Count > 0) DBHelper.ExecuteSqlTran(statements);
        }

        private static decimal Dec(DataRow row, string column)
        {
            decimal d;
            return row.Table.Columns.Contains(column) && decimal.TryParse(BdSql.Str(row[column]), out d) ? d : 0;
        }

        /// <summary>The item numbers that are not in the item file.</summary>
        public List<string> ItemNoNotExists(List<string> itemNos)
        {
            var missing = new List<string>();
            foreach (string itemNo in itemNos)
            {
                if (Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(*) FROM t_bd_item_info WHERE item_no = @item_no", BdSql.P("@item_no", itemNo.Trim()))) == 0)
                {
                    missing.Add(itemNo);
                }
            }
            return missing;
        }
    }
}
