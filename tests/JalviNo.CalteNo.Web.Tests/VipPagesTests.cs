using System;
using System.Data;
using System.Reflection;
using System.Web.UI.WebControls;
using Enterprise.Tests.Shared;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// The member pages (issue 17) through their own server-side methods, as their scripts call them, on the
    /// CalteNo database of the stand-in, logged in as store 0000's operator 1001.
    /// </summary>
    [Collection(SiteCollection.Name)]
    public class VipPagesTests
    {
        private readonly CalteNoSite _site;

        public VipPagesTests(CalteNoSite site)
        {
            _site = site;
        }

        /// <summary>
        /// 储值授权 (VipBranchSaveSet): a grant whose start is after its end is refused with the page's message; a good
        /// grant is saved, found again by the page's look-up, and a second grant for the same branch is refused.
        /// </summary>
        [Fact]
        public void BranchSavingGrantSavesOnceAndIsFoundAgain()
        {
            _site.Run(() =>
            {
                var page = new ProCode_Vip_VipBranchSaveSet();
                Assert.Equal("开始日期不能大于结束日期", page.AddRecharegBranch("500", "1", "2030-02-01", "2030-01-01", "0001"));

                Assert.Equal("0", page.AddRecharegBranch("500", "1", "2030-01-01", "2030-12-31", "0001"));
                string found = page.GetRechareg("0001");
                Assert.Contains("grant_amt:'500.00'", found);
                Assert.Contains("begin_date:'2030-01-01'", found);

                Assert.Equal("该分店已授权，可以选择修改", page.AddRecharegBranch("800", "1", "2030-01-01", "2030-12-31", "0001"));
                page.DelRechareg("0001");
                Assert.Equal("", page.GetRechareg("0001"));
            });
        }

        /// <summary>
        /// 充值赠送 (VipRechargePresent): a rule that ended yesterday is refused with the page's message; a good rule is
        /// saved for all branches and the page's look-up gives its amounts and dates back in the page's format.
        /// </summary>
        [Fact]
        public void RechargeGiftRuleSavesAndIsFoundAgain()
        {
            _site.Run(() =>
            {
                // the rest of the login cookie as the login page writes it
                var login = System.Web.HttpContext.Current.Request.Cookies["SessionVar"];
                login.Values["RightDiscountRate"] = "1";
                login.Values["IsVipOnly"] = "0";
                var page = new ProCode_Vip_VipRechargePresent();
                typeof(ProCode_Vip_VipRechargePresent).GetField("HFlowID", BindingFlags.Instance | BindingFlags.NonPublic)
                    .SetValue(page, new HiddenField());
                string yesterday = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
                Assert.Equal("结束日期不能小于当前日期", page.AddRechareg("100", "200", "2020-01-01", yesterday, "10", "0"));

                Assert.Equal("0", page.AddRechareg("1000", "1999", "2030-01-01", "2030-06-30", "50", "0"));
                DataTable rows = EVMETOR.ISHOP4.DAL.DBHelper.GetData("select flow_id from t_rm_vip_saveset where start_amt = 1000 and end_amt = 1999");
                Assert.Equal(1, rows.Rows.Count);
                string found = page.GetRechareg(rows.Rows[0]["flow_id"].ToString());
                Assert.Contains("start_amt:'1000.00'", found);
                Assert.Contains("send_amt:'50.00'", found);
                Assert.Contains("end_date:'2030-06-30'", found);
                Assert.Contains("branch_no:'ALL'", found);
            });
        }
        /// <summary>
        /// 积分转储值 (ScoreToSave): with the rule "5 points give 1 yuan" for stored value cards, points below 5 and points
        /// that are not a multiple of 5 are refused with the page's messages, 10 points pass and are worth 2 yuan.
        /// </summary>
        [Fact]
        public void PointsToStoredValueFollowTheRule()
        {
            _site.Run(() =>
            {
                var page = new ProCode_VIP_ScoreToSave();
                var rules = new EVMETOR.ISHOP4.BLL.RMVipSaveSetBll();
                Assert.Equal(1, rules.InsertVipAcc2SavAmt(new EVMETOR.ISHOP4.MODEL.t_vip_acctoamt_set { card_type = "0", vip_acc = 5, vip_amt = 1, oper_id = "1001" }));
                Assert.True(page.HasVipAcc2SaveAmtSetting());

                Assert.Equal("本次使用积分值应该大于储值业务中积分转储值中的积分值。", page.SwitchByAccMultiple("3"));
                Assert.StartsWith("已经开启了积分转储值必须按照指定积分的整数倍换取功能", page.SwitchByAccMultiple("12"));
                Assert.Equal("", page.SwitchByAccMultiple("10"));
                Assert.Equal(2m, decimal.Parse(page.UpdateAcc2AmtProp("10")));
            });
        }
    }
}
