/*
 * Checks two ProductIshopfs jobs against the shared store database: the daily sales summary queued
 * for the owner's card, and an SMS sent from the waiting queue.
 */
using System;
using System.Data;
using System.Threading;
using BLL.ProductBLL;
using Xunit;

namespace BLL.Tests
{
    /// <summary>
    /// Joining the store collection gives these tests the collection's shared StoreDb through the
    /// constructor.
    /// </summary>
    [Collection("store")]
    public class IshopfsJobTests
    {
        private readonly StoreDb db;

        public IshopfsJobTests(StoreDb db)
        {
            this.db = db;
        }

        [Fact]
        public void DecisionMaker_QueuesTodaysItemFlowSummaryForTheOwnerOnWeChat()
        {
            db.Member("FSK01", "方老板", "13866600109", "openid-FSK01");
            db.Exec("insert into t_bd_item_info (item_no, item_sup_flag, sup_rate) values ('FSI1', 'A', 0)");
            db.Exec("insert into t_im_flow (item_no, trans_no, sale_way, real_qty, cost_price, sheet_amt, profit_amt, oper_date) values ('FSI1', 'PT', 'A', 2, 60, 200, 80, getdate())");
            ProductIshopfs shop = db.Start(p => new ProductIshopfs(p), "iShopFS", "1");
            // The summary goes out in the minute set in daysum, to the member with the owner's mobile.
            if (DateTime.Now.Second > 55)
                Thread.Sleep(6000);
            // Waiting when past second 55 lets the minute roll over first, so the HH:mm read here
            // stays the minute the job sees. For example, at 10:15:57 the wait ends near 10:16:03
            // and daysum becomes 1/10:16/13866600109.
            shop.MessageAutoModel.daysum = "1/" + DateTime.Now.ToString("HH:mm") + "/13866600109";

            shop.SendMessageToDecisionMaker(null, null);

            DataTable queued = db.Query("select oper_type, mess from mess_t_vip_message where card_id='FSK01'");
            Assert.Equal(1, queued.Rows.Count);
            Assert.Equal("K", queued.Rows[0]["oper_type"]);
            // The expected cost 120.00 equals real_qty 2 times cost_price 60. The expected profit
            // 80.00 equals sheet_amt 200 less that cost, which is the profit_amt seeded above.
            Assert.Equal("总销售金额为：200.00，总销售成本为：120.00，总销售毛利为：80.00", queued.Rows[0]["mess"]);
        }

        [Fact]
        public void WaitingQueue_SendsTheQueuedSmsThroughTheSanSanDeJiuGateway()
        {
            db.Exec("insert into t_ms_mess_flow (mobile, mess, region, memo, oper_date) values ('13866600110', '您预订的商品已到店', '0', '', getdate())");
            ProductIshopfs shop = db.Start(p => new ProductIshopfs(p), "iShopFS", "0");
            // The gateway this queue sends to at the link_net_ref address.
            shop.MessageAgentModel.messageSend = "三三得玖";
            shop.MessageAgentModel.linkID = "001";

            shop.SpecialInfo(null, null);

            Assert.Equal("您预订的商品已到店", db.Sms.TextTo("13866600110"));
        }
    }
}
