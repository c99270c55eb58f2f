using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.BLL;
using JalviNo.CalteNo.Entity;

namespace EVMETOR.ISHOP4.WEBSERVICE
{
    /// <summary>
    /// 计时计次 (POS): the services of a store, the count plans that sell them (t_rm_vip_storedinfo, usable in the
    /// stores of t_rm_vip_storedinfo_branch or everywhere) and the counts a card holds (t_rm_vip_stored: consum_count
    /// left until end_date); the deposits taken for a service (t_rm_salespe_info) and the special balances.
    /// </summary>
    public partial class PosServiceBll
    {
        /// <summary>A running count plan usable in store @b.</summary>
        private const string PlanInStore = " isnull(s.stop_flag, '0') <> '1' and (s.end_date is null or s.end_date >= getdate())"
            + " and (isnull(s.limit_usebranch, '0') <> '1' or exists (select 1 from t_rm_vip_storedinfo_branch b where b.server_no = s.server_no and b.branch_no = @b))";

        /// <summary>服务项目 of the store (or of every store) whose number or name holds qTxt.</summary>
        public DataTable GetServiceInfo(string qTxt, string branchNo)
        {
            return RmSql.Query("select * from t_bd_service_info where isnull(service_status, '1') <> '0' and (isnull(branch_no, '') in ('', 'ALL') or branch_no = @p0) and (service_id like @p1 or service_name like @p1) order by service_id",
                branchNo ?? "", "%" + (qTxt ?? "").Trim() + "%");
        }

        /// <summary>计次方案 that sell the service (serviceId) or the plan serverNo, usable in the store.</summary>
        public DataTable GetJiCiPlanList3(string serverNo, string serviceId, string branchNo)
        {
            return Query("select s.* from t_rm_vip_storedinfo s where" + PlanInStore + " and (@server = '' or s.server_no = @server) and (@service = '' or s.service_id = @service) order by s.server_no",
                new SqlParameter("@b", branchNo ?? ""), new SqlParameter("@server", serverNo ?? ""), new SqlParameter("@service", serviceId ?? ""));
        }

        /// <summary>The card's counts of those plans still to use (count left, not expired), usable in the store.</summary>
        public DataTable GetJiCiPlanList4(string cardId, string server_no, string serviceId, string branchNo)
        {
            return Query("select v.flow_id, v.card_id, v.consum_count, v.begin_date, v.end_date as stored_end_date, v.send_flowno, s.* from t_rm_vip_stored v join t_rm_vip_storedinfo s on s.server_no = v.server_no"
                + " where v.card_id = @card and v.consum_count > 0 and (v.end_date is null or v.end_date >= getdate()) and" + PlanInStore
                + " and (@server = '' or s.server_no = @server) and (@service = '' or s.service_id = @service) order by v.end_date, v.flow_id",
                new SqlParameter("@card", cardId ?? ""), new SqlParameter("@b", branchNo ?? ""), new SqlParameter("@server", server_no ?? ""), new SqlParameter("@service", serviceId ?? ""));
        }

        /// <summary>True when the card (by card number or id) still holds counts of the plan / service in the store.</summary>
        public bool IsVipStoredExists2(string card_no, string server_no, string service_id, string branchNo)
        {
            string cardId = RmSql.Str(RmSql.Scalar("select card_id from t_rm_vip_info where card_no = @p0 or card_id = @p0", card_no ?? ""));
            return cardId != "" && GetJiCiPlanList4(cardId, server_no, service_id, branchNo).Rows.Count > 0;
        }

        /// <summary>项目间隔 (minutes) of the store's appointment set-up; -1 when the store has none.</summary>
        public int GetAppIntervalByBranchNo(string branchNo)
        {
            object v = RmSql.Scalar("select app_interval from t_bd_appointment_set where branch_no = @p0", branchNo ?? "");
            return v == null || v == DBNull.Value ? -1 : (int)RmSql.Dec(v);
        }

        /// <summary>时光机服数余额: the card's special balances still in their period.</summary>
        public decimal GetVipSpecSaveBalanceByCardId(string cardId)
        {
            return RmSql.Dec(RmSql.Scalar("select sum(acc_num) from t_rm_vip_specsav where card_id = @p0 and (end_date is null or end_date >= getdate())", cardId ?? ""));
        }

