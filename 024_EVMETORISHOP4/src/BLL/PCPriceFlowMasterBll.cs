using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.DAL;
using static EVMETOR.ISHOP4.BLL.BdSql;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// The stock and cost look-ups the price and sheet pages make (t_im_branch_stock: stock_qty, avg_cost by store;
    /// t_im_barcode_stock: batch stock). A branch number stands for all its stores.
    /// </summary>
    public class PCPriceFlowMasterBll
    {
        public decimal GetStockQty(string itemNo, string branchNo)
        {
            object v = DBHelper.GetSingle("SELECT SUM(stock_qty) FROM t_im_branch_stock WHERE item_no = @item_no AND branch_no LIKE @branch",
                P("@item_no", (itemNo ?? "").Trim()), P("@branch", (branchNo ?? "").Trim() + "%"));
            return v == null ? 0m : Convert.ToDecimal(v);
        }

        /// <summary>The stock of a weighed item: as GetStockQty.</summary>
        public decimal GetStockQtyForWeight(string itemNo, string branchNo)
        {
            return GetStockQty(itemNo, branchNo);
        }

        /// <summary>True when the item has stock (not zero) at some store.</summary>
        public bool ExistStockQty(string itemNo)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_im_branch_stock WHERE item_no = @item_no AND ISNULL(stock_qty, 0) <> 0",
                P("@item_no", (itemNo ?? "").Trim()))) > 0;
        }

        /// <summary>True when the item has a stock row at the branch.</summary>
        public bool IsStockQty(string itemNo, string branchNo)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_im_branch_stock WHERE item_no = @item_no AND branch_no LIKE @branch",
                P("@item_no", (itemNo ?? "").Trim()), P("@branch", (branchNo ?? "").Trim() + "%"))) > 0;
        }

        /// <summary>The item's average cost at the branch (0 without stock rows).</summary>
        public decimal GetCostPrice(string itemNo, string branchNo)
        {
            object v = DBHelper.GetSingle("SELECT MAX(avg_cost) FROM t_im_branch_stock WHERE item_no = @item_no AND branch_no LIKE @branch",
                P("@item_no", (itemNo ?? "").Trim()), P("@branch", (branchNo ?? "").Trim() + "%"));
            return v == null ? 0m : Convert.ToDecimal(v);
        }

        public decimal GetBarcodeStockQty(string itemNo, string stockNo, string barcode)
        {
            object v = DBHelper.GetSingle("SELECT SUM(stock_qty) FROM t_im_barcode_stock WHERE item_no = @item_no AND branch_no = @stock AND item_barcode = @barcode",
                P("@item_no", (itemNo ?? "").Trim()), P("@stock", (stockNo ?? "").Trim()), P("@barcode", (barcode ?? "").Trim()));
            return v == null ? 0m : Convert.ToDecimal(v);
        }

        public decimal GetBarcodeStockQtyForWeight(string itemNo, string stockNo, string barcode)
        {
            return GetBarcodeStockQty(itemNo, stockNo, barcode);
        }

        /// <summary>The branches of an area (branch_no, branch_name).</summary>
        public DataTable GetBranchList(string areaNo)
        {
            return DBHelper.GetData("SELECT branch_no, branch_name FROM t_bd_branch_info WHERE LEN(branch_no) = 4 AND branch_clsno LIKE @area ORDER BY branch_no",
                P("@area", (areaNo ?? "").Trim() + "%"));
        }

        /// <summary>For auto-converted (自动转货) main items: each item converted from them, with its main item.</summary>
        public Dictionary<string, string> GetAutoConvertMainItems(string[] mainItemNos)
        {
            var ps = new List<SqlParameter>();
            return DBHelper.GetData("SELECT c.item_no, c.comb_item_no FROM t_bd_item_combsplit c, t_bd_item_info i WHERE c.comb_item_no = i.item_no AND i.combine_sta = '4'"
                + " AND c.comb_item_no IN (" + In("m", (mainItemNos ?? new string[0]).Distinct(), ps) + ")", ps.ToArray())
                .Rows.Cast<DataRow>().GroupBy(r => Str(r["item_no"])).ToDictionary(g => g.Key, g => Str(g.First()["comb_item_no"]));
        }
    }
}
