/*
 * Stores, deletes and looks up the tax tickets issued for till sales in t_rm_tax_ticket, and reads
 * a sale's flow lines. The properties of RptTaxTicketMasterDTO serve both as the insert columns
 * and as the only names Where writes into a query, and all values go in as SQL parameters. Create
 * and delete report failure as false with the message in err, while bad query conditions throw
 * ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace JalviNo.CalteNo.Application.Rpt
{
    /// <summary>
    /// POS 税票 (t_rm_tax_ticket): the tickets the till issues for its sales (sale_flow_no), looked up by the
    /// sale's flow number ("flow_no") or by the table's own columns.
    /// </summary>
    public partial class PosTaxTicketBll
    {
        /// <summary>
        /// Read once by reflection. Every name here except Id must also be a column of
        /// t_rm_tax_ticket, because the insert uses them all.
        /// </summary>
        private static readonly string[] TicketColumns = typeof(RptTaxTicketMasterDTO).GetProperties().Select(p => p.Name).ToArray();

        private string Where(Dictionary<string, object> condition, List<SqlParameter> ps)
        {
            string where = "";
            foreach (var c in condition ?? new Dictionary<string, object>())
            {
                // Keys match property names ignoring case. flow_no maps to sale_flow_no, so a
                // ticket can be found by its sale's flow number.
                string column = c.Key == "flow_no" ? "sale_flow_no" : TicketColumns.FirstOrDefault(n => string.Equals(n, c.Key, StringComparison.OrdinalIgnoreCase));
                if (column == null)
                {
                    // An unknown key throws instead of being dropped, so a misspelt condition
                    // never widens the result.
                    throw new ArgumentException("未知的查询条件: " + c.Key);
                }
                // Parameters are numbered from the list's count, so the first condition is @c0 and
                // the second @c1. A null value is sent as DBNull.
                ps.Add(new SqlParameter("@c" + ps.Count, c.Value ?? DBNull.Value));
                where += " and " + column + " = @c" + (ps.Count - 1);
            }
            return where;
        }

        /// <summary>保存开票信息: a ticket for a sale that exists, of a positive amount.</summary>
        public bool CreateTaxTicket(RptTaxTicketMasterDTO entity, ref string err)
        {
            // A null entity is rejected with the same message as an amount of 0 or less.
            if (entity == null || entity.amount <= 0)
            {
                err = "开票金额必须大于0";
                return false;
            }
            // A null sale_flow_no is looked up as an empty string.
            if (SqlTable("select flow_no from t_rm_saleflow where flow_no = @flow_no", new[] { new SqlParameter("@flow_no", entity.sale_flow_no ?? "") }).Rows.Count == 0)
            {
                err = "销售流水不存在: " + entity.sale_flow_no;
                return false;
            }
            string[] cols = TicketColumns.Where(c => c != "Id").ToArray();
            // Set on the passed entity itself, so the caller sees the time that was stored.
            entity.oper_date = entity.oper_date ?? DateTime.Now;
            using (var repository = CreateRepository())
            {
                // Each value is read from the same-named property, and nulls are sent as DBNull.
                repository.Database.ExecuteSqlCommand("insert into t_rm_tax_ticket (" + string.Join(", ", cols) + ") values (" + string.Join(", ", cols.Select(c => "@" + c)) + ")",
                    cols.Select(c => (object)new SqlParameter("@" + c, typeof(RptTaxTicketMasterDTO).GetProperty(c).GetValue(entity, null) ?? DBNull.Value)).ToArray());
            }
            return true;
        }

        /// <summary>删除开票信息</summary>
        public bool DeleteTaxTicket(long id, ref string err)
        {
            using (var repository = CreateRepository())
            {
                // The affected-row count tells whether a ticket had that Id.
                if (repository.Database.ExecuteSqlCommand("delete from t_rm_tax_ticket where Id = @id", new SqlParameter("@id", id)) == 0)
                {
                    err = "开票信息不存在: " + id;
                    return false;
                }
            }
            return true;
        }

        /// <summary>开票信息 matching every condition, in the order issued.</summary>
        public List<RptTaxTicketMasterDTO> TaxTicketQuery(Dictionary<string, object> condition)
        {
            var ps = new List<SqlParameter>();
            return SqlRows<RptTaxTicketMasterDTO>("select * from t_rm_tax_ticket where 1 = 1" + Where(condition, ps) + " order by Id", ps);
        }

        /// <summary>销售流水 of the ticket's sale (condition flow_no), with the item names, for the ticket's lines.</summary>
        public DataTable FindSaleFlow(Dictionary<string, object> condition)
        {
            object flowNo;
            // flow_no is required here, unlike in TaxTicketQuery, where every condition is
            // optional. A null value is queried as an empty string.
            if (condition == null || !condition.TryGetValue("flow_no", out flowNo))
            {
                throw new ArgumentException("缺少查询条件 flow_no");
            }
            return SqlTable("select s.*, i.item_name, i.unit_no from t_rm_saleflow s left join t_bd_item_info i on i.item_no = s.item_no where s.flow_no = @flow_no order by s.flow_id", new[] { new SqlParameter("@flow_no", flowNo ?? "") });
        }
    }
}
