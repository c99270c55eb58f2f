/*
 * Tests work that follows a stored-value recharge, together with related card calls. It covers a
 * save plan whose tiers turn a recharge amount into gift certificates, the till card lookup with
 * its encrypted balance, and PLUS membership bought at a till. RMVipInfoBll performs the recharge
 * and encrypts and decrypts residual_amt. PosServiceBll then runs the follow-up jobs that find
 * what the recharge wrote through its flow number.
 */
using System;
using Enterprise.Tests.Shared;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.WEBSERVICE;
using Xunit;

namespace EVMETOR.ISHOP4.Tests
{
    /// <summary>
    /// The stored-value recharge page's follow-up jobs in PosServiceBll (save plans, PLUS plans) on the CalteNo stand-in.
    /// </summary>
    public class PosServiceBllPlusTests : IClassFixture<CalteNoSite>
    {
        private readonly CalteNoSite _db;

        public PosServiceBllPlusTests(CalteNoSite db)
        {
            _db = db;
        }

        [Fact]
        public void RechargeReachingASavePlanTierSendsItsCertificatesOnce()
        {
            _db.Run(() =>
            {
                DBHelper.ExecuteSql("insert into t_rm_vip_info (card_id, card_no, card_type, vip_name, card_status, branch_no, residual_amt, save_amt, consum_amt) values ('SP01', 'SP01', '01', 'plan', '0', '0001', '0', 0, 0)");
                // Plan PL1 is approved and covers card type '01' in branches 0001 and 0002.
                DBHelper.ExecuteSql("insert into t_vip_save_plan_master (plan_no, plan_name, plan_priority, calc_flag, calc_days, save_type, vip_type, branch_list, approve_flag) values ('PL1', 'recharge gifts', 1, '0', 0, '0', '01', '0001,0002', '1')");
                // Two tiers: 100 sends SG100 once and 500 sends SG500 twice. SG500's certificate
                // line gives 3 C500 per send, and SG100's gives 1 C100.
                DBHelper.ExecuteSql("insert into t_vip_save_plan_detail (plan_no, sg_no, send_num, save_amt, stop_flag) values ('PL1', 'SG100', 1, 100, '0')");
                DBHelper.ExecuteSql("insert into t_vip_save_plan_detail (plan_no, sg_no, send_num, save_amt, stop_flag) values ('PL1', 'SG500', 2, 500, '0')");
                DBHelper.ExecuteSql("insert into t_sg_sheet_master (sheet_no, sheet_name, approve_flag) values ('SG100', 'small', '1')");
                DBHelper.ExecuteSql("insert into t_sg_sheet_master (sheet_no, sheet_name, approve_flag) values ('SG500', 'large', '1')");
                DBHelper.ExecuteSql("insert into t_sg_sheet_detail_certificate (sheet_no, send_cert_type, send_num) values ('SG100', 'C100', 1)");
                DBHelper.ExecuteSql("insert into t_sg_sheet_detail_certificate (sheet_no, send_cert_type, send_num) values ('SG500', 'C500', 3)");

                // the page's recharge of 600, then its follow-up job
                var vipInfo = new RMVipInfoBll();
                // residual_amt is stored encrypted, so the model carries Encrypt("600"). The flow
                // number CZ0001 ties the follow-up job to this recharge.
                var request = new VipRechargeSaveRequest
                {
                    model = new t_rm_vip_info { card_id = "SP01", card_no = "SP01", card_type = "01", branch_no = "0001", oper_id = "1001", residual_amt = vipInfo.Encrypt("600"), save_amt = 600, consum_amt = 600 },
                    flow_no = "CZ0001",
                    addAmt = 600
                };
                // On failure the call fills request.errMsg, and the assertion shows it.
                Assert.True(vipInfo.UpdateResidualAmt(request, ""), request.errMsg);
                // The follow-up runs twice with the same flow number, and Wait blocks on each
                // Task. The second run must add nothing.
                new PosServiceBll().SavCardAddAmtSavePlanAsync("0", "SP01", "CZ0001", "", "1001", "0001").Wait();
                new PosServiceBll().SavCardAddAmtSavePlanAsync("0", "SP01", "CZ0001", "", "1001", "0001").Wait();

                Assert.Equal(600m, vipInfo.Decrypt(DBHelper.GetSingle("select residual_amt from t_rm_vip_info where card_id = 'SP01'").ToString()));
                // A 600 recharge reaches only the highest tier it covers, 500: 2 sends × 3
                // certificates gives 6 C500, while the 100 tier gives no C100.
                Assert.Equal(6m, Convert.ToDecimal(DBHelper.GetSingle("select sum(max_num) from t_rm_giftgoodsvip where card_id = 'SP01' and item_no = 'C500' and flow_no = 'CZ0001'")));
                Assert.Equal(0, Convert.ToInt32(DBHelper.GetSingle("select count(*) from t_rm_giftgoodsvip where card_id = 'SP01' and item_no = 'C100'")));
                Assert.Equal("SG500", DBHelper.GetSingle("select sheet_no from t_sg_send_flow where card_id = 'SP01' and voucher_no = 'CZ0001'").ToString());
                // One send flow in total shows that the second run did not send again.
                Assert.Equal(1, Convert.ToInt32(DBHelper.GetSingle("select count(*) from t_sg_send_flow where card_id = 'SP01'")));
            });
        }