        #region 定金 (t_rm_salespe_info)

        /// <summary>The deposits of the store in state (DJ collected, QR confirmed), of one receipt when flow_no is given.</summary>
        public DataTable GetDepositQuery(string branch_no, string flow_no, string state)
        {
            return RmSql.Query("select * from t_rm_salespe_info where branch_no = @p0 and (@p1 = '' or flow_no = @p1) and pay_flag = @p2 order by oper_date", branch_no ?? "", flow_no ?? "", state ?? "DJ");
        }

        /// <summary>The service confirms the collected deposit of sheetno: paid under payno, payamount, by operid.</summary>
        public bool UpdateDepositStatus(string sheetno, string payno, decimal payamount, string operid)
        {
            return RmSql.Exec("update t_rm_salespe_info set pay_flag = 'QR', pay_no = @p1, pay_amt = @p2, pay_oper = @p3, pay_date = @p4 where flow_no = @p0 and pay_flag = 'DJ'",
                sheetno ?? "", payno ?? "", payamount, operid ?? "", DateTime.Now) > 0;
        }

        /// <summary>保存定金收款: the deposit (state DJ) and its payments, in one transaction.</summary>
        public bool SaveDepositCollect(t_rm_salespe_info salespe, DataTable pay)
        {
            DateTime now = DateTime.Now;
            var statements = new List<KeyValuePair<string, SqlParameter[]>>
            {
                RmSql.St("insert into t_rm_salespe_info (flow_no, branch_no, pay_way, cust_name, cust_man, cust_addr, cust_tel, cust_other1, cust_other2, oper_id, oper_date, sale_amt, pay_flag, com_flag, temp_cust_no) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, 'DJ', '0', @p12)",
                    salespe.flow_no, salespe.branch_no, salespe.pay_way, salespe.cust_name, salespe.cust_man, salespe.cust_addr, salespe.cust_tel, salespe.cust_other1, salespe.cust_other2, salespe.oper_id, salespe.oper_date ?? now, salespe.sale_amt, salespe.temp_cust_no)
            };
            if (pay != null)
            {
                statements.AddRange(pay.Rows.Cast<DataRow>().Select(p => RmSql.St("insert into t_rm_payflow (flow_no, branch_no, sell_way, pay_way, pay_amount, pay_card, oper_id, oper_date, memo) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)",
                    salespe.flow_no, salespe.branch_no, Cell(p, "sell_way") == "" ? "A" : Cell(p, "sell_way"), Cell(p, "pay_way"), RmSql.Dec(Cell(p, "pay_amount")), Cell(p, "pay_card"), salespe.oper_id, now, "定金")));
            }
            string err = string.Empty;
            return RmSql.Tran(statements, ref err);
        }

        #endregion

        #region 会员+ 限额与退卡

        /// <summary>分月限额: what the card spent this month (returns taken off).</summary>
        public decimal GetPlusCurrentMonthAmount(string cardId)
        {
            DateTime month = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            return RmSql.Dec(RmSql.Scalar("select sum(case when sell_way = 'B' then -sale_money else sale_money end) from t_rm_saleflow where card_id = @p0 and oper_date >= @p1", cardId ?? "", month));
        }

        /// <summary>分商品类限额: the card's limit and what it spent this month on the item's class (table PlusLimit).</summary>
        public DataTable GetPlusConsume(string cardId, string itemNo)
        {
            DateTime month = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            return RmSql.Query("select i.item_clsno, isnull((select max(p.limit_consume) from t_rm_vip_plusinfo p where p.card_id = @p0 and isnull(p.stop_flag, '0') <> '1'), 0) as limit_consume,"
                + " isnull((select sum(case when f.sell_way = 'B' then -f.sale_money else f.sale_money end) from t_rm_saleflow f join t_bd_item_info x on x.item_no = f.item_no where f.card_id = @p0 and f.oper_date >= @p2 and x.item_clsno = i.item_clsno), 0) as used_amt"
                + " from t_bd_item_info i where i.item_no = @p1", cardId ?? "", itemNo ?? "", month);
        }

