/*
 * Tests the queue-call class and the PosServiceBll calls for IC login, card status, certificate
 * bags, transfer-out sheets, count sheets and purchase prices. Most tests show an operation that
 * succeeds once and is refused when repeated, then read the stored rows to check the quantities
 * and amounts it wrote.
 */
using System;
using System.Data;
using System.Linq;
using Enterprise.Tests.Shared;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.WEBSERVICE;
using EVMETOR.ISHOP4.WEBSERVICE.BLL;
using EVMETOR.ISHOP4.WEBSERVICE.Model;
using Xunit;

namespace EVMETOR.ISHOP4.Tests
{
    /// <summary>
    /// The tills' web-service business classes (queue calls, IC card login, card status) on the CalteNo stand-in.
    /// </summary>
    public class PosServiceBllTests : IClassFixture<CalteNoSite>
    {
        private readonly CalteNoSite _db;

        public PosServiceBllTests(CalteNoSite db)
        {
            _db = db;
        }

        [Fact]
        public void QueueNumbersCountUpPerServerAndTheWaitShrinksWhenOneIsServed()
        {
            _db.Run(() =>
            {
                var bll = new QueueCallBll();
                // Numbers count up per prefix: S1 and S2 share "Q" and get 001 and 002, while "R"
                // starts again at 001.
                Assert.Equal("Q001", bll.InsertQueue("S1", "0001", "Q"));
                Assert.Equal("Q002", bll.InsertQueue("S2", "0001", "Q"));
                Assert.Equal("R001", bll.InsertQueue("S3", "0001", "R"));
                // Q002 has one number waiting ahead of it, Q001.
                Assert.Equal(1, bll.GetQueueWaitNum("0001", "Q", "Q002"));

                // GetQueueByNo supplies the flow_id that UpdateQueueState and GetQueueState are
                // keyed on.
                DataTable first = bll.GetQueueByNo("Q001", false, true, 0);
                long flowId = Convert.ToInt64(first.Rows[0]["flow_id"]);
                // State "2" takes Q001 out of the wait, so Q002's wait count falls to 0 and the
                // same lookup no longer finds Q001.
                Assert.Equal(1, bll.UpdateQueueState(flowId, "2"));
                Assert.Equal("2", bll.GetQueueState(flowId).ToString());
                Assert.Equal(0, bll.GetQueueWaitNum("0001", "Q", "Q002"));
                Assert.Equal(0, bll.GetQueueByNo("Q001", false, true, 0).Rows.Count);
            });
        }

        [Fact]
        public void StoreQueueSettingIsWrittenOnceAndOverridesTheSystemValue()
        {
            _db.Run(() =>
            {
                var bll = new QueueCallBll();
                // Both writes report one row each. The second replaces the store's value, so
                // GetSysValue returns "0".
                Assert.Equal(1, bll.SetQueueSetting("0001", "qu_voice", "1"));
                Assert.Equal(1, bll.SetQueueSetting("0001", "qu_voice", "0"));
                Assert.Equal("0", bll.GetSysValue("qu_voice", "0001").ToString());
                // Two keys are asked for and exactly one row comes back.
                Assert.Single(bll.GetSysValues("0001", "qu_voice", "other").Rows.Cast<DataRow>());
            });
        }

        [Fact]
        public void IcLoginChecksTheOperatorPassword()
        {
            _db.Run(() =>
            {
                var bll = new PosServiceBll();
                // "1" is returned only when the password matches the operator. A wrong password
                // and an unknown operator both give "0".
                Assert.Equal("1", bll.GetCheckInfo("1001", "1001"));
                Assert.Equal("0", bll.GetCheckInfo("1001", "1002"));
                Assert.Equal("0", bll.GetCheckInfo("nobody", "1001"));
            });
        }

