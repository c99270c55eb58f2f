using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Enterprise.Tests.Shared;
using EVMETOR.ISHOP4.DAL;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Entity.Vip;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// The till's member, return, notice and deposit calls and the licence calls of PosService / LicenseService
    /// through the service classes as the SOAP handler calls them, on the stand-in.
    /// </summary>
    [Collection(SiteCollection.Name)]
    public class PosServiceMemberReturnNoticeTests
    {
        private readonly CalteNoSite _site;

        public PosServiceMemberReturnNoticeTests(CalteNoSite site)
        {
            _site = site;
        }

        /// <summary>The rows of these tests belong to store C01 and card C-V1, so other tests' totals stay as they are.</summary>
        private static void Sale(int comNo, string flowNo, string sellWay, decimal qty, decimal money, string voucherNo)
        {
            DBHelper.ExecuteSql("insert into t_rm_saleflow (com_no, flow_no, flow_id, branch_no, item_no, sale_qnty, sale_price, sale_money, sell_way, oper_id, oper_date, card_id, voucher_no) "
                + "values (@com_no, @flow_no, 1, 'C01', '690000000001', @qty, 2, @money, @sell_way, '1001', '2020-01-05', 'C-V1', @voucher_no)",
                new SqlParameter("@com_no", comNo), new SqlParameter("@flow_no", flowNo), new SqlParameter("@qty", qty), new SqlParameter("@money", money),
                new SqlParameter("@sell_way", sellWay), new SqlParameter("@voucher_no", (object)voucherNo ?? DBNull.Value));
        }

        private static void Pay(string flowNo, string sellWay, string payWay, decimal amount)
        {
            DBHelper.ExecuteSql("insert into t_rm_payflow (flow_no, branch_no, sell_way, pay_way, pay_amount, oper_id, oper_date) values (@flow_no, 'C01', @sell_way, @pay_way, @amount, '1001', '2020-01-05')",
                new SqlParameter("@flow_no", flowNo), new SqlParameter("@sell_way", sellWay), new SqlParameter("@pay_way", payWay), new SqlParameter("@amount", amount));
        }

        /// <summary>会员绑定: a card bound to a WeChat id is found by it, and another card cannot take the id.</summary>
        [Fact]
        public void CardBoundToAWeChatIdIsFoundByIt()
        {
            _site.Run(() =>
            {
                var service = new PosService();
                Assert.True(service.BindFaceId("V0001", "wx-c-1"));
                Assert.Equal("V0001", service.GetCardIdByJsfID("wx-c-1"));
                Assert.True(service.IsExistJsfID("wx-c-1", "", "V0002"));
                DataTable card = service.GetSingleAllVipCardOnlyFaceId("wx-c-1", false, 0, "", "0001", true);
                Assert.Equal("GetSingleAllVipCardOnlyFaceId", card.TableName);
                Assert.Equal("V0001", card.Rows[0]["card_id"].ToString());
            });
        }

        /// <summary>会员欠款: money put on the member's account is owed, shows in the funds, and a settlement pays it.</summary>
        [Fact]
        public void MoneyOnAccountIsOwedUntilSettled()
        {
            _site.Run(() =>
            {
                DBHelper.ExecuteSql("insert into t_rm_vip_info (card_id, card_no, card_type, vip_name, card_status, branch_no, oper_date) values ('C-V1', 'C-V1', '01', '王五', '0', 'C01', '2020-01-01')");
                Sale(701, "C-QK1", "A", 2, 4, null);
                Pay("C-QK1", "A", "QK", 4);
                var service = new PosService();
                Assert.True(service.ExistsRecPayDebt("C-QK1"));
                DataTable funds = service.VipFundsQuery(new EVMETOR.ISHOP4.WEBSERVICE.VipFundsQueryRequest { branch_no = "C01", key = "C-V1" });
                Assert.Equal(4m, Convert.ToDecimal(funds.Rows[0]["debt_amt"]));

                var pay = new DataTable();
                pay.Columns.Add("pay_way");
                pay.Columns.Add("pay_amount");
                pay.Rows.Add("RMB", "4");
                var master = new t_vip_recpay_master { flow_no = "C-JK1", card_id = "C-V1", branch_no = "C01", should_amt = 4, already_amt = 4, oper_id = "1001" };
                var tooMuch = new List<t_vip_recpay_detail> { new t_vip_recpay_detail { voucher_no = "C-QK1", should_amt = 4, already_amt = 5 } };
                Assert.False(service.DoVipSettleAccounts(master, tooMuch, pay));
                Assert.True(service.DoVipSettleAccounts(master, new List<t_vip_recpay_detail> { new t_vip_recpay_detail { voucher_no = "C-QK1", should_amt = 4, already_amt = 4 } }, pay));
                Assert.False(service.ExistsRecPayDebt("C-QK1"));
            });
        }

        /// <summary>退货: a return made against a receipt shows as taken back on its lines, with the money paid back.</summary>
        [Fact]
        public void ReturnAgainstAReceiptShowsOnItsLines()
        {
            _site.Run(() =>
            {
                Sale(702, "C-S1", "A", 3, 6, null);
                Sale(703, "C-R1", "B", 1, 2, "C-S1");
                Pay("C-R1", "B", "RMB", 2);
                var service = new PosService();
                DataTable lines = service.GetReturnSaleFlow("C01", "C-S1", "690000000001");
                Assert.Equal("t_rm_saleflow", lines.TableName);
                Assert.Equal(1m, Convert.ToDecimal(lines.Rows[0]["ret_qnty"]));
                Assert.Equal(2m, service.GetThFlownoAcc("C-S1"));
                Assert.Single(service.GetListRetSaleFlow("C01", "C-S1").Rows);
            });
        }

        /// <summary>消息盒子: a notice to the store is new until it is read.</summary>
        [Fact]
        public void NoticeIsNewUntilRead()
        {
            _site.Run(() =>
            {
                DBHelper.ExecuteSql("insert into t_sys_mailmsg_info (msg_branch, msg_subject, msg_detail, oper_date) values ('C01', 'C-notice', 'x', getdate())");
                var service = new PosService();
                Assert.True(service.CheckNewMailMsg("C01", "1001"));
                DataTable read = service.GetMailMsgInfo("C01", "1001");
                Assert.Equal("C-notice", read.Rows[0]["msg_subject"].ToString());
                Assert.Equal(0, service.NewCheckNewMailMsg("C01", "1001"));
            });
        }

        /// <summary>定金: a deposit collected for a service waits until the service confirms it.</summary>
        [Fact]
        public void DepositWaitsUntilConfirmed()
        {
            _site.Run(() =>
            {
                var service = new PosService();
                var pay = new DataTable();
                pay.Columns.Add("pay_way");
                pay.Columns.Add("pay_amount");
                pay.Rows.Add("RMB", "50");
                Assert.True(service.SaveDepositCollect(new t_rm_salespe_info { flow_no = "C-D1", branch_no = "C01", sale_amt = 50, oper_id = "1001" }, pay));
                Assert.Single(service.GetDepositQuery("C01", "C-D1", "DJ").Rows);
                Assert.True(service.UpdateDepositStatus("C-D1", "C-P1", 50, "1001"));
                Assert.False(service.UpdateDepositStatus("C-D1", "C-P1", 50, "1001"));
                Assert.Single(service.GetDepositQuery("C01", "C-D1", "QR").Rows);
            });
        }

        /// <summary>授权: with no licence service the till's login, the licence count and a paid function are refused.</summary>
        [Fact]
        public void LicenceCallsRefuseWithoutTheLicenceService()
        {
            _site.Run(() =>
            {
                DBHelper.ExecuteSql("insert into t_sys_system (sys_var_id, sys_var_value) values ('vafunc_18', 'C-REGCODE')");
                var licence = new LicenseService();
                Assert.StartsWith("N\t", licence.LockRegister1("LOGIN", "AA-BB-CC", "", "0001", "1001", "6.0"));
                Assert.StartsWith("N\t", licence.GetLicenseV());
                var funCheck = Newtonsoft.Json.Linq.JObject.Parse(licence.FunCheck18("0001", "1001"));
                Assert.False((bool)funCheck["success"]);
                Assert.NotEqual("", (string)funCheck["message"]);
                Assert.False(licence.KZFunCheck("0001", "1001"));
            });
        }
    }
}
