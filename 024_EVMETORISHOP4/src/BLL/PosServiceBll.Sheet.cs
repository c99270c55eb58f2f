/*
 * Saves and approves the till's sheets. Each Save method collects master values for its sheet type
 * and hands them to SaveSheet. SaveSheet draws a sheet number and writes the master row and one
 * detail row per line in a single transaction. Most Approve methods pass only the sheet number and
 * type to SheetManageBLL, then set the memo. JO sheets are approved by updating the master
 * directly and running the stock statements. A CR sheet is saved only while its check batch is
 * open.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.DAL;

namespace EVMETOR.ISHOP4.WEBSERVICE
{
    /// <summary>
    /// 门店单据 (POS): the till saves a sheet (master values from its fields, lines from its table) under a
    /// new sheet number, unapproved; approving it goes through the sheet pages' SheetManageBLL. The lines
    /// carry the detail table's column names (item_no, real_qty, valid_price ...); other columns are left out.
    /// On success message holds the sheet number.
    /// </summary>
    public partial class PosServiceBll
    {
        /// <summary>
        /// The detail columns a sheet may write. Only those present in the line table are inserted;
        /// any other columns in the lines are ignored.
        /// </summary>
        private static readonly string[] SheetDetailColumns = { "item_no", "real_qty", "order_qty", "large_qty", "orgi_price", "valid_price", "sub_amt", "tax", "sale_price", "other", "memo" };

        /// <summary>
        /// The columns for check lines. There is no sub_amt here, so no computed amount column is
        /// added to check details.
        /// </summary>
        private static readonly string[] CheckDetailColumns = { "item_no", "real_qty", "in_price", "sale_price", "stock_qty", "item_barcode", "produce_date", "valid_date", "memo" };

        private static bool SaveSheet(string transNo, string master, string detail, string branchNo, Dictionary<string, object> values, DataTable lines, out string message)
        {
            return SaveSheet(transNo, master, detail, SheetDetailColumns, branchNo, values, lines, out message);
        }

        /// <summary>
        /// transNo picks the numbering and the type written to the master. master and detail name
        /// the tables and are spliced into the SQL. branchNo is used only to draw the sheet number,
        /// while the master's own branch_no comes from values.
        /// </summary>
        private static bool SaveSheet(string transNo, string master, string detail, string[] detailColumns, string branchNo, Dictionary<string, object> values, DataTable lines, out string message)
        {
            message = string.Empty;
            // The sheet is rejected before a number is drawn when there are no lines or no item_no
            // column.
            if (lines == null || lines.Rows.Count == 0 || !lines.Columns.Contains("item_no"))
            {
                message = "单据没有商品明细";
                return false;
            }
            string sheetNo = CommonBLL.GetSheetNo(transNo, branchNo);
            // These overwrite any entries of the same name in values, so every saved sheet starts
            // unapproved with this number and the current time.
            values["sheet_no"] = sheetNo;
            values["trans_no"] = transNo;
            values["approve_flag"] = "0";
            values["oper_date"] = DateTime.Now;
            // The intersection keeps the order of detailColumns, so the column list and the
            // parameter names line up.
            string[] cols = detailColumns.Where(c => lines.Columns.Contains(c)).ToArray();
            decimal sheetAmt = 0;
            var statements = new List<KeyValuePair<string, SqlParameter[]>>();
            int rowId = 0;
            foreach (DataRow row in lines.Rows)
            {
                // row_id counts from 1 in the table's row order.
                rowId++;
                var ps = new List<SqlParameter> { new SqlParameter("@sheet_no", sheetNo), new SqlParameter("@row_id", rowId) };
                var names = new List<string>(cols);
                foreach (string c in cols)
                {
                    // Values are sent as trimmed text, and SQL Server converts them to each
                    // column's type. A DBNull cell stays null.
                    ps.Add(new SqlParameter("@" + c, row[c] == DBNull.Value ? (object)DBNull.Value : row[c].ToString().Trim()));
                }
                // A sub_amt column in the lines is used as the amount. Otherwise the amount is
                // real_qty times valid_price, with a missing column counting as 0: 3 at 2.50 gives
                // 7.50. This is true even for check lines, whose amount only feeds sheet_amt.
                decimal amt = lines.Columns.Contains("sub_amt") ? RmSql.Dec(row["sub_amt"]) : RmSql.Dec(lines.Columns.Contains("real_qty") ? row["real_qty"] : 0) * RmSql.Dec(lines.Columns.Contains("valid_price") ? row["valid_price"] : 0);
                // When the detail table keeps sub_amt but the lines lack it, the computed amount
                // is written as that column.
                if (detailColumns.Contains("sub_amt") && !lines.Columns.Contains("sub_amt"))
                {
                    names.Add("sub_amt");
                    ps.Add(new SqlParameter("@sub_amt", amt));
                }
                sheetAmt += amt;
                statements.Add(new KeyValuePair<string, SqlParameter[]>("insert into " + detail + " (sheet_no, row_id, " + string.Join(", ", names) + ") values (@sheet_no, @row_id, " + string.Join(", ", names.Select(n => "@" + n)) + ")", ps.ToArray()));
            }
            // The master's total is the sum of the line amounts.
            values["sheet_amt"] = sheetAmt;
            // The master insert goes first in the transaction, ahead of its details. Its columns
            // are the keys of values, and null values are sent as DBNull.
            statements.Insert(0, new KeyValuePair<string, SqlParameter[]>("insert into " + master + " (" + string.Join(", ", values.Keys) + ") values (" + string.Join(", ", values.Keys.Select(k => "@" + k)) + ")",
                values.Select(v => new SqlParameter("@" + v.Key, v.Value ?? DBNull.Value)).ToArray()));
            // On failure, message holds what Tran set and no sheet number is returned.
            if (!RmSql.Tran(statements, ref message))
            {
                return false;
            }
            message = sheetNo;
            return true;
        }

        /// <summary>
        /// message comes from SheetManageBLL whether approval succeeded or not. The memo is written
        /// only after a successful approval with a non-empty memo, as a separate statement on the
        /// master table for the sheet's type.
        /// </summary>
        private static bool ApproveSheet(MODEL.SheetBase sheet, string operId, string memo, out string message)
        {
            var manage = new SheetManageBLL();
            bool ok = manage.Approve(sheet, operId);
            message = manage.AlterMessage;
            if (ok && !string.IsNullOrEmpty(memo))
            {
                DBHelper.ExecuteSql("update " + JalviNo.CalteNo.Domain.Common.Implement.SheetNoService.GetMasterTableName(sheet.TransNO) + " set memo = @memo where sheet_no = @sheet_no",
                    new SqlParameter("@memo", memo), new SqlParameter("@sheet_no", sheet.SheetNo));
            }
            return ok;
        }

        /// <summary>调拨出库单 (DO): from the store's warehouse (outWareHouse, else the store) to receiveBranchNo.</summary>
        public bool SaveDoSheet(string receiveBranchNo, string outWareHouse, string consigner, string operId, string branchNo, string memo, DataTable dataTable, out string message)
        {
            // branch_no is the warehouse the goods leave, or the store when none is given.
            // d_branch_no is the receiver, and the number is drawn under the store.
            return SaveSheet("DO", "t_im_sheet_master", "t_im_sheet_detail", branchNo, new Dictionary<string, object>
            {
                { "branch_no", string.IsNullOrEmpty(outWareHouse) ? branchNo : outWareHouse }, { "d_branch_no", receiveBranchNo }, { "order_man", consigner }, { "oper_id", operId }, { "memo", memo }, { "order_status", "0" }
            }, dataTable, out message);
        }

        public bool ApproveDoSheet(string sheetNo, string operId, string branchNo, string memo, out string message)
        {
            // Only the sheet number and type go to approval, and branchNo is not passed on.
            return ApproveSheet(new MODEL.t_im_sheet_master { SheetNo = sheetNo, TransNO = "DO" }, operId, memo, out message);
        }

        /// <summary>调拨入库单 (DI): into the login store's warehouse (wareHouse, else the login store) from branchNo.</summary>
        public bool SaveDiSheet(string branchNo, string wareHouse, string orderMan, string operId, string loginBranchNo, string memo, DataTable dataTable, out string message)
        {
            // branch_no is the receiving warehouse, or the login store. d_branch_no is the sending
            // branch, and the number is drawn under the login store.
            return SaveSheet("DI", "t_im_sheet_master", "t_im_sheet_detail", loginBranchNo, new Dictionary<string, object>
            {
                { "branch_no", string.IsNullOrEmpty(wareHouse) ? loginBranchNo : wareHouse }, { "d_branch_no", branchNo }, { "order_man", orderMan }, { "oper_id", operId }, { "memo", memo }, { "order_status", "0" }
            }, dataTable, out message);
        }

        public bool ApproveDiSheet(string sheetNo, string operId, string branchNo, string memo, out string message)
        {
            return ApproveSheet(new MODEL.t_im_sheet_master { SheetNo = sheetNo, TransNO = "DI" }, operId, memo, out message);
        }

        /// <summary>采购入库单 (PI): from supplierNo (its sale way) into the store's warehouse, paid by expirationOfPay.</summary>
        public bool SavePiSheet(string operId, string currentBranchNo, string supplierNo, string supplierSaleWay, string wareHouse, string buyer, string memo, DateTime expirationOfPay, DataTable dataTable, out string message)
        {
            // expirationOfPay is stored as valid_date and sale_way comes from supplierSaleWay. The
            // lines go into the purchase detail table.
            return SaveSheet("PI", "t_pm_sheet_master", "t_pm_sheet_detail", currentBranchNo, new Dictionary<string, object>
            {
                { "branch_no", string.IsNullOrEmpty(wareHouse) ? currentBranchNo : wareHouse }, { "supcust_no", supplierNo }, { "sale_way", supplierSaleWay }, { "order_man", buyer },
                { "valid_date", expirationOfPay }, { "oper_id", operId }, { "memo", memo }, { "order_status", "0" }
            }, dataTable, out message);
        }

        public bool ApprovePiSheet(string sheetNo, string operId, string branchNo, string memo, out string message)
        {
            return ApproveSheet(new MODEL.t_pm_sheet_master { SheetNo = sheetNo, TransNO = "PI" }, operId, memo, out message);
        }

        /// <summary>报损单 (JO): the store's loss of the lines from warehouse dbNo, for reason reasonNo.</summary>
        public bool SaveJOSheet(string branchNo, string dbNo, string orderMan, string operId, string reasonNo, string loginBranchNo, string memo, DataTable dataTable, out string message)
        {
            // branch_no is taken exactly as given, with no warehouse fallback. The warehouse goes
            // to db_no.
            return SaveSheet("JO", "t_im_sheet_master", "t_im_sheet_detail", loginBranchNo, new Dictionary<string, object>
            {
                { "branch_no", branchNo }, { "db_no", dbNo }, { "order_man", orderMan }, { "reason_no", reasonNo }, { "oper_id", operId }, { "memo", memo }, { "order_status", "0" }
            }, dataTable, out message);
        }

        /// <summary>
        /// 报损单审核: as SheetManageBLL.Approve (with the stock the loss takes off), on t_im_sheet_master (the
        /// sheet-type table map has no JO).
        /// </summary>
        public bool ApproveJoSheet(string sheetNo, string operId, string branchNo, string memo, out string message)
        {
            // Only an unapproved JO sheet is updated, so approving twice changes nothing the
            // second time. An empty memo becomes null through nullif, and coalesce then keeps the
            // stored memo.
            int rows = DBHelper.ExecuteSql("update t_im_sheet_master set approve_flag = '1', confirm_man = @confirm_man, work_date = @work_date, memo = coalesce(nullif(@memo, ''), memo) where sheet_no = @sheet_no and trans_no = 'JO' and (approve_flag is null or approve_flag <> '1')",
                new SqlParameter("@confirm_man", operId), new SqlParameter("@work_date", DateTime.Now), new SqlParameter("@memo", memo ?? ""), new SqlParameter("@sheet_no", sheetNo ?? ""));
            // When nothing was updated, a lookup tells a missing sheet ("单据不存在!") from one already
            // approved ("单据已审核!").
            message = rows > 0 ? "审核成功!" : (DBHelper.GetSingle("select sheet_no from t_im_sheet_master where sheet_no = @sheet_no and trans_no = 'JO'", new SqlParameter("@sheet_no", sheetNo ?? "")) == null ? "单据不存在!" : "单据已审核!");
            if (rows > 0)
            {
                // The stock statements run only after this call set the flag, in their own
                // transaction separate from the update.
                DBHelper.ExecuteSqlTran(JalviNo.CalteNo.Domain.Common.Implement.SheetStockService.Statements("JO", sheetNo));
            }
            return rows > 0;
        }

        /// <summary>销售订单 (SO): to customer supplierNo from the store's warehouse, due by expirationOfPay.</summary>
        public bool SaveSOSheet(string operId, string currentBranchNo, string supplierNo, string wareHouse, string buyer, string memo, DateTime expirationOfPay, DataTable dataTable, out string message)
        {
            // Sales details are written without the "other" column.
            return SaveSheet("SO", "t_wm_sheet_master", "t_wm_sheet_detail", SheetDetailColumns.Where(c => c != "other").ToArray(), currentBranchNo, new Dictionary<string, object>
            {
                { "branch_no", string.IsNullOrEmpty(wareHouse) ? currentBranchNo : wareHouse }, { "supcust_no", supplierNo }, { "order_man", buyer },
                { "valid_date", expirationOfPay }, { "oper_id", operId }, { "memo", memo }, { "order_status", "0" }
            }, dataTable, out message);
        }

        public bool ApproveSOSheet(string sheetNo, string operId, string branchNo, string memo, out string message)
        {
            return ApproveSheet(new MODEL.t_wm_sheet_master { SheetNo = sheetNo, TransNO = "SO" }, operId, memo, out message);
        }

        /// <summary>
        /// 盘点单 (CR): the counted lines of the store's open check batch checkNo (t_im_check_init), for its
        /// range and class.
        /// </summary>
        public bool SaveCRSheet(string checkNo, string branchNo, string operRange, string checkCls, string operId, string loginBranchNo, string memo, DataTable dataTable, out string message)
        {
            // The batch must exist for branchNo and not yet be approved. Otherwise nothing is
            // numbered or saved.
            if (DBHelper.GetSingle("select sheet_no from t_im_check_init where sheet_no = @check_no and branch_no = @branch_no and (approve_flag is null or approve_flag <> '1')",
                new SqlParameter("@check_no", checkNo ?? ""), new SqlParameter("@branch_no", branchNo ?? "")) == null)
            {
                message = "盘点批号不存在或已结束";
                return false;
            }
            // values carries no approve_flag, but SaveSheet adds approve_flag "0", the number and
            // the time anyway.
            return SaveSheet("CR", "t_im_check_master", "t_im_check_detail", CheckDetailColumns, loginBranchNo, new Dictionary<string, object>
            {
                { "check_no", checkNo }, { "branch_no", branchNo }, { "oper_range", operRange }, { "check_cls", checkCls }, { "oper_id", operId }, { "memo", memo }
            }, dataTable, out message);
        }
    }
}
