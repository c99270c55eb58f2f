/*
 * Runs three ProductEshopfs5 jobs against rows seeded in the shared store database, then checks
 * the SMS each one sends and the flags it leaves. Each test seeds a member, the source rows and a
 * template setting. It then starts the product through the Start helper and calls one job with a
 * null sender and null arguments. Finally it reads back the text that reached db.Sms and the rows
 * in the database.
 */
using System;
using System.Data;
using BLL.ProductBLL;
using Xunit;

namespace BLL.Tests
{
    /// <summary>
    /// The eShop clothing edition 5 (ProductEshopfs5) jobs that broke with data: each finds its member's row in the
    /// store database and sends the notice by SMS.
    /// </summary>
    [Collection("store")]
    public class Eshopfs5JobTests
    {
        private readonly StoreDb db;

        public Eshopfs5JobTests(StoreDb db)
        {
            this.db = db;
        }

        /// <summary>
        /// Every test here starts the product the same way: through StartForRecentRows, with this
        /// edition's product key and mode 0.
        /// </summary>
        private ProductEshopfs5 Start()
        {
            return db.StartForRecentRows(p => new ProductEshopfs5(p), "eshopfs5", "0");
        }

        [Fact]
        public void Rebate_SendsSmsForPaidRebateAndMarksItsNotice()
        {
            db.Member("F5R1", "返一", "13955500001");
            db.Exec("insert into t_rm_vip_rebate (voucher_no, card_id, send_cnt, send_flag, oper_date) values ('F5V1', 'F5R1', 1, '1', getdate())");
            // The pending notice carries voucher F5V1 as its flow number, which ties it to the
            // rebate row above. The expected text fills #cust with the member's name and ends with
            // [门店], which the template itself lacks.
            db.Pending("F5R1", "F", "F5V1");
            db.Setting("fanli_save", "1/#cust，您的返利已到账");
            ProductEshopfs5 shop = Start();

            shop.vip_RevaluationRebateSend(null, null);

            Assert.Equal("返一，您的返利已到账[门店]", db.Sms.TextTo("13955500001"));
            Assert.Equal("1", db.Query("select send_flag from mess_t_vip_message where card_id='F5R1'").Rows[0][0]);
        }

        [Fact]
        public void CountRecharge_SendsSmsWithPlanAndBranchAndMarksTheNotice()
        {
            db.Member("F5C1", "次一", "13955500007");
            db.Exec("insert into t_bd_branch_info (branch_no, branch_name) values ('F501', '服装一店')");
            db.Exec("insert into t_rm_vip_storedinfo (server_no, server_name, stored_flag, begin_flag) values ('F5SV', '干洗套餐', '1', '0')");
            db.Exec("insert into t_rm_vip_stored (sheet_no, card_id, server_no, approve_flag, oper_date, valid_date) values ('F5CK1', 'F5C1', 'F5SV', '1', getdate(), dateadd(day, 30, getdate()))");
            // The notice's flow_no is the stored sheet F5CK1 and its branch_no is the branch
            // inserted above. So the expected text takes that branch's name and the server_name of
            // plan F5SV.
            db.Exec("insert into mess_t_vip_message (mess_type, oper_type, send_flag, branch_no, card_id, flow_no, oper_date) values ('2', 'C', '0', 'F501', 'F5C1', 'F5CK1', getdate())");
            db.Setting("jici_save", "1/#cust，您在#branch_name办理的#stored_name已充值");
            ProductEshopfs5 shop = Start();

            shop.vip_CountRechargeSend(null, null);

            Assert.Equal("次一，您在服装一店办理的干洗套餐已充值[门店]", db.Sms.TextTo("13955500007"));
            Assert.Equal("1", db.Query("select send_flag from mess_t_vip_message where card_id='F5C1'").Rows[0][0]);
        }

        [Fact]
        public void WaitingQueue_SendsTheQueuedSmsThroughTheSanSanDeJiuGateway()
        {
            db.Exec("insert into t_ms_mess_flow (mobile, mess, region, memo, oper_date) values ('13955500008', '您送洗的衣物已可取回', '0', '', getdate())");
            ProductEshopfs5 shop = Start();
            // The gateway this queue sends to at the link_net_ref address.
            shop.MessageAgentModel.messageSend = "三三得玖";
            shop.MessageAgentModel.linkID = "001";

            shop.SpecialInfo(null, null);

            Assert.Equal("您送洗的衣物已可取回", db.Sms.TextTo("13955500008"));
        }
    }
}
