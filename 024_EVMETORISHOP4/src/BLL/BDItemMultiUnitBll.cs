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
    /// <summary>商品多单位 (t_bd_item_multi_unit): the further units of an item (unit code, name, memo).</summary>
    public class BDItemMultiUnitBll
    {
        public bool ExistsItem(string itemNo)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_item_multi_unit WHERE item_no = @item_no", P("@item_no", (itemNo ?? "").Trim()))) > 0;
        }

        /// <summary>
        /// The items of a multi-unit group (its 规格 code, unit_id; the page names it item_no) with their names and prices
        /// (the branch's price where it has one), as the group's grid shows them.
        /// </summary>
        public DataTable SelectList(string itemNo, string branchNo)
        {
            return DBHelper.GetData("SELECT u.item_no, i.item_name, i.item_subno, i.unit_no, i.item_size, u.item_unit, u.unit_id, u.unit_name, u.memo, i.price,"
                + " ISNULL(p.sale_price, i.sale_price) AS sale_price FROM t_bd_item_multi_unit u LEFT JOIN t_bd_item_info i ON i.item_no = u.item_no"
                + " LEFT JOIN t_pc_branch_price p ON p.item_no = u.item_no AND p.branch_no = @branch_no WHERE u.unit_id = @unit_id ORDER BY u.item_no",
                P("@unit_id", (itemNo ?? "").Trim()), P("@branch_no", (branchNo ?? "").Trim()));
        }

        /// <summary>The multi-unit groups (unit_id, unit_name, memo, their item count) whose code or name holds the text, one page.</summary>
        public void SelectGroups(string text, PagingBase page)
        {
            PagingHelper.Fill(page, "SELECT unit_id, MAX(unit_name) AS unit_name, MAX(memo) AS memo, COUNT(1) AS item_count FROM t_bd_item_multi_unit"
                + " WHERE unit_id LIKE @text OR unit_name LIKE @text GROUP BY unit_id", "unit_id", P("@text", "%" + (text ?? "").Trim() + "%"));
        }

        /// <summary>Saves the units; each group's old items are replaced by these.</summary>
        public bool Insert(List<t_bd_item_multi_unit> units)
        {
            var list = units ?? new List<t_bd_item_multi_unit>();
            var statements = list.Select(u => (u.Unit_Id ?? "").Trim()).Distinct().Select(no => new KeyValuePair<string, SqlParameter[]>(
                "DELETE FROM t_bd_item_multi_unit WHERE unit_id = @unit_id", new[] { P("@unit_id", no) })).ToList();
            statements.AddRange(list.Select(u => new KeyValuePair<string, SqlParameter[]>(
                "INSERT INTO t_bd_item_multi_unit (item_no, item_unit, unit_id, unit_name, memo) VALUES (@item_no, @item_unit, @unit_id, @unit_name, @memo)",
                new[] { P("@item_no", (u.Item_No ?? "").Trim()), P("@item_unit", u.Item_Unit), P("@unit_id", (u.Unit_Id ?? "").Trim()), P("@unit_name", u.Unit_Name), P("@memo", u.Memo) })));
            return DBHelper.ExecuteSqlTran(statements) > 0;
        }

        /// <summary>Empties the multi-unit group (its code, as SelectList takes it).</summary>
        public bool Delete(string itemNo)
        {
            return DBHelper.ExecuteSql("DELETE FROM t_bd_item_multi_unit WHERE unit_id = @unit_id", P("@unit_id", (itemNo ?? "").Trim())) > 0;
        }
    }
}
