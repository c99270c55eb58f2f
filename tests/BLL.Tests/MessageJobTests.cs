/*
 * Runs one message job per test across ProductEshop4, ProductEshop5, ProductEykl, ProductIshopfs
 * and a ProductEshop6 subclass, each against rows seeded in the shared store database. A test
 * seeds members and source rows, writes the job's template setting and starts the product with a
 * mode string. It sets any MessageAutoModel or MessageAgentModel fields the job reads, then runs
 * the job with null arguments. Finally it checks the queued mess_t_vip_message rows, the flags on
 * source rows, or the text that reached db.Sms. The gift-certificate tests use GiftRound and Gift
 * to reset and seed certificates, and Sms.Refused to make one send fail so that the next round
 * must deliver it.
 */
using System;
using System.Data;
using BLL.ProductBLL;
using Xunit;

namespace BLL.Tests
{
    /// <summary>
    /// One test per message job: the job finds its member in the store database and writes the member's queued
    /// message (WeChat send, so no SMS gateway is involved).
    /// </summary>
    [Collection("store")]
    public class MessageJobTests
    {
        /// <summary>
        /// xUnit supplies the store collection's StoreDb here, and every test in the collection
        /// writes to that same database.
        /// </summary>
        private readonly StoreDb db;

        public MessageJobTests(StoreDb db)
        {
            this.db = db;
        }

        [Fact]
        public void Birthday_QueuesThisYearsGreetingForMemberWithBirthdaySoon()
        {
            // B001's birthday is tomorrow and B002's is twenty days on, both thirty years back.
            // With the 3 in the vip setting, only B001 falls in the window and is expected to be
            // queued.
            db.Member("B001", "王芳", "13800000001", null, DateTime.Today.AddDays(1).AddYears(-30));
            db.Member("B002", "李四", "13800000002", null, DateTime.Today.AddDays(20).AddYears(-30));
            db.Setting("vip", "1/3/#cust，祝您生日快乐！");
            ProductEshop4 shop = db.Start(p => new ProductEshop4(p), "eShop4", "1");

            shop.vip_BirthdaySend(null, null);

            DataTable queued = db.Query("select card_id, oper_type, send_year from mess_t_vip_message where card_id in ('B001','B002')");
            Assert.Equal(1, queued.Rows.Count);
            Assert.Equal("B001", queued.Rows[0]["card_id"]);
            Assert.Equal("7", queued.Rows[0]["oper_type"]);
            Assert.Equal(DateTime.Now.Year.ToString(), queued.Rows[0]["send_year"]);
        }
    

        [Fact]
        public void LowBalance_MarksWaitingNoticeForWeChatWithFilledText()
        {
            db.Member("L001", "赵六", "13800000011", "openid-L001");
            // The job is expected to update this waiting D notice in place: send_flag becomes 2
            // and mess is filled with the member's name, without the [门店] ending that SMS texts
            // carry.
            db.Pending("L001", "D");
            db.Setting("card_little", "1/50/#cust，您的储值卡余额已不足50元");
            ProductEshop5 shop = db.Start(p => new ProductEshop5(p), "eShop5", "2", true);

            shop.vip_CardLowerAmountSend(null, null);

            DataTable row = db.Query("select send_flag, mess from mess_t_vip_message where card_id='L001'");
            Assert.Equal("2", row.Rows[0]["send_flag"]);
            Assert.Equal("赵六，您的储值卡余额已不足50元", row.Rows[0]["mess"]);
        }

