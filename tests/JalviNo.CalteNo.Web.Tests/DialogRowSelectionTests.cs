using System;
using System.Linq;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// A dialog's layer holds its opener's next steps until it closes (JS/Common.js's showModalDialog), and a list row's
    /// click chooses the row for 修改/删除 (data-selbox), in chromium on the running site.
    /// </summary>
    public class DialogRowSelectionTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public DialogRowSelectionTests(LoggedInBrowser logged) : base(logged)
        {
        }

        /// <summary>
        /// 积分规则单: a sheet's link opens the sheet in a layer and then queries the list; the layer stays open over the
        /// list, and closing it queries the list.
        /// </summary>
        [Fact]
        public void SheetLinkKeepsItsLayerOpenAndClosingItQueriesTheList()
        {
            Sql("insert into t_rm_vipscorerule_master (sheet_no, sheet_memo, begin_date, end_date, approve_flag, oper_date, oper_branch, vip_type, range_flag) " +
                "values ('VR90000001', 'dialog', '2026-01-01', '2026-12-31', '0', '" + DateTime.Today.ToString("yyyy-MM-dd") + "', '0000', '01', 'A')");
            Open(root + "ProCode/Vip/VipScoreRuleSheet.aspx?menuId=6216");
            browser.ExecuteScript("window.notQueried = true;");
            browser.ExecuteScript("arguments[0].click();", Wait(() => browser.FindElements(By.LinkText("VR90000001")).FirstOrDefault()));

            IWebElement layer = Wait(() => browser.FindElements(By.CssSelector(".dlg-box iframe")).FirstOrDefault());
            Assert.Contains("sheet_no=VR90000001", layer.GetAttribute("src"));
            System.Threading.Thread.Sleep(1500);
            Assert.True((bool)browser.ExecuteScript("return window.notQueried === true && document.querySelectorAll('.dlg-box').length === 1;"));

            browser.ExecuteScript("arguments[0].click();", browser.FindElement(By.CssSelector(".dlg-close")));
            Assert.True(Wait(() => (bool)browser.ExecuteScript("return window.notQueried === undefined && document.readyState === 'complete';")));
            Assert.Empty(browser.FindElements(By.CssSelector(".dlg-box")));
            AssertNoScriptError();
        }

        /// <summary>类别扣率: the row clicked is the one 删除 deletes (its branch and class reach hidCardID).</summary>
        [Fact]
        public void ClickedRateRowIsTheOneDeleted()
        {
            Sql("insert into t_bd_duduct_cls_set (branch_no, item_clsno, cls_rate) values ('0000', '01', 5), ('0000', '0101', 6)");
            Open(root + "ProCode/Rtm/DuductClsSet.aspx?menuId=4205");
            browser.FindElement(By.Id("ctl00_MPContent_btnQuery")).Click();
            IWebElement row = Wait(() => browser.FindElements(By.CssSelector("#ctl00_MPContent_gvVipInfoList tr")).FirstOrDefault(r => r.Text.Contains("0101")));
            row.FindElements(By.TagName("td"))[4].Click();
            Assert.StartsWith("0000&branch_name=", (string)browser.ExecuteScript("return _el('hidCardID').value;"));

            browser.FindElement(By.Id("ctl00_MPContent_btnDelete")).Click();
            Assert.Equal("删除成功!", Wait(() => Alert()));
            Assert.Equal("0", Sql("select count(*) from t_bd_duduct_cls_set where branch_no = '0000' and item_clsno = '0101'"));
            Assert.Equal("1", Sql("select count(*) from t_bd_duduct_cls_set where branch_no = '0000' and item_clsno = '01'"));
            AssertNoScriptError();
        }
    }
}
