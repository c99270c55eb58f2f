using System;
using System.Data;
using System.Data.SqlClient;
using Enterprise.Tests.Shared;
using EVMETOR.ISHOP4.DAL;
using JalviNo.CalteNo.Common;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// The till's stored-value card, coupon and shift calls of PosService, through the service
    /// class as the SOAP handler calls it, on the stand-in; the rows belong to store A01 and card A-V1.
    /// </summary>
    [Collection(SiteCollection.Name)]
    public class PosServiceCardCouponShiftTests
    {
        private readonly CalteNoSite _site;

        public PosServiceCardCouponShiftTests(CalteNoSite site)
        {
            _site = site;
        }

        private static void Card(string cardId)
        {
            DBHelper.ExecuteSql("insert into t_rm_vip_info (card_id, card_no, card_type, vip_name, card_status, branch_no, residual_amt, pass) values (@id, @id, '01', '储值测试', '0', 'A01', @amt, '123')",
                new SqlParameter("@id", cardId), new SqlParameter("@amt", AmtDeEncrypt.Encrypt("0")));
        }

        /// <summary>储值: a recharge goes onto the card; a payment needs the password and no more than the balance.</summary>
        [Fact]
        public void StoredValuePaymentNeedsThePasswordAndTheBalance()
        {
            _site.Run(() =>
            {
                Card("A-V1");
                var service = new PosService();
                string mess = "";
                Assert.Equal(1, service.SavCardAddAmt("A01", false, "A-V1", "A-V1", 100, "A-F1", "1001", 1, false, "", null, ref mess));
                Assert.Equal(-1, service.SavCardPlusAmt("A01", false, "A-V1", "A-V1", "999", 30, true, "A-F2", "1001", false, "", null, ref mess));
                Assert.Equal("储值卡密码错误", mess);
                Assert.Equal(1, service.SavCardPlusAmt("A01", false, "A-V1", "A-V1", "123", 30, true, "A-F2", "1001", false, "", null, ref mess));
                Assert.Equal(70, service.GetResidualAmtByVip("A-V1"));
                Assert.Equal(-1, service.SavCardPlusAmt("A01", false, "A-V1", "A-V1", "123", 80, true, "A-F3", "1001", false, "", null, ref mess));
                Assert.Equal("储值余额不足", mess);
                Assert.True(service.CheckSavPay("A-F2", "A-V1", 30));
                Assert.Equal(70, service.GetResidualAmtByVip("A-V1"));
            });
        }

        /// <summary>优惠券: a card uses no more coupons than it holds, and a return gives them back.</summary>
        [Fact]
        public void CouponsAreUsedUpToWhatTheCardHoldsAndComeBackOnReturn()
        {
            _site.Run(() =>
            {
                Card("A-V2");
                DBHelper.ExecuteSql("insert into t_rm_tend_vip_info (card_id, card_no, item_no, limit_qty, real_qty, sale_price) values ('A-V2', 'A-V2', '690000000001', 2, 0, 5)");
                var used = new DataTable();
                used.Columns.Add("item_no");
                used.Columns.Add("qty", typeof(decimal));
                used.Rows.Add("690000000001", 2m);
                var service = new PosService();
                Assert.True(service.SVPPay("A01", "A-F4", "1001", "", "A-V2", "A-V2", used));
                Assert.False(service.SVPPay("A01", "A-F5", "1001", "", "A-V2", "A-V2", used));
                Assert.Empty(service.GetTendVipInfo("A-V2").Rows);
                used.Rows[0]["qty"] = 1m;
                Assert.True(service.ReturnTend("A01", "A-F6", "1001", "", "A-V2", "A-V2", used));
                Assert.Equal(1m, Convert.ToDecimal(service.GetTendVipInfo("A-V2").Rows[0]["remain_qty"]));
            });
        }

        /// <summary>交班: a shift is kept once, one overlapping it is refused, and its end is the cashier's last shift.</summary>
        [Fact]
        public void ShiftIsKeptOnceAndItsEndIsTheLastShift()
        {
            _site.Run(() =>
            {
                var service = new PosService();
                string err;
                Assert.Equal(new DateTime(), service.GetBossAsissAccountLastTime("A01", "1001", "01"));
                Assert.True(service.InsertAccountRecord("A01", "1001", "01", new DateTime(2026, 1, 5, 8, 0, 0), new DateTime(2026, 1, 5, 14, 0, 0), 100, out err));
                Assert.False(service.InsertAccountRecord("A01", "1001", "01", new DateTime(2026, 1, 5, 12, 0, 0), new DateTime(2026, 1, 5, 20, 0, 0), 50, out err));
                Assert.Equal("该时间段已交班", err);
                Assert.Equal(new DateTime(2026, 1, 5, 14, 0, 0), service.GetBossAsissAccountLastTime("A01", "1001", "01"));
                Assert.Single(service.GetAccountHistoryList("A01", "1001", "01").Rows);
            });
        }
    }
}