        [Fact]
        public void Recharge_SendsSmsForRecentRechargeMarksFlowAndLogsIt()
        {
            db.Member("R001", "孙七", "13800000021");
            db.Exec("insert into t_rm_vip_savelist (flow_no, card_id, oper_type, oper_des, consum_amt, real_amt, ope_date, com_flag) values ('CZ001', 'R001', '4', '储值卡充值', 100, 100, getdate(), '0')");
            db.Exec("insert into t_rm_payflow (flow_no) values ('CZ001')");
            // Both recharges are savelist rows of oper_type 4, each with a matching payflow row
            // and a pending notice. CZ002 is dated 30 hours back.
            db.Pending("R001", "4", "CZ001");
            db.Member("R002", "钱八", "13800000022");
            db.Exec("insert into t_rm_vip_savelist (flow_no, card_id, oper_type, oper_des, consum_amt, real_amt, ope_date, com_flag) values ('CZ002', 'R002', '4', '储值卡充值', 100, 100, dateadd(hour, -30, getdate()), '0')");
            db.Exec("insert into t_rm_payflow (flow_no) values ('CZ002')");
            db.Pending("R002", "4", "CZ002");
            db.Setting("card_save", "1/#cust，您的储值卡充值成功");
            ProductEshop4 shop = db.Start(p => new ProductEshop4(p), "eShop4", "0");
            // allsalehh 24 (db/): a recharge stays eligible 24 hours, whatever the SMS window of the day.
            shop.MessageAutoModel.saveStartSendTiem = DateTime.Now.AddDays(-2);

            shop.vip_RechargeSend(null, null);

            Assert.Equal("孙七，您的储值卡充值成功[门店]", db.Sms.TextTo("13800000021"));
            Assert.Equal("1", db.Query("select com_flag from t_rm_vip_savelist where flow_no='CZ001'").Rows[0][0]);
            // The send is also logged in t_ms_mess_flow, with the memo the job writes for
            // recharges.
            Assert.Equal("储值卡充值自动发送", db.Query("select memo from t_ms_mess_flow where card_id='R001'").Rows[0][0]);
            // CZ002 is 30 hours old, past the 24-hour eligibility, so no SMS may reach R002.
            Assert.Null(db.Sms.TextTo("13800000022"));
        }

        [Fact]
        public void NewCard_SendsWelcomeSmsAndMarksItSent()
        {
            db.Member("N001", "周八", "13800000031");
            db.Pending("N001", "8");
            db.Setting("vip_new", "1/欢迎#cust成为本店会员");
            ProductEshop4 shop = db.Start(p => new ProductEshop4(p), "eShop4", "0");

            shop.vip_NewEstablish(null, null);

            // The #cust in the middle of the template is filled in place, and [门店] is appended at
            // the end.
            Assert.Equal("欢迎周八成为本店会员[门店]", db.Sms.TextTo("13800000031"));
            Assert.Equal("1", db.Query("select send_flag from mess_t_vip_message where card_id='N001'").Rows[0][0]);
        }

        [Fact]
        public void PointsReached_QueuesOneWeChatNoticePerThreshold()
        {
            db.Member("J001", "吴九", "13800000041");
            db.Pending("J001", "J");
            db.Setting("acc_num", "1/500/#cust，您的积分已满500分");
            ProductEshop4 shop = db.Start(p => new ProductEshop4(p), "eShop4", "1");

            shop.vip_CumulativeIntegralSend(null, null);

            // The acc_num is not null filter picks the rows that record a reached threshold. One
            // row of 500 is expected, for the single 500 in the acc_num setting.
            DataTable queued = db.Query("select acc_num from mess_t_vip_message where card_id='J001' and acc_num is not null");
            Assert.Equal(1, queued.Rows.Count);
            Assert.Equal(500m, Convert.ToDecimal(queued.Rows[0][0]));
        }

        [Fact]
        public void PlusPurchase_QueuesWeChatNoticeForBuyer()
        {
            db.Member("P001", "郑十", "13800000051", "openid-P001");
            // An active PLUS membership: stop_flag 0 and an end date 300 days ahead, bought today
            // through the plusflow row below with com_flag 0.
            db.Exec("insert into t_rm_vip_plusinfo (card_id, plus_no, stop_flag, end_date) values ('P001', 'P1', '0', dateadd(day, 300, getdate()))");
            db.Exec("insert into t_rm_vip_plusflow (flow_no, card_id, plus_no, oper_date, com_flag) values ('PL001', 'P001', 'P1', getdate(), '0')");
            db.Setting("plusvip_save", "1/#cust，您已成为PLUS会员");
            ProductEshop5 shop = db.Start(p => new ProductEshop5(p), "eShop5", "1");

            shop.PlusVipBuySendMessage(null, null);

            DataTable queued = db.Query("select oper_type, mess from mess_t_vip_message where card_id='P001'");
            Assert.Equal(1, queued.Rows.Count);
            Assert.Equal("U", queued.Rows[0]["oper_type"]);
            Assert.Equal("郑十，您已成为PLUS会员", queued.Rows[0]["mess"]);
        }

