/*
 * Runs ProductEykl jobs against rows seeded in the shared store database. The jobs cover a
 * baby-plan certificate issue, the monitor upload, and SMS notices for package top-up, rebate,
 * return, remaining points and the waiting queue. Most tests seed a member and the source rows,
 * write a template setting, start the product with db.Start and call one job directly with null
 * arguments. They then read back the text at db.Sms and the flags on the rows. The rebate, return
 * and points tests call their job twice and assert a single SMS, so a notice marked sent must not
 * go out again.
 */
using System;
using System.Data;
using System.Reflection;
using BLL.ProductBLL;
using Xunit;

namespace BLL.Tests
{
    /// <summary>
    /// The CalteNo product's (ProductEykl) jobs with code of their own: each finds its rows in the store database and
    /// does its work.
    /// </summary>
    [Collection("store")]
    public class EyklJobTests
    {
        /// <summary>
        /// xUnit supplies the StoreDb of the store collection through the constructor, so every
        /// test in that collection works on the same database.
        /// </summary>
        private readonly StoreDb db;

        public EyklJobTests(StoreDb db)
        {
            this.db = db;
        }

        [Fact]
        public void BabyPlan_IssuesThePlansCertificateToTheMotherInItsHours()
        {
            db.Member("KLB01", "考拉妈妈", "13900771301");
            db.Exec("insert into t_rm_vip_info_spec_mombaby (card_id, baby_name, baby_birthday, birth_flag) values ('KLB01', '小考拉', @p0, '1')", DateTime.Today.AddMonths(-1));
            // The plan is approved, for vip_type ALL, began yesterday and ends in five days, so
            // today falls inside its dates.
            db.Exec("insert into t_vip_bs_plan_master (plan_no, vip_type, cal_type, begin_date, end_date, approve_flag, confirm_date) values ('KLBP1', 'ALL', 1, dateadd(day, -1, getdate()), dateadd(day, 5, getdate()), '1', getdate())");
            db.Exec("insert into t_vip_bs_plan_time (time_guid, plan_no, birth_days, birth_range) values ('KLT01', 'KLBP1', 1, '')");
            db.Exec("insert into t_vip_bs_plan_cert (time_guid, plan_no, cert_code, send_num, pre_day) values ('KLT01', 'KLBP1', 'KLQ1', 1, 0)");
            // Certificate kind KLQ1 carries cert_amt 20, which is the gift_money expected on the
            // issued certificate.
            db.Exec("insert into t_rm_giftcert_baseinfo (cert_code, cert_type, cert_amt, validity_type, start_day, validity_day) values ('KLQ1', '1', 20, '2', 0, 30)");
            ProductEykl shop = db.Start(p => new ProductEykl(p), "CalteNo", "1");

            shop.BabyMarktingSentGift(null, null);

            // The plans run in the hours 1, 5, 9, 13, 17 and 21 only.
            DataTable certs = db.Query("select plan_no, gift_money from t_rm_gift_certificate where card_id='KLB01'");
            // Because the job issues only within its hours, the expected outcome depends on when
            // the test runs. At 13:xx, 13 % 4 = 1, so one 20.00 certificate of plan KLBP1 is
            // expected; at 14:xx, 14 % 4 = 2, so none is.
            if (DateTime.Now.Hour % 4 == 1)
            {
                Assert.Equal(1, certs.Rows.Count);
                Assert.Equal("KLBP1", certs.Rows[0]["plan_no"]);
                Assert.Equal(20m, Convert.ToDecimal(certs.Rows[0]["gift_money"]));
            }
            else
                Assert.Equal(0, certs.Rows.Count);
        }

