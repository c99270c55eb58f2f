/*
 * Inserts stock sheet heads, copies the lines of one sheet under another number, and checks
 * whether a number is stopped in any of three sheet master tables. Insert and InsertOrder each run
 * as their own ExecuteSql call rather than as one batch.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 库存单据 (t_im_sheet_master / t_im_sheet_detail): the 配送收货 (DI) head office makes from an approved 配送出库 (DO),
    /// and the stop check of any business sheet.
    /// </summary>
    public class IMSheetMasterBll
    {
        public int Insert(t_im_sheet_master model)
        {
            // approve_flag defaults to "0" in code, order_status to '0' in SQL through ISNULL, and
            // oper_date to the local time.
            return DBHelper.ExecuteSql(
                "INSERT INTO t_im_sheet_master (sheet_no, trans_no, db_no, branch_no, d_branch_no, voucher_no, supcust_no, sheet_amt, approve_flag, " +
                "order_status, oper_id, oper_date, order_man, branch_flag, memo) VALUES (@sheet_no, @trans_no, @db_no, @branch_no, @d_branch_no, " +
                "@voucher_no, @supcust_no, @sheet_amt, @approve_flag, ISNULL(@order_status, '0'), @oper_id, @oper_date, @order_man, @branch_flag, @memo)",
                BdSql.P("@sheet_no", model.sheet_no), BdSql.P("@trans_no", model.trans_no), BdSql.P("@db_no", model.db_no), BdSql.P("@branch_no", model.branch_no),
                BdSql.P("@d_branch_no", model.d_branch_no), BdSql.P("@voucher_no", model.voucher_no), BdSql.P("@supcust_no", model.supcust_no),
                BdSql.P("@sheet_amt", model.sheet_amt), BdSql.P("@approve_flag", model.approve_flag ?? "0"), BdSql.P("@order_status", model.order_status),
                BdSql.P("@oper_id", model.oper_id), BdSql.P("@oper_date", model.oper_date ?? DateTime.Now), BdSql.P("@order_man", model.order_man),
                BdSql.P("@branch_flag", model.branch_flag), BdSql.P("@memo", model.memo));
        }

        /// <summary>Copies the lines of the source sheet (the DO) into the new sheet.</summary>
        public int InsertOrder(string sheetNo, string sourceSheetNo)
        {
            // The source's real_qty fills both order_qty and real_qty of the copy, so the new
            // sheet orders what the source actually moved. row_id, prices, amounts and memo are
            // kept, so line numbers match the source. A source without lines inserts nothing.
            return DBHelper.ExecuteSql(
                "INSERT INTO t_im_sheet_detail (sheet_no, row_id, item_no, order_qty, large_qty, real_qty, orgi_price, valid_price, sub_amt, sale_price, tax, memo) " +
                "SELECT @sheet_no, row_id, item_no, real_qty, large_qty, real_qty, orgi_price, valid_price, sub_amt, sale_price, tax, memo " +
                "FROM t_im_sheet_detail WHERE sheet_no = @source", BdSql.P("@sheet_no", sheetNo), BdSql.P("@source", sourceSheetNo));
        }

        /// <summary>The sheet is stopped (order_status 3, 已终止).</summary>
        public bool CheckIsStopSheet(string sheetNo)
        {
            // A single parameter serves all three subqueries.
            var p = new List<SqlParameter> { BdSql.P("@sheet_no", (sheetNo ?? "").Trim()) };
            // The three counts are added, so the sheet counts as stopped when any master table
            // holds it with order_status '3'.
            return Convert.ToInt32(DBHelper.GetSingle(
                "SELECT (SELECT COUNT(*) FROM t_im_sheet_master WHERE sheet_no = @sheet_no AND order_status = '3') + " +
                "(SELECT COUNT(*) FROM t_pm_sheet_master WHERE sheet_no = @sheet_no AND order_status = '3') + " +
                "(SELECT COUNT(*) FROM t_wm_sheet_master WHERE sheet_no = @sheet_no AND order_status = '3')", p.ToArray())) > 0;
        }
    }
}