        [Fact]
        public void BonusPoints_SendsRewardWithNoPointsAmountOnceAndRecordsIt()
        {
            db.Member("K001", "唐五", "13800000151");
            // The reward row's acc_num is null. The notice recorded with oper_type Y is expected
            // to hold 0, and one SMS still goes out.
            db.Exec("insert into t_rm_vip_acclist (card_id, card_no, branch_no, oper_type, oper_des, acc_num, ope_date) values ('K001', 'K001', '000101', '2', '积分奖励', null, getdate())");
            db.Setting("vip_bonus_points", "1/#cust，您获得积分奖励#point_send分");
            ProductEshop5 shop = db.Start(p => new ProductEshop5(p), "eShop5", "0");
            shop.MessageAutoModel.saveStartSendTiem = DateTime.Now.AddDays(-2);

            shop.VipBonusPointsSendMessage(null, null);
            // Run twice so that Assert.Single proves the reward is not sent a second time.
            shop.VipBonusPointsSendMessage(null, null);

            Assert.Single(db.Sms.Sent, s => s.Key == "13800000151");
            Assert.Equal(0m, Convert.ToDecimal(db.Query("select acc_num from mess_t_vip_message where card_id='K001' and oper_type='Y'").Rows[0][0]));
        }

        [Fact]
        public void WaitingQueue_SendsLoggedSmsAndMarksItSent()
        {
            // A queue row with region 0 and an empty memo; once sent, its region is expected to
            // read 1.
            db.Exec("insert into t_ms_mess_flow (mobile, mess, region, memo, oper_date) values ('13800000061', '您预订的商品已到店', '0', '', getdate())");
            ProductEshop5 shop = db.Start(p => new ProductEshop5(p), "eShop5", "0");

            shop.SpecialInfo(null, null);

            Assert.Equal("您预订的商品已到店", db.Sms.TextTo("13800000061"));
            Assert.Equal("1", db.Query("select region from t_ms_mess_flow where mobile='13800000061'").Rows[0][0]);
        }
    

        [Fact]
        public void BabyBirthday_QueuesGreetingForMotherOfWaitingNotice()
        {
            db.Member("M001", "陈一", "13800000071");
            // The baby's birthday is two days ahead, inside the 3 in vipbabybirthday. The job is
            // expected to stamp send_year on the pending B notice.
            db.Exec("insert into t_rm_vip_info_spec_mombaby (card_id, baby_name, baby_birthday) values ('M001', '小宝', dateadd(day, 2, getdate()))");
            db.Pending("M001", "B");
            db.Setting("vipbabybirthday", "1/3/#cust，宝宝生日快乐");
            ProductEshop4 shop = db.Start(p => new ProductEshop4(p), "eShop4", "1");

            shop.vip_BabyBirthdaySend(null, null);

            DataTable queued = db.Query("select oper_type, send_year from mess_t_vip_message where card_id='M001' and send_year is not null");
            Assert.Equal(1, queued.Rows.Count);
            Assert.Equal(DateTime.Now.Year.ToString(), queued.Rows[0]["send_year"]);
        }

        [Fact]
        public void PlusBirthday_MarksWaitingNoticeForWeChat()
        {
            db.Member("E001", "林二", "13800000081");
            db.Pending("E001", "E");
            db.Setting("plus_vip", "1/0/#cust，PLUS会员生日快乐");
            ProductEshop5 shop = db.Start(p => new ProductEshop5(p), "eShop5", "1");

            shop.vip_PlusBirthdaySend(null, null);

            DataTable row = db.Query("select send_flag, mess from mess_t_vip_message where card_id='E001'");
            Assert.Equal("2", row.Rows[0]["send_flag"]);
            Assert.Equal("林二，PLUS会员生日快乐", row.Rows[0]["mess"]);
        }

