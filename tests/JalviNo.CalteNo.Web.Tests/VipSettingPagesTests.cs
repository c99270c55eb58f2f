/*
 * Drives the member settings pages in one logged-in browser that the class fixture shares across
 * tests. Each test opens a page by its menu id, then fills its controls by typing, clicking or
 * script. It presses a button and checks the alert text that Press returns. It then reads the
 * page, a grid or the database back to prove the change held. Tests that enter a frame switch back
 * to the default content, so the next test starts from the top page.
 */
using System;
using System.Linq;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// The member settings pages: 会员卡设置 (6105), 储值设置 (6106), 会员升级 (6108), 换卡 (6109), 会员日设置 (6111) and
    /// a menu page's 关闭, in chromium on the running site.
    /// </summary>
    public class VipSettingPagesTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public VipSettingPagesTests(LoggedInBrowser logged) : base(logged)
        {
        }

        [Fact]
        public void CardSettingChoicesAreKeptAfterReopening()
        {
            Open(root + "ProCode/Vip/VipCardSetting.aspx?menuId=6105");
            // The four selects are set by script rather than by choosing options, and the save
            // must keep exactly these values.
            browser.ExecuteScript("_el('ddlCardType').value = 'IC'; _el('ddlIcwType').value = 'MW'; _el('ddlConc').value = 'COM2'; _el('ddlIcType').value = 'M1';");
            Assert.Equal("保存成功!", Press("btnSave"));

            Open(root + "ProCode/Vip/VipCardSetting.aspx?menuId=6105");
            // Reopening reloads the page from the server. The four values are read in the order
            // they were set and joined with spaces, so any one lost choice changes the compared
            // string.
            Assert.Equal("IC MW COM2 M1", browser.ExecuteScript("return ['ddlCardType', 'ddlIcwType', 'ddlConc', 'ddlIcType'].map(function (id) { return _el(id).value; }).join(' ');"));
            AssertNoScriptError();
        }

        [Fact]
        public void StoredValueSettingSavesWithTheGrantReminderEmptyAndDeletesTheChosenTier()
        {
            Open(root + "ProCode/Vip/SaveCardSetting.aspx?menuId=6106");
            // The grant reminder amount starts disabled, which is the empty state this save
            // depends on.
            Assert.False(Field("txtSavingGrantAmt").Enabled);
            foreach (string points in new[] { "400", "700" })
            {
                Type("txtScore", points);
                Type("txtSavValue", "40");
                Click(Field("btnAdd"));
                // The grid shows points with four decimals, so the test waits for 400 as 400.0000
                // before it adds the next tier.
                Rows("gv1", points + ".0000");
            }
            // Choosing the 400 tier and deleting it must leave the 700 tier, still labelled 积分.
            ChooseRow("gv1", "400.0000");
            Click(Field("btnDel"));
            Assert.Contains("700.0000", Rows("gv1", "400.0000", true));
            Assert.Contains("积分", Rows("gv1", "700.0000"));

            Type("txtDayLimit", "100");
            Type("txtMonthLimit", "1000");
            Assert.StartsWith("保存成功!", Press("btnSave"));
            // The month limit is read straight from the system table and comes back with two
            // decimals: 1000 becomes 1000.00.
            Assert.Equal("1000.00", Sql("select sys_var_value from t_sys_system where sys_var_id = 'vip_month_limit'"));
            AssertNoScriptError();
        }

        /// <summary>储值设置 (6106): a 储值最高限制 that is not a number is refused by 保存 with its failure alert.</summary>
        [Fact]
        public void StoredValueSettingWithAnUnreadableLimitAlertsTheFailure()
        {
            Open(root + "ProCode/Vip/SaveCardSetting.aspx?menuId=6106");
            Type("txtDayLimit", "100");
            Type("txtMonthLimit", "1000");
            Type("txtSavLimitAmt", "abc");
            Assert.StartsWith("保存失败!", Press("btnSave"));
            AssertNoScriptError();
        }

        [Fact]
        public void LevelChosenInTheGridIsSavedAndTheOtherLevelKeepsItsThreshold()
        {
            Open(root + "ProCode/Vip/VipUpgrade.aspx?menuId=6108");
            foreach (var level in new[] { Tuple.Create("普通会员", "1000"), Tuple.Create("金卡会员", "3000") })
            {
                // Each level is chosen in the grid before its threshold is typed, so the save
                // applies to that row: 普通会员 gets 1000, then 金卡会员 gets 3000.
                ChooseRow("gvList", level.Item1);
                Type("txtjifen", level.Item2);
                Assert.Equal("保存成功", Press("btnOK"));
                Rows("gvList", level.Item2 + ".0000");
            }
            // The rows text is taken once 3000.0000 shows. Matching 普通会员 with 1000.0000 in that
            // same text proves the second save left the first level's threshold alone.
            Assert.Matches("01 普通会员 +1000.0000", Rows("gvList", "3000.0000"));
            AssertNoScriptError();
        }

        [Fact]
        public void NewCardQueryChangesTheCardAndShowsItsLevel()
        {
            // A spare card with status 0 is inserted as the replacement. V0001 is the card being
            // changed.
            Sql("insert into t_rm_vip_info (card_id, card_no, card_type, vip_name, card_status, branch_no, residual_amt) values ('V0109', 'V0109', '01', '新卡', '0', '0000', '0')");
            Open(root + "ProCode/Vip/CardChange.aspx?menuId=6109");
            browser.ExecuteScript("_el('txtVipInfoNO_txtNO').value = 'V0001';");
            Click(Field("btnQuery"));
            // Wait keeps polling while the lambda gives null, so an empty cardtype means the query
            // has not filled the form yet.
            Assert.Equal("普通会员", Wait(() => Field("cardtype").GetAttribute("value") == "" ? null : Field("cardtype").GetAttribute("value")));
            Type("txtCondition2", "V0109");
            Assert.Equal("操作成功,新卡ID为[V0109]!", Press("btnQuery2"));
            // After the change, the old card's status field reads 作废.
            Assert.Equal("作废", Field("card_status").GetAttribute("value"));
            AssertNoScriptError();
        }

        [Fact]
        public void ClassPickedForMemberDayGetsADiscountRow()
        {
            Open(root + "ProCode/Vip/VipDaySet.aspx?menuId=6111");
            Click(Field("radVipDayY"));
            // The class button is polled until it is enabled, since choosing 是 is what enables it.
            Click(Wait(() => Field("btnSelCls").Enabled ? Field("btnSelCls") : null));
            // The class picker is an iframe inside .dlg-box. The third cell of the 日用品 row is
            // clicked inside it, then control returns to the page to read gvClsList.
            browser.SwitchTo().Frame(Wait(() => browser.FindElements(By.CssSelector(".dlg-box iframe")).FirstOrDefault()));
            Wait(() => browser.FindElements(By.CssSelector("[id$='gvItemList'] tr")).FirstOrDefault(r => r.Text.Contains("日用品"))).FindElements(By.TagName("td"))[2].Click();
            browser.SwitchTo().DefaultContent();
            Assert.Contains("02 日用品", Rows("gvClsList", "日用品"));
            AssertNoScriptError();
        }

        /// <summary>A menu page's 关闭 (window.close() in the main frame's content frame) takes the content frame home.</summary>
        [Fact]
        public void MenuPageCloseTakesTheContentFrameHome()
        {
            Open(root + "MainPage/MainFrame.aspx");
            browser.ExecuteScript("AddMenu('6116', '会员营销设置', arguments[0]);", root + "ProCode/Vip/VipMarkSetting.aspx?menuId=6116");
            browser.SwitchTo().Frame("mainContent");
            // btnClose is looked up inside the mainContent frame, which AddMenu has just loaded
            // with the marketing settings page.
            Click(Wait(() => browser.FindElements(By.Id("btnClose")).FirstOrDefault()));
            browser.SwitchTo().DefaultContent();
            // The frame's href is read by script from the parent document and polled until it ends
            // with Home.aspx.
            Func<string> content = () => (string)browser.ExecuteScript("return document.getElementById('mainContent').contentWindow.location.href;");
            Assert.EndsWith("MainPage/Home.aspx", Wait(() => content().EndsWith("Home.aspx") ? content() : null));
        }
    }
}