        [Fact]
        public void MonitorUpload_PostsYesterdaysApiCallsToMonitorService()
        {
            db.Exec("insert into t_sys_trace_apilog (pos_flag, method_name, create_date, invoke_spend) values ('1', 'KLGetVip', convert(varchar(10), dateadd(day, -1, getdate()), 120), 12)");
            // MonitorUrl is a static on GlobalVar and is pointed at db.Sms.Root so the upload's
            // post is recorded in Sms.Posted; being static, it stays set for later tests.
            Model.GlobalVar.MonitorUrl = db.Sms.Root;
            ProductEykl shop = db.Start(p => new ProductEykl(p), "CalteNo", "1");

            // The 01:00 upload, called at any hour.
            typeof(ProductEykl).GetMethod("UploadTheMessage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(shop, null);

            // The last post to /api/report is read, because earlier uploads in the same run may
            // have posted there too.
            var post = db.Sms.Posted.FindLast(x => x.Key == "/api/report");
            Assert.Contains("\"method_name\":\"KLGetVip\"", post.Value);
        }
    
        [Fact]
        public void PackageTopUp_SendsSmsWithTheServiceNameAndMarksItSent()
        {
            db.Member("KLK01", "套一", "13900771401");
            db.Exec("insert into t_rm_vip_storedinfo (server_no, server_name, stored_flag, begin_flag) values ('KLSV1', '洗澡', '0', '0')");
            db.Exec("insert into t_rm_vip_packageinfo (package_no, package_name, pack_way) values ('KLPK1', '洗护套餐', '0')");
            // The package holds one service, KLSV1. The expected text fills #stored_name with that
            // service's name 洗澡, not with the package name.
            db.Exec("insert into t_rm_vip_packageinfo_detail (package_no, server_no, default_valid_date) values ('KLPK1', 'KLSV1', '30')");
            db.Exec("insert into t_rm_vip_stored_package (sheet_no, package_no, approve_flag, oper_date, approve_date) values ('KLTC1', 'KLPK1', '1', getdate(), getdate())");
            db.Exec("insert into mess_t_vip_message (mess_type, oper_type, send_flag, branch_no, card_id, flow_no, oper_date) values ('2', 'A', '0', '0000', 'KLK01', 'KLTC1', getdate())");
            db.Setting("pkg_save", "1/#cust，您的#stored_name套餐充值成功");
            ProductEykl shop = db.Start(p => new ProductEykl(p), "CalteNo", "0");
            // Set two days back, which puts it before every row inserted here with getdate().
            shop.MessageAutoModel.saveStartSendTiem = DateTime.Now.AddDays(-2);

            shop.VipJiciPackageRechargeSendMessage(null, null);

            Assert.Equal("套一，您的洗澡套餐充值成功[门店]", db.Sms.TextTo("13900771401"));
            Assert.Equal("1", db.Query("select send_flag from mess_t_vip_message where card_id='KLK01'").Rows[0][0]);
        }
    
        [Fact]
        public void Rebate_SendsSmsWithTheRebateAmountOnceAndMarksItSent()
        {
            db.Member("KLF01", "返一", "13900771501");
            // send_amt 15 is expected in place of #fanli_amt with two decimals, as 15.00.
            db.Exec("insert into t_rm_vip_rebate (voucher_no, card_id, oper_type, send_flag, send_cnt, send_amt, oper_date) values ('KLFL1', 'KLF01', 'A', '1', 3, 15, getdate())");
            db.Exec("insert into mess_t_vip_message (mess_type, oper_type, send_flag, branch_no, card_id, flow_no, oper_date) values ('L', 'L', '0', '0000', 'KLF01', 'KLFL1', getdate())");
            db.Setting("fanli_save", "1/#cust，您获得返利#fanli_amt元");
            ProductEykl shop = db.Start(p => new ProductEykl(p), "CalteNo", "0");
            shop.MessageAutoModel.saveStartSendTiem = DateTime.Now.AddDays(-2);

            shop.vip_RevaluationRebateSend(null, null);
            // The second run must find nothing left to send; Assert.Single below fails if the
            // notice went out twice.
            shop.vip_RevaluationRebateSend(null, null);

            Assert.Single(db.Sms.Sent, s => s.Key == "13900771501");
            Assert.Equal("返一，您获得返利15.00元[门店]", db.Sms.TextTo("13900771501"));
            Assert.Equal("1", db.Query("select send_flag from mess_t_vip_message where card_id='KLF01'").Rows[0][0]);
        }
    
        [Fact]
        public void Return_SendsSmsOnceAndMarksNoticeAndSaleDone()
        {
            db.Member("KLR01", "退一", "13900771601");
            // This is a return flow: sell_way B, a negative sale_amount and com_flag 0. Besides
            // send_flag on the notice, the test expects the job to set this row's com_flag to 1.
            db.Exec("insert into t_rm_payflow (flow_no, card_id, card_no, sell_way, sale_amount, oper_date, com_flag) values ('KLTH1', 'KLR01', 'KLR01', 'B', -20, getdate(), '0')");
            db.Exec("insert into mess_t_vip_message (mess_type, oper_type, send_flag, branch_no, card_id, flow_no, oper_date) values ('2', 'F', '0', '0000', 'KLR01', 'KLTH1', getdate())");
            db.Setting("th_save", "1/#cust，您的退货已办理");
            ProductEykl shop = db.Start(p => new ProductEykl(p), "CalteNo", "0");
            shop.MessageAutoModel.saveStartSendTiem = DateTime.Now.AddDays(-2);

            shop.vip_RenturnGoodsSend(null, null);
            shop.vip_RenturnGoodsSend(null, null);

            Assert.Single(db.Sms.Sent, s => s.Key == "13900771601");
            Assert.Equal("退一，您的退货已办理[门店]", db.Sms.TextTo("13900771601"));
            Assert.Equal("1", db.Query("select send_flag from mess_t_vip_message where card_id='KLR01'").Rows[0][0]);
            Assert.Equal("1", db.Query("select com_flag from t_rm_payflow where flow_no='KLTH1'").Rows[0][0]);
        }
    
        [Fact]
        public void RemainingPoints_SendsSmsOnceAndMarksItSent()
        {
            db.Member("KLI01", "积一", "13900771701");
            // The member gets acc_num 500 and dec_num 120, checked against the 300 in the
            // remainderIntegral setting. The notice row has no flow_no.
            db.Exec("update t_rm_vip_info set acc_num=500, dec_num=120 where card_id='KLI01'");
            db.Exec("insert into mess_t_vip_message (mess_type, oper_type, send_flag, branch_no, card_id, oper_date) values ('r', 'R', '0', '0000', 'KLI01', getdate())");
            db.Setting("remainderIntegral", "1/300/#cust，您的积分余额已满300分");
            ProductEykl shop = db.Start(p => new ProductEykl(p), "CalteNo", "0");

            shop.vip_SurplusIntegralSend(null, null);
            shop.vip_SurplusIntegralSend(null, null);

            Assert.Single(db.Sms.Sent, s => s.Key == "13900771701");
            Assert.Equal("积一，您的积分余额已满300分[门店]", db.Sms.TextTo("13900771701"));
            Assert.Equal("1", db.Query("select send_flag from mess_t_vip_message where card_id='KLI01'").Rows[0][0]);
        }

        [Fact]
        public void WaitingQueue_SendsTheQueuedSmsThroughTheSanSanDeJiuGateway()
        {
            db.Exec("insert into t_ms_mess_flow (mobile, mess, region, memo, oper_date) values ('13900771801', '您预约的洗澡服务已确认', '0', '', getdate())");
            ProductEykl shop = db.Start(p => new ProductEykl(p), "CalteNo", "0");
            // The gateway this queue sends to at the link_net_ref address.
            shop.MessageAgentModel.messageSend = "三三得玖";
            shop.MessageAgentModel.linkID = "001";

            shop.SpecialInfo(null, null);

            Assert.Equal("您预约的洗澡服务已确认", db.Sms.TextTo("13900771801"));
        }
    }
}
