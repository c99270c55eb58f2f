using System;
using System.Data;
using System.Threading;
using BLL.ProductBLL;
using Xunit;

namespace BLL.Tests
{
    /// <summary>
    /// The jobs of ProductEbeauty5 (卡易美发) that failed on the store database: each finds its member's notice, sends
    /// the SMS and records it.
    /// </summary>
    [Collection("store")]
    public class Ebeauty5JobTests
    {
        private readonly StoreDb db;

        public Ebeauty5JobTests(StoreDb db)
        {
            this.db = db;
        }

        private ProductEbeauty5 Start(string sendType)
        {
            ProductEbeauty5 shop = db.Start(p => new ProductEbeauty5(p), "eBeauty5", sendType);
            // Sets the send start a day before now, earlier than the getdate() stamps on the rows
            // each test inserts.
            shop.MessageAutoModel.saveStartSendTiem = DateTime.Now.AddDays(-1);
            return shop;
        }

        [Fact]
        public void Rebate_SendsSmsAndMarksTheQueuedRebateNotice()
        {
            db.Member("B5R01", "方一", "13855500101");
            db.Exec("insert into t_rm_vip_rebate (voucher_no, card_id, send_cnt, send_flag, oper_date) values ('B5FL01', 'B5R01', 1, '1', getdate())");
            // Passes the rebate's voucher_no B5FL01, which ties the queued notice to the rebate
            // row above.
            db.Pending("B5R01", "F", "B5FL01");
            db.Setting("fanli_save", "1/#cust，您获得一笔返利");
            ProductEbeauty5 shop = Start("0");

            shop.vip_RevaluationRebateSend(null, null);

            Assert.Equal("方一，您获得一笔返利[门店]", db.Sms.TextTo("13855500101"));
            Assert.Equal("1", db.Query("select send_flag from mess_t_vip_message where card_id='B5R01'").Rows[0][0]);
        }

        [Fact]
        public void DecisionMaker_QueuesTodaysSalesForTheDecisionMakerOnWeChat()
        {
            db.Exec("insert into t_sys_operator (oper_id, mobile, openid, branch_no, decision_flag) values ('B5O1', '13855500102', 'openid-B5O1', 'B5D1', '1')");
            db.Exec("insert into t_sys_role (role_id, branch) values ('B5RL', '3')");
            db.Exec("insert into t_sys_oper_roles (oper_id, role_id) values ('B5O1', 'B5RL')");
            db.Exec("insert into t_da_jxc_daysum (branch_no, item_no, oper_date, pos_amt, pos_ret_amt, avg_cost_amt, avg_profit_amt) values ('B5D101', 'B5I1', getdate(), 200, 0, 120, 80)");
            ProductEbeauty5 shop = Start("1");
            // The summary goes out in the minute set in daysum.
            if (DateTime.Now.Second > 55)
                Thread.Sleep(6000);
            // daysum holds the current HH:mm. Past second 55, the sleep above first moves into the
            // next minute, so the minute cannot roll over before the job reads it. For example,
            // 10:14:57 waits until 10:15:03 and writes "1/10:15//1".
            shop.MessageAutoModel.daysum = "1/" + DateTime.Now.ToString("HH:mm") + "//1";

            shop.SendMessageToDecisionMaker(null, null);

            DataTable queued = db.Query("select oper_type, branch_no, mess from mess_t_vip_message where card_id='B5O1'");
            // Exactly one notice of type K is queued for the operator. Its text comes from the
            // B5D101 daysum row: pos_amt 200 and avg_cost_amt 120, printed with two decimals.
            Assert.Equal(1, queued.Rows.Count);
            Assert.Equal("K", queued.Rows[0]["oper_type"]);
            Assert.StartsWith("总销售金额为：200.00，总销售成本为：120.00", queued.Rows[0]["mess"].ToString());
        }

        [Fact]
        public void CardPayment_SendsSmsAndMarksTheQueuedNotice()
        {
            db.Member("B5P01", "方四", "13855500104");
            // Payment flow B5XS01 appears both in the save list (oper_type '5') and in the sale
            // flow; the pending notice below uses the same number.
            db.Exec("insert into t_rm_vip_savelist (flow_no, card_id, oper_type, oper_des, consum_amt, real_amt, ope_date, com_flag) values ('B5XS01', 'B5P01', '5', '储值卡付款', 50, 50, getdate(), '0')");
            db.Exec("insert into t_rm_saleflow (flow_no, card_id, oper_date) values ('B5XS01', 'B5P01', getdate())");
            db.Pending("B5P01", "5", "B5XS01");
            db.Setting("savecard_pay", "1/#cust，您的储值卡消费成功");
            ProductEbeauty5 shop = Start("0");

            shop.vip_CardConsumptionSend(null, null);

            Assert.Equal("方四，您的储值卡消费成功[门店]", db.Sms.TextTo("13855500104"));
            Assert.Equal("1", db.Query("select send_flag from mess_t_vip_message where card_id='B5P01'").Rows[0][0]);
        }

        [Fact]
        public void WaitingQueue_SendsTheQueuedSmsThroughTheSanSanDeJiuGateway()
        {
            db.Exec("insert into t_ms_mess_flow (mobile, mess, region, memo, oper_date) values ('13855500105', '您预约的美容项目明天到期', '0', '', getdate())");
            ProductEbeauty5 shop = Start("0");
            // The gateway this queue sends to at the link_net_ref address.
            shop.MessageAgentModel.messageSend = "三三得玖";
            shop.MessageAgentModel.linkID = "001";

            shop.SpecialInfo(null, null);

            // The queued text is sent unchanged, without the "[门店]" suffix.
            Assert.Equal("您预约的美容项目明天到期", db.Sms.TextTo("13855500105"));
        }

    }
}
