/*
 * Keeps shop trades in t_yz_sheet_master, keyed internally by sheet_no and externally by the
 * shop's trade id in voucher_no. Reads go through MasterColumns, which turns status and pay-type
 * codes into words in SQL and also returns the raw code as status_code. A page can therefore show
 * one and send the other back. Exists and GetSheetNo look up a trade id, Insert stores a new
 * trade, Update refreshes it by trade id, and UpdateStatus changes one order by sheet_no.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 有赞订单 (t_yz_sheet_master / t_yz_sheet_detail): orders fetched from the shop (voucher_no = the shop's trade id) and
    /// their status, which the pages read in words (待付款, 待发货, 已发货, 已签收, 已关闭) and write as the shop's codes.
    /// </summary>
    public class YZSheetMasterBll
    {
        /// <summary>
        /// Two codes map to 待付款 and two to 已关闭. Any other code falls through unchanged, so an
        /// unknown status shows as its raw code.
        /// </summary>
        private const string StatusText =
            "CASE m.status WHEN 'WAIT_BUYER_PAY' THEN '待付款' WHEN 'TRADE_NO_CREATE_PAY' THEN '待付款' " +
            "WHEN 'WAIT_SELLER_SEND_GOODS' THEN '待发货' WHEN 'WAIT_BUYER_CONFIRM_GOODS' THEN '已发货' " +
            "WHEN 'TRADE_BUYER_SIGNED' THEN '已签收' WHEN 'TRADE_CLOSED' THEN '已关闭' WHEN 'TRADE_CLOSED_BY_USER' THEN '已关闭' " +
            "ELSE m.status END";

        /// <summary>
        /// Only cash on delivery is translated; every other pay type is shown as stored.
        /// </summary>
        private const string PayTypeText = "CASE m.pay_type WHEN 'CODPAY' THEN '货到付款' ELSE m.pay_type END";

        /// <summary>
        /// Uses the alias m throughout, so any query built on it must name t_yz_sheet_master as m.
        /// </summary>
        private const string MasterColumns =
            "m.sheet_no, m.trans_no, m.voucher_no, m.branch_no, m.buyer_id, m.buyer_nick, m.buyer_message, m.receiver_name, m.receiver_address, " +
            "m.receiver_zip, m.receiver_mobile, " + StatusText + " AS status, m.status AS status_code, m.feedback, m.shipping_type, m.post_fee, " +
            "m.total_fee, m.discount_fee, m.payment, m.pay_time, " + PayTypeText + " AS pay_type, m.consign_time, m.sign_time, m.oper_id, " +
            "m.oper_date, m.memo, m.modified_id, m.modified_date, m.out_stype, m.out_sid, m.is_no_express";

        /// <summary>The order header (status and pay type in words).</summary>
        public DataTable GetSingleOrder(string sheetNo)
        {
            // Null counts as empty and surrounding spaces are trimmed; the table has no rows when
            // no order matches.
            return DBHelper.GetData("SELECT " + MasterColumns + " FROM t_yz_sheet_master m WHERE m.sheet_no = @sheet_no",
                BdSql.P("@sheet_no", (sheetNo ?? "").Trim()));
        }

        /// <summary>Sets the order's status (code), memo and shipping data; false when there is no such order.</summary>
        public bool UpdateStatus(t_yz_sheet_master model)
        {
            // Shipping fields use ISNULL(@x, column), so leaving them null in the model keeps the
            // stored value, while status, memo and modified_id are always overwritten. Consign
            // time is stamped only when the new status is WAIT_BUYER_CONFIRM_GOODS, and sign time
            // only when it is TRADE_BUYER_SIGNED. The same @now fills modified_date, so the
            // stamped time equals it exactly.
            return DBHelper.ExecuteSql(
                "UPDATE t_yz_sheet_master SET status = @status, memo = @memo, modified_id = @modified_id, modified_date = @now, " +
                "out_stype = ISNULL(@out_stype, out_stype), out_sid = ISNULL(@out_sid, out_sid), is_no_express = ISNULL(@is_no_express, is_no_express), " +
                "consign_time = CASE WHEN @status = 'WAIT_BUYER_CONFIRM_GOODS' THEN @now ELSE consign_time END, " +
                "sign_time = CASE WHEN @status = 'TRADE_BUYER_SIGNED' THEN @now ELSE sign_time END WHERE sheet_no = @sheet_no",
                BdSql.P("@status", model.status), BdSql.P("@memo", model.memo), BdSql.P("@modified_id", model.modified_id), BdSql.P("@now", DateTime.Now),
                BdSql.P("@out_stype", model.out_stype), BdSql.P("@out_sid", model.out_sid), BdSql.P("@is_no_express", model.is_no_express),
                BdSql.P("@sheet_no", model.sheet_no)) > 0;
        }

        /// <summary>The order's lines (condition sheet_no).</summary>
        public PagingBase GetOrderList(PagingBase page, Dictionary<string, string> conditions)
        {
            string sheetNo;
            // A missing key leaves sheetNo null, which becomes an empty number, so only lines with
            // an empty sheet number could match rather than every line.
            conditions.TryGetValue("sheet_no", out sheetNo);
            // Items come in by LEFT JOIN, so a line whose item is gone from t_bd_item_info still
            // appears with null item fields; flow_id is the column handed to PagingHelper.Fill.
            PagingHelper.Fill(page,
                "SELECT d.flow_id, d.sheet_no, d.item_no, i.item_subno, i.item_name, i.unit_no, i.item_size, d.orgi_price, d.valid_price, d.real_qty, " +
                "d.large_qty, d.sub_amt, d.discount_fee, d.payment, d.memo FROM t_yz_sheet_detail d LEFT JOIN t_bd_item_info i ON i.item_no = d.item_no " +
                "WHERE d.sheet_no = @sheet_no", "flow_id", BdSql.P("@sheet_no", (sheetNo ?? "").Trim()));
            return page;
        }

        /// <summary>The orders by period (beginDate, endDate), number, status code, buyer and receiver.</summary>
        public PagingBase GetOrderListSumarry(PagingBase page, Dictionary<string, string> conditions)
        {
            var ps = new List<SqlParameter>();
            string sql = "SELECT " + MasterColumns + ", b.branch_name FROM t_yz_sheet_master m LEFT JOIN t_bd_branch_info b ON b.branch_no = m.branch_no WHERE 1 = 1";
            foreach (var c in conditions)
            {
                // Empty values are skipped, so blank search fields do not filter.
                if (string.IsNullOrEmpty(c.Value)) continue;
                // Names come from the number of parameters so far, giving @c0, @c1 and so on in
                // the order the conditions apply. A skipped or unknown key adds no parameter, so
                // names never collide.
                string name = "@c" + ps.Count;
                switch (c.Key)
                {
                    case "beginDate": sql += " AND m.oper_date >= " + name; ps.Add(BdSql.P(name, c.Value.Trim())); break;
                    case "endDate":
                        DateTime end;
                        sql += " AND m.oper_date < " + name;
                        // A parsed end date becomes midnight of the next day, so with "<" the
                        // whole end day is included and any time of day is dropped. Text that does
                        // not parse is passed on as it is.
                        ps.Add(BdSql.P(name, DateTime.TryParse(c.Value, out end) ? end.Date.AddDays(1) : (object)c.Value));
                        break;
                    case "sheet_no":
                    // Status compares the raw code column, so callers pass codes such as
                    // TRADE_CLOSED, not the words shown in lists.
                    case "status": sql += " AND m." + c.Key + " = " + name; ps.Add(BdSql.P(name, c.Value.Trim())); break;
                    case "buyer_nick":
                    case "receiver_name":
                    // Buyer and receiver fields match anywhere in the text; for example, "138"
                    // finds every mobile number containing it.
                    case "receiver_mobile": sql += " AND m." + c.Key + " LIKE " + name; ps.Add(BdSql.P(name, "%" + c.Value.Trim() + "%")); break;
                }
            }
            // Keys outside the switch are ignored altogether.
            PagingHelper.Fill(page, sql, "sheet_no", ps.ToArray());
            return page;
        }

        /// <summary>The shop's trade is already stored.</summary>
        public bool Exists(string tid)
        {
            // Counts trades with this id, so true only says at least one row exists.
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(*) FROM t_yz_sheet_master WHERE voucher_no = @tid", BdSql.P("@tid", tid))) > 0;
        }

        /// <summary>Our sheet number of the shop's trade ("" when not stored).</summary>
        public string GetSheetNo(string tid)
        {
            object no = DBHelper.GetSingle("SELECT sheet_no FROM t_yz_sheet_master WHERE voucher_no = @tid", BdSql.P("@tid", tid));
            // GetSingle yields null both for no row and for a NULL value, and either gives "".
            // When several rows hold the id, the first one returned wins.
            return no == null ? "" : no.ToString().Trim();
        }

        private static SqlParameter[] Values(t_yz_sheet_master m)
        {
            return new[]
            {
                BdSql.P("@sheet_no", m.sheet_no), BdSql.P("@voucher_no", m.voucher_no), BdSql.P("@branch_no", m.branch_no), BdSql.P("@branch_flag", m.branch_flag),
                BdSql.P("@buyer_id", m.buyer_id), BdSql.P("@buyer_nick", m.buyer_nick), BdSql.P("@buyer_message", m.buyer_message),
                BdSql.P("@receiver_name", m.receiver_name), BdSql.P("@receiver_address", m.receiver_address), BdSql.P("@receiver_zip", m.receiver_zip),
                BdSql.P("@receiver_mobile", m.receiver_mobile), BdSql.P("@status", m.status), BdSql.P("@feedback", m.feedback),
                BdSql.P("@shipping_type", m.shipping_type), BdSql.P("@post_fee", m.post_fee), BdSql.P("@total_fee", m.total_fee),
                BdSql.P("@discount_fee", m.discount_fee), BdSql.P("@payment", m.payment), BdSql.P("@pay_time", m.pay_time), BdSql.P("@pay_type", m.pay_type),
                BdSql.P("@consign_time", m.consign_time), BdSql.P("@sign_time", m.sign_time), BdSql.P("@oper_date", m.oper_date), BdSql.P("@memo", m.memo),
                BdSql.P("@oper_id", m.oper_id)
            };
        }

        public int Insert(t_yz_sheet_master model)
        {
            // trans_no is always written as the literal 'YZ', and the model's sheet_no is stored
            // as given.
            return DBHelper.ExecuteSql(
                "INSERT INTO t_yz_sheet_master (sheet_no, trans_no, voucher_no, branch_no, branch_flag, buyer_id, buyer_nick, buyer_message, receiver_name, " +
                "receiver_address, receiver_zip, receiver_mobile, status, feedback, shipping_type, post_fee, total_fee, discount_fee, payment, pay_time, " +
                "pay_type, consign_time, sign_time, oper_date, memo, oper_id) VALUES (@sheet_no, 'YZ', @voucher_no, @branch_no, @branch_flag, @buyer_id, " +
                "@buyer_nick, @buyer_message, @receiver_name, @receiver_address, @receiver_zip, @receiver_mobile, @status, @feedback, @shipping_type, " +
                "@post_fee, @total_fee, @discount_fee, @payment, @pay_time, @pay_type, @consign_time, @sign_time, @oper_date, @memo, @oper_id)",
                Values(model));
        }

        /// <summary>Refreshes a stored trade (found by its trade id) from the shop.</summary>
        public int Update(t_yz_sheet_master model)
        {
            // The trade id selects the row, and sheet_no and trans_no stay as first stored. Unlike
            // UpdateStatus, every listed field is overwritten, nulls included.
            return DBHelper.ExecuteSql(
                "UPDATE t_yz_sheet_master SET branch_no = @branch_no, branch_flag = @branch_flag, buyer_id = @buyer_id, buyer_nick = @buyer_nick, " +
                "buyer_message = @buyer_message, receiver_name = @receiver_name, receiver_address = @receiver_address, receiver_zip = @receiver_zip, " +
                "receiver_mobile = @receiver_mobile, status = @status, feedback = @feedback, shipping_type = @shipping_type, post_fee = @post_fee, " +
                "total_fee = @total_fee, discount_fee = @discount_fee, payment = @payment, pay_time = @pay_time, pay_type = @pay_type, " +
                "consign_time = @consign_time, sign_time = @sign_time, oper_date = @oper_date, memo = @memo WHERE voucher_no = @voucher_no",
                Values(model));
        }
    }
}
