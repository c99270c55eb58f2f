using System.Linq;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// 积分兑换商品, 积分规则 and 营销方案 (会员分组营销) in chromium on the running site (issues 43 and 44).
    /// </summary>
    public class VipPointsRulePagesTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public VipPointsRulePagesTests(LoggedInBrowser logged) : base(logged)
        {
        }

        /// <summary>积分兑换商品: V0002's gift list answers (its stock_type), and the ticked gift is bought with 100 of its points.</summary>
        [Fact]
        public void MembersPointsBuyTheTickedGift()
        {
            Open(root + "ProCode/Vip/ScoreToGoods.aspx?menuId=6208");
            browser.FindElement(By.Id("txtCondition")).SendKeys("V0002");
            Click(browser.FindElement(By.Id("btnQuery")));
            Click(Wait(() => browser.FindElements(By.CssSelector("#gvList td input[type=checkbox]")).FirstOrDefault()));
            Click(browser.FindElement(By.Id("cbGoods")));
            Click(browser.FindElement(By.Id("btnScore")));
            Assert.Equal("操作成功！", Wait(() => Alert()));
            Assert.Equal("100", Sql("select cast(dec_num as int) from t_rm_vip_info where card_id = 'V0002'"));
            Assert.Equal("690000000001", Sql("select item_no from t_rm_vip_good_flow where card_id = 'V0002'"));
            AssertNoScriptError();
        }

        /// <summary>积分规则: a day list with an empty entry is refused with its message (the week script has a key of its own).</summary>
        [Fact]
        public void DayListWithAnEmptyEntryGivesItsMessage()
        {
            Open(root + "ProCode/Vip/ScoreRule.aspx?menuId=6213");
            Click(browser.FindElement(By.Id("Radio8")));
            browser.ExecuteScript("document.getElementById('tb2').value = '1,,15';");
            Click(browser.FindElement(By.Id("btnSave")));
            Assert.Equal("每月第几天倍数积分：逗号前后没有设置天数，请重新设置！", Wait(() => Alert()));
        }

        /// <summary>积分规则: a class row is added only with a class code that exists (IsExistCode).</summary>
        [Fact]
        public void UnknownClassCodeIsRefusedAndAKnownOneAdded()
        {
            Open(root + "ProCode/Vip/ScoreRule.aspx?menuId=6213");
            browser.FindElement(By.Id("ProType_txtShow")).SendKeys("ZZ99");
            browser.FindElement(By.Id("txtProMoney")).SendKeys("10");
            Click(browser.FindElement(By.Id("btnAdd1")));
            Assert.Equal("商品类别[ZZ99]不存在，请重新选择！", Wait(() => Alert()));

            browser.ExecuteScript("document.getElementById('ProType_txtNO').value = ''; document.getElementById('ProType_txtShow').value = '0101';");
            Click(browser.FindElement(By.Id("btnAdd1")));
            Assert.True(Wait(() => browser.FindElement(By.Id("gv1")).Text.Contains("饮料")));
            Assert.Equal("0", Sql("select count(*) from t_rm_vip_set where vip_item_cls = 'ZZ99'"));
            Assert.Equal("1", Sql("select count(*) from t_rm_vip_set where jf_type = '4' and vip_item_cls = '0101'"));
        }

        /// <summary>
        /// 营销方案, 会员分组营销: the groups come from GetAllGroups, the ticked one is the plan's hidMkGroups across a postback;
        /// the save stays behind the member marketing licence, which refuses it here.
        /// </summary>
        [Fact]
        public void GroupPlanTakesTheTickedGroups()
        {
            string group = Sql("select flow_id from t_vip_marketing_group_master where group_name = '沉睡会员'");
            Open(root + "ProCode/Vip/VipMarkPlanInfo.aspx?operType=1&menuId=6301");
            browser.ExecuteScript("arguments[0].value = '分组测试';", Field("plan_name"));
            Click(Field("market_group"));
            Click(Wait(() => browser.FindElements(By.CssSelector("#divMkGroups input")).ElementAtOrDefault(1)));
            Assert.Equal(group, Field("hidMkGroups").GetAttribute("value"));

            Click(Field("btnForward"));
            Assert.True(Wait(() => Field("tabsIndex").GetAttribute("value") == "1"));
            Assert.Equal(new[] { false, true }, browser.FindElements(By.CssSelector("#divMkGroups input")).Select(b => b.Selected));
            Click(Field("btnSave"));
            Assert.StartsWith("会员营销模块未注册", Wait(() => Alert()));
            Assert.Equal("0", Sql("select count(*) from t_vip_mk_plan_master"));
            AssertNoScriptError();
        }
    }
}
