using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 盘点批号申请 (t_im_check_init): a branch opens one stocktake at a time; opening it records the stock of the items in
    /// its range (t_im_check_bak) as the figures the count is later compared with.
    /// </summary>
    public class IMCheckInitBll
    {
        /// <summary>The branch's stocktakes not yet approved (with the branch name).</summary>
        public DataTable GetExistsNotApproved(string branchNo)
        {
            return DBHelper.GetData(
                "SELECT c.sheet_no, c.oper_range, c.branch_no, b.branch_name, c.check_cls, c.memo, c.oper_id, c.oper_date, c.start_time " +
                "FROM t_im_check_init c LEFT JOIN t_bd_branch_info b ON b.branch_no = c.branch_no " +
                "WHERE c.branch_no LIKE @branch_no AND ISNULL(c.approve_flag, '0') = '0' ORDER BY c.sheet_no",
                BdSql.P("@branch_no", (branchNo ?? "").Trim() == "0000" ? "%" : (branchNo ?? "").Trim()));
        }

        /// <summary>
        /// Opens the stocktake: its row and the stock snapshot of the items in its range (oper_range 2: classes, 3: brands, in
        /// check_cls; else all) that the operator's item grant (data grant type 0: classes, 1: brands) allows. Refused (0) while the
        /// branch has another stocktake open. Returns the rows written.
        /// </summary>
        public int Insert2(t_im_check_init model, string dataGrantType, string itemClsGrant, string itemBrandGrant)
        {
            if (Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(*) FROM t_im_check_init WHERE branch_no = @branch_no AND ISNULL(approve_flag, '0') = '0'",
                    BdSql.P("@branch_no", model.branch_no))) > 0)
            {
                return 0;
            }
            var ps = new List<SqlParameter> { BdSql.P("@sheet_no", model.sheet_no), BdSql.P("@branch_no", model.branch_no) };
            string where = "";
            if (model.oper_range == "2") where += PMSheetMasterBll.Prefixes("i.item_clsno", "r", model.check_cls, ps);
            if (model.oper_range == "3") where += " AND i.item_brand IN (" + BdSql.In("r", BdSql.Split(model.check_cls), ps) + ")";
            if (dataGrantType == "0" && !IsAll(itemClsGrant)) where += PMSheetMasterBll.Prefixes("i.item_clsno", "g", itemClsGrant, ps);
            if (dataGrantType == "1" && !IsAll(itemBrandGrant)) where += " AND i.item_brand IN (" + BdSql.In("g", BdSql.Split(itemBrandGrant), ps) + ")";
            var statements = new List<KeyValuePair<string, SqlParameter[]>>
            {
                new KeyValuePair<string, SqlParameter[]>(
                    "INSERT INTO t_im_check_init (sheet_no, trans_no, oper_range, branch_no, check_cls, oper_id, oper_date, approve_flag, start_time, memo, " +
                    "branch_flag, com_flag, print_num) VALUES (@sheet_no, 'PD', @oper_range, @branch_no, @check_cls, @oper_id, @oper_date, @approve_flag, " +
                    "@start_time, @memo, @branch_flag, @com_flag, @print_num)",
                    new[]
                    {
                        BdSql.P("@sheet_no", model.sheet_no), BdSql.P("@oper_range", model.oper_range), BdSql.P("@branch_no", model.branch_no),
                        BdSql.P("@check_cls", model.check_cls), BdSql.P("@oper_id", model.oper_id), BdSql.P("@oper_date", model.oper_date ?? DateTime.Now),
                        BdSql.P("@approve_flag", model.approve_flag ?? "0"), BdSql.P("@start_time", model.start_time ?? DateTime.Now), BdSql.P("@memo", model.memo),
                        BdSql.P("@branch_flag", model.branch_flag), BdSql.P("@com_flag", model.com_flag ?? "0"), BdSql.P("@print_num", model.print_num ?? 0)
                    }),
                new KeyValuePair<string, SqlParameter[]>(
                    "INSERT INTO t_im_check_bak (sheet_no, branch_no, item_no, stock_qty, cost_price) SELECT @sheet_no, s.branch_no, s.item_no, s.stock_qty, s.avg_cost " +
                    "FROM t_im_branch_stock s JOIN t_bd_item_info i ON i.item_no = s.item_no WHERE s.branch_no = @branch_no" + where, ps.ToArray())
            };
            return DBHelper.ExecuteSqlTran(statements);
        }

        private static bool IsAll(string grant)
        {
            return string.IsNullOrEmpty(grant) || grant.Trim().Equals("ALL", StringComparison.OrdinalIgnoreCase);
        }
    }
}
