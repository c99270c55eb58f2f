using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using EVMETOR.ISHOP4.BLL;

namespace EVMETOR.ISHOP4.WEBSERVICE
{
    /// <summary>
    /// PLUS 会员与储值附加规则: the PLUS plans a card buys (t_rm_vip_plus → the card's t_rm_vip_plusinfo, each sale a
    /// t_rm_vip_plusflow row with its t_rm_payflow lines), and the save plans (t_vip_save_plan_*) whose gift sheets
    /// (t_sg_sheet_*) a recharge earns.
    /// </summary>
    public partial class PosServiceBll
    {
        /// <summary>
        /// 校验PLUS方案: "" when the plan plusNo can be given to the card; else why not. A plan is given while it is
        /// not stopped, its status is on, its member type is ALL or the card's, and a trial plan (demo_flag 1) only
        /// once per card.
        /// </summary>
        public string PlusCertValidate(string plusNo, string cardId)
        {
            DataRow card = BdSql.First(RmSql.Query("select card_type, card_status from t_rm_vip_info where card_id = @p0", cardId ?? ""));
            if (card == null)
            {
                return "会员储值赠送的会员卡[" + cardId + "]不存在！";
            }
            DataRow plan = BdSql.First(RmSql.Query("select plus_no, plus_name, vip_type, status, stop_flag, demo_flag from t_rm_vip_plus where plus_no = @p0", plusNo ?? ""));
            if (plan == null)
            {
                return "会员储值赠送的PLUS方案[" + plusNo + "]不存在！";
            }
            if (RmSql.Str(plan["stop_flag"]) == "1" || RmSql.Str(plan["status"]) == "0")
            {
                return "会员储值赠送的PLUS方案[" + plusNo + "]已停用！";
            }
            string vipType = RmSql.Str(plan["vip_type"]);
            if (vipType != "" && vipType != "ALL" && vipType != RmSql.Str(card["card_type"]))
            {
                return "会员储值赠送的PLUS方案[" + plusNo + "]不适用于该会员类型！";
            }
            if (RmSql.Str(plan["demo_flag"]) == "1" && RmSql.Any("select 1 from t_rm_vip_plusflow where card_id = @p0 and plus_no = @p1", cardId, plusNo))
            {
                return "会员储值赠送的PLUS试用方案[" + plusNo + "]每张卡只能办理一次！";
            }
            return string.Empty;
        }

        /// <summary>
        /// 会员+办卡: the card takes the plan plusNo under flowNo: a card without a membership (or whose membership
        /// ended) starts it today for the plan's valid days, a running one is extended by them; the sale is written
        /// to t_rm_vip_plusflow (real_amt the paid total, return_amt the plan's fixed (dpfm_type 0) or rated (1)
        /// return) and the payments of dtPayFlow to t_rm_payflow, all in one transaction.
        /// </summary>
        public bool BuyVipPlus(string cardId, string plusNo, string flowNo, string branchNo, string casherNo, string saleId, DataTable dtPayFlow, string sellWay, string memo)
        {
            DataRow card = BdSql.First(RmSql.Query("select card_id, card_no, card_type from t_rm_vip_info where card_id = @p0", cardId ?? ""));
            DataRow plan = BdSql.First(RmSql.Query("select plus_no, plus_name, sale_price, valid_days, dpfm_type, return_rate, limit_consume from t_rm_vip_plus where plus_no = @p0", plusNo ?? ""));
            if (card == null || plan == null)
            {
                return false;
            }
            int validDays = (int)RmSql.Dec(plan["valid_days"]);
            DateTime now = DateTime.Now;
            DateTime beginDate = now;
            var statements = new List<KeyValuePair<string, SqlParameter[]>>();
            DataRow info = BdSql.First(RmSql.Query("select end_date from t_rm_vip_plusinfo where card_id = @p0", cardId));
            if (info == null)
            {
                statements.Add(RmSql.St("insert into t_rm_vip_plusinfo (plus_no, card_id, start_date, end_date, stop_flag, tip_flag, limit_consume) values (@p0, @p1, @p2, @p3, '0', '0', @p4)",
                    plusNo, cardId, now, now.AddDays(validDays), RmSql.Dec(plan["limit_consume"])));
            }
            else if (info["end_date"] == DBNull.Value || Convert.ToDateTime(info["end_date"]) < now)
            {
                statements.Add(RmSql.St("update t_rm_vip_plusinfo set plus_no = @p1, start_date = @p2, end_date = @p3, stop_flag = '0', limit_consume = @p4 where card_id = @p0",
                    cardId, plusNo, now, now.AddDays(validDays), RmSql.Dec(plan["limit_consume"])));
            }
            else
            {
                beginDate = Convert.ToDateTime(info["end_date"]);
                statements.Add(RmSql.St("update t_rm_vip_plusinfo set end_date = @p1, stop_flag = '0' where card_id = @p0", cardId, beginDate.AddDays(validDays)));
            }

            decimal saleAmt = RmSql.Dec(plan["sale_price"]);
            decimal returnRate = RmSql.Dec(plan["return_rate"]);
            decimal returnAmt = returnRate <= 0 ? 0 : RmSql.Str(plan["dpfm_type"]) == "0" ? returnRate : RmSql.Str(plan["dpfm_type"]) == "1" ? saleAmt * returnRate : 0;
            DataRow[] pays = dtPayFlow == null ? new DataRow[0] : dtPayFlow.Rows.Cast<DataRow>().ToArray();
            decimal realAmt = pays.Sum(p => RmSql.Dec(Cell(p, "pay_amount")));
            statements.Add(RmSql.St("insert into t_rm_vip_plusflow (card_id, card_no, card_type, plus_no, branch_no, flow_no, sale_amt, real_amt, sell_way, oper_id, oper_date, sale_man, return_amt, com_flag, valid_days, memo, begin_date, end_date) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, '0', @p13, @p14, @p15, @p16)",
                cardId, RmSql.Str(card["card_no"]), RmSql.Str(card["card_type"]), plusNo, branchNo, flowNo, saleAmt, realAmt, sellWay, casherNo, now, saleId, returnAmt, validDays, memo, beginDate, beginDate.AddDays(validDays)));
            foreach (DataRow pay in pays)
            {
                statements.Add(RmSql.St("insert into t_rm_payflow (flow_no, branch_no, sell_way, pay_way, pay_amount, pay_card, oper_id, oper_date, memo) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)",
                    Cell(pay, "flow_no") == "" ? flowNo : Cell(pay, "flow_no"), Cell(pay, "branch_no") == "" ? branchNo : Cell(pay, "branch_no"), Cell(pay, "sell_way") == "" ? sellWay : Cell(pay, "sell_way"),
                    Cell(pay, "pay_way"), RmSql.Dec(Cell(pay, "pay_amount")), Cell(pay, "pay_card"), casherNo, now, Cell(pay, "memo") == "" ? memo : Cell(pay, "memo")));
            }
            string err = "";
            return RmSql.Tran(statements, ref err);
        }