        [Fact]
        public void Deposit_SendsSmsAndRecordsTheDepositNotice()
        {
            db.Member("D001", "何三", "13800000091");
            // A deposit row with sell_way A and com_flag 0. Its flow_no JC001 is expected on a
            // notice with oper_type H and send_flag 1.
            db.Exec("insert into t_rm_tend_luggage_info (flow_no, card_no, item_no, other2, branch_no, sell_way, com_flag, memo, oper_date) values ('JC001', 'D001', 'I001', '', '000101', 'A', '0', '', getdate())");
            db.Setting("jc_save", "1/#cust，您的商品已寄存本店");
            ProductEshop5 shop = db.Start(p => new ProductEshop5(p), "eShop5", "0");

            shop.vip_DepositSend(null, null);

            Assert.Equal("何三，您的商品已寄存本店[门店]", db.Sms.TextTo("13800000091"));
            DataTable row = db.Query("select oper_type, send_flag from mess_t_vip_message where card_id='D001' and flow_no='JC001'");
            Assert.Equal("H", row.Rows[0]["oper_type"]);
            Assert.Equal("1", row.Rows[0]["send_flag"]);
        }

        [Fact]
        public void Deposit_FillsTheDepositAndThePickupDetailEachFromItsOwnRows()
        {
            db.Member("D002", "何四", "13800000092");
            db.Exec("insert into t_bd_item_info (item_no, item_name) values ('I092', '寄存品')");
            db.Exec("insert into t_rm_tend_luggage_info (flow_no, card_no, item_no, other2, branch_no, sell_way, com_flag, memo, limit_qty, oper_date) values ('JC092', 'D002', 'I092', '', '000101', 'A', '0', '', 3, getdate())");
            // Two rows share flow JC092: sell_way A with limit_qty 3, and sell_way B with
            // limit_qty 1.
            db.Exec("insert into t_rm_tend_luggage_info (flow_no, card_no, item_no, other2, branch_no, sell_way, com_flag, memo, limit_qty, oper_date) values ('JC092', 'D002', 'I092', '', '000101', 'B', '0', '', 1, getdate())");
            db.Setting("jc_save", "1/#cust，寄存：#jc_detail；取货：#qh_detail");
            ProductEshop5 shop = db.Start(p => new ProductEshop5(p), "eShop5", "0");

            shop.vip_DepositSend(null, null);

            // #jc_detail is expected from the A row (寄存数量3.00) and #qh_detail from the B row
            // (取货数量1.00), each with the item name from t_bd_item_info.
            Assert.Contains("寄存：寄存品，寄存数量3.00，剩余数量", db.Sms.TextTo("13800000092"));
            Assert.Contains("取货：寄存品，取货数量1.00，剩余数量", db.Sms.TextTo("13800000092"));
        }

        [Fact]
        public void Clearance_DeletesOldSentMessagesAndKeepsRecentOnes()
        {
            // The two vip messages are 40 and 5 days old, against the 30 in clearmsg_save, so only
            // the 40-day C001 row is expected to go.
            db.Exec("insert into mess_t_vip_message (mess_type, oper_type, send_flag, card_id, oper_date) values ('2', '7', '1', 'C001', dateadd(day, -40, getdate()))");
            db.Exec("insert into mess_t_vip_message (mess_type, oper_type, send_flag, card_id, oper_date) values ('2', '7', '1', 'C002', dateadd(day, -5, getdate()))");
            db.Exec("insert into t_ms_mess_flow (mobile, mess, region, card_id, send_date) values ('1', 'old', '1', 'C001', dateadd(day, -20, getdate()))");
            db.Exec("insert into t_ms_mess_flow (mobile, mess, region, card_id, send_date) values ('1', 'new', '1', 'C002', getdate())");
            db.Setting("clearmsg_save", "1/30");
            ProductEshop5 shop = db.Start(p => new ProductEshop5(p), "eShop5", "1");

            shop.Timing_Clearance(null, null);

            Assert.Equal("C002", db.Query("select card_id from mess_t_vip_message where card_id in ('C001','C002')").Rows[0][0]);
            Assert.Equal(1, db.Query("select card_id from mess_t_vip_message where card_id in ('C001','C002')").Rows.Count);
            // Of the two flow rows, one 20 days old and one from today, exactly one is expected to
            // remain.
            Assert.Equal(1, db.Query("select card_id from t_ms_mess_flow where card_id in ('C001','C002')").Rows.Count);
        }
    

