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
    /// 混售商品成分 (t_bd_item_element): the element items of a mixed-sale item (combine_sta A) and the share
    /// (item_qty) of each, for all branches (branch_no ALL) or set for one branch.
    /// </summary>
    public class BDItemElementBll
    {
        private const string AllBranches = "ALL";

        private const string Select = "SELECT e.comb_item_no, e.item_no, i.item_subno, i.item_name, i.unit_no, i.item_size, i.item_stock, i.combine_sta, e.item_qty, e.branch_no"
            + " FROM t_bd_item_element e LEFT JOIN t_bd_item_info i ON i.item_no = e.item_no";

        /// <summary>The elements of the mixed-sale item for all branches.</summary>
        public DataTable SelectOrderMessage(string combItemNo)
        {
            return DBHelper.GetData(Select + " WHERE e.comb_item_no = @comb AND e.branch_no = @all ORDER BY e.item_no",
                P("@comb", (combItemNo ?? "").Trim()), P("@all", AllBranches));
        }

        public DataTable GetAllItemNosByCombItemNo(string combItemNo)
        {
            return DBHelper.GetData("SELECT DISTINCT item_no FROM t_bd_item_element WHERE comb_item_no = @comb ORDER BY item_no", P("@comb", (combItemNo ?? "").Trim()));
        }

        /// <summary>The elements at a branch: its own shares, else those for all branches.</summary>
        public DataTable SelectBranchMessage(string combItemNo, string branchNo)
        {
            string branch = string.IsNullOrEmpty(branchNo) ? AllBranches : branchNo.Trim();
            DataTable dt = DBHelper.GetData(Select + " WHERE e.comb_item_no = @comb AND e.branch_no = @branch ORDER BY e.item_no",
                P("@comb", (combItemNo ?? "").Trim()), P("@branch", branch));
            return dt.Rows.Count > 0 || branch == AllBranches ? dt : SelectOrderMessage(combItemNo);
        }

        /// <summary>The mixed-sale items (combine_sta A, holding the text in number or name), each with its elements where it has them, one page.</summary>
        public void SelectQurey(string itemNo, PagingBase page)
        {
            PagingHelper.Fill(page, "SELECT m.item_no AS comb_item_no, m.item_name AS comb_item_name, e.branch_no, m.item_no, e.item_no AS element_no, i.item_name, i.unit_no, e.item_qty"
                + " FROM t_bd_item_info m LEFT JOIN t_bd_item_element e ON e.comb_item_no = m.item_no LEFT JOIN t_bd_item_info i ON i.item_no = e.item_no"
                + " WHERE m.combine_sta = @sta AND (m.item_no LIKE @text OR m.item_name LIKE @text)", "comb_item_no, branch_no, element_no", P("@text", "%" + (itemNo ?? "").Trim() + "%"), P("@sta", "A"));
        }

        private static IEnumerable<KeyValuePair<string, SqlParameter[]>> Replace(string combItemNo, string branchNo, DataTable elements)
        {
            string comb = (combItemNo ?? "").Trim();
            yield return new KeyValuePair<string, SqlParameter[]>("DELETE FROM t_bd_item_element WHERE comb_item_no = @comb AND branch_no = @branch",
                new[] { P("@comb", comb), P("@branch", branchNo) });
            if (elements == null) yield break;
            foreach (DataRow r in elements.Rows)
            {
                if (r.RowState == DataRowState.Deleted || Str(r["item_no"]).Length == 0) continue;
                decimal qty;
                decimal.TryParse(elements.Columns.Contains("item_qty") ? Str(r["item_qty"]) : "0", out qty);
                yield return new KeyValuePair<string, SqlParameter[]>("INSERT INTO t_bd_item_element (comb_item_no, item_no, branch_no, item_qty) VALUES (@comb, @item_no, @branch, @qty)",
                    new[] { P("@comb", comb), P("@item_no", Str(r["item_no"])), P("@branch", branchNo), P("@qty", qty) });
            }
        }

        /// <summary>Replaces the elements for all branches with the grid's rows (item_no, item_qty).</summary>
        public int UpdateCombItemNo(string combItemNo, DataTable elements)
        {
            return DBHelper.ExecuteSqlTran(Replace(combItemNo, AllBranches, elements).ToList());
        }

        /// <summary>Sets the branch's own shares from the grid's rows.</summary>
        public int UpdateItemQty(string combItemNo, string branchNo, DataTable elements)
        {
            return DBHelper.ExecuteSqlTran(Replace(combItemNo, string.IsNullOrEmpty(branchNo) ? AllBranches : branchNo.Trim(), elements).ToList());
        }

        /// <summary>Gives the branches of the list ("a,b" or "a|b") the grid's shares.</summary>
        public bool CopyElement(string combItemNo, string fromBranchNo, string toBranchNos, DataTable elements)
        {
            var statements = new List<KeyValuePair<string, SqlParameter[]>>();
            foreach (string branch in (toBranchNos ?? "").Split(new[] { ',', '|' }, StringSplitOptions.RemoveEmptyEntries).Select(b => b.Trim()).Distinct())
            {
                statements.AddRange(Replace(combItemNo, branch, elements));
            }
            return statements.Count > 0 && DBHelper.ExecuteSqlTran(statements) > 0;
        }

        /// <summary>
        /// Recomputes the branch's shares from what each element received in the period (approved stock-in sheets
        /// of the branch's stores): share = the element's quantity over all elements'. False when an element has
        /// received nothing in the period.
        /// </summary>
        public bool RetsetElement(string combItemNo, string branchNo, string dateFrom, string dateTo)
        {
            DateTime from, to;
            if (!DateTime.TryParse(dateFrom, out from) || !DateTime.TryParse(dateTo, out to)) return false;
            string branch = string.IsNullOrEmpty(branchNo) ? AllBranches : branchNo.Trim();
            DataTable elements = SelectBranchMessage(combItemNo, branch);
            if (elements.Rows.Count == 0) return false;
            var received = new Dictionary<string, decimal>();
            foreach (DataRow r in elements.Rows)
            {
                string itemNo = Str(r["item_no"]);
                object qty = DBHelper.GetSingle("SELECT SUM(d.real_qty) FROM t_im_sheet_detail d, t_im_sheet_master m WHERE d.sheet_no = m.sheet_no AND d.item_no = @item_no"
                    + " AND m.approve_flag = '1' AND m.oper_date >= @from AND m.oper_date < @to AND (@branch = 'ALL' OR m.branch_no LIKE @branch_like)",
                    P("@item_no", itemNo), P("@from", from.Date), P("@to", to.Date.AddDays(1)), P("@branch", branch), P("@branch_like", branch + "%"));
                decimal q = qty == null ? 0m : Convert.ToDecimal(qty);
                if (q <= 0) return false;
                received[itemNo] = q;
            }
            decimal total = received.Values.Sum();
            foreach (DataRow r in elements.Rows)
            {
                r["item_qty"] = Math.Round(received[Str(r["item_no"])] / total, 4);
            }
            return DBHelper.ExecuteSqlTran(Replace(combItemNo, branch, elements).ToList()) > 0;
        }

        public bool DelAllCombItemNo(string combItemNo)
        {
            return DBHelper.ExecuteSql("DELETE FROM t_bd_item_element WHERE comb_item_no = @comb", P("@comb", (combItemNo ?? "").Trim())) > 0;
        }

        /// <summary>The mixed-sale items (comma list) holding the item as an element; "" when none.</summary>
        public string itemCombExists(string itemNo)
        {
            return string.Join(",", DBHelper.GetData("SELECT DISTINCT comb_item_no FROM t_bd_item_element WHERE item_no = @item_no", P("@item_no", (itemNo ?? "").Trim()))
                .Rows.Cast<DataRow>().Select(r => Str(r["comb_item_no"])));
        }

        /// <summary>True when the item has elements.</summary>
        public bool itemNumExists(string itemNo)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_item_element WHERE comb_item_no = @item_no", P("@item_no", (itemNo ?? "").Trim()))) > 0;
        }

        /// <summary>True when the item is converted into by an auto-convert item (自动转货, combine_sta 4).</summary>
        public bool IsCombSta4Item(string itemNo)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_item_combsplit c, t_bd_item_info i WHERE c.comb_item_no = i.item_no AND i.combine_sta = '4' AND c.item_no = @item_no",
                P("@item_no", (itemNo ?? "").Trim()))) > 0;
        }
    }
}