        /// <summary>
        /// 会员+方案与信息: table "PlusPlan", the running plans a card of cardType may take (member type ALL or
        /// cardType; a trial plan only while the card never had it), and table "PlusInfo", the card's membership.
        /// </summary>
        public DataSet GetVipPlusPlanAndInfo(string cardId, string cardType)
        {
            DataTable plans = RmSql.Query("select * from t_rm_vip_plus p where isnull(p.stop_flag, '0') = '0' and isnull(p.status, '1') <> '0' and (isnull(p.vip_type, '') in ('', 'ALL') or p.vip_type = @p1) and (isnull(p.demo_flag, '0') <> '1' or not exists (select 1 from t_rm_vip_plusflow f where f.card_id = @p0 and f.plus_no = p.plus_no)) order by p.plus_no",
                cardId ?? "", (cardType ?? "").Trim());
            plans.TableName = "PlusPlan";
            DataTable info = GetVipPlusInfo(cardId);
            info.TableName = "PlusInfo";
            var ds = new DataSet();
            ds.Tables.Add(plans);
            ds.Tables.Add(info);
            return ds;
        }

        /// <summary>会员+信息: the card's membership with its plan's name and price.</summary>
        public DataTable GetVipPlusInfo(string cardId)
        {
            return RmSql.Query("select i.*, p.plus_name, p.sale_price, p.valid_days from t_rm_vip_plusinfo i left join t_rm_vip_plus p on p.plus_no = i.plus_no where i.card_id = @p0", cardId ?? "");
        }

        /// <summary>会员+到期提示: the till showed the card its expiry warning today.</summary>
        public bool UpdateLastshowmsgDate(string cardId)
        {
            return RmSql.Exec("update t_rm_vip_plusinfo set last_showmsgdate = @p1 where card_id = @p0", cardId ?? "", DateTime.Now) > 0;
        }

        /// <summary>会员+消费记录: table "PlusFlow", the card's plan sales and returns, newest first.</summary>
        public DataSet GetVipPlusFlow(string cardId)
        {
            DataTable flow = RmSql.Query("select f.*, p.plus_name from t_rm_vip_plusflow f left join t_rm_vip_plus p on p.plus_no = f.plus_no where f.card_id = @p0 order by f.oper_date desc, f.flow_id desc", cardId ?? "");
            flow.TableName = "PlusFlow";
            var ds = new DataSet();
            ds.Tables.Add(flow);
            return ds;
        }