        [Fact]
        public void TillCardLookupFindsOnlyUsableCardsAndReadsTheEncryptedBalance()
        {
            _db.Run(() =>
            {
                var vipInfo = new RMVipInfoBll();
                // The balance is written through Encrypt, so GetResidualAmtByVip must decrypt it
                // to return 88.5.
                DBHelper.ExecuteSql("insert into t_rm_vip_info (card_id, card_no, card_type, vip_name, card_status, branch_no, residual_amt) values ('MB01', 'NB01', '01', 'ok', '0', '0001', '" + vipInfo.Encrypt("88.5") + "')");
                DBHelper.ExecuteSql("insert into t_rm_vip_info (card_id, card_no, card_type, vip_name, card_status, branch_no, residual_amt) values ('MB02', 'NB02', '01', 'lost', '2', '0001', '" + vipInfo.Encrypt("10") + "')");
                var bll = new PosServiceBll();
                // The lookup is by card_no NB01 and must return card_id MB01, whose status is '0'.
                Assert.Equal("MB01", bll.GetSingleVipCard("NB01", false, 0, "", "0001").Rows[0]["card_id"].ToString().Trim());
                Assert.Equal(88.5m, bll.GetResidualAmtByVip("MB01"));
                // MB02 at status '2' is not returned by this lookup, yet CheckVipCardId still
                // returns true for it.
                Assert.Equal(0, bll.GetSingleVipCardOther("NB02", false, "", "0001", true).Rows.Count);
                Assert.True(bll.CheckVipCardId("MB02"));
                // An unknown card gives a balance of 0 rather than an exception.
                Assert.Equal(0m, bll.GetResidualAmtByVip("nobody"));
            });
        }
            [Fact]
        public void PlusPlanGivenOnRechargeStartsThenExtendsTheMembershipAndATrialIsRefusedTwice()
        {
            _db.Run(() =>
            {
                DBHelper.ExecuteSql("insert into t_rm_vip_info (card_id, card_no, card_type, vip_name, card_status, branch_no, residual_amt) values ('PL01', 'PL01', '01', 'plus', '0', '0001', '0')");
                // P30 has demo_flag '1' and covers every card type: 100 for 30 days with
                // return_rate 0.1. P02 is limited to card type '02'.
                DBHelper.ExecuteSql("insert into t_rm_vip_plus (plus_no, plus_name, sale_price, valid_days, vip_type, dpfm_type, status, return_rate, demo_flag, stop_flag) values ('P30', 'month', 100, 30, 'ALL', '1', '1', 0.1, '1', '0')");
                DBHelper.ExecuteSql("insert into t_rm_vip_plus (plus_no, plus_name, sale_price, valid_days, vip_type, status, demo_flag, stop_flag) values ('P02', 'other type', 100, 30, '02', '1', '0', '0')");
                var bll = new PosServiceBll();
                // P02 is refused for this type '01' card with a message containing the given text.
                // P30 passes with an empty message.
                Assert.Contains("会员储值赠送", bll.PlusCertValidate("P02", "PL01"));
                Assert.Equal("", bll.PlusCertValidate("P30", "PL01"));
                // One zero RMB pay line. The purchase still writes one t_rm_payflow row under its
                // flow number PT0001.
                var pay = new System.Data.DataTable();
                pay.Columns.Add("pay_way");
                pay.Columns.Add("pay_amount", typeof(decimal));
                pay.Rows.Add("RMB", 0m);
                Assert.True(bll.BuyVipPlus("PL01", "P30", "PT0001", "0001", "1001", "9999", pay, "C", "gift"));
                DateTime firstEnd = Convert.ToDateTime(DBHelper.GetSingle("select end_date from t_rm_vip_plusinfo where card_id = 'PL01'"));
                // A first membership ends 30 days after today, and return_amt is 100 × 0.1 = 10.
                Assert.Equal(DateTime.Today.AddDays(30), firstEnd.Date);
                Assert.Equal(10m, Convert.ToDecimal(DBHelper.GetSingle("select return_amt from t_rm_vip_plusflow where card_id = 'PL01' and flow_no = 'PT0001'")));
                Assert.Equal(1, Convert.ToInt32(DBHelper.GetSingle("select count(*) from t_rm_payflow where flow_no = 'PT0001'")));
                // the trial plan was had once; a running membership is extended from its end
                Assert.Contains("只能办理一次", bll.PlusCertValidate("P30", "PL01"));
                // BuyVipPlus still accepts PT0002 even though validation now refuses P30. The new
                // end is firstEnd plus 30 days.
                Assert.True(bll.BuyVipPlus("PL01", "P30", "PT0002", "0001", "1001", "9999", pay, "C", "gift"));
                Assert.Equal(firstEnd.AddDays(30), Convert.ToDateTime(DBHelper.GetSingle("select end_date from t_rm_vip_plusinfo where card_id = 'PL01'")));
            });
        }
    }
}