        [Fact]
        public void CardStatusChangeIsSeenByTheAllStatusQueriesAndACancelledCardIsRefused()
        {
            _db.Run(() =>
            {
                // P100 is at status '0' in store 0001. P101 is at status '5' and belongs to store
                // 0000.
                DBHelper.ExecuteSql("insert into t_rm_vip_info (card_id, card_no, card_type, vip_name, mobile, card_status, branch_no, residual_amt) values ('P100', 'N100', '01', 'pos', '13900000001', '0', '0001', '0')");
                DBHelper.ExecuteSql("insert into t_rm_vip_info (card_id, card_no, card_type, vip_name, mobile, card_status, branch_no, residual_amt) values ('P101', 'N101', '01', 'pos', '13900000002', '5', '0000', '0')");
                var bll = new PosServiceBll();
                string message;
                // Setting status "2" under its label succeeds. The all-status lookup by card_no
                // still finds the card and shows "2".
                Assert.True(bll.UpdateCardStatus("挂失", "2", new t_rm_vip_info { card_id = "P100" }, out message), message);
                Assert.Equal("2", bll.GetSingleVipCardOtherAllStatus("N100", false, "", "0001", true).Rows[0]["card_status"].ToString().Trim());
                // P101 at status '5' is refused the change back to "0".
                Assert.False(bll.UpdateCardStatus("恢复", "0", new t_rm_vip_info { card_id = "P101" }, out message));

                // With vipFlag 2, the prefix P10 lists both cards, including P101 from store 0000.
                Assert.Equal(2, bll.GetListAllStatusVipCard("P10", false, 2, "", "0001", true, "card_id", true).Rows.Count);
                // 分公司 (vipFlag 3) sees only its own store's cards
                Assert.Single(bll.GetListAllStatusVipCard("P10", false, 3, "", "0001", true, "card_id", true).Rows.Cast<DataRow>());
                // The single lookup of P101 under vipFlag 3 from store 0001 finds nothing, because
                // P101 belongs to store 0000.
                Assert.Empty(bll.GetSingleVipCardAllStatus("P101", false, 3, "", "0001").Rows.Cast<DataRow>());
            });
        }
        [Fact]
        public void CertificateBagIsSoldOnceAndReturnedOnce()
        {
            _db.Run(() =>
            {
                // The card starts with acc_num 10.
                DBHelper.ExecuteSql("insert into t_rm_vip_info (card_id, card_no, card_type, vip_name, card_status, branch_no, acc_num, residual_amt) values ('B100', 'B100', '01', 'bag', '0', '0001', 10, '0')");
                DBHelper.ExecuteSql("insert into t_vip_certbags_set (bag_name, oper_id, oper_date) values ('bag', '1001', '2026-01-01')");
                // The bag's flow_id is read back and used as certbags_id on the sale line.
                string bagId = DBHelper.GetSingle("select max(flow_id) from t_vip_certbags_set").ToString();
                var mod = new DataTable();
                mod.Columns.Add("certbags_id");
                mod.Columns.Add("sale_num");
                mod.Columns.Add("certbags_price");
                // The sale line is 2 bags at 50 each.
                mod.Rows.Add(bagId, "2", "50");
                var bll = new PosServiceBll();
                string message;

                // Sale F1, paid by WX with outside number OUT1, succeeds once. The repeat with the
                // same F1 is refused, and the mobile-pay lookup then finds OUT1.
                Assert.True(bll.InCertbagFlow("B100", "F1", "1001", "", "0001", 100, "WX", "OUT1", "", mod, out message, "", ""), message);
                Assert.False(bll.InCertbagFlow("B100", "F1", "1001", "", "0001", 100, "WX", "OUT1", "", mod, out message, "", ""));
                Assert.Single(bll.GetCertbagsMobilePayExist("OUT1").Rows.Cast<DataRow>());
                // An id with no matching bag makes the validator refuse.
                mod.Rows[0]["certbags_id"] = "999";
                Assert.False(bll.CertbagFlowValidator("B100", "999", mod, out message));

                // Return F2 of sale F1 succeeds. F3 against the same F1 is refused, and acc_num
                // falls from 10 to 6, a drop of 4, the value passed last.
                Assert.True(bll.ReturnCertbagFlow("B100", "F2", "1001", "", "0001", 100, "WX", "", "", null, out message, "", "F1", 4), message);
                Assert.False(bll.ReturnCertbagFlow("B100", "F3", "1001", "", "0001", 100, "WX", "", "", null, out message, "", "F1", 4));
                Assert.Equal(6m, Convert.ToDecimal(DBHelper.GetSingle("select acc_num from t_rm_vip_info where card_id = 'B100'")));
                // The return flow stores −2, the negative of the 2 bags sold.
                Assert.Equal(-2, Convert.ToInt32(DBHelper.GetSingle("select sale_num from t_vip_certbags_flow where flow_no = 'F2'")));
            });
        }
        [Fact]
        public void TransferOutSheetIsSavedWithItsLinesAndApprovedOnce()
        {
            _db.Run(() =>
            {
                var lines = new DataTable();
                lines.Columns.Add("item_no");
                lines.Columns.Add("real_qty");
                lines.Columns.Add("valid_price");
                // unknown_col has no matching column, and the save is still expected to succeed
                // with the extra column present.
                lines.Columns.Add("unknown_col");
                lines.Rows.Add("I1", "2", "3.5", "x");
                lines.Rows.Add("I2", "1", "4", "y");
                var bll = new PosServiceBll();
                string sheetNo;

                // On success the out argument holds the new sheet number; on failure the assertion
                // shows its text.
                Assert.True(bll.SaveDoSheet("0001", "", "1001", "1001", "0000", "pos", lines, out sheetNo), sheetNo);
                // The number starts with DO followed by 0000, the value passed fifth.
                Assert.StartsWith("DO0000", sheetNo);
                // sheet_amt is the sum of quantity × price: 2 × 3.5 + 1 × 4 = 11, over two detail
                // lines.
                Assert.Equal(11m, Convert.ToDecimal(DBHelper.GetSingle("select sheet_amt from t_im_sheet_master where sheet_no = @s", new System.Data.SqlClient.SqlParameter("@s", sheetNo))));
                Assert.Equal(2, Convert.ToInt32(DBHelper.GetSingle("select count(*) from t_im_sheet_detail where sheet_no = @s", new System.Data.SqlClient.SqlParameter("@s", sheetNo))));

                string message;
                // Approval succeeds once, and approving the same sheet again is refused.
                Assert.True(bll.ApproveDoSheet(sheetNo, "1001", "0000", "", out message), message);
                Assert.False(bll.ApproveDoSheet(sheetNo, "1001", "0000", "", out message));
                // A line table with no columns or rows makes the save fail.
                Assert.False(bll.SaveDoSheet("0001", "", "1001", "1001", "0000", "pos", new DataTable(), out message));
            });
        }
        [Fact]
        public void CountSheetNeedsAnOpenCheckBatchOfTheStore()
        {
            _db.Run(() =>
            {
                var lines = new DataTable();
                lines.Columns.Add("item_no");
                lines.Columns.Add("real_qty");
                lines.Rows.Add("I1", "5");
                var bll = new PosServiceBll();
                string message;
                // With no open check batch PD0001 for store 0001, the save fails.
                Assert.False(bll.SaveCRSheet("PD0001", "0001", "1", "", "1001", "0001", "", lines, out message));

                // approve_flag '0' leaves the batch open for count sheets.
                DBHelper.ExecuteSql("insert into t_im_check_init (sheet_no, trans_no, branch_no, approve_flag) values ('PD0001', 'PD', '0001', '0')");
                Assert.True(bll.SaveCRSheet("PD0001", "0001", "1", "", "1001", "0001", "", lines, out message), message);
                // On success the out message carries the new count sheet number. Its master row
                // links back to the batch through check_no.
                Assert.Equal("PD0001", DBHelper.GetSingle("select check_no from t_im_check_master where sheet_no = @s", new System.Data.SqlClient.SqlParameter("@s", message)).ToString());
            });
        }
        [Fact]
        public void PurchasePriceIsTheSupplierContractPriceElseTheItemPrice()
        {
            _db.Run(() =>
            {
                // Item PP1 has price 8 and sale_price 10, and supplier SUP1 has a contract price
                // of 6 for it.
                DBHelper.ExecuteSql("insert into t_bd_item_info (item_no, item_name, price, sale_price) values ('PP1', 'pp', 8, 10)");
                DBHelper.ExecuteSql("insert into t_bd_supcust_item (item_no, supcust_no, appointed_price) values ('PP1', 'SUP1', 6)");
                var condition = new DataTable();
                condition.Columns.Add("supcust_no");
                condition.Columns.Add("branch_no");
                condition.Rows.Add("SUP1", "0001");
                var items = new DataTable();
                items.Columns.Add("item_no");
                items.Rows.Add("PP1");
                var bll = new PosServiceBll();

                // Assert.Equal compares the boxed cell with a decimal, so the price column must
                // come back as decimal. SUP1 yields its contract price of 6.
                Assert.Equal(6m, bll.GetPurchasePrice(condition, items).Rows[0]["price"]);
                condition.Rows[0]["supcust_no"] = "SUP2";
                // SUP2 has no contract row, so the purchase price falls back to the item price of
                // 8, while GetPrice returns sale_price 10.
                Assert.Equal(8m, bll.GetPurchasePrice(condition, items).Rows[0]["price"]);
                Assert.Equal(10m, bll.GetPrice(condition, items).Rows[0]["price"]);
            });
        }
    }
}
