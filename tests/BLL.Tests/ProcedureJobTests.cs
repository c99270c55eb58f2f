/*
 * Each test seeds the store database through the shared StoreDb fixture, builds the product class
 * with Start and calls one background job, most of them twice in a row, before reading back the
 * rows the job's procedure wrote. Running a job twice lets the asserts check that the second run
 * adds nothing the first already wrote. Every test uses its own card numbers, flow numbers and
 * codes, and filters its queries on them. That matters because the "store" collection shares one
 * database, so rows written by other tests can be present.
 */
using System;
using System.Data;
using BLL.ProductBLL;
using Xunit;

namespace BLL.Tests
{
    /// <summary>
    /// The service's jobs that run the store database's own procedures (db/eShop5/023_procedures.sql): each job is
    /// called as the product class holds it and the rows the procedure writes are read back.
    /// </summary>
    [Collection("store")]
    public class ProcedureJobTests
    {
        /// <summary>
        /// xUnit hands the collection's single fixture instance to every test class in the "store"
        /// collection, so all of these tests read and write through the same StoreDb.
        /// </summary>
        private readonly StoreDb db;

        public ProcedureJobTests(StoreDb db)
        {
            this.db = db;
        }

        [Fact]
        public void PushMessages_QueueTillSalesOnceAndSentMessagesForFollowers()
        {
            // Only WP01 gets the fourth argument, an openid; the asserts later expect only this
            // member's rows to be queued and marked for WeChat.
            db.Member("WP01", "周一", "13900999031", "openid-WP01");
            db.Member("WP02", "吴二", "13900999032");
            // Two of today's payments, 88.5 for WP01 and 20 for WP02; only the 88.5 one is
            // expected to turn into a consume message.
            db.Exec("insert into t_rm_payflow (flow_no, card_id, card_no, sell_way, sale_amount, pay_amount, oper_date) values ('WPX1', 'WP01', 'WP01', 'A', 88.5, 88.5, getdate())");
            db.Exec("insert into t_rm_payflow (flow_no, card_id, card_no, sell_way, sale_amount, pay_amount, oper_date) values ('WPX2', 'WP02', 'WP02', 'A', 20, 20, getdate())");
            // Queues one pending balance notice for each card (oper_type 'D', send_flag_wx '0'),
            // so the push job finds a WeChat notice waiting for both members.
            foreach (string card in new[] { "WP01", "WP02" })
                db.Exec("insert into mess_t_vip_message (mess_type, oper_type, send_flag, send_flag_wx, card_id, oper_date, mess) values ('2', 'D', '1', '0', @p0, getdate(), '余额提醒')", card);
            ProductEshop5 shop = db.Start(p => new ProductEshop5(p), "eShop5", "1");

            // The consume job runs twice; the single 'W' row asserted below shows that the second
            // run does not queue the same payment again.
            shop.sendMgService.write_consume_push_msg();
            shop.sendMgService.write_consume_push_msg();
            // write_push_msg runs after the consume job, so it also sees the 'W' row just queued;
            // that row is then expected to carry send_flag_wx '2'.
            shop.sendMgService.write_push_msg();

            // Only consume rows ('W') of the two test cards: a count of 1 means WP02's payment of
            // 20, made by the member without an openid, produced no message.
            DataTable consume = db.Query("select card_id, flow_amt, send_flag, send_flag_wx from mess_t_vip_message where oper_type = 'W' and card_id in ('WP01', 'WP02')");
            Assert.Equal(1, consume.Rows.Count);
            Assert.Equal("WP01", consume.Rows[0]["card_id"]);
            Assert.Equal(88.5m, Convert.ToDecimal(consume.Rows[0]["flow_amt"]));
            Assert.Equal("2", consume.Rows[0]["send_flag_wx"]);
            // The balance notices queued earlier: WP01's is marked '2' by the push job while
            // WP02's keeps '0', so only the member with an openid is pushed.
            Assert.Equal("2", db.Query("select send_flag_wx from mess_t_vip_message where oper_type = 'D' and card_id = 'WP01'").Rows[0][0]);
            Assert.Equal("0", db.Query("select send_flag_wx from mess_t_vip_message where oper_type = 'D' and card_id = 'WP02'").Rows[0][0]);
        }

