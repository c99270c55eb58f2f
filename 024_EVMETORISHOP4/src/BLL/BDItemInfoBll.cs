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
    /// 商品档案 (t_bd_item_info): look-ups, status checks and changes the pages make on items. An item's sale state at
    /// a branch is the sale_flag of its branch price row (t_pc_branch_price), else the item's own sale_flag:
    /// 0 正常, 1 停售, 2 淘汰, 3 停购.
    /// </summary>
    public class BDItemInfoBll
    {
        /// <summary>The message of the last change (Del), shown by the page.</summary>
        public string AlterMessage { get; private set; }

        private const string BranchSaleFlag =
            "ISNULL((SELECT TOP 1 p.sale_flag FROM t_pc_branch_price p WHERE p.item_no = i.item_no AND p.branch_no = @branch_no), ISNULL(i.sale_flag, '0'))";

        public bool Exists(string itemNo)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_item_info WHERE item_no = @item_no",
                P("@item_no", (itemNo ?? "").Trim()))) > 0;
        }

        /// <summary>True when every one of the item numbers is on file.</summary>
        public bool Exists(string[] itemNos)
        {
            var nos = (itemNos ?? new string[0]).Select(n => n.Trim()).Where(n => n.Length > 0).Distinct().ToArray();
            if (nos.Length == 0) return false;
            var ps = new List<SqlParameter>();
            string sql = "SELECT COUNT(1) FROM t_bd_item_info WHERE item_no IN (" + In("n", nos, ps) + ")";
            return Convert.ToInt32(DBHelper.GetSingle(sql, ps.ToArray())) == nos.Length;
        }

        /// <summary>True when the code is an additional barcode of some item (t_bd_item_barcode).</summary>
        public bool ExistsBar(string barcode)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_item_barcode WHERE item_barcode = @code",
                P("@code", (barcode ?? "").Trim()))) > 0;
        }

        public DataTable Select()
        {
            return DBHelper.GetData("SELECT item_no, item_subno, item_name, item_clsno, item_brand, unit_no, item_size, price, sale_price, sale_flag FROM t_bd_item_info ORDER BY item_no");
        }

        public DataTable GetItemInfoByItem(string itemNo)
        {
            return DBHelper.GetData("SELECT * FROM t_bd_item_info WHERE item_no = @item_no", P("@item_no", (itemNo ?? "").Trim()));
        }

        public DataTable GetItemInfoByItem(string[] itemNos)
        {
            var ps = new List<SqlParameter>();
            return DBHelper.GetData("SELECT * FROM t_bd_item_info WHERE item_no IN (" + In("n", itemNos ?? new string[0], ps) + ")", ps.ToArray());
        }

        /// <summary>The items of a stored-value (记次) card: normal items only.</summary>
        public DataTable GetItemInfoByItemForMind(string itemNo)
        {
            return DBHelper.GetData("SELECT * FROM t_bd_item_info WHERE item_no = @item_no AND ISNULL(sale_flag, '0') = '0'",
                P("@item_no", (itemNo ?? "").Trim()));
        }

        public DataTable GetItemListByNos(string[] itemNos)
        {
            var ps = new List<SqlParameter>();
            return DBHelper.GetData("SELECT item_no, item_subno, item_name, item_clsno, unit_no, item_size, price, sale_price, vip_price FROM t_bd_item_info WHERE item_no IN ("
                + In("n", itemNos ?? new string[0], ps) + ") ORDER BY item_no", ps.ToArray());
        }

        public DataTable GetItemListByNos(List<string> itemNos)
        {
            return GetItemListByNos((itemNos ?? new List<string>()).ToArray());
        }

        /// <summary>The item numbers of the list that are on file (column item_no).</summary>
        public DataTable GetNoByNos(string[] itemNos)
        {
            var ps = new List<SqlParameter>();
            return DBHelper.GetData("SELECT item_no, item_name FROM t_bd_item_info WHERE item_no IN (" + In("n", itemNos ?? new string[0], ps) + ")", ps.ToArray());
        }

        /// <summary>Items found by item number, self code or barcode, with what the purchase guide's import shows of them.</summary>
        public DataTable GetItemNosByKeys(string[] keys)
        {
            var ps = new List<SqlParameter>();
            string list = In("k", keys ?? new string[0], ps);
            return DBHelper.GetData("SELECT i.item_no, i.item_subno, b.item_barcode, i.item_name, i.sale_price, i.purchase_tax, i.purchase_spec, i.item_size, i.unit_no, i.price"
                + " FROM t_bd_item_info i LEFT JOIN t_bd_item_barcode b ON b.item_no = i.item_no AND b.item_barcode IN (" + list + ")"
                + " WHERE i.item_no IN (" + list + ") OR i.item_subno IN (" + list + ") OR b.item_barcode IN (" + list + ")", ps.ToArray());
        }

        /// <summary>The names of the items "a/b/c", joined with commas, for the operation log.</summary>
        public string GetItemNameBatch(string itemNos)
        {
            var nos = (itemNos ?? "").Split(new[] { '/', ',' }, StringSplitOptions.RemoveEmptyEntries);
            DataTable dt = GetNoByNos(nos);
            return string.Join(",", dt.Rows.Cast<DataRow>().Select(r => "[" + Str(r["item_no"]) + "]" + Str(r["item_name"])));
        }

        /// <summary>The item number for an item number, self code or additional barcode; "" when none.</summary>
        public string GetItemNoByKey(string key)
        {
            key = (key ?? "").Trim();
            if (key.Length == 0) return "";
            object no = DBHelper.GetSingle("SELECT item_no FROM t_bd_item_info WHERE item_no = @k", P("@k", key))
                ?? DBHelper.GetSingle("SELECT MIN(item_no) FROM t_bd_item_info WHERE item_subno = @k", P("@k", key))
                ?? DBHelper.GetSingle("SELECT MIN(item_no) FROM t_bd_item_barcode WHERE item_barcode = @k", P("@k", key));
            return Str(no);
        }

        /// <summary>As GetItemNoByKey, but an unknown code comes back unchanged, so the caller's check reports it.</summary>
        public string GetItemNoByBarcode(string code)
        {
            string itemNo = GetItemNoByKey(code);
            return itemNo.Length > 0 ? itemNo : (code ?? "").Trim();
        }

        public string GetItemNoMainSup(string itemNo)
        {
            return Str(DBHelper.GetSingle("SELECT main_supcust FROM t_bd_item_info WHERE item_no = @item_no", P("@item_no", (itemNo ?? "").Trim())));
        }

        /// <summary>1 when the item is sold by weight (measure_flag).</summary>
        public string getMeasureFlag(string itemNo)
        {
            return Str(DBHelper.GetSingle("SELECT measure_flag FROM t_bd_item_info WHERE item_no = @item_no", P("@item_no", (itemNo ?? "").Trim())));
        }

        /// <summary>The item type (combine_sta: 0 普通, 1 捆绑, 2 制单拆分, 3 制单组合, 4 自动转货, P 自动加工, A 混售).</summary>
        public string GetItemType(string itemNo)
        {
            return Str(DBHelper.GetSingle("SELECT combine_sta FROM t_bd_item_info WHERE item_no = @item_no", P("@item_no", (itemNo ?? "").Trim())));
        }

        public int GetPackageRatio(string itemNo)
        {
            object v = DBHelper.GetSingle("SELECT package_ratio FROM t_bd_item_info WHERE item_no = @item_no", P("@item_no", (itemNo ?? "").Trim()));
            return v == null ? 0 : Convert.ToInt32(v);
        }

        /// <summary>The item's own state (columns item_no, item_name, status, sale_flag, combine_sta, item_stock ...).</summary>
        public DataTable GetItemStatus(string itemNo)
        {
            return DBHelper.GetData("SELECT item_no, item_name, status, ISNULL(sale_flag, '0') AS sale_flag, combine_sta, item_stock, measure_flag, main_supcust, display_flag FROM t_bd_item_info WHERE item_no = @item_no",
                P("@item_no", (itemNo ?? "").Trim()));
        }

        /// <summary>The item's state at a branch (column sale_flag: 0 正常, 1 停售, 2 淘汰, 3 停购).</summary>
        public DataTable GetItemStatus(string itemNo, string branchNo)
        {
            return DBHelper.GetData("SELECT i.item_no, i.item_name, i.status, " + BranchSaleFlag + " AS sale_flag FROM t_bd_item_info i WHERE i.item_no = @item_no",
                P("@item_no", (itemNo ?? "").Trim()), P("@branch_no", (branchNo ?? "").Trim()));
        }

        /// <summary>True when the item is stopped or retired at the sending or the receiving branch.</summary>
        public bool GetItemStatus(string itemNo, string branchNo, string toBranchNo)
        {
            return !IsSaleflag(itemNo, branchNo) || !IsSaleflag(itemNo, toBranchNo);
        }

        /// <summary>True when the item is retired (淘汰) or stopped (停售) at the branch.</summary>
        public bool GetItemStatusByBranch(string itemNo, string branchNo)
        {
            return !IsSaleflag(itemNo, branchNo);
        }

        /// <summary>True when the item is stopped (停售) or retired (淘汰) on file: the pages leave such an item out.</summary>
        public bool GetItemStatusN(string itemNo)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_item_info WHERE item_no = @item_no AND ISNULL(sale_flag, '0') IN ('1', '2')",
                P("@item_no", (itemNo ?? "").Trim()))) > 0;
        }

        /// <summary>True when the item is on sale (sale_flag 0 or 3) at the branch.</summary>
        public bool IsSaleflag(string itemNo, string branchNo)
        {
            DataRow row = First(GetItemStatus(itemNo, branchNo));
            if (row == null) return false;
            string flag = Str(row["sale_flag"]);
            return flag != "1" && flag != "2";
        }

        /// <summary>True when the item is retired (淘汰) at the branch.</summary>
        public bool IsOrNotOutItem(string branchNo, string itemNo)
        {
            DataRow row = First(GetItemStatus(itemNo, branchNo));
            return row != null && Str(row["sale_flag"]) == "2";
        }

        /// <summary>The items of the comma list that may not be traded at the branch (column item_no).</summary>
        public DataTable GetSaleFlagItems(string itemNos, string branchNo, string transNo)
        {
            var ps = new List<SqlParameter> { P("@branch_no", (branchNo ?? "").Trim()) };
            string list = In("n", Split(itemNos), ps);
            // 采购类单据不收停购 (3) 的商品, 其他单据不收停售 (1) 和淘汰 (2) 的商品
            string stopped = transNo == "PO" || transNo == "PI" ? "'1','2','3'" : "'1','2'";
            return DBHelper.GetData("SELECT i.item_no, i.item_name FROM t_bd_item_info i WHERE i.item_no IN (" + list + ") AND "
                + BranchSaleFlag + " IN (" + stopped + ")", ps.ToArray());
        }

        /// <summary>item_no/branch_no pairs: their state at the branch (columns item_no, branch_no, sale_flag).</summary>
        public DataTable GetItemStatusByBranchAndItemNo(Dictionary<string, string> itemBranches)
        {
            DataTable result = null;
            foreach (var pair in itemBranches ?? new Dictionary<string, string>())
            {
                DataTable dt = DBHelper.GetData("SELECT i.item_no, @branch_no AS branch_no, " + BranchSaleFlag + " AS sale_flag FROM t_bd_item_info i WHERE i.item_no = @item_no",
                    P("@item_no", pair.Key.Trim()), P("@branch_no", (pair.Value ?? "").Trim()));
                if (result == null) result = dt; else foreach (DataRow r in dt.Rows) result.Rows.Add(r.ItemArray);
            }
            return result ?? new DataTable();
        }

        /// <summary>True when the item's stock is managed (item_stock "1"; "0" 不管理库存).</summary>
        public bool GetItemStock(string itemNo)
        {
            return Str(DBHelper.GetSingle("SELECT item_stock FROM t_bd_item_info WHERE item_no = @item_no", P("@item_no", (itemNo ?? "").Trim()))) == "1";
        }

        /// <summary>True when the item has no stock left at any branch (a trial item may go back to a normal one).</summary>
        public bool itemTryStockNum(string itemNo)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_im_branch_stock WHERE item_no = @item_no AND stock_qty <> 0",
                P("@item_no", (itemNo ?? "").Trim()))) == 0;
        }

        /// <summary>True when the item has business: stock, sheets or price changes.</summary>
        public bool CheckBusiness(string itemNo)
        {
            const string sql = "SELECT (SELECT COUNT(1) FROM t_im_branch_stock WHERE item_no = @item_no)"
                + " + (SELECT COUNT(1) FROM t_im_sheet_detail WHERE item_no = @item_no)"
                + " + (SELECT COUNT(1) FROM t_pm_sheet_detail WHERE item_no = @item_no)"
                + " + (SELECT COUNT(1) FROM t_pc_price_flow_detail WHERE item_no = @item_no)";
            return Convert.ToInt32(DBHelper.GetSingle(sql, P("@item_no", (itemNo ?? "").Trim()))) > 0;
        }

        /// <summary>Deletes the items "a,b" (or "a/b") that have no business, with their barcodes and branch prices.</summary>
        public void Del(string itemNos)
        {
            var kept = new List<string>();
            int deleted = 0;
            foreach (string itemNo in (itemNos ?? "").Split(new[] { ',', '/' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim().Trim('\'')))
            {
                if (CheckBusiness(itemNo))
                {
                    kept.Add(itemNo);
                    continue;
                }
                var p = new[] { P("@item_no", itemNo) };
                deleted += DBHelper.ExecuteSqlTran(new[]
                {
                    new KeyValuePair<string, SqlParameter[]>("DELETE FROM t_bd_item_barcode WHERE item_no = @item_no", p),
                    new KeyValuePair<string, SqlParameter[]>("DELETE FROM t_pc_branch_price WHERE item_no = @item_no", new[] { P("@item_no", itemNo) }),
                    new KeyValuePair<string, SqlParameter[]>("DELETE FROM t_bd_item_info WHERE item_no = @item_no", new[] { P("@item_no", itemNo) }),
                }) > 0 ? 1 : 0;
            }
            AlterMessage = kept.Count == 0 ? "删除成功！" : "商品[" + string.Join(",", kept) + "]已有业务发生，不能删除！";
        }

        /// <summary>The item with its price at the branch for a promotion line (null when unknown).</summary>
        public DataRow GetItemInfoForPromote(string itemNo, string branchNo)
        {
            string no = GetItemNoByKey(itemNo);
            if (no.Length == 0) return null;
            string branch = (branchNo ?? "").Split(',')[0].Trim().Trim('\'');
            return First(DBHelper.GetData("SELECT i.item_no, i.item_subno, i.item_name, i.item_clsno, i.item_brand, i.unit_no, i.item_size,"
                + " ISNULL(p.price, i.price) AS price, ISNULL(p.sale_price, i.sale_price) AS sale_price, ISNULL(p.vip_price, i.vip_price) AS vip_price,"
                + " i.measure_flag, i.combine_sta, ISNULL(p.sale_flag, ISNULL(i.sale_flag, '0')) AS sale_flag"
                + " FROM t_bd_item_info i LEFT JOIN t_pc_branch_price p ON p.item_no = i.item_no AND p.branch_no = @branch_no WHERE i.item_no = @item_no",
                P("@item_no", no), P("@branch_no", branch)));
        }

        public DataRow GetItemInfoForPromote(string itemNo)
        {
            return GetItemInfoForPromote(itemNo, "");
        }

        /// <summary>One line of a counted (记次) plan: the item at quantity 1 and its sale price, its size, class and brand names.</summary>
        public DataRow GetItemInfoForJici(string itemNo)
        {
            return First(DBHelper.GetData("SELECT i.item_no, i.item_name, i.unit_no, 1 AS real_qty, ISNULL(i.sale_price, 0) AS sale_price,"
                + " ISNULL(i.sale_price, 0) AS valid_price, ISNULL(i.sale_price, 0) AS sub_amt, i.item_size, c.item_clsname, b.item_brandname FROM t_bd_item_info i"
                + " LEFT JOIN t_bd_item_cls c ON c.item_clsno = i.item_clsno LEFT JOIN t_bd_item_brand b ON b.item_brand = i.item_brand WHERE i.item_no = @item_no",
                P("@item_no", GetItemNoByKey(itemNo))));
        }

        /// <summary>
        /// The item lines a sheet takes in: the item with its class, brand and supplier names, its prices at the
        /// branch, its stock and average cost there, and valid_price, the price the sheet trades at (purchase
        /// sheets the purchase price, wholesale sheets the wholesale price, else the sale price).
        /// </summary>
        public DataTable GetItemInfoByItemNos(string transNo, string itemNos, string supcustNo, string branchNo, string fromBranchNo, string loginBranchNo)
        {
            string branch = (branchNo ?? "").Trim();
            var ps = new List<SqlParameter> { P("@branch_no", branch.Length > 4 ? branch.Substring(0, 4) : branch), P("@stock", branch + "%") };
            string list = In("n", Split(itemNos), ps);
            string valid;
            switch (transNo ?? "")
            {
                case "PO": case "PI": case "RO": case "YH": case "DY": valid = "ISNULL(p.price, i.price)"; break;
                case "SO": case "SS": case "RI": valid = "ISNULL(p.base_price, i.base_price)"; break;
                default: valid = "ISNULL(p.sale_price, i.sale_price)"; break;
            }
            return DBHelper.GetData("SELECT i.item_no, i.item_subno, i.item_name, i.item_clsno, c.item_clsname, i.item_brand, b.item_brandname, i.unit_no, i.item_size,"
                + " i.item_rem, i.purchase_spec, i.purchase_tax, i.sale_tax, i.status, i.valid_days, i.main_supcust, s.sup_name, i.combine_sta, i.measure_flag,"
                + " ISNULL(p.price, i.price) AS price, ISNULL(p.sale_price, i.sale_price) AS sale_price, ISNULL(p.base_price, i.base_price) AS base_price,"
                + " ISNULL(p.vip_price, i.vip_price) AS vip_price, ISNULL(p.sale_flag, ISNULL(i.sale_flag, '0')) AS sale_flag, " + valid + " AS valid_price,"
                + " ISNULL((SELECT SUM(st.stock_qty) FROM t_im_branch_stock st WHERE st.item_no = i.item_no AND st.branch_no LIKE @stock), 0) AS stock_qty,"
                + " ISNULL((SELECT MAX(st.avg_cost) FROM t_im_branch_stock st WHERE st.item_no = i.item_no AND st.branch_no LIKE @stock), ISNULL(p.price, i.price)) AS cost_price,"
                + " 0 AS presell_qty"
                + " FROM t_bd_item_info i LEFT JOIN t_pc_branch_price p ON p.item_no = i.item_no AND p.branch_no = @branch_no"
                + " LEFT JOIN t_bd_item_cls c ON c.item_clsno = i.item_clsno LEFT JOIN t_bd_item_brand b ON b.item_brand = i.item_brand"
                + " LEFT JOIN t_bd_supcust_info s ON s.supcust_no = i.main_supcust"
                + " WHERE i.item_no IN (" + list + ")", ps.ToArray());
        }

        public DataTable GetCRItemInfoByItemNos(string transNo, string itemNos, string supcustNo, string branchNo, string fromBranchNo, string loginBranchNo, string sheetNo)
        {
            return GetItemInfoByItemNos(transNo, itemNos, supcustNo, branchNo, fromBranchNo, loginBranchNo);
        }

        /// <summary>One item for a purchase line at the branch.</summary>
        public DataTable GetItemInfoByItemNo(string itemNo, string transNo, string branchNo)
        {
            return GetItemInfoByItemNos(transNo, GetItemNoByKey(itemNo), "", branchNo, "", branchNo);
        }

        /// <summary>item_no/branch_no pairs with their prices and stock at the branch.</summary>
        public DataTable GetItemInfoByItemNoAndBranchNo(Dictionary<string, string> itemBranches, Dictionary<string, string> options)
        {
            DataTable result = null;
            foreach (var pair in itemBranches ?? new Dictionary<string, string>())
            {
                DataTable dt = GetItemInfoByItemNos("", pair.Key, "", pair.Value, "", "");
                if (!dt.Columns.Contains("branch_no")) dt.Columns.Add("branch_no", typeof(string));
                foreach (DataRow r in dt.Rows) r["branch_no"] = pair.Value;
                if (result == null) result = dt; else foreach (DataRow r in dt.Rows) result.Rows.Add(r.ItemArray);
            }
            return result ?? new DataTable();
        }

        /// <summary>Self-purchase (自采) suppliers of the item for a league branch (column supcust_no).</summary>
        public DataTable JudgeSelfPurItemByItemNo(string itemNo, string branchNo)
        {
            return DBHelper.GetData("SELECT p.supcust_no FROM t_pc_branch_price p WHERE p.item_no = @item_no AND p.branch_no = @branch_no AND ISNULL(p.supcust_no, '') <> ''",
                P("@item_no", (itemNo ?? "").Trim()), P("@branch_no", (branchNo ?? "").Trim()));
        }

        /// <summary>The weighted average cost of the item at the branch (t_im_branch_stock.avg_cost), 0 when none.</summary>
        public decimal GetAvgCost(string itemNo, string branchNo)
        {
            object v = DBHelper.GetSingle("SELECT SUM(stock_qty * avg_cost) / NULLIF(SUM(stock_qty), 0) FROM t_im_branch_stock WHERE item_no = @item_no AND branch_no LIKE @branch_no",
                P("@item_no", (itemNo ?? "").Trim()), P("@branch_no", (branchNo ?? "").Trim() + "%"));
            return v == null ? 0m : Convert.ToDecimal(v);
        }

        /// <summary>The reference figures of an item at a branch: prices, stock and supplier.</summary>
        public DataTable GetReferenceInfoByItemNO(string itemNo, string branchNo)
        {
            return GetItemInfoByItemNos("", GetItemNoByKey(itemNo), "", branchNo, "", branchNo);
        }

        /// <summary>Base codes of a type (t_bd_base_code: code_id, code_name), such as S8 years or S9 seasons.</summary>
        public DataTable GetLeaguerTypeItemList(string typeNo)
        {
            return DBHelper.GetData("SELECT code_id, code_name FROM t_bd_base_code WHERE type_no = @type_no ORDER BY code_id", P("@type_no", typeNo));
        }

        public DataTable GetLeaguerTypeList(string typeNo)
        {
            return GetLeaguerTypeItemList(typeNo);
        }

        /// <summary>
        /// The item's whole row as an order line and the item editor read it, with its class, brand (brand_name) and
        /// main supplier (supcust_name) names and the name of its last modifier (last_modi_name).
        /// </summary>
        public DataTable SelectOrderMessage(string itemNo)
        {
            return DBHelper.GetData("SELECT i.*, c.item_clsname, b.item_brandname AS brand_name, s.sup_name AS supcust_name, o.oper_name AS last_modi_name"
                + " FROM t_bd_item_info i LEFT JOIN t_bd_item_cls c ON c.item_clsno = i.item_clsno LEFT JOIN t_bd_item_brand b ON b.item_brand = i.item_brand"
                + " LEFT JOIN t_bd_supcust_info s ON s.supcust_no = i.main_supcust LEFT JOIN t_sys_operator o ON o.oper_id = i.modify_oper_id WHERE i.item_no = @item_no",
                P("@item_no", (itemNo ?? "").Trim()));
        }

        /// <summary>Renames a code of pro_code1..9 (year, season ...) on every item that carries the old name.</summary>
        public int UpdateProCode(string codeIndex, string oldName, string newName)
        {
            int index;
            if (!int.TryParse(codeIndex, out index) || index < 1 || index > 9) return 0;
            string column = "pro_code" + index;
            return DBHelper.ExecuteSql("UPDATE t_bd_item_info SET " + column + " = @new WHERE " + column + " = @old",
                P("@new", newName), P("@old", oldName));
        }

        /// <summary>
        /// Changes an item number (kind "item_no") or a supplier number (kind "supcust_no") to a new one in the
        /// archive tables that carry it; returns the count of rows changed.
        /// </summary>
        public int UpdateRefTableData(string kind, string oldNo, string newNo)
        {
            string[] tables = kind == "supcust_no"
                ? new[] { "t_bd_supcust_info", "t_bd_supcust_item", "t_pc_branch_price" }
                : new[] { "t_bd_item_info", "t_bd_item_barcode", "t_pc_branch_price", "t_im_branch_stock", "t_bd_supcust_item" };
            string column = kind == "supcust_no" ? "supcust_no" : "item_no";
            var statements = tables.Select(t => new KeyValuePair<string, SqlParameter[]>(
                "UPDATE " + t + " SET " + column + " = @new WHERE " + column + " = @old", new[] { P("@new", (newNo ?? "").Trim()), P("@old", (oldNo ?? "").Trim()) }));
            if (kind == "supcust_no")
            {
                statements = statements.Concat(new[] { new KeyValuePair<string, SqlParameter[]>(
                    "UPDATE t_bd_item_info SET main_supcust = @new WHERE main_supcust = @old", new[] { P("@new", (newNo ?? "").Trim()), P("@old", (oldNo ?? "").Trim()) }) });
            }
            return DBHelper.ExecuteSqlTran(statements.ToList());
        }

        #region 商品选择与分页查询

        /// <summary>The item list columns: the item, its class and brand names, its price and state at the branch and its stock there.</summary>
        private const string ListSelect = "SELECT i.item_no, i.item_subno, i.item_name, i.item_subname, i.item_clsno, c.item_clsname, i.item_brand, b.item_brandname,"
            + " i.unit_no, i.item_size, ISNULL(p.price, i.price) AS price, ISNULL(p.sale_price, i.sale_price) AS sale_price, ISNULL(p.vip_price, i.vip_price) AS vip_price,"
            + " ISNULL(p.base_price, i.base_price) AS base_price, i.main_supcust, i.combine_sta, i.measure_flag, i.item_stock, i.purchase_spec, i.build_date,"
            + " ISNULL(p.sale_flag, ISNULL(i.sale_flag, '0')) AS sale_flag,"
            + " ISNULL((SELECT SUM(s.stock_qty) FROM t_im_branch_stock s WHERE s.item_no = i.item_no AND s.branch_no LIKE @stock), 0) AS stock_qty"
            + " FROM t_bd_item_info i LEFT JOIN t_bd_item_cls c ON c.item_clsno = i.item_clsno LEFT JOIN t_bd_item_brand b ON b.item_brand = i.item_brand"
            + " LEFT JOIN t_pc_branch_price p ON p.item_no = i.item_no AND p.branch_no = @branch";

        /// <summary>The common conditions of the item pickers; each adds its own to <paramref name="where"/>.</summary>
        private static List<SqlParameter> ListParams(string branchStock, string text)
        {
            string stock = (branchStock ?? "").Trim();
            return new List<SqlParameter>
            {
                P("@stock", stock + "%"), P("@branch", stock.Length > 4 ? stock.Substring(0, 4) : stock),
                P("@text", "%" + (text ?? "").Trim() + "%"),
            };
        }

        private const string TextWhere = " AND (i.item_no LIKE @text OR i.item_subno LIKE @text OR i.item_name LIKE @text OR i.item_subname LIKE @text OR i.item_rem LIKE @text)";

        /// <summary>A tree value, or a check range "('01','02')" sent by the price-change sheet, as a condition on the column.</summary>
        private static string TreeWhere(string column, string value, List<SqlParameter> ps, string prefix)
        {
            value = (value ?? "").Trim();
            if (value.Length == 0) return "";
            if (value.StartsWith("(", StringComparison.Ordinal))
            {
                return " AND " + column + " IN (" + In(prefix, Split(value.Trim('(', ')').Replace("''", "'")), ps) + ")";
            }
            ps.Add(P("@" + prefix, value + "%"));
            return " AND " + column + " LIKE @" + prefix;
        }

        private static string GrantWhere(DataGrantEntity grant, List<SqlParameter> ps)
        {
            if (grant == null) return "";
            if (grant.ItemDataGrantType == DataGrantType.ItemClsDataGrant) return " AND " + Grant("i.item_clsno", grant.ItemClsDataGrant, "gc", ps);
            if (grant.ItemDataGrantType == DataGrantType.ItemBrandDataGrant) return " AND " + Grant("i.item_brand", grant.ItemBrandDataGrant, "gb", ps);
            return "";
        }

        /// <summary>
        /// The supplier's items (main supplier or t_bd_supcust_item) and the trade rule of the sheet: purchase sheets
        /// (PO, PI) leave out items stopped for purchase (3), other sheets the stopped (1) and retired (2) ones; the
        /// member-price pages (VG, VTCM, DItem) take every item.
        /// </summary>
        private static string SupTransWhere(string supNo, string transType, bool otherBranchItems, List<SqlParameter> ps)
        {
            string where = "";
            if (!string.IsNullOrEmpty(supNo))
            {
                ps.Add(P("@sup", supNo.Trim()));
                where += " AND (i.main_supcust = @sup OR EXISTS (SELECT 1 FROM t_bd_supcust_item si WHERE si.item_no = i.item_no AND si.supcust_no = @sup))";
            }
            string flag = "ISNULL(p.sale_flag, ISNULL(i.sale_flag, '0'))";
            switch (transType ?? "")
            {
                case "PO":
                case "PI":
                    where += " AND " + flag + " NOT IN ('2', '3')";
                    break;
                case "VG":
                case "VTCM":
                case "DItem":
                case "CR":
                case "":
                    break;
                default:
                    if (!otherBranchItems) where += " AND " + flag + " NOT IN ('1', '2')";
                    break;
            }
            return where;
        }

        private static void FillList(PagingBase model, string where, List<SqlParameter> ps)
        {
            PagingHelper.Fill(model, ListSelect + " WHERE 1 = 1" + where, "item_no", ps.ToArray());
        }

        /// <summary>The item picker by class: the class (or check range) in the tree, the supplier, the text, the grant and the sheet's rule.</summary>
        public void SelectItemInfoByClsNo(string clsNo, string supNo, string text, string branchStock, string transType, DataGrantEntity grant, PagingBase model, bool otherBranchItems = false)
        {
            var ps = ListParams(branchStock, text);
            FillList(model, TextWhere + TreeWhere("i.item_clsno", clsNo, ps, "t") + SupTransWhere(supNo, transType, otherBranchItems, ps) + GrantWhere(grant, ps), ps);
        }

        /// <summary>The picker with a tree kind (0 类别, 1 品牌, 2 供应商) and value, within a check range of classes.</summary>
        public void SelectItemInfoByClsNo(string treeKind, string treeValue, string checkRange, string supNo, string text, string branchStock, string transType, DataGrantEntity grant, PagingBase model)
        {
            var ps = ListParams(branchStock, text);
            FillList(model, TextWhere + TreeKindWhere(treeKind, treeValue, ps) + TreeWhere("i.item_clsno", checkRange, ps, "r")
                + SupTransWhere(supNo, transType, false, ps) + GrantWhere(grant, ps), ps);
        }

        public void SelectItemInfoByBrandNo(string brandNo, string supNo, string text, string branchStock, string transType, DataGrantEntity grant, PagingBase model, bool otherBranchItems = false)
        {
            var ps = ListParams(branchStock, text);
            FillList(model, TextWhere + TreeWhere("i.item_brand", brandNo, ps, "t") + SupTransWhere(supNo, transType, otherBranchItems, ps) + GrantWhere(grant, ps), ps);
        }

        public void SelectItemInfoByBrandNo(string treeKind, string treeValue, string checkRange, string supNo, string text, string branchStock, string transType, DataGrantEntity grant, PagingBase model)
        {
            var ps = ListParams(branchStock, text);
            FillList(model, TextWhere + TreeKindWhere(treeKind, treeValue, ps) + TreeWhere("i.item_brand", checkRange, ps, "r")
                + SupTransWhere(supNo, transType, false, ps) + GrantWhere(grant, ps), ps);
        }

        public void SelectItemInfoBySupplierNo(string treeSupNo, string supNo, string text, string branchStock, string transType, DataGrantEntity grant, PagingBase model, bool otherBranchItems = false)
        {
            var ps = ListParams(branchStock, text);
            FillList(model, TextWhere + TreeWhere("i.main_supcust", treeSupNo, ps, "t") + SupTransWhere(supNo, transType, otherBranchItems, ps) + GrantWhere(grant, ps), ps);
        }

        private static string TreeKindWhere(string treeKind, string treeValue, List<SqlParameter> ps)
        {
            string column = treeKind == "1" ? "i.item_brand" : treeKind == "2" ? "i.main_supcust" : "i.item_clsno";
            return TreeWhere(column, treeValue, ps, "k");
        }

        /// <summary>Items of a brand, without supplier or sheet rule.</summary>
        public void SelectItemInfoByBrandNo1(string brandNo, string text, string branchStock, PagingBase model)
        {
            var ps = ListParams(branchStock, text);
            FillList(model, TextWhere + TreeWhere("i.item_brand", brandNo, ps, "t"), ps);
        }

        /// <summary>Counter (专柜) items of a class: plain items, not bundles or made-up ones, that are on sale.</summary>
        public void SelectItemInfoforCounterItem(string clsNo, string text, string branchStock, PagingBase model)
        {
            var ps = ListParams(branchStock, text);
            FillList(model, TextWhere + TreeWhere("i.item_clsno", clsNo, ps, "t") + CounterWhere, ps);
        }

        /// <summary>Counter (专柜) items of a brand.</summary>
        public void SelectItemInfoforCounterItem1(string brandNo, string text, string branchStock, PagingBase model)
        {
            var ps = ListParams(branchStock, text);
            FillList(model, TextWhere + TreeWhere("i.item_brand", brandNo, ps, "t") + CounterWhere, ps);
        }

        private const string CounterWhere = " AND ISNULL(i.combine_sta, '0') = '0' AND ISNULL(p.sale_flag, ISNULL(i.sale_flag, '0')) NOT IN ('1', '2')";

        private DataTable QuickList(string where, List<SqlParameter> ps)
        {
            return DBHelper.GetData(ListSelect + " WHERE 1 = 1" + where + " ORDER BY i.item_no", ps.ToArray());
        }

        /// <summary>The quick (PX) pickers: every matching item at once.</summary>
        public DataTable SelectItemInfoByClsNoPX(string clsNo, string supNo, string text, string branchStock, string transType, DataGrantEntity grant)
        {
            var ps = ListParams(branchStock, text);
            return QuickList(TextWhere + TreeWhere("i.item_clsno", clsNo, ps, "t") + SupTransWhere(supNo, transType, false, ps) + GrantWhere(grant, ps), ps);
        }

        public DataTable SelectItemInfoByBrandNoPX(string brandNo, string supNo, string text, string branchStock, string transType, DataGrantEntity grant)
        {
            var ps = ListParams(branchStock, text);
            return QuickList(TextWhere + TreeWhere("i.item_brand", brandNo, ps, "t") + SupTransWhere(supNo, transType, false, ps) + GrantWhere(grant, ps), ps);
        }

        public DataTable SelectItemInfoBySupplierNoPX(string treeSupNo, string supNo, string text, string branchStock, string transType, DataGrantEntity grant)
        {
            var ps = ListParams(branchStock, text);
            return QuickList(TextWhere + TreeWhere("i.main_supcust", treeSupNo, ps, "t") + SupTransWhere(supNo, transType, false, ps) + GrantWhere(grant, ps), ps);
        }

        /// <summary>Every granted item with its stock at the store.</summary>
        public DataTable GetAllGoodsItemNo(string branchStock, DataGrantEntity grant)
        {
            var ps = ListParams(branchStock, "");
            return QuickList(GrantWhere(grant, ps), ps);
        }

        /// <summary>
        /// The item archive list: QureyStr (text), SupNo, ClsNo, Brand from the tree; retired items only when asked
        /// (hideOut false shows them), the operator's grant by class (0) or brand (1).
        /// </summary>
        public PagingBase GetItmeInfoList(Dictionary<string, string> where, string dataGrantType, string clsGrant, string brandGrant, PagingBase model,
            bool hideOutItems, bool onlySelf, bool allItems)
        {
            string value;
            var ps = ListParams("", where != null && where.TryGetValue("QureyStr", out value) ? value : "");
            string sql = TextWhere;
            if (where != null && where.TryGetValue("ClsNo", out value)) sql += TreeWhere("i.item_clsno", value, ps, "c");
            if (where != null && where.TryGetValue("Brand", out value)) sql += TreeWhere("i.item_brand", value, ps, "b");
            if (where != null && where.TryGetValue("SupNo", out value)) sql += TreeWhere("i.main_supcust", value, ps, "s");
            if (hideOutItems) sql += " AND ISNULL(i.sale_flag, '0') <> '2'";
            if (!allItems)
            {
                sql += GrantWhere(new DataGrantEntity
                {
                    ItemDataGrantType = dataGrantType == "0" ? DataGrantType.ItemClsDataGrant : dataGrantType == "1" ? DataGrantType.ItemBrandDataGrant : DataGrantType.None,
                    ItemClsDataGrant = clsGrant,
                    ItemBrandDataGrant = brandGrant,
                }, ps);
            }
            FillList(model, sql, ps);
            return model;
        }

        /// <summary>The additional barcodes (t_bd_item_barcode) of an item ("" for all) holding the text, one page.</summary>
        public void GetItemBarcode(string text, string itemNo, PagingBase page)
        {
            PagingHelper.Fill(page, "SELECT b.item_no, i.item_name, b.item_barcode, b.modify_date FROM t_bd_item_barcode b LEFT JOIN t_bd_item_info i ON i.item_no = b.item_no"
                + " WHERE (@item_no = '' OR b.item_no = @item_no) AND (b.item_barcode LIKE @text OR b.item_no LIKE @text OR i.item_name LIKE @text)",
                "item_no, item_barcode", P("@item_no", (itemNo ?? "").Trim()), P("@text", "%" + (text ?? "").Trim() + "%"));
        }

        /// <summary>The batch stock rows (t_im_barcode_stock) of an item at a store; only those with stock when asked.</summary>
        public void ItemBatchForWeight(string stockNo, bool onlyWithStock, string itemNo, string text, PagingBase page)
        {
            PagingHelper.Fill(page, "SELECT s.item_no, i.item_name, i.unit_no, s.branch_no, s.item_barcode, s.stock_qty, s.produce_date, s.valid_date"
                + " FROM t_im_barcode_stock s LEFT JOIN t_bd_item_info i ON i.item_no = s.item_no"
                + " WHERE s.branch_no = @branch_no AND s.item_no = @item_no AND s.item_barcode LIKE @text" + (onlyWithStock ? " AND s.stock_qty > 0" : ""),
                "item_barcode", P("@branch_no", (stockNo ?? "").Trim()), P("@item_no", (itemNo ?? "").Trim()), P("@text", "%" + (text ?? "").Trim() + "%"));
        }

        /// <summary>The item's stock rows at every store.</summary>
        public List<t_im_branch_stock> GetGoodsStockByItemNo(string itemNo)
        {
            var list = new List<t_im_branch_stock>();
            foreach (DataRow r in DBHelper.GetData("SELECT branch_no, item_no, stock_qty FROM t_im_branch_stock WHERE item_no = @item_no", P("@item_no", (itemNo ?? "").Trim())).Rows)
            {
                list.Add(new t_im_branch_stock
                {
                    branch_no = Str(r["branch_no"]),
                    item_no = Str(r["item_no"]),
                    stock_qty = r["stock_qty"] == DBNull.Value ? 0m : Convert.ToDecimal(r["stock_qty"]),
                });
            }
            return list;
        }

        /// <summary>The batch stock rows of the item (when it turns from batch to standard stock).</summary>
        public List<t_im_barcode_stock> GetItemBarcodes(JalviNo.CalteNo.Entity.t_bd_item_info item)
        {
            var list = new List<t_im_barcode_stock>();
            foreach (DataRow r in DBHelper.GetData("SELECT item_no, branch_no, item_barcode, stock_qty, valid_date, produce_date FROM t_im_barcode_stock WHERE item_no = @item_no",
                P("@item_no", (item.item_no ?? "").Trim())).Rows)
            {
                list.Add(new t_im_barcode_stock
                {
                    item_no = Str(r["item_no"]),
                    branch_no = Str(r["branch_no"]),
                    item_barcode = Str(r["item_barcode"]),
                    stock_qty = r["stock_qty"] == DBNull.Value ? (decimal?)null : Convert.ToDecimal(r["stock_qty"]),
                    valid_date = r["valid_date"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(r["valid_date"]),
                    produce_date = r["produce_date"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(r["produce_date"]),
                });
            }
            return list;
        }

        /// <summary>Deletes the batch stock rows; returns the count deleted.</summary>
        public int DeleteItemBarcode(List<t_im_barcode_stock> rows)
        {
            return DBHelper.ExecuteSqlTran((rows ?? new List<t_im_barcode_stock>()).Select(r => new KeyValuePair<string, SqlParameter[]>(
                "DELETE FROM t_im_barcode_stock WHERE item_no = @item_no AND branch_no = @branch_no AND item_barcode = @item_barcode",
                new[] { P("@item_no", r.item_no), P("@branch_no", r.branch_no), P("@item_barcode", r.item_barcode) })).ToList());
        }

        #endregion

        #region 商品打印设置

        private static readonly string[] PrintColumns = { "Label_print", "Kitchen_print1", "Kitchen_print2", "Kitchen_print3", "Kitchen_print4" };

        /// <summary>
        /// Items with their print settings (t_bd_item_print_info: Label_print 标签打印, Kitchen_print1..4 厨房打印;
        /// "0" when not set), selected by a condition on the item (alias i) and its parameter.
        /// </summary>
        internal static DataTable ItemPrintInfo(string condition, SqlParameter param)
        {
            return DBHelper.GetData("SELECT i.item_no, i.item_name, i.item_subno, c.item_clsname, b.item_brandname,"
                + string.Join(",", PrintColumns.Select(col => " ISNULL(pri." + col + ", '0') AS " + col))
                + " FROM t_bd_item_info i LEFT JOIN t_bd_item_cls c ON c.item_clsno = i.item_clsno LEFT JOIN t_bd_item_brand b ON b.item_brand = i.item_brand"
                + " LEFT JOIN t_bd_item_print_info pri ON pri.item_no = i.item_no WHERE " + condition + " ORDER BY i.item_no", param);
        }

        /// <summary>The items whose number, self code or name holds the text.</summary>
        public DataTable GetItemPrintInfoByQuerystr(string text)
        {
            return ItemPrintInfo("(i.item_no LIKE @p OR i.item_subno LIKE @p OR i.item_name LIKE @p)", P("@p", "%" + (text ?? "").Trim() + "%"));
        }

        /// <summary>The items of a supplier.</summary>
        public DataTable GetItemPrintInfoByVendor(string supcustNo)
        {
            return ItemPrintInfo("i.main_supcust = @p", P("@p", (supcustNo ?? "").Trim()));
        }

        /// <summary>
        /// Saves the print settings: item number → "column=value" entries (a "pri." prefix on the column is the
        /// page's own and is dropped); only the five print columns and the values 0/1 are taken.
        /// </summary>
        public bool UpdateItemPrintInfoList(Dictionary<string, List<string>> settings)
        {
            var statements = new List<KeyValuePair<string, SqlParameter[]>>();
            foreach (var item in settings ?? new Dictionary<string, List<string>>())
            {
                string itemNo = item.Key.Trim();
                statements.Add(new KeyValuePair<string, SqlParameter[]>("INSERT INTO t_bd_item_print_info (item_no) SELECT @item_no"
                    + " WHERE NOT EXISTS (SELECT 1 FROM t_bd_item_print_info WHERE item_no = @item_no)", new[] { P("@item_no", itemNo) }));
                foreach (string entry in item.Value ?? new List<string>())
                {
                    string[] pair = entry.Split('=');
                    string column = pair[0].Trim();
                    if (column.StartsWith("pri.", StringComparison.Ordinal)) column = column.Substring(4);
                    if (pair.Length != 2 || !PrintColumns.Contains(column) || (pair[1].Trim() != "0" && pair[1].Trim() != "1")) continue;
                    statements.Add(new KeyValuePair<string, SqlParameter[]>("UPDATE t_bd_item_print_info SET " + column + " = @value WHERE item_no = @item_no",
                        new[] { P("@value", pair[1].Trim()), P("@item_no", itemNo) }));
                }
            }
            DBHelper.ExecuteSqlTran(statements);
            return true;
        }

        #endregion
            #region 商品档案录入 (ProCode_Bas_BasItemImput)

        /// <summary>The columns the item editor writes, read from the model's properties of the same name.</summary>
        private static readonly string[] EditColumns =
        {
            "item_no", "item_subno", "item_name", "item_subname", "item_clsno", "item_brand", "unit_no", "item_size", "price", "base_price",
            "sale_price", "vip_price", "combine_sta", "measure_flag", "sale_flag", "po_cycle", "en_gift", "change_price", "en_dis", "branch_price",
            "purchase_tax", "sale_tax", "purchase_spec", "item_supcust", "main_supcust", "item_sup_flag", "sup_rate", "item_stock", "build_date",
            "modify_date", "item_rem", "sale_min_price", "vip_acc_flag", "vip_acc_num", "dpfm_type", "return_rate", "pro_code1", "pro_code2",
            "pro_code3", "pro_code4", "pro_code5", "pro_code6", "pro_code7", "pro_code8", "pro_code9", "scheme_price", "vip_price2", "vip_price3",
            "vip_price4", "vip_price5", "valid_days", "product_area", "memo", "item_picture", "base_price1", "base_price2", "base_price3",
            "base_price4", "base_price5", "base_price6", "base_price7", "base_price8", "new_oper_id", "modify_oper_id", "base_sn_flag",
            "used_days", "try_flag", "stock_type", "not_sale_days", "package_ratio", "item_day_clear", "item_englishname", "first_remind",
            "second_remind", "third_remind", "is_focus", "is_milk", "milkstage_no", "is_high", "promote_flag", "vip_mark_percentage",
        };

        private static SqlParameter[] EditParams(t_bd_item_info model)
        {
            return EditColumns.Select(c => P("@" + c, typeof(t_bd_item_info).GetProperty(c).GetValue(model, null))).ToArray();
        }

        /// <summary>The count of items on file (the demo edition's limit).</summary>
        public int GetItemCount()
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_item_info"));
        }

        /// <summary>
        /// Where a new item number is already taken: 1 商品档案, 2 an additional barcode (附加条码), 3 a new-item
        /// application (新品申请单, t_bd_appitem_info) not yet approved; 0 when free.
        /// </summary>
        public int ExistItem(string itemNo)
        {
            var p = P("@item_no", (itemNo ?? "").Trim());
            if (Exists(itemNo)) return 1;
            if (Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_item_barcode WHERE item_barcode = @item_no", p)) > 0) return 2;
            if (Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_appitem_info WHERE item_no = @item_no AND ISNULL(approve_flag, '0') <> '1'",
                P("@item_no", (itemNo ?? "").Trim()))) > 0) return 3;
            return 0;
        }

        /// <summary>
        /// True when another item holds the value: kind "1&amp;" a name, "2&amp;" a self code (item_subno) for a new
        /// item; "3&amp;item_no" a name and "4&amp;item_no" a self code for the item being edited (itself left out).
        /// </summary>
        public bool ItemExist(string value, string kind)
        {
            string[] parts = (kind ?? "").Split('&');
            string column = parts[0] == "2" || parts[0] == "4" ? "item_subno" : "item_name";
            string self = parts.Length > 1 ? parts[1].Trim() : "";
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_item_info WHERE " + column + " = @value AND item_no <> @self",
                P("@value", (value ?? "").Trim()), P("@self", self))) > 0;
        }

        /// <summary>
        /// True when the item number is another item's self code, or the self code another item's number
        /// (state "old": the item being edited is left out).
        /// </summary>
        public bool QueryItemInfo(string itemNo, string subNo, string state)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_item_info WHERE (item_subno = @item_no OR item_no = @sub_no)"
                + (state == "old" ? " AND item_no <> @item_no" : ""), P("@item_no", (itemNo ?? "").Trim()), P("@sub_no", (subNo ?? "").Trim()))) > 0;
        }

        /// <summary>The length of the longest class code under the class (its last level); 0 when none.</summary>
        public int GetClslong(string clsNo)
        {
            object v = DBHelper.GetSingle("SELECT MAX(LEN(item_clsno)) FROM t_bd_item_cls WHERE item_clsno LIKE @cls", P("@cls", (clsNo ?? "").Trim() + "%"));
            return v == null ? 0 : Convert.ToInt32(v);
        }

        /// <summary>
        /// The next free item number (kind "itemno") or self code ("subno") by the rule of 商品设置:
        /// itemno "cls/类别前缀位数/序号位数/步长/总位数/供应商位数", "gd/固定前缀/步长/总位数/供应商位数";
        /// subno "cls/前缀位数/步长/步长/位数", "gd/固定前缀/步长/位数", "sup/前缀位数/步长/步长/位数".
        /// The prefix is the class's (or supplier's) first digits or the fixed text, an item number adds the
        /// supplier's last digits; the serial number follows the highest one in use by the step. "" when the
        /// serial number has no room left.
        /// </summary>
        public string AutoItemNo(string rule, string clsNo, string kind, string supNo)
        {
            string[] r = (rule ?? "").Split('/');
            clsNo = (clsNo ?? "").Trim();
            supNo = (supNo ?? "").Trim();
            Func<int, int> num = i => { int n; return r.Length > i && int.TryParse(r[i], out n) ? n : 0; };
            string prefix;
            int step, total;
            if (kind == "itemno")
            {
                prefix = r[0] == "cls" ? Left(clsNo, num(1)) : (r.Length > 1 ? r[1] : "");
                int v = r[0] == "cls" ? num(5) : num(4);
                prefix += supNo.Length > v ? supNo.Substring(supNo.Length - v) : supNo;
                step = r[0] == "cls" ? num(3) : num(2);
                total = r[0] == "cls" ? num(4) : num(3);
            }
            else
            {
                prefix = r[0] == "cls" ? Left(clsNo, num(1)) : r[0] == "sup" ? Left(supNo, num(1)) : (r.Length > 1 ? r[1] : "");
                step = r[0] == "gd" ? num(2) : num(3);
                total = r[0] == "gd" ? num(3) : num(4);
            }
            int digits = total - prefix.Length;
            if (digits <= 0) return "";
            string column = kind == "itemno" ? "item_no" : "item_subno";
            long max = 0;
            foreach (DataRow row in DBHelper.GetData("SELECT " + column + " FROM t_bd_item_info WHERE " + column + " LIKE @prefix AND LEN(" + column + ") = @total",
                P("@prefix", prefix + "%"), P("@total", total)).Rows)
            {
                long n;
                if (long.TryParse(Str(row[0]).Substring(prefix.Length), out n) && n > max) max = n;
            }
            string next = (max + Math.Max(step, 1)).ToString().PadLeft(digits, '0');
            return next.Length > digits ? "" : prefix + next;
        }

        private static string Left(string s, int n)
        {
            return s.Length > n ? s.Substring(0, n) : s;
        }

        /// <summary>
        /// Saves a new item and, when it names a main supplier, that supplier's price row (t_bd_supcust_item:
        /// 约定价 = the purchase price, 经营方式 the supplier's).
        /// </summary>
        public int InsertItem(t_bd_item_info model, string itemNo)
        {
            if (string.IsNullOrEmpty(model.item_no)) model.item_no = (itemNo ?? "").Trim();
            var statements = new List<KeyValuePair<string, SqlParameter[]>>
            {
                new KeyValuePair<string, SqlParameter[]>("INSERT INTO t_bd_item_info (" + string.Join(", ", EditColumns) + ") VALUES ("
                    + string.Join(", ", EditColumns.Select(c => "@" + c)) + ")", EditParams(model)),
            };
            if (!string.IsNullOrEmpty(model.main_supcust))
            {
                statements.Add(new KeyValuePair<string, SqlParameter[]>("INSERT INTO t_bd_supcust_item (supcust_no, item_no, supcust_flag, appointed_price, sale_way)"
                    + " SELECT supcust_no, @item_no, 'S', @price, sale_way FROM t_bd_supcust_info WHERE supcust_no = @sup",
                    new[] { P("@item_no", model.item_no), P("@price", model.price), P("@sup", model.main_supcust.Trim()) }));
            }
            return DBHelper.ExecuteSqlTran(statements);
        }

        /// <summary>
        /// Saves the edited item with its supplier (dtSup) and customer (dtCustomer) price rows, which replace
        /// the item's rows in t_bd_supcust_item; rows without a supplier/customer number are left out.
        /// </summary>
        public int UpdateAndSup(t_bd_item_info model, string itemNo, DataTable dtSup, DataTable dtCustomer)
        {
            string no = (itemNo ?? "").Trim();
            var ps = EditParams(model).Where(p => p.ParameterName != "@item_no").ToList();
            ps.Add(P("@item_no", no));
            var statements = new List<KeyValuePair<string, SqlParameter[]>>
            {
                new KeyValuePair<string, SqlParameter[]>("UPDATE t_bd_item_info SET " + string.Join(", ", EditColumns.Skip(1).Select(c => c + " = @" + c))
                    + " WHERE item_no = @item_no", ps.ToArray()),
                new KeyValuePair<string, SqlParameter[]>("DELETE FROM t_bd_supcust_item WHERE item_no = @item_no", new[] { P("@item_no", no) }),
            };
            var seen = new HashSet<string>();
            foreach (var list in new[] { new { Flag = "S", Rows = dtSup }, new { Flag = "C", Rows = dtCustomer } })
            {
                if (list.Rows == null) continue;
                string[] columns = SupcustItemColumns.Where(c => list.Rows.Columns.Contains(c)).ToArray();
                foreach (DataRow r in list.Rows.Rows)
                {
                    if (r.RowState == DataRowState.Deleted || !list.Rows.Columns.Contains("supcust_no") || Str(r["supcust_no"]).Length == 0 || !seen.Add(Str(r["supcust_no"]))) continue;
                    var rowParams = new List<SqlParameter> { P("@item_no", no), P("@no", Str(r["supcust_no"])), P("@flag", list.Flag) };
                    rowParams.AddRange(columns.Select(c => P("@" + c, r[c] is string && ((string)r[c]).Trim().Length == 0 ? null : r[c])));
                    statements.Add(new KeyValuePair<string, SqlParameter[]>("INSERT INTO t_bd_supcust_item (supcust_no, item_no, supcust_flag"
                        + string.Concat(columns.Select(c => ", " + c)) + ") VALUES (@no, @item_no, @flag" + string.Concat(columns.Select(c => ", @" + c)) + ")", rowParams.ToArray()));
                }
            }
            return DBHelper.ExecuteSqlTran(statements);
        }

        private static readonly string[] SupcustItemColumns = { "appointed_price", "top_price", "bottom_price", "last_price", "sale_way", "contract_date", "memo", "default_flag" };

        /// <summary>Clears the item's stock at the branch ("" every branch): quantities and amounts to 0, batch rows removed.</summary>
        public int ClearStock(string itemNo, string branchNo)
        {
            var p = new Func<SqlParameter[]>(() => new[] { P("@item_no", (itemNo ?? "").Trim()), P("@branch_no", (branchNo ?? "").Trim()) });
            return DBHelper.ExecuteSqlTran(new[]
            {
                new KeyValuePair<string, SqlParameter[]>("UPDATE t_im_branch_stock SET stock_qty = 0, cost_amt = 0 WHERE item_no = @item_no AND (@branch_no = '' OR branch_no = @branch_no)", p()),
                new KeyValuePair<string, SqlParameter[]>("DELETE FROM t_im_barcode_stock WHERE item_no = @item_no AND (@branch_no = '' OR branch_no = @branch_no)", p()),
            });
        }

        /// <summary>An auto-transfer (自动转货) item's stock type passed on to its component items (t_bd_item_combsplit).</summary>
        public int UpdateStockTypForComb4(string itemNo, string stockType)
        {
            return DBHelper.ExecuteSql("UPDATE t_bd_item_info SET stock_type = @stock_type WHERE item_no IN (SELECT item_no FROM t_bd_item_combsplit WHERE comb_item_no = @item_no)",
                P("@stock_type", stockType), P("@item_no", (itemNo ?? "").Trim()));
        }

        /// <summary>Adds the quantity to the batch stock row (made when missing); -10 when written, 0 when not.</summary>
        public int AddBarcodeStock(t_im_barcode_stock row)
        {
            if (row == null) return 0;
            var p = new Func<SqlParameter[]>(() => new[] { P("@item_no", row.item_no), P("@branch_no", row.branch_no), P("@item_barcode", row.item_barcode),
                P("@qty", row.stock_qty ?? 0m), P("@valid_date", row.valid_date), P("@produce_date", row.produce_date) });
            int n = DBHelper.ExecuteSqlTran(new[]
            {
                new KeyValuePair<string, SqlParameter[]>("UPDATE t_im_barcode_stock SET stock_qty = ISNULL(stock_qty, 0) + @qty"
                    + " WHERE item_no = @item_no AND branch_no = @branch_no AND item_barcode = @item_barcode", p()),
                new KeyValuePair<string, SqlParameter[]>("INSERT INTO t_im_barcode_stock (item_no, branch_no, item_barcode, stock_qty, valid_date, produce_date)"
                    + " SELECT @item_no, @branch_no, @item_barcode, @qty, @valid_date, @produce_date"
                    + " WHERE NOT EXISTS (SELECT 1 FROM t_im_barcode_stock WHERE item_no = @item_no AND branch_no = @branch_no AND item_barcode = @item_barcode)", p()),
            });
            return n > 0 ? -10 : 0;
        }

        /// <summary>
        /// The item's prices at the branches the operator sees: every branch from the head office (0000) or with
        /// the super grant, the branches of the area for an area operator (trade type 99), else the branch itself;
        /// sale_flag as text (正常, 停售, 淘汰, 停购).
        /// </summary>
        public DataTable GetBranchPrice(string itemNo, string branchNo, string tradeType, bool superConfig)
        {
            string branch = (branchNo ?? "").Trim();
            string where = superConfig || branch == "0000" ? "" : tradeType == "99" ? " AND b.branch_clsno LIKE @branch" : " AND p.branch_no = @branch_no";
            return DBHelper.GetData("SELECT p.branch_no, b.branch_name, p.price, p.sale_price, p.vip_price, p.base_price, p.scheme_price, p.supcust_no,"
                + " CASE ISNULL(p.sale_flag, '0') WHEN '1' THEN '停售' WHEN '2' THEN '淘汰' WHEN '3' THEN '停购' ELSE '正常' END AS sale_flag"
                + " FROM t_pc_branch_price p LEFT JOIN t_bd_branch_info b ON b.branch_no = p.branch_no WHERE p.item_no = @item_no" + where + " ORDER BY p.branch_no",
                P("@item_no", (itemNo ?? "").Trim()), P("@branch", branch + "%"), P("@branch_no", branch));
        }

        #endregion
    }
}