        [Fact]
        public void VoucherExpiring_QueuesWeChatNoticeWithCertificate()
        {
            db.Member("G001", "高五", "13800000101");
            db.Exec("insert into t_rm_giftcert_baseinfo (cert_code, cert_type, memo) values ('Q10', '代金券', '满100用')");
            // The certificate has status 1 and ends in two days, inside the 3 in gift_overdate.
            db.Exec("insert into t_rm_gift_certificate (giftcert_no, cert_code, gift_money, card_id, status, begin_date, end_date) values ('GC0001', 'Q10', 10, 'G001', '1', dateadd(day, -10, getdate()), dateadd(day, 2, getdate()))");
            db.Setting("gift_overdate", "1/3/#cust，您的礼券#giftcert_no即将到期");
            ProductEshop5 shop = db.Start(p => new ProductEshop5(p), "eShop5", "1");

            shop.vip_VoucherDaySend(null, null);

            DataTable queued = db.Query("select oper_type, send_flag_wx, mess from mess_t_vip_message where card_id='G001'");
            Assert.Equal(1, queued.Rows.Count);
            Assert.Equal("T", queued.Rows[0]["oper_type"]);
            Assert.Equal("0", queued.Rows[0]["send_flag_wx"]);
        }

        /// <summary>
        /// A new round of the gift notice (offline feed: members with a mobile and no openid): no gift or breakpoint
        /// left by other tests, the certificate kind LQ, and the job's window of onlineorlinunder hours at 1.
        /// </summary>
        private void GiftRound(string template)
        {
            // Clearing every certificate and the t_rm_gift_certificate breakpoint means gifts or
            // progress left by earlier tests cannot change what this round sends.
            db.Exec("delete from t_rm_gift_certificate");
            db.Exec("delete from mess_t_sys_breakpoint where breakpoint_id='t_rm_gift_certificate'");
            db.Exec("delete from t_rm_giftcert_baseinfo where cert_code='LQ'");
            db.Exec("insert into t_rm_giftcert_baseinfo (cert_code, cert_type, memo, week, consume_amt) values ('LQ', '0', '', '1111111', 0)");
            db.Setting("gift_grant", "1/" + template);
            db.Setting("onlineorlinunder", "1");
        }

        private void Gift(string cardId, string certNo)
        {
            // Each gift is an LQ certificate worth 10, with status 1, dated now and issued to the
            // given card.
            db.Exec("insert into t_rm_gift_certificate (giftcert_no, cert_code, gift_money, card_id, status, oper_date) values (@p0, 'LQ', 10, @p1, '1', getdate())", certNo, cardId);
        }

        [Fact]
        public void GiftCount_SendsEachMemberTheirOwnCertificate()
        {
            GiftRound("#cust，您有#giftcert_num张新礼券#giftcert_no");
            db.Member("GN01", "甲一", "13800000201");
            db.Member("GN02", "乙二", "13800000202");
            Gift("GN01", "LQ0001");
            Gift("GN02", "LQ0002");
            ProductEshop5 shop = db.Start(p => new ProductEshop5(p), "eShop5", "0");

            shop.vip_CouponSend(null, null);

            // Each member's text has #giftcert_num 1 and only that member's own certificate
            // number, so gifts are counted and listed per card.
            Assert.Equal("甲一，您有1张新礼券LQ0001[门店]", db.Sms.TextTo("13800000201"));
            Assert.Equal("乙二，您有1张新礼券LQ0002[门店]", db.Sms.TextTo("13800000202"));
        }

        [Fact]
        public void GiftList_SmsRefusedAfterAnotherMembersIsSentOnTheNextRound()
        {
            GiftRound("#cust，您获得礼券#giftcert_no");
            db.Member("GL01", "丙三", "13800000211");
            db.Member("GL02", "丁四", "13800000212");
            Gift("GL01", "LQ0011");
            Gift("GL02", "LQ0012");
            ProductEshop5 shop = db.Start(p => new ProductEshop5(p), "eShop5", "0");
            // Refused makes db.Sms refuse this mobile for the first round only; removing it before
            // the second round lets the retry go through.
            db.Sms.Refused.Add("13800000212");
            shop.vip_CouponSend(null, null);
            db.Sms.Refused.Remove("13800000212");

            shop.vip_CouponSend(null, null);

            // The list form expects a semicolon after each certificate number. GL01 must have had
            // exactly one SMS over both rounds, so the retry does not resend to members already
            // served.
            Assert.Equal("丁四，您获得礼券LQ0012;[门店]", db.Sms.TextTo("13800000212"));
            Assert.Single(db.Sms.Sent.FindAll(s => s.Key == "13800000211"));
        }

