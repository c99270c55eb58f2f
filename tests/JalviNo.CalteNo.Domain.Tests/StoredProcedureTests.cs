/*
 * Runs services that call the site database's stored procedures and checks the rows they leave
 * behind. The facts cover price lookups, refunds of PLUS memberships, recharge rebates and the tip
 * that counts unapproved sheets. Each fact seeds tables through EvmetorRepository, calls the
 * service or procedure, and reads the results back through a new repository with raw SQL. The
 * facts share one site database, so each uses its own item, card and sheet codes. The PLUS facts
 * insert the plus_auto_vip_type setting only when it is absent.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using Enterprise.Tests.Shared;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Common.Implement;
using JalviNo.CalteNo.Domain.Feature.Command;
using JalviNo.CalteNo.Domain.Feature.Implement;
using JalviNo.CalteNo.Infrastructure.Repositories;
using Xunit;

namespace JalviNo.CalteNo.Domain.Tests
{
    /// <summary>
    /// The jobs of 014 and 017 that run the site database's stored procedures (db/CalteNo/014_procedures.sql).
    /// </summary>
    [Collection(SiteCollection.Name)]
    public class StoredProcedureTests
    {
        private readonly CalteNoSite _site;

        public StoredProcedureTests(CalteNoSite site)
        {
            _site = site;
        }

        /// <summary>
        /// Runs a statement with no parameters, as used for the literal seed rows below.
        /// </summary>
        private static void Exec(EvmetorRepository rep, string sql)
        {
            rep.Database.ExecuteSqlCommand(sql);
        }

        /// <summary>Card types follow PLUS plans both ways; the PLUS refund tests share it.</summary>
        private const string PlusAutoVipType = "insert into t_sys_system (sys_var_id, sys_var_value) select 'plus_auto_vip_type', '1/1' where not exists (select 1 from t_sys_system where sys_var_id = 'plus_auto_vip_type')";

        [Fact]
        public void PriceListsReadTheSupplierBranchItemAndStockPrices()
        {
            _site.Run(() =>
            {
                using (var rep = new EvmetorRepository())
                {
                    // SP1 has an agreed price of 4.5 from supplier SPS, branch stock at a cost of
                    // 4.8 and a base_price2 of 7.5. SP2 has a branch price of 9 at 0001, above its
                    // item price of 10, and no base_price2.
                    Exec(rep, "insert into t_bd_item_info (item_no, item_name, price, base_price, base_price2) values ('SP1', 'one', 5, 8, 7.5)");
                    Exec(rep, "insert into t_bd_item_info (item_no, item_name, price, base_price) values ('SP2', 'two', 10, 15)");
                    Exec(rep, "insert into t_pc_branch_price (branch_no, item_no, price) values ('0001', 'SP2', 9)");
                    Exec(rep, "insert into t_bd_supcust_item (item_no, supcust_no, appointed_price) values ('SP1', 'SPS', 4.5)");
                    Exec(rep, "insert into t_bd_supcust_info (supcust_no, acc_level) values ('SPC', '2')");
                    Exec(rep, "insert into t_im_branch_stock (item_no, branch_no, stock_qty, avg_cost) values ('SP1', '0001', 3, 4.8)");
                }
                var items = new[] { "SP1", "SP2" }.ToList();
                var service = new PriceService();

                // purchase price: the supplier's agreed price, else the branch's, else the item's
                var valid = service.GetValidPriceList(items, "SPS", "0001").OrderBy(p => p.item_no).ToList();
                // SP1 takes the supplier's 4.5. SPS does not supply SP2, so SP2 takes the branch's
                // 9, and neither takes its item price of 5 or 10.
                Assert.Equal(new[] { 4.5m, 9m }, valid.Select(p => p.price).ToArray());
                // average cost only where the branch keeps stock of the item
                var cost = service.GetAvgCost(items, "0001").Single();
                Assert.Equal("SP1", cost.item_no);
                Assert.Equal(4.8m, cost.price);
                // wholesale price of the customer's level 2; none set for SP2
                var pf = service.GetPFPriceList(items, "SPC", "0001").OrderBy(p => p.item_no).ToList();
                Assert.Equal(7.5m, pf[0].price);
                // SP2 has no level-2 price and yields null rather than falling back to its
                // base_price of 15.
                Assert.Null(pf[1].price);
            });
        }

        [Fact]
        public void PlusRefundVoidsTheCouponsMovesTheCardBackAndStartsTheQueuedPurchase()
        {
            _site.Run(() =>
            {
                using (var rep = new EvmetorRepository())
                {
                    // Card PK1 starts at type 01, and plan PRF1 gives type 02 and two PQ5 coupons.
                    // The card holds two purchases: PRFLOW1 runs now, and PRFLOW2 follows it and
                    // lasts 30 days.
                    Exec(rep, PlusAutoVipType);
                    Exec(rep, "insert into t_rm_vip_info (card_id, card_no, card_type) values ('PK1', 'PK1', '01')");
                    Exec(rep, "insert into t_rm_vip_plus (plus_no, plus_name, sale_price, valid_days, auto_vip_type_flag, auto_vip_type) values ('PRF1', 'gold', 99, 30, '1', '02')");
                    Exec(rep, "insert into t_rm_giftcert_baseinfo (cert_code, cert_type, cert_amt, validity_day) values ('PQ5', '1', 5, 10)");
                    Exec(rep, "insert into t_rm_vip_plus_gift_set (plus_no, plan_type, gift_type, gift_no, gift_qty) values ('PRF1', '0', '0', 'PQ5', 2)");
                    Exec(rep, "insert into t_rm_vip_plusinfo (plus_no, card_id, start_date, end_date, stop_flag) values ('PRF1', 'PK1', dateadd(day, -1, getdate()), dateadd(day, 59, getdate()), '0')");
                    Exec(rep, "insert into t_rm_vip_plusflow (card_id, plus_no, branch_no, flow_no, sell_way, oper_id, begin_date, end_date) values ('PK1', 'PRF1', '0001', 'PRFLOW1', 'A', '1001', dateadd(day, -1, getdate()), dateadd(day, 29, getdate()))");
                    Exec(rep, "insert into t_rm_vip_plusflow (card_id, plus_no, branch_no, flow_no, sell_way, oper_id, begin_date, end_date) values ('PK1', 'PRF2', '0001', 'PRFLOW2', 'A', '1001', dateadd(day, 29, getdate()), dateadd(day, 59, getdate()))");
                    // what the purchase ran (VipPlusService's PLUS grant): the plan's coupons and its card type
                    rep.Database.ExecuteSqlCommand("EXEC pr_vip_plus_run @plus_no, @card_id, @oper_id",
                        new SqlParameter("@plus_no", "PRF1"), new SqlParameter("@card_id", "PK1"), new SqlParameter("@oper_id", "1001"));
                    // Runs the grant procedures directly so the refund has coupons and an upgraded
                    // card to undo. The asserts confirm two coupons with status 1 tagged PRFLOW1,
                    // and card type 02.
                    rep.Database.ExecuteSqlCommand("EXEC pr_plus_upgrade_run @card_id,@plus_no", new SqlParameter("@plus_no", "PRF1"), new SqlParameter("@card_id", "PK1"));
                    Assert.Equal(2, rep.Database.SqlQuery<int>("select count(*) from t_rm_gift_certificate where card_id = 'PK1' and status = '1' and memo = 'PRFLOW1'").Single());
                    Assert.Equal("02", rep.Database.SqlQuery<string>("select rtrim(card_type) from t_rm_vip_info where card_id = 'PK1'").Single());
                }

                // Passing result.Message to Assert.True puts the service's message in the output
                // when the refund fails.
                var result = new VipPlusService().Execute(new VipPlusRefundCommand("PRREF1", "PRFLOW1", false));
                Assert.True(result.Success, result.Message);

                using (var rep = new EvmetorRepository())
                {
                    // After the refund, the same two coupons carry status 2, the card is back at
                    // 01, and the refunded flow records PRREF1 as its return flow.
                    Assert.Equal(2, rep.Database.SqlQuery<int>("select count(*) from t_rm_gift_certificate where card_id = 'PK1' and status = '2' and memo = 'PRFLOW1'").Single());
                    Assert.Equal("01", rep.Database.SqlQuery<string>("select rtrim(card_type) from t_rm_vip_info where card_id = 'PK1'").Single());
                    Assert.Equal("PRREF1", rep.Database.SqlQuery<string>("select return_flowno from t_rm_vip_plusflow where flow_no = 'PRFLOW1'").Single());
                    // the queued purchase now runs from today, and the membership follows it
                    Assert.Equal("PRF2", rep.Database.SqlQuery<string>("select plus_no from t_rm_vip_plusinfo where card_id = 'PK1'").Single());
                    var end = rep.Database.SqlQuery<DateTime>("select end_date from t_rm_vip_plusinfo where card_id = 'PK1'").Single();
                    // PRFLOW2 was seeded to run from day 29 to day 59, which is 30 days. Once it
                    // moves up, the membership ends 30 days after today.
                    Assert.Equal(DateTime.Today.AddDays(30), end.Date);
                }
            });
        }

        [Fact]
        public void PlusRefundKeepsTheCardTypeThatAnotherPlanGave()
        {
            _site.Run(() =>
            {
                using (var rep = new EvmetorRepository())
                {
                    Exec(rep, PlusAutoVipType);
                    // Card PK54 reached type 03 through an upgrade whose memo names PRG54, not the
                    // refunded PRF54, so the refund must leave 03 in place.
                    Exec(rep, "insert into t_rm_vip_info (card_id, card_no, card_type) values ('PK54', 'PK54', '03')");
                    Exec(rep, "insert into t_rm_vip_plus (plus_no, plus_name, sale_price, valid_days) values ('PRF54', 'silver', 99, 30)");
                    Exec(rep, "insert into t_rm_vip_plus (plus_no, plus_name, sale_price, valid_days) values ('PRG54', 'gold', 199, 30)");
                    Exec(rep, "insert into t_rm_vip_plusflow (card_id, plus_no, branch_no, flow_no, sell_way, oper_id, begin_date, end_date) values ('PK54', 'PRF54', '0001', 'PRFLOW54', 'A', '1001', dateadd(day, -1, getdate()), dateadd(day, 29, getdate()))");
                    // the card's latest upgrade, made while PRFLOW54 runs, came from the other plan
                    Exec(rep, "insert into t_rm_vipupgrade_record (card_id, old_cardtype, new_cardtype, upgrade_type, oper_date, auto_flag, memo) values ('PK54', '02', '03', '5', getdate(), '1', 'PRG54')");
                }

                var result = new VipPlusService().Execute(new VipPlusRefundCommand("PRREF54", "PRFLOW54", false));
                Assert.True(result.Success, result.Message);
                using (var rep = new EvmetorRepository())
                {
                    Assert.Equal("03", rep.Database.SqlQuery<string>("select rtrim(card_type) from t_rm_vip_info where card_id = 'PK54'").Single());
                }
            });
        }

        [Fact]
        public void RechargeSendRebateJoinsThePlansSpecificRowsIntoTheCardsSpecificBalance()
        {
            _site.Run(() =>
            {
                using (var rep = new EvmetorRepository())
                {
                    Exec(rep, "insert into t_rm_vip_savelist (flow_no, card_id, branch_no, oper_id) values ('RSS1', 'RSK1', '0001', '1001')");
                    // Send plan 9101 has two specific rows: item A1 with check_flag 1 and item B2
                    // with check_flag 2.
                    Exec(rep, "insert into t_rm_vip_saveset (flow_id, branch_no, spec_name, send_cnt, send_amt, send_cnt_spec, send_amt_spec, Send_cert_perqty, Send_cert_cnt, send_certbag_perqty, send_certbag_cnt, sendg_daynum) values (9101, '0001', 'spec', 1, 10, 1, 5, 0, 0, 0, 0, 0)");
                    Exec(rep, "insert into t_rm_vip_saveset_spec (flow_id, ref_id, row_id, check_flag, check_item_no, pay_rate) values (9101, 9101, 1, '1', 'A1', 0.5)");
                    Exec(rep, "insert into t_rm_vip_saveset_spec (flow_id, ref_id, row_id, check_flag, check_item_no, pay_rate) values (9101, 9101, 2, '2', 'B2', 1)");
                }
                var result = new JalviNo.CalteNo.Domain.Vip.Implement.VipRechargeSendService().SendRebate(
                    new JalviNo.CalteNo.Domain.Vip.Command.VipCardRechargeSendRebateCommand { CardId = "RSK1", FlowNo = "RSS1", SendPlanFlowId = 9101 });
                Assert.True(result.Success, result.Message);
                using (var rep = new EvmetorRepository())
                {
                    var items = rep.Database.SqlQuery<string>("select check_items from t_rm_vip_specsav where savelist_flowno = 'RSS1' and card_id = 'RSK1'").Single();
                    // Both item numbers are joined whatever their check_flag, each followed by a
                    // comma, and the list is closed with a semicolon.
                    Assert.Equal("A1,B2,;", items);
                }
            });
        }

        [Fact]
        public void RechargeRebateWritesTheMonthlyInstalmentsAndCoupons()
        {
            _site.Run(() =>
            {
                using (var rep = new EvmetorRepository())
                {
                    Exec(rep, "insert into t_rm_giftcert_baseinfo (cert_code, cert_type, cert_amt, validity_day) values ('RQ5', '1', 5, 10)");
                    // 3 monthly instalments of 20, and 2 months of 2 coupons RQ5, for recharge RSAV1 at branch 0001
                    Assert.Equal(7, rep.pr_vip_save_rebate_cert_set("RSAV1", "RK1", 3, 20m, "1001", "0001", "RQ5", 2, 2, null, 0, 0, null, null));

                    // The instalments, ordered by send_cnt, fall due today, in one month and in
                    // two months.
                    var due = rep.Database.SqlQuery<DateTime>("select send_date from t_rm_vip_rebate where voucher_no = 'RSAV1' and card_id = 'RK1' and branch_no = '0001' and send_amt = 20 and send_flag = '0' order by send_cnt").ToList();
                    Assert.Equal(new[] { DateTime.Today, DateTime.Today.AddMonths(1), DateTime.Today.AddMonths(2) }, due.Select(d => d.Date).ToArray());
                    // The coupons come two per month: two begin today and two a month later.
                    var coupons = rep.Database.SqlQuery<DateTime>("select begin_date from t_rm_gift_certificate where card_id = 'RK1' and cert_code = 'RQ5' and status = '1' and memo = 'RSAV1' order by begin_date").ToList();
                    Assert.Equal(new[] { DateTime.Today, DateTime.Today, DateTime.Today.AddMonths(1), DateTime.Today.AddMonths(1) }, coupons.Select(d => d.Date).ToArray());
                }
            });
        }

        [Fact]
        public void UnapprovedSheetTipsCountTheOperatorsBranchSheetsOfTheMenusItMayOpen()
        {
            _site.Run(() =>
            {
                using (var rep = new EvmetorRepository())
                {
                    // Operator UA01 at branch 0001 holds role UA1, which has grant0 '1' on menu
                    // 2201 and '0' on menu 5202.
                    Exec(rep, "insert into t_sys_operator (oper_id, oper_name, branch_no) values ('UA01', 'buyer', '0001')");
                    Exec(rep, "insert into t_sys_role (role_id, role_name) values ('UA1', 'buyer')");
                    Exec(rep, "insert into t_sys_oper_roles (oper_id, role_id) values ('UA01', 'UA1')");
                    Exec(rep, "insert into t_sys_role_grant (role_id, menu_id, grant0) values ('UA1', '2201', '1')");
                    Exec(rep, "insert into t_sys_role_grant (role_id, menu_id, grant0) values ('UA1', '5202', '0')");
                    // UAPO3 is approved and UAPO4 belongs to branch 0002, so the count of 2 is
                    // made of UAPO1 at 000101 and UAPO2.
                    Exec(rep, "insert into t_pm_sheet_master (sheet_no, trans_no, branch_no, approve_flag, oper_date) values ('UAPO1', 'PO', '000101', '0', '2026-11-03 10:00')");
                    Exec(rep, "insert into t_pm_sheet_master (sheet_no, trans_no, branch_no, approve_flag, oper_date) values ('UAPO2', 'PO', '0001', '0', '2026-11-05 10:00')");
                    Exec(rep, "insert into t_pm_sheet_master (sheet_no, trans_no, branch_no, approve_flag, oper_date) values ('UAPO3', 'PO', '0001', '1', '2026-11-01 10:00')");
                    Exec(rep, "insert into t_pm_sheet_master (sheet_no, trans_no, branch_no, approve_flag, oper_date) values ('UAPO4', 'PO', '0002', '0', '2026-11-01 10:00')");
                    Exec(rep, "insert into t_wm_sheet_master (sheet_no, trans_no, branch_no, approve_flag, oper_date) values ('UASO1', 'SO', '0001', '0', '2026-11-02 10:00')");
                }

                // Single also asserts that no tip comes back for the SO sheet or for menu 5202.
                var tip = new TipMessageService().GetUnApproveSheetTip("UA01").Single();
                Assert.Equal("2201", tip.MenuID);
                Assert.Equal("2", tip.MsgNum);
                // The link's reqdate is the oper_date of UAPO1, the earlier of the two counted
                // sheets.
                Assert.Contains("menuId=2201&reqtype=news&reqdate=2026-11-03", tip.MenuUrl);
            });
        }
    }
}