        /// <summary>
        /// 储值附加规则, run in the background after a recharge: the approved, running save plan of saveType with the
        /// highest priority that fits the card's type and the store (empty vip_type / branch_list: all) gives the gift
        /// sheet of the highest tier the recharge reaches: the recharge flowNo alone (calc_flag 0) or all the card's
        /// recharges of the last calc_days days (calc_flag 1). The sheet's certificates go to the card
        /// (t_rm_giftgoodsvip, till the sheet's end date) send_num times, and the send is written to t_sg_send_flow;
        /// a recharge earns its gift once.
        /// </summary>
        public Task SavCardAddAmtSavePlanAsync(string saveType, string cardId, string flowNo, string memo, string operId, string branchNo)
        {
            return Task.Run(() => SavCardAddAmtSavePlan(saveType, cardId, flowNo, memo, operId, branchNo));
        }

        private bool SavCardAddAmtSavePlan(string saveType, string cardId, string flowNo, string memo, string operId, string branchNo)
        {
            DataRow card = BdSql.First(RmSql.Query("select card_type from t_rm_vip_info where card_id = @p0", cardId ?? ""));
            if (card == null || RmSql.Any("select 1 from t_sg_send_flow where card_id = @p0 and voucher_no = @p1", cardId, flowNo ?? ""))
            {
                return false;
            }
            DateTime now = DateTime.Now;
            DataRow plan = RmSql.Query("select plan_no, plan_name, calc_flag, calc_days, vip_type, branch_list from t_vip_save_plan_master where approve_flag = '1' and stop_date is null and save_type = @p0 and (begin_date is null or begin_date <= @p1) and (end_date is null or end_date >= @p1) order by plan_priority desc, plan_no",
                saveType ?? "", now).Rows.Cast<DataRow>().FirstOrDefault(p => InList(RmSql.Str(p["vip_type"]), RmSql.Str(card["card_type"])) && InList(RmSql.Str(p["branch_list"]), branchNo));
            if (plan == null)
            {
                return false;
            }
            decimal saveAmt = RmSql.Str(plan["calc_flag"]) == "1"
                ? RmSql.Dec(RmSql.Scalar("select sum(consum_amt) from t_rm_vip_savelist where card_id = @p0 and oper_type = 'CZ' and ope_date >= @p1", cardId, now.Date.AddDays(1 - (int)RmSql.Dec(plan["calc_days"]))))
                : RmSql.Dec(RmSql.Scalar("select sum(consum_amt) from t_rm_vip_savelist where card_id = @p0 and oper_type = 'CZ' and flow_no = @p1", cardId, flowNo ?? ""));
            DataRow tier = BdSql.First(RmSql.Query("select d.sg_no, d.send_num, s.end_date from t_vip_save_plan_detail d join t_sg_sheet_master s on s.sheet_no = d.sg_no where d.plan_no = @p0 and isnull(d.stop_flag, '0') <> '1' and d.save_amt <= @p1 and s.approve_flag = '1' and s.stop_date is null order by d.save_amt desc",
                RmSql.Str(plan["plan_no"]), saveAmt));
            if (saveAmt <= 0 || tier == null)
            {
                return false;
            }
            string sgNo = RmSql.Str(tier["sg_no"]);
            decimal times = Math.Max(1, RmSql.Dec(tier["send_num"]));
            DateTime endDate = tier["end_date"] == DBNull.Value ? now.Date.AddYears(1) : Convert.ToDateTime(tier["end_date"]);
            var statements = RmSql.Query("select send_cert_type, send_num from t_sg_sheet_detail_certificate where sheet_no = @p0", sgNo).Rows.Cast<DataRow>()
                .Select(c => RmSql.St("insert into t_rm_giftgoodsvip (card_id, item_no, begin_date, end_date, max_num, used_num, oper_id, branch_no, flow_no, oper_date) values (@p0, @p1, @p2, @p3, @p4, 0, @p5, @p6, @p7, @p2)",
                    cardId, RmSql.Str(c["send_cert_type"]), now, endDate, RmSql.Dec(c["send_num"]) * times, operId, branchNo, flowNo)).ToList();
            statements.Add(RmSql.St("insert into t_sg_send_flow (card_id, sheet_no, item_type, send_status, voucher_no, voucher_desc, sheet_amt, oper_id, oper_date, memo) values (@p0, @p1, 'CZ', '1', @p2, @p3, @p4, @p5, @p6, @p7)",
                cardId, sgNo, flowNo, "储值方案" + RmSql.Str(plan["plan_no"]) + "[" + RmSql.Str(plan["plan_name"]) + "]", saveAmt, operId, now, memo));
            string err = "";
            return RmSql.Tran(statements, ref err);
        }

        /// <summary>A comma / semicolon list holds value; an empty list or ALL holds everything.</summary>
        private static bool InList(string list, string value)
        {
            return list == "" || list == "ALL" || list.Split(',', ';').Select(v => v.Trim()).Contains((value ?? "").Trim());
        }
    }
}
