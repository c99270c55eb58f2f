/*
 * Each test seeds members and settings through the shared StoreDb, builds the product class with a
 * mode string and calls one shared helper or job on it directly. The asserts check either the
 * helper's return value or the rows left in the message table. A setting changed for a single test
 * is set back in a finally block, because every test in the "store" collection works on the same
 * database.
 */
using System;
using System.Data;
using BLL.ProductBLL;
using Xunit;

namespace BLL.Tests
{
    /// <summary>
    /// The rules the message jobs share: the template labels, the send window, the SMS account check, the
    /// value-added licence check and the round schedule.
    /// </summary>
    [Collection("store")]
    public class SharedRuleTests
    {
        private readonly StoreDb db;

        public SharedRuleTests(StoreDb db)
        {
            this.db = db;
        }

        [Fact]
        public void Template_FillsMemberLabels()
        {
            db.Member("T001", "许八", "13800000131");
            // Gives the member a sex value, so #sex has something to turn into the honorific.
            db.Exec("update t_rm_vip_info set vip_sex='男' where card_id='T001'");
            ProductEshop5 shop = db.Start(p => new ProductEshop5(p), "eShop5", "1");

            // #cust is replaced by the member's name, #sex by the honorific taken from vip_sex and
            // #card_id by the card number; the member is found by the card id and mobile passed
            // in.
            Assert.Equal("许八先生，卡号T001", shop.DataBll.SetParamtes("#cust#sex，卡号#card_id", "13800000131", "", "T001", 0));
            // Card NOCARD has no member row, so #sex falls back to the text that covers both
            // sexes.
            Assert.Equal("女士/先生您好", shop.DataBll.SetParamtes("#sex您好", "", "", "NOCARD", 0));
        }

        [Fact]
        public void Template_MultiTripCardLabelWithoutFlowKeepsTheMessage()
        {
            db.Member("T801", "邹九", "13800000802");
            ProductEshop5 shop = db.Start(p => new ProductEshop5(p), "eShop5", "1");

            // This member has no plus flow, so #plus_name has nothing to fill; the test only
            // expects the message to survive and still begin with the member's name.
            Assert.StartsWith("邹九，", shop.DataBll.SetParamtes("#cust，您的次卡#plus_name", "13800000802", "", "T801", 0));
        }

        [Fact]
        public void SendWindow_JobOutsideTodaysSmsWindowLeavesNoticeWaiting()
        {
            db.Member("T002", "韩九", "13800000132", "openid-T002");
            // One pending low-balance notice ('D') waits for T002.
            db.Pending("T002", "D");
            // The card_little setting holds three '/'-separated parts: a flag, the number 50 and
            // the message template.
            db.Setting("card_little", "1/50/#cust，余额不足");
            // An SMS window from 00:00 to 00:00:01, so a run at almost any time of day falls
            // outside it.
            db.Setting("saleSMS_sendTitem", "00:00/00:00:01");
            try
            {
                ProductEshop5 shop = db.Start(p => new ProductEshop5(p), "eShop5", "2", true);

                shop.vip_CardLowerAmountSend(null, null);

                Assert.False(shop.isSendTime());
                // Outside the window the job must leave the notice unsent, with send_flag still
                // '0'.
                Assert.Equal("0", db.Query("select send_flag from mess_t_vip_message where card_id='T002'").Rows[0][0]);
            }
            finally
            {
                // Restores a window that covers the whole day, so later tests in the collection
                // can send.
                db.Setting("saleSMS_sendTitem", "00:00/23:59:59");
            }
        }

        [Fact]
        public void Settings_SmsSendingNeedsTheWholeSmsAccount()
        {
            // With mode "0" and the SMS account set, the settings load and userEnd holds the
            // signature text that is appended to each SMS.
            ProductEshop5 shop = db.Start(p => new ProductEshop5(p), "eShop5", "0");
            Assert.True(shop.GetMessageInfo());
            Assert.Equal("[门店]", shop.MessageAgentModel.userEnd);

            // With the SMS password blanked, mode "0" must refuse the settings while a product
            // started with mode "1" still accepts them.
            db.Exec("update t_sys_system set sys_var_value='' where sys_var_id='link_net_pass'");
            try
            {
                Assert.False(shop.GetMessageInfo());
                Assert.True(db.Start(p => new ProductEshop5(p), "eShop5", "1").GetMessageInfo());
            }
            finally
            {
                // Puts the password back, because the other tests share this database.
                db.Exec("update t_sys_system set sys_var_value='pw' where sys_var_id='link_net_pass'");
            }
        }

        [Fact]
        public void Licence_ItemInstructionsStayOffWithoutValueAddedRegistration()
        {
            db.Setting("vip_iteminstructions", "1/#cust，商品使用说明");
            ProductEshop5 shop = db.Start(p => new ProductEshop5(p), "eShop5", "1");
            // The message rows are counted first, so the assert can show that the job queued
            // nothing.
            int before = db.Query("select flow_id from mess_t_vip_message").Rows.Count;

            shop.vip_sendMessageToCustomerPartVipItemInstructions(null, null);

            // Without the value-added registration, IsVafunc19on is false and the item-instruction
            // job writes no rows even though its setting is switched on.
            Assert.False(shop.IsVafunc19on());
            Assert.Equal(before, db.Query("select flow_id from mess_t_vip_message").Rows.Count);
        }

        [Fact]
        public void Schedule_MainRoundRunsEveryAutoTimeMinutes()
        {
            db.Setting("auto_time", "7");
            ProductEshop5 shop = db.Start(p => new ProductEshop5(p), "eShop5", "1");
            try
            {
                shop.Start();

                Assert.True(shop._myTimer.Enabled);
                // The main timer's interval is auto_time in milliseconds, 7 × 60000 = 420000; the
                // two other timers stay fixed at one minute and at 15 minutes.
                Assert.Equal(7 * 60000, shop._myTimer.Interval);
                Assert.Equal(60000, shop._myJugleTimer.Interval);
                Assert.Equal(15 * 60000, shop._lsMarkTimer.Interval);
            }
            finally
            {
                // Stops the timers Start created and puts auto_time back to 1 for the other tests.
                shop.Stop();
                db.Setting("auto_time", "1");
            }
        }
    }
}
