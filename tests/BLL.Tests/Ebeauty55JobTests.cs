using System;
using BLL.ProductBLL;
using Xunit;

namespace BLL.Tests
{
    /// <summary>
    /// The eBeauty5.5 product's jobs that failed on the store database: each finds its member's notice, sends the
    /// SMS and marks the notice sent.
    /// </summary>
    [Collection("store")]
    public class Ebeauty55JobTests
    {
        private readonly StoreDb db;

        public Ebeauty55JobTests(StoreDb db)
        {
            this.db = db;
        }

        private ProductEbeauty55 Shop()
        {
            // Builds the shop through db.Start with product "eBeauty5_5" and send type "0"; every
            // test calls this and gets its own instance.
            return db.Start(p => new ProductEbeauty55(p), "eBeauty5_5", "0");
        }

        private string SendFlag(string cardId)
        {
            // Reads the flag of the first notice for the card. With no such row, Rows[0] throws,
            // so each test inserts exactly one notice per card id. The flag is "0" as inserted and
            // "1" once the job has sent it.
            return (string)db.Query("select send_flag from mess_t_vip_message where card_id=@p0", cardId).Rows[0][0];
        }

        [Fact]
        public void Rebate_SendsSmsForGrantedRebateAndMarksItSent()
        {
            db.Member("B55FL", "返利乙", "13955000002");
            db.Exec("insert into t_rm_vip_rebate (voucher_no, card_id, oper_type, send_flag, send_cnt, send_amt, oper_date) values ('B55FL1', 'B55FL', 'A', '1', 3, 20, getdate())");
            // The notice's flow_no B55FL1 equals the rebate's voucher_no, which ties it to the
            // rebate row above.
            db.Exec("insert into mess_t_vip_message (mess_type, oper_type, send_flag, branch_no, card_id, flow_no, oper_date) values ('L', 'L', '0', '0000', 'B55FL', 'B55FL1', getdate())");
            db.Setting("fanli_save", "1/#cust，您获得返利");

            Shop().vip_RevaluationRebateSend(null, null);

            Assert.Equal("返利乙，您获得返利[门店]", db.Sms.TextTo("13955000002"));
            Assert.Equal("1", SendFlag("B55FL"));
        }

        [Fact]
        public void TimedRecharge_SendsSmsForApprovedSheetAndMarksNoticeSent()
        {
            db.Member("B55J", "计次充值", "13955000028");
            db.Exec("insert into t_rm_vip_storedinfo (server_no, server_name, stored_flag, begin_flag) values ('B55S2', '肩颈护理', '1', '0')");
            db.Exec("insert into t_bd_branch_info (branch_no, branch_name) values ('B551', '美容店')");
            // An approved sheet (approve_flag '1') for service B55S2; the notice below carries
            // this sheet number as flow_no and the same branch B551.
            db.Exec("insert into t_rm_vip_stored (sheet_no, card_id, server_no, approve_flag, oper_date, valid_date) values ('B55CK2', 'B55J', 'B55S2', '1', getdate(), dateadd(day, 30, getdate()))");
            db.Exec("insert into mess_t_vip_message (mess_type, oper_type, send_flag, branch_no, card_id, flow_no, oper_date) values ('2', 'C', '0', 'B551', 'B55J', 'B55CK2', getdate())");
            db.Setting("jici_save", "1/#cust，您的计次卡已充值");

            Shop().vip_CountRechargeSend(null, null);

            Assert.Equal("计次充值，您的计次卡已充值[门店]", db.Sms.TextTo("13955000028"));
            Assert.Equal("1", SendFlag("B55J"));
        }

        [Fact]
        public void Birthday_SendsSmsForQueuedGreetingAndMarksItSent()
        {
            // The birthday falls two days from today, thirty years back.
            db.Member("B55BD", "生日辛", "13955000031", null, DateTime.Today.AddDays(2).AddYears(-30));
            db.Pending("B55BD", "7");
            db.Setting("vip", "1/3/#cust，祝您生日快乐");
            db.Setting("vipbirthday_save", "0/9");

            Shop().vip_BirthdaySend(null, null);

            Assert.Equal("生日辛，祝您生日快乐[门店]", db.Sms.TextTo("13955000031"));
            Assert.Equal("1", SendFlag("B55BD"));
        }

        [Fact]
        public void PlusExpiring_SendsSmsForQueuedNoticeAndMarksItSent()
        {
            db.Member("B55PS", "到期壬", "13955000032");
            // The PLUS membership ends three days from now and is not stopped (stop_flag '0').
            db.Exec("insert into t_rm_vip_plusinfo (card_id, plus_no, stop_flag, end_date) values ('B55PS', 'P1', '0', dateadd(day, 3, getdate()))");
            db.Pending("B55PS", "S");
            db.Setting("plusvip_overdate", "1/7/#cust，您的PLUS会员即将到期");

            Shop().PlusVipFrontDaySendMessage(null, null);

            Assert.Equal("到期壬，您的PLUS会员即将到期[门店]", db.Sms.TextTo("13955000032"));
            Assert.Equal("1", SendFlag("B55PS"));
        }

        [Fact]
        public void WaitingQueue_SendsTheQueuedSmsThroughTheSanSanDeJiuGateway()
        {
            db.Exec("insert into t_ms_mess_flow (mobile, mess, region, memo, oper_date) values ('13955000033', '您预约的护理已到时间', '0', '', getdate())");
            ProductEbeauty55 shop = Shop();
            // The gateway this queue sends to at the link_net_ref address.
            shop.MessageAgentModel.messageSend = "三三得玖";
            shop.MessageAgentModel.linkID = "001";

            shop.SpecialInfo(null, null);

            // Queue rows are sent as stored: no name is filled in and no "[门店]" is added.
            Assert.Equal("您预约的护理已到时间", db.Sms.TextTo("13955000033"));
        }
    }
}