        [Fact]
        public void PlusRun_FollowsThePurchasesAndGivesThePlansCouponsOncePerPurchase()
        {
            db.Member("PL01", "郑三", "13900999041");
            db.Member("PL02", "王四", "13900999042");
            // PL01's membership ended yesterday, but a renewal purchase ('C') made 20 hours ago
            // runs 29 days ahead; the job is expected to carry that purchase into plusinfo,
            // keeping stop_flag '0' and moving end_date to today + 29 days.
            db.Exec("insert into t_rm_vip_plusinfo (card_id, plus_no, stop_flag, start_date, end_date) values ('PL01', 'PLUS1', '0', dateadd(day, -40, getdate()), dateadd(day, -1, getdate()))");
            db.Exec("insert into t_rm_vip_plusflow (flow_no, card_id, plus_no, sell_way, begin_date, end_date, branch_no, oper_id, oper_date) values ('PF1', 'PL01', 'PLUS1', 'C', dateadd(hour, -20, getdate()), dateadd(day, 29, getdate()), '0001', '1001', getdate())");
            // PL02 has the same lapsed membership, but its only flow ('A') also ended yesterday,
            // so nothing extends it and the job is expected to set stop_flag '1'.
            db.Exec("insert into t_rm_vip_plusinfo (card_id, plus_no, stop_flag, start_date, end_date) values ('PL02', 'PLUS1', '0', dateadd(day, -40, getdate()), dateadd(day, -1, getdate()))");
            db.Exec("insert into t_rm_vip_plusflow (flow_no, card_id, plus_no, sell_way, begin_date, end_date, branch_no, oper_id, oper_date) values ('PF0', 'PL02', 'PLUS1', 'A', dateadd(day, -40, getdate()), dateadd(day, -1, getdate()), '0001', '1001', getdate())");
            db.Exec("insert into t_rm_giftcert_baseinfo (cert_code, cert_type) values ('PQ1', '1')");
            // The plan's gift: 2 coupons of PQ1 worth 20 each, with gift_date 7 and next_month
            // '0'.
            db.Exec("insert into t_rm_vip_plus_gift_set (plus_no, plan_type, gift_type, gift_no, gift_qty, gift_date, gift_amt, next_month) values ('PLUS1', '0', '0', 'PQ1', 2, 7, 20, '0')");
            ProductEshop5 shop = db.Start(p => new ProductEshop5(p), "eShop5", "1");

            // Two runs still give exactly 2 certificates, which are the two of PL01's single
            // purchase PF1: the second run gives nothing again and PL02's ended flow gives
            // nothing.
            shop.DataBll.ExcuteVipPlusSendCert();
            shop.DataBll.ExcuteVipPlusSendCert();

            DataTable certs = db.Query("select card_id, send_flowno, status, gift_money, end_date from t_rm_gift_certificate where cert_code = 'PQ1'");
            Assert.Equal(2, certs.Rows.Count);
            Assert.Equal("PL01", certs.Rows[0]["card_id"]);
            Assert.Equal("PF1", certs.Rows[0]["send_flowno"]);
            Assert.Equal("1", certs.Rows[0]["status"]);
            Assert.Equal(20m, Convert.ToDecimal(certs.Rows[0]["gift_money"]));
            // With gift_date 7 the coupon ends one second before midnight six days after today; a
            // run on the 10th gives an end of 23:59:59 on the 16th (today 00:00 + 7 days − 1 s).
            Assert.Equal(DateTime.Today.AddDays(7).AddSeconds(-1), Convert.ToDateTime(certs.Rows[0]["end_date"]));
            // Ordered by card_id so that Rows[0] is PL01, the renewed member, and Rows[1] is PL02,
            // the lapsed one.
            DataTable members = db.Query("select card_id, stop_flag, end_date from t_rm_vip_plusinfo where card_id in ('PL01', 'PL02') order by card_id");
            Assert.Equal("0", members.Rows[0]["stop_flag"]);
            Assert.Equal(DateTime.Today.AddDays(29), Convert.ToDateTime(members.Rows[0]["end_date"]).Date);
            Assert.Equal("1", members.Rows[1]["stop_flag"]);
        }

