using System.Linq;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// The member pages (ProCode/Vip) used in chromium as a user does (issues 36 and 37): the markup gives what their code
    /// expects (the list's row links, the steps and tabs), and the client functions their code calls work.
    /// </summary>
    public class VipPagesUseTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public VipPagesUseTests(LoggedInBrowser logged) : base(logged)
        {
        }

        /// <summary>会员类型 (VipType): a type's code in the list opens it in VipTypeInput for 修改, with its name.</summary>
        [Fact]
        public void MemberTypeOpensForModifyFromItsListRow()
        {
            Open(root + "ProCode/Vip/VipType.aspx?menuId=6102");
            browser.FindElement(By.LinkText("02")).Click();
            browser.SwitchTo().Frame(Wait(() => browser.FindElements(By.CssSelector(".dlg-box iframe")).FirstOrDefault()));
            Assert.Equal("金卡会员", Wait(() => browser.FindElements(By.Id("txtTypeName")).Select(e => e.GetAttribute("value")).FirstOrDefault()));
            Assert.Equal("02", browser.FindElement(By.Id("txtVipTypeId")).GetAttribute("value"));
            browser.SwitchTo().DefaultContent();
        }

        /// <summary>营销方案 (VipMarkPlanInfo): 下一步 shows the plan's next step and opens 上一步, which goes back.</summary>
        [Fact]
        public void MarketingPlanStepsFollowNextAndBack()
        {
            Open(root + "ProCode/Vip/VipMarkPlanInfo.aspx?menuId=6301&operType=0&plan_no=");
            Assert.True(browser.FindElement(By.Id("divTab0")).Displayed);
            Assert.False(browser.FindElement(By.Id("ctl00_MPContent_btnBack")).Enabled);

            browser.FindElement(By.Id("ctl00_MPContent_btnForward")).Click();
            Wait(() => browser.FindElement(By.Id("divTab1")).Displayed);
            Assert.False(browser.FindElement(By.Id("divTab0")).Displayed);
            Assert.True(browser.FindElement(By.Id("ctl00_MPContent_btnBack")).Enabled);

            browser.FindElement(By.Id("ctl00_MPContent_btnBack")).Click();
            Wait(() => browser.FindElement(By.Id("divTab0")).Displayed);
            Assert.DoesNotContain(browser.Manage().Logs.GetLog(LogType.Browser), e => e.Level == LogLevel.Severe && e.Message.Contains("is not defined"));
        }

        /// <summary>积分规则 (ScoreRule): choosing the rule 按消费X元积1分 opens its amount and shuts the other rules' boxes.</summary>
        [Fact]
        public void ScoreRuleTypeOpensItsOwnBoxes()
        {
            Open(root + "ProCode/Vip/ScoreRule.aspx?menuId=6213");
            browser.FindElement(By.Id("rd1")).Click();
            Assert.True(browser.FindElement(By.Id("tb5")).Enabled);
            Assert.False(browser.FindElement(By.Id("tb6")).Enabled);
            Assert.Equal("1", browser.FindElement(By.Id("hidRDSel")).GetAttribute("value"));
        }

        /// <summary>积分转储值 (ScoreToSave): Enter in 本次使用积分 with no points is refused with the save's message.</summary>
        [Fact]
        public void PointsToStoredValueWithoutPointsIsRefusedOnEnter()
        {
            Open(root + "ProCode/Vip/ScoreToSave.aspx?menuId=6207");
            var points = browser.FindElement(By.Id("use_accnum"));
            points.Clear();
            points.SendKeys(Keys.Enter);
            Assert.Equal("本次使用积分不能为空，请重新输入！", Wait(() => Alert()));
        }

        /// <summary>储值充值 (ValueCardRecharge): the 会员信息 tab shows the member's block instead of 优惠赠送.</summary>
        [Fact]
        public void RechargeTabShowsItsBlock()
        {
            Open(root + "ProCode/Vip/ValueCardRecharge.aspx?menuId=6201");
            Assert.True(browser.FindElement(By.Id("divBlock1")).Displayed);
            browser.FindElement(By.Id("btnVipInfo")).Click();
            Assert.True(browser.FindElement(By.Id("divBlock2")).Displayed);
            Assert.False(browser.FindElement(By.Id("divBlock1")).Displayed);
        }
    }
}
