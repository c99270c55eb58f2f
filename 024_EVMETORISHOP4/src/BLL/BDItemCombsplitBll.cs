using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using static EVMETOR.ISHOP4.BLL.BdSql;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 商品组合/拆分 (t_bd_item_combsplit): the components (item_no, item_qty) of a combined item (comb_item_no).
    /// The combined item's combine_sta says its kind: 1 捆绑, 2 制单拆分, 3 制单组合, 4 自动转货, P 自动加工, A 混售.
    /// </summary>
    public class BDItemCombsplitBll
    {
        private static string Join(DataTable dt, string column)
        {
            return string.Join(",", dt.Rows.Cast<DataRow>().Select(r => Str(r[column])).Where(s => s.Length > 0).Distinct());
        }

        /// <summary>The combined items the item is a component of (column comb_item_no).</summary>
        public DataTable GetCombItemNos(string itemNo)
        {
            return DBHelper.GetData("SELECT c.comb_item_no, i.item_name, i.combine_sta, c.item_qty FROM t_bd_item_combsplit c LEFT JOIN t_bd_item_info i ON i.item_no = c.comb_item_no"
                + " WHERE c.item_no = @item_no ORDER BY c.comb_item_no", P("@item_no", (itemNo ?? "").Trim()));
        }

        /// <summary>The first combined item the item is a component of; "" when none.</summary>
        public string GetCombItemNo(string itemNo)
        {
            return Str(DBHelper.GetSingle("SELECT MIN(comb_item_no) FROM t_bd_item_combsplit WHERE item_no = @item_no", P("@item_no", (itemNo ?? "").Trim())));
        }

        /// <summary>True when the item is made of components.</summary>
        public bool IsCombineItem(string itemNo)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_item_combsplit WHERE comb_item_no = @item_no", P("@item_no", (itemNo ?? "").Trim()))) > 0;
        }

        /// <summary>The combined items (comma list) that already use the item as a component; "" when none.</summary>
        public string IsComponentItem(string itemNo)
        {
            return Join(GetCombItemNos(itemNo), "comb_item_no");
        }

        /// <summary>As IsComponentItem: the combined items holding the item, so its kind may not change.</summary>
        public string itemCombExists(string itemNo)
        {
            return IsComponentItem(itemNo);
        }

        /// <summary>The auto-processed items (自动加工, P) that hold the item as a component (comma list).</summary>
        public string itemCombExistsByAutoProcess(string itemNo)
        {
            return Join(DBHelper.GetData("SELECT c.comb_item_no FROM t_bd_item_combsplit c, t_bd_item_info i WHERE c.comb_item_no = i.item_no AND i.combine_sta = 'P' AND c.item_no = @item_no",
                P("@item_no", (itemNo ?? "").Trim())), "comb_item_no");
        }

        /// <summary>True when the item has components of its own.</summary>
        public bool itemNumExists(string itemNo)
        {
            return IsCombineItem(itemNo);
        }

        /// <summary>The quantity of the item in a bundle (捆绑) it belongs to; "" when it is in none.</summary>
        public string GetIsKBItemDetail(string itemNo)
        {
            return Str(DBHelper.GetSingle("SELECT MIN(c.item_qty) FROM t_bd_item_combsplit c, t_bd_item_info i WHERE c.comb_item_no = i.item_no AND i.combine_sta = '1' AND c.item_no = @item_no",
                P("@item_no", (itemNo ?? "").Trim())));
        }

        /// <summary>"1" when the customer is the branch's own (its settle branch is the branch), else "0".</summary>
        public string GetCheckCustomIsBranch(string supcustNo, string branchNo)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_supcust_info WHERE supcust_no = @no AND supcust_flag = 'C' AND (other1 = @branch_no OR settle_branch = @branch_no)",
                P("@no", (supcustNo ?? "").Trim()), P("@branch_no", (branchNo ?? "").Trim()))) > 0 ? "1" : "0";
        }

        /// <summary>True when the item is on a stock-taking batch (t_im_check_init) not yet approved (盘点中).</summary>
        public bool SearchInventory(string itemNo)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_im_check_detail d, t_im_check_init m WHERE d.sheet_no = m.sheet_no AND ISNULL(m.approve_flag, '0') = '0' AND d.item_no = @item_no",
                P("@item_no", (itemNo ?? "").Trim()))) > 0;
        }

        /// <summary>True when members still keep some of the item in deposit (寄存中).</summary>
        public bool SearchTendLuggage(string itemNo)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_rm_tend_luggage_info WHERE item_no = @item_no AND ISNULL(real_qty, 0) > 0",
                P("@item_no", (itemNo ?? "").Trim()))) > 0;
        }

        /// <summary>True when the item has sheets (purchase or stock sheets).</summary>
        public bool ItemPBizNum(string itemNo)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT (SELECT COUNT(1) FROM t_im_sheet_detail WHERE item_no = @item_no) + (SELECT COUNT(1) FROM t_pm_sheet_detail WHERE item_no = @item_no)",
                P("@item_no", (itemNo ?? "").Trim()))) > 0;
        }

        /// <summary>True when some batch stock of the item is not zero.</summary>
        public bool itemPStockNum(string itemNo)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_im_barcode_stock WHERE item_no = @item_no AND ISNULL(stock_qty, 0) <> 0",
                P("@item_no", (itemNo ?? "").Trim()))) > 0;
        }

        /// <summary>The components of a combined item with their names and prices, and the prices times the quantity (priceQty, sale_priceQty).</summary>
        public DataTable SelectOrderMessage(string combItemNo)
        {
            return DBHelper.GetData("SELECT c.comb_item_no, c.item_no, i.item_subno, i.item_name, i.unit_no, i.item_size, c.item_qty, i.price, i.sale_price, c.memo, c.relation_px,"
                + " CAST(ISNULL(i.price, 0) * ISNULL(c.item_qty, 0) AS numeric(16, 4)) AS priceQty, CAST(ISNULL(i.sale_price, 0) * ISNULL(c.item_qty, 0) AS numeric(16, 4)) AS sale_priceQty"
                + " FROM t_bd_item_combsplit c LEFT JOIN t_bd_item_info i ON i.item_no = c.item_no WHERE c.comb_item_no = @no ORDER BY c.relation_px, c.item_no",
                P("@no", (combItemNo ?? "").Trim()));
        }

        /// <summary>The combined items by component, combined item and kind (each "" for all), one page; the list's item_no is the combined item.</summary>
        public void SelectQurey(string itemNo, string combItemNo, string itemType, PagingBase page)
        {
            PagingHelper.Fill(page, "SELECT m.item_no, m.item_name, m.combine_sta, m.unit_no, m.sale_price FROM t_bd_item_info m"
                + " WHERE m.item_no IN (SELECT c.comb_item_no FROM t_bd_item_combsplit c WHERE c.comb_item_no LIKE @comb AND c.item_no LIKE @item) AND (@type = '' OR m.combine_sta = @type)",
                "item_no", P("@comb", (combItemNo ?? "").Trim() + "%"), P("@item", (itemNo ?? "").Trim() + "%"), P("@type", (itemType ?? "").Trim()));
        }

        /// <summary>Replaces the components of a combined item with the grid's rows (item_no, item_qty).</summary>
        public int UpdateCombItemNo(string combItemNo, DataTable components)
        {
            string no = (combItemNo ?? "").Trim();
            var statements = new List<KeyValuePair<string, SqlParameter[]>>
            {
                new KeyValuePair<string, SqlParameter[]>("DELETE FROM t_bd_item_combsplit WHERE comb_item_no = @no", new[] { P("@no", no) }),
            };
            int px = 0;
            foreach (DataRow r in components == null ? new DataRow[0] : components.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted).ToArray())
            {
                string itemNo = Str(r["item_no"]);
                if (itemNo.Length == 0) continue;
                decimal qty;
                decimal.TryParse(components.Columns.Contains("item_qty") ? Str(r["item_qty"]) : "1", out qty);
                statements.Add(new KeyValuePair<string, SqlParameter[]>("INSERT INTO t_bd_item_combsplit (comb_item_no, item_no, item_qty, memo, relation_px) VALUES (@no, @item_no, @qty, @memo, @px)",
                    new[] { P("@no", no), P("@item_no", itemNo), P("@qty", qty), P("@memo", components.Columns.Contains("memo") ? Str(r["memo"]) : ""), P("@px", (++px).ToString()) }));
            }
            return DBHelper.ExecuteSqlTran(statements);
        }
    }
}
