/*
 * Keeps one tax classification code per item in t_bd_item_tax. Single-row insert, update and
 * delete are keyed by the trimmed item number. A batch import deletes and then re-inserts each
 * item's row in one ExecuteSqlTran call, and the reads join item names from t_bd_item_info. Every
 * method turns a null key into an empty string and trims it before binding, so a null item number
 * is looked up as ''.
 */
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
    /// <summary>商品税收分类编码 (t_bd_item_tax): one tax code per item.</summary>
    public class BDItemTaxBll
    {
        public bool Exists(string itemNo)
        {
            // The scalar is the row count for the trimmed number, and more than zero means a code
            // is on file.
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_item_tax WHERE item_no = @item_no", P("@item_no", (itemNo ?? "").Trim()))) > 0;
        }

        public int Insert(t_bd_item_tax model)
        {
            // A null oper_date is stamped with this process's local clock (DateTime.Now), not the
            // database server's.
            return DBHelper.ExecuteSql("INSERT INTO t_bd_item_tax (item_no, tax_no, oper_date) VALUES (@item_no, @tax_no, @oper_date)",
                P("@item_no", (model.item_no ?? "").Trim()), P("@tax_no", (model.tax_no ?? "").Trim()), P("@oper_date", model.oper_date ?? DateTime.Now));
        }

        public int Update(t_bd_item_tax model)
        {
            // The row is matched on item_no alone, so for an item with no code yet the WHERE
            // matches nothing and no row is created.
            return DBHelper.ExecuteSql("UPDATE t_bd_item_tax SET tax_no = @tax_no, oper_date = @oper_date WHERE item_no = @item_no",
                P("@item_no", (model.item_no ?? "").Trim()), P("@tax_no", (model.tax_no ?? "").Trim()), P("@oper_date", model.oper_date ?? DateTime.Now));
        }

        /// <summary>Saves the imported codes all together: an item's old code is replaced.</summary>
        public int InsertAll(List<t_bd_item_tax> models)
        {
            // Each model adds a DELETE followed by an INSERT in that order, so an item that
            // already has a code ends up with only the new one. A null list gives an empty batch.
            var statements = new List<KeyValuePair<string, SqlParameter[]>>();
            foreach (var m in models ?? new List<t_bd_item_tax>())
            {
                // Because of the delete, an item listed twice ends with its later entry. Example:
                // (A, T1) then (A, T2) leaves A with T2 and one row.
                statements.Add(new KeyValuePair<string, SqlParameter[]>("DELETE FROM t_bd_item_tax WHERE item_no = @item_no", new[] { P("@item_no", (m.item_no ?? "").Trim()) }));
                statements.Add(new KeyValuePair<string, SqlParameter[]>("INSERT INTO t_bd_item_tax (item_no, tax_no, oper_date) VALUES (@item_no, @tax_no, @oper_date)",
                    new[] { P("@item_no", (m.item_no ?? "").Trim()), P("@tax_no", (m.tax_no ?? "").Trim()), P("@oper_date", m.oper_date ?? DateTime.Now) }));
            }
            // The whole list of pairs goes to ExecuteSqlTran in one call, and its result is
            // returned as is.
            return DBHelper.ExecuteSqlTran(statements);
        }

        public int Delete(string itemNo)
        {
            return DBHelper.ExecuteSql("DELETE FROM t_bd_item_tax WHERE item_no = @item_no", P("@item_no", (itemNo ?? "").Trim()));
        }

        /// <summary>The items of the list that have a code already (item_no, tax_no).</summary>
        public DataTable SelectByItems(string[] itemNos)
        {
            var ps = new List<SqlParameter>();
            // In is handed ps and fills it while building the placeholder list. C# evaluates
            // arguments left to right, so the SQL text is complete before ps.ToArray() runs.
            return DBHelper.GetData("SELECT item_no, tax_no, oper_date FROM t_bd_item_tax WHERE item_no IN (" + In("n", itemNos ?? new string[0], ps) + ")", ps.ToArray());
        }

        /// <summary>The items' codes with item names, item number, name or code holding the filter, one page.</summary>
        public PagingBase GetList(string filter, PagingBase page)
        {
            // The filter is wrapped in % on both sides, so "" matches every row. The LEFT JOIN
            // keeps codes whose item is missing from t_bd_item_info, with a null name, because
            // t.item_no still matches the pattern.
            PagingHelper.Fill(page, "SELECT t.item_no, i.item_name, i.unit_no, i.item_size, t.tax_no, t.oper_date FROM t_bd_item_tax t LEFT JOIN t_bd_item_info i ON i.item_no = t.item_no"
                + " WHERE t.item_no LIKE @text OR i.item_name LIKE @text OR t.tax_no LIKE @text", "item_no", P("@text", "%" + (filter ?? "").Trim() + "%"));
            return page;
        }

        public DataTable Select(string itemNo)
        {
            // This is the same join as GetList for a single item; an item without a code gives an
            // empty table.
            return DBHelper.GetData("SELECT t.item_no, i.item_name, t.tax_no, t.oper_date FROM t_bd_item_tax t LEFT JOIN t_bd_item_info i ON i.item_no = t.item_no WHERE t.item_no = @item_no",
                P("@item_no", (itemNo ?? "").Trim()));
        }
    }
}