        [Fact]
        public void PlusMonthlyCoupons_AreGivenOnceAMonth()
        {
            db.Member("PM01", "冯五", "13900999051");
            // PM01 gets no plusinfo row, only a purchase flow that began three days ago and runs
            // 60 more days.
            db.Exec("insert into t_rm_vip_plusflow (flow_no, card_id, plus_no, sell_way, begin_date, end_date, branch_no, oper_id, oper_date) values ('PMF1', 'PM01', 'PLUS2', 'A', dateadd(day, -3, getdate()), dateadd(day, 60, getdate()), '0001', '1001', getdate())");
            db.Exec("insert into t_rm_giftcert_baseinfo (cert_code, cert_type) values ('PQ2', '1')");
            // next_month '1' marks a monthly gift: one PQ2 coupon worth 5 each month.
            db.Exec("insert into t_rm_vip_plus_gift_set (plus_no, plan_type, gift_type, gift_no, gift_qty, gift_date, gift_amt, next_month) values ('PLUS2', '0', '0', 'PQ2', 1, 0, 5, '1')");
            ProductEshop5 shop = db.Start(p => new ProductEshop5(p), "eShop5", "1");

            // Two runs on the same day must still give a single certificate, so the monthly gift
            // is not repeated within the month.
            shop.sendMgService.vip_plus_run();
            shop.sendMgService.vip_plus_run();

            // The query selects on plan_no rather than cert_code, so the job is also expected to
            // write the plan number PLUS2 into the certificate.
            DataTable certs = db.Query("select card_id, gift_money from t_rm_gift_certificate where plan_no = 'PLUS2'");
            Assert.Equal(1, certs.Rows.Count);
            Assert.Equal("PM01", certs.Rows[0]["card_id"]);
            Assert.Equal(5m, Convert.ToDecimal(certs.Rows[0]["gift_money"]));
        }

        [Fact]
        public void SingleCertificates_GetTheDaysNextNumber()
        {
            ProductEshop5 shop = db.Start(p => new ProductEshop5(p), "eShop5", "1");
            // Two certificates of the same code are added one after another with giftcert_no left
            // unset, so AddSingleCert has to number each of them itself.
            foreach (string card in new[] { "GN01", "GN02" })
                Assert.True(shop.DataBll.AddSingleCert(new JalviNo.CalteNo.Entity.t_rm_gift_certificate
                {
                    cert_code = "GN", gift_money = 10, card_id = card, plan_no = "", gift_type = "0", oper_id = "1001", oper_date = DateTime.Now,
                    used_type = "0", begin_date = DateTime.Today, end_date = DateTime.Today.AddDays(30), status = "0", send_branch = "0000"
                }));

            DataTable certs = db.Query("select card_id, giftcert_no from t_rm_gift_certificate where cert_code = 'GN' order by card_id");
            // The expected number is the code, then "0000", then today as yyMMdd, then a
            // four-digit daily counter; for a yyMMdd of 123456 the two numbers would be
            // GN00001234560001 and GN00001234560002, and ordering by card_id puts GN01's number
            // first.
            string prefix = "GN0000" + DateTime.Now.ToString("yyMMdd");
            Assert.Equal(prefix + "0001", certs.Rows[0]["giftcert_no"]);
            Assert.Equal(prefix + "0002", certs.Rows[1]["giftcert_no"]);
        }

        [Fact]
        public void AutoDelivery_AddsApprovedDeliveriesToTheBranchStockOnce()
        {
            // Two delivery sheets from branch 0000 to 0001: DO001 is approved ('1') and DO002 is
            // not ('0').
            db.Exec("insert into t_im_sheet_master (sheet_no, trans_no, branch_no, d_branch_no, approve_flag) values ('DO001', 'DO', '0000', '0001', '1')");
            db.Exec("insert into t_im_sheet_master (sheet_no, trans_no, branch_no, d_branch_no, approve_flag) values ('DO002', 'DO', '0000', '0001', '0')");
            // The sheets' lines: 5 of AD1 on the approved sheet and 7 on the other.
            db.Exec("insert into t_im_sheet_detail (sheet_no, item_no, real_qty) values ('DO001', 'AD1', 5)");
            db.Exec("insert into t_im_sheet_detail (sheet_no, item_no, real_qty) values ('DO002', 'AD1', 7)");
            ProductEshop5 shop = db.Start(p => new ProductEshop5(p), "eShop5", "1");

            // After two runs the branch stock must be exactly 5: only the approved sheet is taken
            // in, and only once, with DO001's in_flag set to '1'.
            shop.sendMgService.branch_auto_delivery();
            shop.sendMgService.branch_auto_delivery();

            Assert.Equal(5m, Convert.ToDecimal(db.Query("select stock_qty from t_im_branch_stock where branch_no = '0001' and item_no = 'AD1'").Rows[0][0]));
            Assert.Equal("1", db.Query("select in_flag from t_im_sheet_master where sheet_no = 'DO001'").Rows[0][0]);
        }
    }
}
