using System;
using System.Data;
using BLL.ProductBLL;
using Xunit;

namespace BLL.Tests
{
    /// <summary>
    /// The eShop5 product's (ProductEshop5) notices whose message labels read columns of their own: each finds its rows
    /// in the store database and sends the filled text.
    /// </summary>
    [Collection("store")]
    public class Eshop5JobTests
    {
        private readonly StoreDb db;

        public Eshop5JobTests(StoreDb db)
        {
            this.db = db;
        }

        private ProductEshop5 Start()
        {
            return db.StartForRecentRows(p => new ProductEshop5(p), "eShop5", "0");
        }

        [Fact]
        public void Recharge_SendsTheBalanceLeftAfterTheRecharge()
        {
            db.Member("S5R01", "储五", "13955000101");
            db.Exec("insert into t_rm_vip_savelist (flow_no, card_id, oper_type, oper_des, consum_amt, real_amt, remain_amt, ope_date, com_flag) values ('S5CZ01', 'S5R01', '4', '储值卡充值', 100, 100, 300, getdate(), '0')");
            db.Exec("insert into t_rm_payflow (flow_no) values ('S5CZ01')");
            // The notice carries 100 as both amounts, while #save reads remain_amt 300 from the
            // save list, giving "300.00".
            db.Exec("insert into mess_t_vip_message (mess_type, oper_type, send_flag, branch_no, card_id, flow_no, savelist_amt, flow_amt, oper_date) values ('2', '4', '0', '0000', 'S5R01', 'S5CZ01', 100, 100, getdate())");
            db.Setting("card_save", "1/#cust，充值成功，余额#save元");

            Start().vip_RechargeSend(null, null);

            Assert.Equal("储五，充值成功，余额300.00元[门店]", db.Sms.TextTo("13955000101"));
        }

        [Fact]
        public void CountRecharge_SendsTheTimesBoughtAndLeft()
        {
            db.Member("S5C01", "次五", "13955000201");
            db.Exec("insert into t_bd_branch_info (branch_no, branch_name) values ('S501', '五店')");
            db.Exec("insert into t_rm_vip_storedinfo (server_no, server_name, stored_flag, begin_flag) values ('S5SV', '洗车', '1', '0')");
            // Both tot_num and ret_num are 10, so #jici_cz and #jici_remain each read "10.00";
            // #jici_name takes 洗车 from the storedinfo row matched by server_no S5SV.
            db.Exec("insert into t_rm_vip_stored (sheet_no, card_id, server_no, tot_num, ret_num, approve_flag, oper_date, valid_date) values ('S5CK01', 'S5C01', 'S5SV', 10, 10, '1', getdate(), dateadd(day, 30, getdate()))");
            db.Exec("insert into mess_t_vip_message (mess_type, oper_type, send_flag, branch_no, card_id, flow_no, oper_date) values ('2', 'C', '0', 'S501', 'S5C01', 'S5CK01', getdate())");
            db.Setting("jici_save", "1/#cust，您的#jici_name已充值#jici_cz次，剩余#jici_remain次");

            Start().vip_CountRechargeSend(null, null);

            Assert.Equal("次五，您的洗车已充值10.00次，剩余10.00次[门店]", db.Sms.TextTo("13955000201"));
        }

        [Fact]
        public void PickUp_SendsTheQuantityPickedUp()
        {
            db.Member("S5Q01", "取五", "13955000301");
            // No notice row is queued here: the job works from this luggage row (com_flag '0'),
            // and limit_qty 2 fills #qh_num as "2", with no decimals.
            db.Exec("insert into t_rm_tend_luggage_info (flow_no, card_no, item_no, other2, branch_no, sell_way, com_flag, memo, limit_qty, oper_date) values ('S5QH01', 'S5Q01', 'I001', '', '000101', 'B', '0', '', 2, getdate())");
            db.Setting("qh_save", "1/#cust，您已取货#qh_num件");

            Start().vip_PickGoodsSend(null, null);

            Assert.Equal("取五，您已取货2件[门店]", db.Sms.TextTo("13955000301"));
        }

        [Fact]
        public void WaitingQueue_SendsTheQueuedSmsThroughTheSanSanDeJiuGateway()
        {
            db.Exec("insert into t_ms_mess_flow (mobile, mess, region, memo, oper_date) values ('13955000401', '您订购的商品已到店', '0', '', getdate())");
            ProductEshop5 shop = Start();
            // The gateway this queue sends to at the link_net_ref address.
            shop.MessageAgentModel.messageSend = "三三得玖";
            shop.MessageAgentModel.linkID = "001";

            shop.SpecialInfo(null, null);

            // Sent as queued, with no name filled in and no "[门店]" suffix.
            Assert.Equal("您订购的商品已到店", db.Sms.TextTo("13955000401"));
        }
    }
}
