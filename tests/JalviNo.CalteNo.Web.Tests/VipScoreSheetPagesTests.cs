using System.Linq;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// 积分规则单 (6216), 积分赠送单 (6217) and 积分规则 (6213) in chromium on the running site.
    /// </summary>
    public class VipScoreSheetPagesTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public VipScoreSheetPagesTests(LoggedInBrowser logged) : base(logged)
        {
        }

        /// <summary>The control with exactly this id (a code box's own parts end in _btnNO too).</summary>
        private IWebElement Control(string id)
        {
            return browser.FindElement(By.Id(id));
        }

        /// <summary>Goes into the layer of the list's editor, once its page is loaded anew.</summary>
        private void Editor()
        {
            browser.SwitchTo().DefaultContent();
            browser.SwitchTo().Frame(Wait(() => browser.FindElements(By.CssSelector(".dlg-box iframe")).FirstOrDefault()));
            Wait(() => (bool)browser.ExecuteScript("return window.notPosted === undefined && document.readyState === 'complete' && !!document.getElementById('btnNO');"));
        }

        /// <summary>Clicks the editor's control and waits until the editor is loaded again.</summary>
        private void Post(string id)
        {
            browser.ExecuteScript("window.notPosted = true;");
            Click(Control(id));
            Editor();
        }

        /// <summary>Opens the picker of the editor's button, ticks the rows of the codes and confirms (back in the editor).</summary>
        private void Pick(string button, string grid, params string[] codes)
        {
            Click(Control(button));
            browser.SwitchTo().Frame(Wait(() => browser.FindElements(By.CssSelector(".dlg-box iframe")).FirstOrDefault()));
            Wait(() => browser.FindElements(By.CssSelector("#" + grid + " input[type=checkbox]")).Any());
            foreach (IWebElement row in browser.FindElements(By.CssSelector("#" + grid + " tr")).Where(r => r.FindElements(By.TagName("td")).Any(c => codes.Contains(c.Text.Trim()))))
            {
                Click(row.FindElement(By.CssSelector("input[type=checkbox]")));
            }
            Click(Control("btnOK"));
            browser.SwitchTo().ParentFrame();
        }

        /// <summary>
        /// A sheet of store 0001 and two picked goods, the first deleted with 删除行 (the row clicked), is saved, and 审核 on the
        /// list approves the row clicked there, whose 审核标志 then reads 1.
        /// </summary>
        [Theory]
        [InlineData("VipScoreRuleSheet", "6216", "t_rm_vipscorerule")]
        [InlineData("VipScoreGiftSheet", "6217", "t_rm_vipscoregift")]
        public void SheetOfPickedStoreAndGoodsIsSavedAndApprovedFromItsList(string list, string menuId, string table)
        {
            Open(root + "ProCode/Vip/" + list + ".aspx?menuId=" + menuId);
            Click(Control("btnInsert"));
            Editor();
            Pick("btnNO", "gvList", "0001");
            Assert.Equal("0001", Control("txtBranchList").GetAttribute("value"));
            Post("radI");
            Pick("ImgGridMore", "gvItemList", "690000000001", "690000000005");
            Assert.True(Wait(() => Control("gvList").Text.Contains("矿泉水礼盒")));

            Click(Control("gvList").FindElements(By.CssSelector("tr"))[1].FindElement(By.TagName("td")));
            Post("ImgGridDelete");
            Assert.DoesNotContain("690000000001", browser.FindElements(By.CssSelector("#gvList input")).Select(b => b.GetAttribute("value")));
            browser.ExecuteScript("document.querySelectorAll('#gvList input[name$=txtCol3]').forEach(function (b) { b.value = '2'; });"
                + "if (window.txtBuyAmt) { txtBuyAmt.value = '100'; txtGiftScore.value = '10'; }");
            Click(Control("btnSave"));
            Assert.Equal("保存成功!", Wait(() => Alert()));
            string sheetNo = Sql("select sheet_no from " + table + "_master");
            Assert.Equal("1", Sql("select count(*) from " + table + "_detail where sheet_no = '" + sheetNo + "'"));
            Assert.Equal("690000000005", Sql("select var_code from " + table + "_detail where sheet_no = '" + sheetNo + "'"));

            Click(Control("btnCloseSave"));
            browser.SwitchTo().DefaultContent();
            IWebElement row = Wait(() => browser.FindElements(By.CssSelector("#gvSheetQuery tr")).FirstOrDefault(r => r.Text.Replace("-", "").Contains(sheetNo)));
            Click(row.FindElements(By.TagName("td"))[3]);
            Click(Control("btnApprove"));
            Assert.Equal("审核成功！", Wait(() => Alert()));
            Assert.Equal("1", Wait(() => browser.FindElements(By.CssSelector("#gvSheetQuery tr")).Select(r => r.FindElements(By.TagName("td")))
                .Where(c => c.Count > 6 && c[0].Text.Replace("-", "") == sheetNo).Select(c => c[6].Text).FirstOrDefault(f => f == "1")));
            AssertNoScriptError();
        }

        /// <summary>The grid's text, once it holds text.</summary>
        private string Text(string grid, string text)
        {
            return Wait(() => browser.FindElements(By.Id(grid)).Select(g => g.Text).FirstOrDefault(t => t.Contains(text)));
        }

        /// <summary>积分规则: the class and brand grids have their headers, and brand 01's row is named after the brand.</summary>
        [Fact]
        public void ClassAndBrandRowsShowHeadersAndTheirOwnNames()
        {
            Open(root + "ProCode/Vip/ScoreRule.aspx?menuId=6213");
            browser.ExecuteScript("document.getElementById('ProType_txtShow').value = '01'; document.getElementById('txtProMoney').value = '10';");
            Click(Control("btnAdd1"));
            Assert.StartsWith("类别编码 类别名称 消费金额 积分\n01 食品", Text("gv1", "食品"));

            Click(Control("rd9"));
            browser.ExecuteScript("document.getElementById('txtPP_txtShow').value = '01'; document.getElementById('txtPPMoney').value = '10';");
            Click(Control("btnAdd3"));
            Assert.StartsWith("品牌编码 品牌名称 消费金额 积分\n01 自有品牌", Text("gv3", "自有品牌"));
            AssertNoScriptError();
        }
    }
}
