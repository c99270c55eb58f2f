using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.BLL;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Entity.Vip;

namespace EVMETOR.ISHOP4.WEBSERVICE
{
    /// <summary>
    /// 会员资金与公告 (POS): a receipt paid on the member's account (pay_way QK) owes that money until a settlement
    /// (t_vip_recpay_master with a t_vip_recpay_detail per receipt, voucher_no) pays it; and the store's notices.
    /// </summary>
    public partial class PosServiceBll
    {
        /// <summary>Per receipt: what it put on account (debt_amt), what settlements paid (paid_amt) and what is left (owe_amt).</summary>
        private const string DebtSql = "select d.flow_no, d.branch_no, d.card_id, d.oper_date, d.debt_amt, isnull((select sum(r.already_amt) from t_vip_recpay_detail r where r.voucher_no = d.flow_no), 0) as paid_amt,"
            + " d.debt_amt - isnull((select sum(r.already_amt) from t_vip_recpay_detail r where r.voucher_no = d.flow_no), 0) as owe_amt"
            + " from (select p.flow_no, max(p.branch_no) as branch_no, max(s.card_id) as card_id, max(p.oper_date) as oper_date, sum(p.pay_amount) as debt_amt"
            + " from t_rm_payflow p left join t_rm_saleflow s on s.flow_no = p.flow_no and s.flow_id = (select min(x.flow_id) from t_rm_saleflow x where x.flow_no = p.flow_no)"
            + " where p.pay_way = 'QK' group by p.flow_no) d";

        /// <summary>欠款: true while the receipt still owes money put on account.</summary>
        public bool ExistsRecPayDebt(string sheetNo)
        {
            return RmSql.Any("select 1 from (" + DebtSql + ") t where t.flow_no = @p0 and t.owe_amt > 0", sheetNo ?? "");
        }

        /// <summary>会员欠款单据: the card's receipts in the store that put money on account, with what is still owed.</summary>
        public DataTable GetRecPayFlow(string branchNo, string cardId)
        {
            return RmSql.Query("select * from (" + DebtSql + ") t where t.card_id = @p0 and (@p1 = '' or t.branch_no = @p1) order by t.oper_date", cardId ?? "", branchNo ?? "");
        }

        /// <summary>
        /// 会员资金: the store's cards whose id, card number, mobile or name is the key, with the stored value (存款),
        /// the credit line (授信) and the money still owed (欠款).
        /// </summary>
        public DataTable VipFundsQuery(VipFundsQueryRequest request)
        {
            string key = (request == null ? "" : request.key ?? "").Trim();
            string branchNo = (request == null ? "" : request.branch_no ?? "").Trim();
            DataTable dt = RmSql.Query("select v.card_id, v.card_no, v.vip_name, v.mobile, v.branch_no, v.residual_amt as residual_enc, isnull(v.vip_creditamt, 0) as credit_amt,"
                + " isnull((select sum(t.owe_amt) from (" + DebtSql + ") t where t.card_id = v.card_id), 0) as debt_amt"
                + " from t_rm_vip_info v where (@p0 = '' or v.card_id = @p0 or v.card_no = @p0 or v.mobile = @p0 or v.vip_name = @p0) and (@p1 = '' or v.branch_no = @p1) order by v.card_id", key, branchNo);
            dt.Columns.Add("residual_amt", typeof(decimal));
            foreach (DataRow r in dt.Rows)
            {
                r["residual_amt"] = AmtDeEncrypt.Decrypt(RmSql.Str(r["residual_enc"]));
            }
            dt.Columns.Remove("residual_enc");
            return dt;
        }

        /// <summary>
        /// 会员结款: the settlement, the receipts it pays (details, voucher_no each) and its payments, in one
        /// transaction; false when a detail pays more than its receipt still owes.
        /// </summary>
        public bool DoVipSettleAccounts(t_vip_recpay_master master, List<t_vip_recpay_detail> details, DataTable dtPayFlow)
        {
            DateTime now = DateTime.Now;
            details = details ?? new List<t_vip_recpay_detail>();
            foreach (var d in details)
            {
                decimal owe = RmSql.Dec(RmSql.Scalar("select owe_amt from (" + DebtSql + ") t where t.flow_no = @p0", d.voucher_no ?? ""));
                if (d.already_amt > owe)
                {
                    return false;
                }
            }
            var statements = new List<KeyValuePair<string, SqlParameter[]>>
            {
                RmSql.St("insert into t_vip_recpay_master (flow_no, should_amt, already_amt, already_amt2, oper_id, oper_date, approve_flag, card_id, card_no, branch_no, sale_man, memo) values (@p0, @p1, @p2, @p3, @p4, @p5, '1', @p6, @p7, @p8, @p9, @p10)",
                    master.flow_no, master.should_amt, master.already_amt, master.already_amt2, master.oper_id, now, master.card_id, master.card_no, master.branch_no, master.sale_man, master.memo)
            };
            statements.AddRange(details.Select(d => RmSql.St("insert into t_vip_recpay_detail (flow_no, voucher_no, should_amt, already_amt, already_amt2, memo) values (@p0, @p1, @p2, @p3, @p4, @p5)",
                master.flow_no, d.voucher_no, d.should_amt, d.already_amt, d.already_amt2, d.memo)));
            if (dtPayFlow != null)
            {
                statements.AddRange(dtPayFlow.Rows.Cast<DataRow>().Select(pay => RmSql.St("insert into t_rm_payflow (flow_no, branch_no, sell_way, pay_way, pay_amount, pay_card, oper_id, oper_date, memo) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)",
                    master.flow_no, master.branch_no, Cell(pay, "sell_way") == "" ? "A" : Cell(pay, "sell_way"), Cell(pay, "pay_way"), RmSql.Dec(Cell(pay, "pay_amount")), Cell(pay, "pay_card"), master.oper_id, now, "会员结款")));
            }
            string err = string.Empty;
            return RmSql.Tran(statements, ref err);
        }

        #region 公告 (t_sys_mailmsg_info, read marks in t_sys_mailmsg_log by store)

        /// <summary>The notices sent to the store (for every operator, or for msgOper) that the store has not read.</summary>
        private const string UnreadMail = " from t_sys_mailmsg_info m where m.msg_branch = @p0 and (isnull(m.msg_oper, '') = '' or m.msg_oper = @p1)"
            + " and not exists (select 1 from t_sys_mailmsg_log l where l.msg_id = m.flow_id and l.oper_id = @p0)";

        public bool CheckNewMailMsg(string branchNo, string msgOper)
        {
            return NewCheckNewMailMsg(branchNo, msgOper) > 0;
        }

        /// <summary>The number of unread notices.</summary>
        public int NewCheckNewMailMsg(string branchNo, string msgOper)
        {
            return (int)RmSql.Dec(RmSql.Scalar("select count(*)" + UnreadMail, branchNo ?? "", msgOper ?? ""));
        }

        /// <summary>阅读消息: the unread notices, oldest first; the store has read them from now on.</summary>
        public DataTable GetMailMsgInfo(string branchNo, string msgOper)
        {
            DataTable dt = RmSql.Query("select m.*" + UnreadMail + " order by m.oper_date, m.flow_id", branchNo ?? "", msgOper ?? "");
            var read = new SYSMailmsgInfoBll();
            foreach (DataRow r in dt.Rows)
            {
                read.SetHasRead(r["flow_id"].ToString(), branchNo);
            }
            return dt;
        }

        #endregion
    }
}
