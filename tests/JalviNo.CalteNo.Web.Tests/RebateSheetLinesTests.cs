using System.Linq;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>返利单's lines (FLSheet, B102): typed into the rows 新增页 gives, saved with the sheet and changed on its draft (#60).</summary>
    public class RebateSheetLinesTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public RebateSheetLinesTests(LoggedInBrowser logged) : base(logged)
        {
        }

        /// <summary>The sheet's 超过金额 and 返利金额 boxes, in the order of its rows.</summary>
        private string[] Lines()
        {
            return browser.FindElements(By.CssSelector("[id$='gvStandard'] input[type=text]")).Select(b => b.GetAttribute("value")).Where(v => v != "").ToArray();
        }

        /// <summary>
        /// B102 新增, 新增页, store 0001 and three lines typed: 保存 keeps them under the sheet's number, it reopens with them, and a
        /// 返利金额 changed on the draft is kept.
        /// </summary>
        [Fact]
        public void TypedLinesAreSavedAndAChangedOneIsKept()
        {
            // 保存 answers with its plain message, not with its 是否审核 prompt
            Sql("INSERT INTO t_sys_system (sys_var_id, sys_var_value) VALUES ('Prompt_approve', '0')");
            Open(root + "ProCode/Fim/FLSheetQuery.aspx?menuId=B102");
            Reloads(() => Click(Field("btnInsert")));
            Reloads(() => Click(Field("ImgPageInsert")));
            Click(Field("txtBranchNo_btnNO"));
            IntoLayer();
            Wait(() => browser.FindElements(By.CssSelector("#gvBaseCode td:nth-child(2)")).FirstOrDefault(c => c.Text.Trim() == "0001")).Click();
            browser.SwitchTo().DefaultContent();
            var boxes = browser.FindElements(By.CssSelector("[id$='gvStandard'] input[type=text]"));
            string[] typed = { "1000", "10", "2000", "25", "3000", "40" };
            for (int i = 0; i < typed.Length; i++)
            {
                boxes[i].SendKeys(typed[i]);
            }
            Assert.Equal("保存成功!", Press("btnSave"));
            string sheetNo = Value("ctl00_hidSheetNo");
            Assert.Equal("3", Sql("SELECT COUNT(*) FROM t_fm_recpay_fl_detail WHERE sheet_no = '" + sheetNo + "'"));

            string sheet = root + "ProCode/Fim/FLSheet.aspx?menuId=B102&SHEET_NO=" + sheetNo + "&general=";
            Open(sheet);
            Assert.Equal(new[] { "1000.0000", "10.0000", "2000.0000", "25.0000", "3000.0000", "40.0000" }, Lines());
            IWebElement returned = browser.FindElements(By.CssSelector("[id$='gvStandard'] input[type=text]"))[3];
            returned.Clear();
            returned.SendKeys("30");
            Assert.Equal("保存成功!", Press("btnSave"));
            Open(sheet);
            Assert.Equal("30.0000", Lines()[3]);
            AssertNoScriptError();
        }
    }
}
