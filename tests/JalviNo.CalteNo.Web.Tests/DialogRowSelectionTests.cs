/*
 * Browser tests that share one logged-in browser and drive pages on the running site through the
 * BrowserPageTests helpers. The first test marks the window with notQueried before opening a
 * sheet's layer. That marker survives only until the page loads anew, so it shows whether the list
 * was queried while the layer stayed open. The other tests seed rows with Sql and click a cell of
 * one row. They then press 删除 and check by SQL count that the clicked row is gone and a neighbour
 * stays.
 */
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
            // The click is dispatched from script on the element itself, not through Selenium's
            // pointer.
            browser.ExecuteScript("arguments[0].click();", Wait(() => browser.FindElements(By.LinkText("VR90000001")).FirstOrDefault()));

            IWebElement layer = Wait(() => browser.FindElements(By.CssSelector(".dlg-box iframe")).FirstOrDefault());
            Assert.Contains("sheet_no=VR90000001", layer.GetAttribute("src"));
            // There is no event that marks a query not happening, so a fixed pause gives a
            // premature query time to reload the page before the marker is checked.
            System.Threading.Thread.Sleep(1500);
            Assert.True((bool)browser.ExecuteScript("return window.notQueried === true && document.querySelectorAll('.dlg-box').length === 1;"));

            browser.ExecuteScript("arguments[0].click();", browser.FindElement(By.CssSelector(".dlg-close")));
            // Closing the layer must reload the page, which drops the marker; readyState
            // 'complete' waits for that load to finish.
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
            // This is the row of class 0101, not the 01 row seeded beside it.
            IWebElement row = Wait(() => browser.FindElements(By.CssSelector("#ctl00_MPContent_gvVipInfoList tr")).FirstOrDefault(r => r.Text.Contains("0101")));
            // The fifth cell (index 4) is clicked, so the choice comes from the row's click and
            // not from a link or box.
            row.FindElements(By.TagName("td"))[4].Click();
            // hidCardID starts with the clicked row's branch, so the key 删除 will use is that
            // row's.
            Assert.StartsWith("0000&branch_name=", (string)browser.ExecuteScript("return _el('hidCardID').value;"));

            browser.FindElement(By.Id("ctl00_MPContent_btnDelete")).Click();
            Assert.Equal("删除成功!", Wait(() => Alert()));
            Assert.Equal("0", Sql("select count(*) from t_bd_duduct_cls_set where branch_no = '0000' and item_clsno = '0101'"));
            // The 01 row must survive, which shows the delete used the clicked row and not the
            // first one.
            Assert.Equal("1", Sql("select count(*) from t_bd_duduct_cls_set where branch_no = '0000' and item_clsno = '01'"));
            AssertNoScriptError();
        }

        /// <summary>会员档案, 门店商品价格, 门店配送商品 and 会计科目: the row clicked is the one 删除 deletes (its key reaches the key box).</summary>
        [Fact]
        public void ClickedListRowIsTheOneDeleted()
        {
            Sql("insert into t_pc_branch_price_extend (branch_no, item_no, sale_min_price, sale_max_price) values ('0001', '690000000002', 5, 50)");
            Sql("insert into t_pc_branch_price_extend (branch_no, item_no, dm_min_vol, dm_max_vol) values ('0001', '690000000001', 5, 50)");
            Sql("insert into t_bd_payment_info (pay_way, pay_flag, pay_name, rate, acc_flag, jf_flag, jk_flag) values ('ZZ', '0', '测试科目', 1, '0', '0', '0')");
            // Each entry holds the page under ProCode, its grid id, the text of the row to click,
            // and a count query that must reach 0.
            foreach (string[] list in new[]
            {
                new[] { "Vip/VipInfo.aspx?menuId=6101", "gvVipInfoList", "V0048", "select count(*) from t_rm_vip_info where card_id = 'V0048'" },
                new[] { "Bas/BranchItemPriceSet.aspx?menuId=1205", "gvVipInfoList", "牙刷", "select count(*) from t_pc_branch_price_extend where item_no = '690000000002'" },
                new[] { "Dcm/BranchItemDcmSet.aspx?menuId=5103", "gvVipInfoList", "矿泉水", "select count(*) from t_pc_branch_price_extend where item_no = '690000000001'" },
                new[] { "Bas/AccountingCode.aspx?menuId=1102", "gvItemFabric", "测试科目", "select count(*) from t_bd_payment_info where pay_way = 'ZZ'" }
            })
            {
                Open(root + "ProCode/" + list[0]);
                // Only pages that have a query button get it pressed; FindElements yields nothing
                // on the others.
                browser.FindElements(By.Id("ctl00_MPContent_btnQuery")).ToList().ForEach(Click);
                Row(list[1], list[2]).FindElements(By.TagName("td"))[3].Click();
                string said = Press("btnDelete");
                // When Press returned the confirmation prompt, the result is read from the alert
                // that follows it; otherwise Press's own text is the result.
                Assert.StartsWith("删除成功", said == "确认删除本条记录吗?" ? Wait(() => Alert()) : said);
                Assert.Equal("0", Sql(list[3]));
            }
            AssertNoScriptError();
        }
    }
}