        /// <summary>"" when the card (number or id) may pay payAmt more this month under its PLUS limit; else why not.</summary>
        public string IsLimit(string cardNo, decimal payAmt)
        {
            DataRow plus = BdSql.First(RmSql.Query("select p.card_id, p.limit_consume from t_rm_vip_plusinfo p join t_rm_vip_info v on v.card_id = p.card_id where (v.card_no = @p0 or v.card_id = @p0) and isnull(p.stop_flag, '0') <> '1' and (p.end_date is null or p.end_date >= getdate())", cardNo ?? ""));
            decimal limit = plus == null ? 0 : RmSql.Dec(plus["limit_consume"]);
            if (limit <= 0)
            {
                return string.Empty;
            }
            decimal used = GetPlusCurrentMonthAmount(RmSql.Str(plus["card_id"]));
            return used + payAmt > limit ? string.Format("本月消费已达{0:0.00}，本次{1:0.00}超出月限额{2:0.00}！", used, payAmt, limit) : string.Empty;
        }

        /// <summary>
        /// 会员退储值+: the plan sale flowNo of the card is returned: a negative plusflow row, the refunds of dsRet's
        /// tables to t_rm_payflow, the certificates it gave (giftcert_nos) void, the membership ended; false, and nothing
        /// changed, when the sale is unknown or one of its certificates was used.
        /// </summary>
        public bool RefundVipPlus(string cardId, string flowNo, string giftcert_nos, string branchNo, string casherNo, string saleId, DataSet dsRet)
        {
            DataRow sale = BdSql.First(RmSql.Query("select * from t_rm_vip_plusflow where card_id = @p0 and flow_no = @p1 and sell_way <> 'B'", cardId ?? "", flowNo ?? ""));
            var ps = new List<SqlParameter>();
            string certs = BdSql.In("g", BdSql.Split(giftcert_nos), ps);
            if (sale == null || DAL.DBHelper.GetData("select 1 from t_rm_gift_certificate where status = '2' and giftcert_no in (" + certs + ")", ps.ToArray()).Rows.Count > 0)
            {
                return false;
            }
            DateTime now = DateTime.Now;
            string retNo = flowNo + "T";
            var statements = new List<KeyValuePair<string, SqlParameter[]>>
            {
                RmSql.St("insert into t_rm_vip_plusflow (card_id, card_no, card_type, plus_no, branch_no, flow_no, sale_amt, real_amt, sell_way, oper_id, oper_date, sale_man, return_amt, com_flag, valid_days, memo, begin_date, end_date) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, 'B', @p8, @p9, @p10, @p11, '0', @p12, @p13, @p14, @p15)",
                    cardId, RmSql.Str(sale["card_no"]), RmSql.Str(sale["card_type"]), RmSql.Str(sale["plus_no"]), branchNo, retNo, -RmSql.Dec(sale["sale_amt"]), -RmSql.Dec(sale["real_amt"]), casherNo, now, saleId, -RmSql.Dec(sale["return_amt"]), sale["valid_days"], "退" + flowNo, sale["begin_date"], now),
                RmSql.St("update t_rm_vip_plusinfo set end_date = @p1, stop_flag = '1' where card_id = @p0", cardId, now)
            };
            var voidPs = new List<SqlParameter>();
            statements.Add(new KeyValuePair<string, SqlParameter[]>("update t_rm_gift_certificate set status = '3' where giftcert_no in (" + BdSql.In("g", BdSql.Split(giftcert_nos), voidPs) + ")", voidPs.ToArray()));
            foreach (DataTable t in dsRet == null ? Enumerable.Empty<DataTable>() : dsRet.Tables.Cast<DataTable>())
            {
                if (!t.Columns.Contains("pay_way")) continue;
                statements.AddRange(t.Rows.Cast<DataRow>().Select(p => RmSql.St("insert into t_rm_payflow (flow_no, branch_no, sell_way, pay_way, pay_amount, pay_card, oper_id, oper_date, memo) values (@p0, @p1, 'B', @p2, @p3, @p4, @p5, @p6, @p7)",
                    retNo, branchNo, Cell(p, "pay_way"), RmSql.Dec(Cell(p, "pay_amount")), Cell(p, "pay_card"), casherNo, now, "会员+退卡")));
            }
            string err = string.Empty;
            return RmSql.Tran(statements, ref err);
        }

        #endregion
    }
}
