using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 加盟店返利方案 (FL, t_fm_recpay_fl_master / t_fm_recpay_fl_detail): each detail is a tier, total_amt the amount the
    /// franchise branch must take from head office (approved 配送出库 DO to it) in the plan's period, return_amt the rebate
    /// it earns. A reached rebate is booked as an internal payable (t_fm_internal_flow, trans_no FL, other1 = the plan).
    /// </summary>
    public class FMRecpayFlMasterBll
    {
        /// <summary>A franchise branch: trade type 1 (加盟店) or 8 (零售分公司).</summary>
        public bool IsJoinBranch(string branchNo)
        {
            return IsJoinBranch(branchNo, "1") || IsJoinBranch(branchNo, "8");
        }

        /// <summary>The branch exists with that trade type.</summary>
        public bool IsJoinBranch(string branchNo, string tradeType)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(*) FROM t_bd_branch_info WHERE branch_no = @branch_no AND trade_type = @trade_type",
                BdSql.P("@branch_no", (branchNo ?? "").Trim()), BdSql.P("@trade_type", tradeType))) > 0;
        }

        /// <summary>
        /// Another plan of the branch (not <paramref name="sheetNo"/>) whose period overlaps begin..end; its number in
        /// <paramref name="otherSheetNo"/>.
        /// </summary>
        public bool ExistsNotFlSheet(string customerNo, string transNo, string sheetNo, string beginDate, string endDate, ref string otherSheetNo)
        {
            DataRow row = BdSql.First(DBHelper.GetData(
                "SELECT sheet_no FROM t_fm_recpay_fl_master WHERE customer_no = @customer_no AND trans_no = @trans_no " +
                "AND sheet_no <> @sheet_no AND begin_date <= @end_date AND end_date >= @begin_date ORDER BY sheet_no",
                BdSql.P("@customer_no", (customerNo ?? "").Trim()), BdSql.P("@trans_no", transNo), BdSql.P("@sheet_no", sheetNo ?? ""),
                BdSql.P("@begin_date", Date(beginDate, DateTime.MinValue)), BdSql.P("@end_date", Date(endDate, DateTime.MaxValue))));
            otherSheetNo = row == null ? "" : BdSql.Str(row["sheet_no"]);
            return row != null;
        }

        /// <summary>As <see cref="ExistsNotFlSheet"/>, with the message for the page.</summary>
        public bool ExistsOtherFlSheet(string customerNo, string transNo, string sheetNo, string beginDate, string endDate, ref string message)
        {
            string other = "";
            if (!ExistsNotFlSheet(customerNo, transNo, sheetNo, beginDate, endDate, ref other))
            {
                message = "";
                return false;
            }
            message = "加盟店[" + customerNo + "]的返利方案[" + other + "]时间段和本单有交叉";
            return true;
        }

        private static DateTime Date(string value, DateTime empty)
        {
            DateTime d;
            return DateTime.TryParse(value, out d) ? d : empty;
        }

        /// <summary>The plan with the names of its operator and approver; null when there is none.</summary>
        public t_fm_recpay_fl_master GetMasterModel(string sheetNo, string branchFlag)
        {
            DataRow r = BdSql.First(DBHelper.GetData(
                "SELECT m.*, o.oper_name, c.oper_name AS confirm_man_name FROM t_fm_recpay_fl_master m " +
                "LEFT JOIN t_sys_operator o ON o.oper_id = m.oper_id LEFT JOIN t_sys_operator c ON c.oper_id = m.confirm_man WHERE m.sheet_no = @sheet_no",
                BdSql.P("@sheet_no", (sheetNo ?? "").Trim())));
            if (r == null) return null;
            return new t_fm_recpay_fl_master
            {
                sheet_no = BdSql.Str(r["sheet_no"]), trans_no = BdSql.Str(r["trans_no"]), sheet_type = BdSql.Str(r["sheet_type"]),
                branch_no = BdSql.Str(r["branch_no"]), customer_no = BdSql.Str(r["customer_no"]), begin_date = NDate(r["begin_date"]),
                end_date = NDate(r["end_date"]), return_type = BdSql.Str(r["return_type"]), code = BdSql.Str(r["code"]),
                vaild_date = NDate(r["vaild_date"]), use_type = BdSql.Str(r["use_type"]), approve_flag = BdSql.Str(r["approve_flag"]),
                order_status = BdSql.Str(r["order_status"]), oper_id = BdSql.Str(r["oper_id"]), oper_date = NDate(r["oper_date"]),
                confirm_man = BdSql.Str(r["confirm_man"]), work_date = NDate(r["work_date"]), modified_date = NDate(r["modified_date"]),
                modified_id = BdSql.Str(r["modified_id"]), memo = BdSql.Str(r["memo"]), oper_name = BdSql.Str(r["oper_name"]),
                confirm_man_name = BdSql.Str(r["confirm_man_name"])
            };
        }

        private static DateTime? NDate(object value)
        {
            return value == null || value == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(value);
        }

        /// <summary>The branch has an approved plan.</summary>
        public bool ExistsFlSheet(string branchNo)
        {
            return Convert.ToInt32(DBHelper.GetSingle(
                "SELECT COUNT(*) FROM t_fm_recpay_fl_master WHERE customer_no = @customer_no AND trans_no = 'FL' AND approve_flag = '1'",
                BdSql.P("@customer_no", (branchNo ?? "").Trim()))) > 0;
        }

        /// <summary>
        /// The branch's rebates already booked but still held by a settlement (t_fm_recpay_master) that is saved and not approved.
        /// </summary>
        public bool ExistsFlSheetNo(string branchNo)
        {
            return Convert.ToInt32(DBHelper.GetSingle(
                "SELECT COUNT(*) FROM t_fm_internal_flow f JOIN t_fm_recpay_master m ON m.sheet_no = f.paid_sheetno " +
                "WHERE f.supcust_no = @branch_no AND f.trans_no = 'FL' AND ISNULL(m.approve_flag, '0') <> '1'",
                BdSql.P("@branch_no", (branchNo ?? "").Trim()))) > 0;
        }

        /// <summary>
        /// For each approved plan of the branch that reached a tier: sheet_no, fl_amt (the rebate of the highest tier reached),
        /// total_amt taken in the period, should_amt, the branch, and voucher_no of the payable already booked ("" when not).
        /// When no plan reached one, the plans with an empty fl_amt, which the caller reads as 未达到返利要求.
        /// </summary>
        public DataTable GetFlSheetAmt(string branchNo)
        {
            var result = new DataTable();
            result.Columns.Add("sheet_no", typeof(string));
            result.Columns.Add("fl_amt", typeof(string));
            result.Columns.Add("branch_no", typeof(string));
            result.Columns.Add("begin_date", typeof(DateTime));
            result.Columns.Add("end_date", typeof(DateTime));
            result.Columns.Add("total_amt", typeof(decimal));
            result.Columns.Add("should_amt", typeof(decimal));
            result.Columns.Add("voucher_no", typeof(string));
            DataTable plans = DBHelper.GetData(
                "SELECT sheet_no, begin_date, end_date FROM t_fm_recpay_fl_master WHERE customer_no = @customer_no AND trans_no = 'FL' " +
                "AND approve_flag = '1' ORDER BY sheet_no", BdSql.P("@customer_no", (branchNo ?? "").Trim()));
            foreach (DataRow plan in plans.Rows)
            {
                string sheetNo = BdSql.Str(plan["sheet_no"]);
                object taken = DBHelper.GetSingle(
                    "SELECT SUM(sheet_amt) FROM t_im_sheet_master WHERE trans_no = 'DO' AND approve_flag = '1' AND d_branch_no = @branch_no " +
                    "AND oper_date >= @begin_date AND oper_date <= @end_date",
                    BdSql.P("@branch_no", (branchNo ?? "").Trim()), BdSql.P("@begin_date", plan["begin_date"]), BdSql.P("@end_date", plan["end_date"]));
                decimal total = taken == null ? 0 : Convert.ToDecimal(taken);
                object rebate = DBHelper.GetSingle(
                    "SELECT return_amt FROM t_fm_recpay_fl_detail WHERE sheet_no = @sheet_no AND total_amt <= @total ORDER BY total_amt DESC " +
                    "OFFSET 0 ROWS FETCH NEXT 1 ROWS ONLY", BdSql.P("@sheet_no", sheetNo), BdSql.P("@total", total));
                object voucher = DBHelper.GetSingle("SELECT MAX(voucher_no) FROM t_fm_internal_flow WHERE trans_no = 'FL' AND other1 = @sheet_no",
                    BdSql.P("@sheet_no", sheetNo));
                decimal amt = rebate == null ? 0 : Convert.ToDecimal(rebate);
                result.Rows.Add(sheetNo, rebate == null ? "" : amt.ToString("0.00"), (branchNo ?? "").Trim(), plan["begin_date"], plan["end_date"],
                    total, amt, voucher == null ? "" : voucher.ToString().Trim());
            }
            DataRow[] unreached = result.Select("fl_amt = ''");
            if (unreached.Length < result.Rows.Count)
            {
                foreach (DataRow row in unreached)
                {
                    result.Rows.Remove(row);
                }
            }
            return result;
        }

        /// <summary>Books an internal payable (返利账款); returns the rows written.</summary>
        public int InsertInternal(t_fm_internal_flow flow)
        {
            return DBHelper.ExecuteSql(
                "INSERT INTO t_fm_internal_flow (pay_type, voucher_no, trans_no, coin_no, discount, should_amt, already_amt, pay_way, oper_date, acc_date, " +
                "supcust_no, memo, other1, other2, fl_amt) VALUES (1, @voucher_no, @trans_no, @coin_no, @discount, @should_amt, 0, @pay_way, @oper_date, " +
                "@acc_date, @supcust_no, @memo, @other1, @other2, @fl_amt)",
                BdSql.P("@voucher_no", flow.voucher_no), BdSql.P("@trans_no", flow.trans_no), BdSql.P("@coin_no", flow.coin_no),
                BdSql.P("@discount", flow.discount), BdSql.P("@should_amt", flow.should_amt), BdSql.P("@pay_way", flow.pay_way),
                BdSql.P("@oper_date", flow.oper_date), BdSql.P("@acc_date", flow.acc_date), BdSql.P("@supcust_no", flow.supcust_no),
                BdSql.P("@memo", flow.memo), BdSql.P("@other1", flow.other1), BdSql.P("@other2", flow.other2), BdSql.P("@fl_amt", flow.fl_amt));
        }
    }
}