        [Fact]
        public void GiftCount_SmsRefusedBeforeAnotherMembersIsSentOnTheNextRound()
        {
            GiftRound("#cust，您有#giftcert_num张新礼券");
            db.Member("GR01", "戊五", "13800000221");
            db.Member("GR02", "己六", "13800000222");
            Gift("GR01", "LQ0021");
            Gift("GR02", "LQ0022");
            ProductEshop5 shop = db.Start(p => new ProductEshop5(p), "eShop5", "0");
            // GR01, whose gift is inserted first, is the member refused in this case.
            db.Sms.Refused.Add("13800000221");
            shop.vip_CouponSend(null, null);
            db.Sms.Refused.Remove("13800000221");

            shop.vip_CouponSend(null, null);

            Assert.Equal("戊五，您有1张新礼券[门店]", db.Sms.TextTo("13800000221"));
        }

        [Fact]
        public void GiftCount_SmsRefusedForAMemberBetweenAnotherMembersCertificatesIsSentOnTheNextRound()
        {
            GiftRound("#cust，您有#giftcert_num张新礼券");
            db.Member("GI01", "壬九", "13800000241");
            db.Member("GI02", "癸十", "13800000242");
            Gift("GI01", "LQ0041");
            Gift("GI02", "LQ0042");
            // GI01 holds certificates inserted both before and after GI02's, which places GI02
            // between them. Refusing GI02 must still leave it for the next round, with a count of
            // 1.
            Gift("GI01", "LQ0043");
            ProductEshop5 shop = db.Start(p => new ProductEshop5(p), "eShop5", "0");
            db.Sms.Refused.Add("13800000242");
            shop.vip_CouponSend(null, null);
            db.Sms.Refused.Remove("13800000242");

            shop.vip_CouponSend(null, null);

            Assert.Equal("癸十，您有1张新礼券[门店]", db.Sms.TextTo("13800000242"));
        }

        [Fact]
        public void GiftOnlineList_SmsRefusedForAMemberBetweenAnotherMembersCertificatesIsSentOnTheNextRound()
        {
            GiftRound("#cust，您获得礼券#giftcert_no");
            db.Member("GO01", "庚七", "13800000231", "openid-GO01");
            db.Member("GO02", "辛八", "13800000232", "openid-GO02");
            Gift("GO01", "LQ0031");
            Gift("GO02", "LQ0032");
            Gift("GO01", "LQ0033");
            ProductEshop5 shop = db.Start(p => new ProductEshop5(p), "eShop5", "0");
            // The online feed is driven through BaseSendMessageService directly. The call passes
            // the template, the agent's userEnd, and the shop's IsStart by reference.
            BaseSendMessageService service = new BaseSendMessageService();
            db.Sms.Refused.Add("13800000232");
            service.GiftOnlineCounpSendMessage(1, "#cust，您获得礼券#giftcert_no", shop.MessageAgentModel.userEnd, 1, "1", ref shop.IsStart);
            db.Sms.Refused.Remove("13800000232");

            // This second call, with the refusal lifted, is expected to deliver GO02's list
            // holding its one certificate.
            service.GiftOnlineCounpSendMessage(1, "#cust，您获得礼券#giftcert_no", shop.MessageAgentModel.userEnd, 1, "1", ref shop.IsStart);

            Assert.Equal("辛八，您获得礼券LQ0032;[门店]", db.Sms.TextTo("13800000232"));
        }

        [Fact]
        public void StoredValueExpiring_MarksWaitingNoticeForWeChat()
        {
            db.Member("W001", "梁六", "13800000111");
            db.Pending("W001", "W");
            db.Setting("vip_sav_overdate", "1/7/#cust，您的储值即将到期");
            ProductEshop5 shop = db.Start(p => new ProductEshop5(p), "eShop5", "1");

            shop.vip_SavOverdaySend(null, null);

            DataTable row = db.Query("select send_flag, mess from mess_t_vip_message where card_id='W001'");
            Assert.Equal("2", row.Rows[0]["send_flag"]);
            Assert.Equal("梁六，您的储值即将到期", row.Rows[0]["mess"]);
        }

