/*
 * Reads, adds and updates tax ticket settings, one row per Id, with the branch used as a filter
 * only when reading.
 */
using System;
using System.Data;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 税票打印设置 (t_bd_tax_ticket_set): the seller's data printed on tax tickets.
    /// </summary>
    public class TaxTicketSetBll
    {
        /// <summary>The setting of the branch, or the first one when <paramref name="branchNo"/> is null; null when none is set.</summary>
        public t_bd_tax_ticket_set FirstOrDefault(string branchNo)
        {
            // A null branch makes the first test true for every row, so the lowest Id overall is
            // returned; otherwise it is the lowest Id of that branch.
            DataRow r = BdSql.First(DBHelper.GetData(
                "SELECT Id, tax, payer, checker, saler_addr, saler_tel, saler_bank, saler_account, branch_no FROM t_bd_tax_ticket_set " +
                "WHERE @branch_no IS NULL OR branch_no = @branch_no ORDER BY Id OFFSET 0 ROWS FETCH NEXT 1 ROWS ONLY", BdSql.P("@branch_no", branchNo)));
            if (r == null) return null;
            // A null tax becomes 0.
            return new t_bd_tax_ticket_set
            {
                Id = Convert.ToInt64(r["Id"]), tax = r["tax"] == DBNull.Value ? 0 : Convert.ToDecimal(r["tax"]), payer = BdSql.Str(r["payer"]),
                checker = BdSql.Str(r["checker"]), saler_addr = BdSql.Str(r["saler_addr"]), saler_tel = BdSql.Str(r["saler_tel"]),
                saler_bank = BdSql.Str(r["saler_bank"]), saler_account = BdSql.Str(r["saler_account"]), branch_no = BdSql.Str(r["branch_no"])
            };
        }

        /// <summary>Adds the setting and gives the entity its new Id.</summary>
        public int Insert(t_bd_tax_ticket_set entity)
        {
            // The insert and SCOPE_IDENTITY run in one batch, so the Id read back is the one this
            // insert produced.
            object id = DBHelper.GetSingle(
                "INSERT INTO t_bd_tax_ticket_set (tax, payer, checker, saler_addr, saler_tel, saler_bank, saler_account, branch_no) " +
                "VALUES (@tax, @payer, @checker, @saler_addr, @saler_tel, @saler_bank, @saler_account, @branch_no); SELECT SCOPE_IDENTITY()",
                BdSql.P("@tax", entity.tax), BdSql.P("@payer", entity.payer), BdSql.P("@checker", entity.checker), BdSql.P("@saler_addr", entity.saler_addr),
                BdSql.P("@saler_tel", entity.saler_tel), BdSql.P("@saler_bank", entity.saler_bank), BdSql.P("@saler_account", entity.saler_account),
                BdSql.P("@branch_no", entity.branch_no));
            // Returns 1 and stores the Id on the entity when one came back; otherwise returns 0
            // and leaves the entity unchanged.
            if (id == null) return 0;
            entity.Id = Convert.ToInt64(id);
            return 1;
        }

        public int Update(t_bd_tax_ticket_set entity)
        {
            // Every column, branch_no included, is overwritten by Id. The result is the number of
            // rows changed, 0 when the Id does not exist.
            return DBHelper.ExecuteSql(
                "UPDATE t_bd_tax_ticket_set SET tax = @tax, payer = @payer, checker = @checker, saler_addr = @saler_addr, saler_tel = @saler_tel, " +
                "saler_bank = @saler_bank, saler_account = @saler_account, branch_no = @branch_no WHERE Id = @Id",
                BdSql.P("@tax", entity.tax), BdSql.P("@payer", entity.payer), BdSql.P("@checker", entity.checker), BdSql.P("@saler_addr", entity.saler_addr),
                BdSql.P("@saler_tel", entity.saler_tel), BdSql.P("@saler_bank", entity.saler_bank), BdSql.P("@saler_account", entity.saler_account),
                BdSql.P("@branch_no", entity.branch_no), BdSql.P("@Id", entity.Id));
        }
    }
}