        [Fact]
        public void StoredPlanExpiring_SendsSmsWithPlanNameAndLogsIt()
        {
            db.Member("S001", "宋七", "13800000121");
            db.Exec("insert into t_rm_vip_storedinfo (server_no, server_name, stored_flag, begin_flag) values ('SV1', '洗护套餐', '1', '0')");
            // The stored plan is approved and valid for two more days, inside the 3 in
            // stored_expire_warn. #stored_name takes the server_name of SV1.
            db.Exec("insert into t_rm_vip_stored (sheet_no, card_id, server_no, tot_num, ret_num, approve_flag, oper_date, valid_date) values ('CK0001', 'S001', 'SV1', 10, 5, '1', getdate(), dateadd(day, 2, getdate()))");
            db.Setting("stored_expire_warn", "1/3/#cust，您的#stored_name即将到期");
            ProductEykl shop = db.Start(p => new ProductEykl(p), "CalteNo", "0");

            shop.VipStoredExpireWarnSendMessage(null, null);

            Assert.Equal("宋七，您的洗护套餐即将到期[门店]", db.Sms.TextTo("13800000121"));
            Assert.Equal(1, db.Query("select flow_id from t_ms_mess_flow where mobile='13800000121'").Rows.Count);
        }

        [Fact]
        public void MarketingGift_SendsSmsForPointsGivenWithoutStoredValue()
        {
            db.Member("A801", "邓八", "13800000801");
            // Points given with acc_num 30 and com_flag 0. #market_send_point is expected as
            // 30.00, and com_flag is expected to be set to 1.
            db.Exec("insert into t_rm_vip_acclist (card_id, oper_type, acc_num, ope_date, com_flag) values ('A801', '8', 30, getdate(), '0')");
            db.Setting("marking_send", "1/#cust，赠送您#market_send_point积分");
            ProductEshop5 shop = db.Start(p => new ProductEshop5(p), "eShop5", "0");

            shop.vip_MarkingGivemoney(null, null);

            Assert.Equal("邓八，赠送您30.00积分[门店]", db.Sms.TextTo("13800000801"));
            Assert.Equal("1", db.Query("select com_flag from t_rm_vip_acclist where card_id='A801'").Rows[0][0]);
        }
    

        /// <summary>
        /// The eShop6 product with its 04:00 upload callable at any hour.
        /// </summary>
        private class UploadingShop6 : ProductEshop6
        {
            public UploadingShop6(Model.ProductDataInfo p) : base(p) { }
            /// <summary>
            /// Upload exposes the inherited UploadBaseMess to the test.
            /// </summary>
            public void Upload() { UploadBaseMess(); }
        }

        [Fact]
        public void MonitorUpload_PostsStoreBaseInfoToMonitorService()
        {
            // These parameters feed the upload. soft_no is expected back as dog_no and
            // wsapi_machine_name as machine, while wsapi_access_url points at the db.Sms root.
            foreach (var pair in new[] { new[] { "soft_no", "12345678" }, new[] { "customer", "测试门店" }, new[] { "wsapi_access_url", db.Sms.Root + "/" }, new[] { "wsapi_machine_name", "POS1" } })
                db.Exec("insert into t_sys_parameters (Sys_var_id, Sys_var_value) values (@p0, @p1)", pair[0], pair[1]);
            // Pointing MonitorUrl at db.Sms.Root makes the upload's post land in Sms.Posted.
            Model.GlobalVar.MonitorUrl = db.Sms.Root;
            // The key eShopXN6 with mode 1 starts the subclass, so the upload runs through its
            // Upload method.
            UploadingShop6 shop = db.Start(p => new UploadingShop6(p), "eShopXN6", "1");

            shop.Upload();

            // The post to /api/reportdog is the one that carries the store's base info.
            var post = db.Sms.Posted.Find(x => x.Key == "/api/reportdog");
            Assert.Contains("\"dog_no\":\"12345678\"", post.Value);
            Assert.Contains("\"machine\":\"POS1\"", post.Value);
        }

        [Fact]
        public void Appointment_SendsQueuedConfirmationAndMarksItSent()
        {
            db.Member("Y001", "冯一", "13800000141");
            // The queued Y row already holds the final text, so the expected SMS is that mess with
            // [门店] appended.
            db.Exec("insert into mess_t_vip_message (mess_type, oper_type, send_flag, card_id, flow_no, mess, oper_date) values ('2', 'Y', '0', 'Y001', 'YY001', '冯一您好，您的预约已确认', getdate())");
            db.Setting("vipapp_confirm", "1/#cust您好，您的预约已确认");
            ProductEykl shop = db.Start(p => new ProductEykl(p), "CalteNo", "0");

            shop.vip_AppointmentSend(null, null);

            Assert.Equal("冯一您好，您的预约已确认[门店]", db.Sms.TextTo("13800000141"));
            Assert.Equal("1", db.Query("select send_flag from mess_t_vip_message where card_id='Y001'").Rows[0][0]);
        }

        [Fact]
        public void Consumption_PostsEveryNoticeOfTheRunToTheGateway()
        {
            foreach (string n in new[] { "1", "2", "3" })
            {
                db.Member("X00" + n, "顾客" + n, "1380000015" + n);
                // Three members, each with a consumption notice of flow_amt 150, which is above
                // the 100 in consumer_auto.
                db.Exec("insert into mess_t_vip_message (mess_type, oper_type, send_flag, branch_no, card_id, flow_no, flow_amt, oper_date) values ('2', '0', '0', '0000', @p0, @p1, 150, getdate())", "X00" + n, "XF00" + n);
            }
            db.Setting("consumer_auto", "1/100/#cust，感谢您的惠顾");
            ProductIshopfs shop = db.Start(p => new ProductIshopfs(p), "iShopFS", "0");
            // The gateway this notice posts to at the link_net_ref address.
            shop.MessageAgentModel.messageSend = "三三得玖";
            shop.MessageAgentModel.linkID = "001";

            shop.vip_CheckConsumptionSend(null, null);

            // All three notices are expected to be marked sent after a single run, not just the
            // first.
            Assert.Equal(3, db.Query("select card_id from mess_t_vip_message where card_id in ('X001','X002','X003') and send_flag='1'").Rows.Count);
        }

        [Fact]
        public void Upgrade_SendsSmsAndRecordsTheUpgradeNotice()
        {
            db.Member("U001", "曹一", "13800000161");
            // The member's own branch_no 0001 is what the VU notice is expected to record.
            db.Exec("update t_rm_vip_info set branch_no='0001' where card_id='U001'");
            db.Exec("insert into t_rm_vipupgrade_record (card_id, old_cardtype, new_cardtype, upgrade_type, oper_date, auto_flag) values ('U001', '01', '02', '1', getdate(), '1')");
            db.Setting("vip_grade", "1/#cust，恭喜您升级为新等级会员");
            ProductEshop5 shop = db.Start(p => new ProductEshop5(p), "eShop5", "0");
            // The job runs only strictly between these times of day, and reads today's upgrades between them.
            shop.MessageAutoModel.caretimestart = "00:00";
            // The end value is the last tick of the day. Because the bounds are strict, only a run
            // at exactly midnight would fall outside this window.
            shop.MessageAutoModel.caretimeend = "23:59:59.9999999";

            shop.vip_UpgradeSend(null, null);

            Assert.Equal("曹一，恭喜您升级为新等级会员[门店]", db.Sms.TextTo("13800000161"));
            Assert.Equal("0001", db.Query("select branch_no from mess_t_vip_message where card_id='U001' and mess_type='VU'").Rows[0][0]);
        }

        [Fact]
        public void TimedConsumption_SendsSmsAndRecordsTheNoticeAtTheConsumingBranch()
        {
            db.Member("Z001", "窦二", "13800000171");
            db.Exec("insert into t_rm_vip_stored (sheet_no, card_id, approve_flag, oper_date, cust_no, cust_name, tel_no) values ('CK0171', 'Z001', '1', getdate(), 'Z001', '窦二', '13800000171')");
            // The sale flow carries branch 000102, and the C notice is expected to record that
            // branch.
            db.Exec("insert into t_rm_vip_stored_saleflow (sheet_no, branch_no, consume_count, oper_date) values ('CK0171', '000102', 3, getdate())");
            db.Setting("consumer_jici", "1/2/#cust，您本次计次消费已完成");
            ProductEshop5 shop = db.StartForRecentRows(p => new ProductEshop5(p), "eShop5", "0");

            shop.vip_GountConsumptionSend(null, null);

            Assert.Equal("窦二，您本次计次消费已完成[门店]", db.Sms.TextTo("13800000171"));
            Assert.Equal("000102", db.Query("select branch_no from mess_t_vip_message where card_id='Z001' and oper_type='C'").Rows[0][0]);
        }
    }
}
