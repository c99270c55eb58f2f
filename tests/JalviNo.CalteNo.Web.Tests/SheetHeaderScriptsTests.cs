using System.Linq;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// The sheet master's scripts after a save and its header's 新增, 删除 and 返回 on 返利单, and 返回 of 组合商品's
    /// editor.
    /// </summary>
    public class SheetHeaderScriptsTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public SheetHeaderScriptsTests(LoggedInBrowser logged) : base(logged)
        {
        }

        /// <summary>The address of the 返利单 sheetNo.</summary>
        private string Sheet(string sheetNo)
        {
            return root + "ProCode/Fim/FLSheet.aspx?menuId=B102&SHEET_NO=" + sheetNo + "&general=";
        }

        /// <summary>Opens the 返利单 draft sheetNo, written with one line.</summary>
        private void OpenDraft(string sheetNo)
        {
            Sql("INSERT INTO t_fm_recpay_fl_master (sheet_no, trans_no, branch_no, customer_no, approve_flag, order_status, oper_id, oper_date, begin_date, end_date) "
                + "VALUES ('" + sheetNo + "', 'FL', '0000', '0001', '0', '0', '1001', GETDATE(), '2033-01-01', '2033-01-31');"
                + "INSERT INTO t_fm_recpay_fl_detail (sheet_no, branch_no, total_amt, return_amt) VALUES ('" + sheetNo + "', '0001', 1000, 10)");
            Open(Sheet(sheetNo));
        }

        /// <summary>
        /// 保存 on a draft shows its message with the 是否审核 prompt, whose OK approves the sheet; opened again from B102's
        /// list, the approved sheet shows its number, line and 审核人, with 打印 enabled and 保存, 审核 and 删除 disabled.
        /// </summary>
        [Fact]
        public void SaveShowsItsMessageAndThePromptToApprove()
        {
            OpenDraft("FL000260600001");
            Assert.Equal("保存成功!\n是否审核该单据？", Press("btnSave"));
            Assert.Equal("审核成功!", Wait(() => Alert()));
            Assert.Equal("1", Sql("SELECT approve_flag FROM t_fm_recpay_fl_master WHERE sheet_no = 'FL000260600001'"));
            AssertNoScriptError();

            Open(root + "ProCode/Fim/FLSheetQuery.aspx?menuId=B102");
            Reloads(() => Click(Field("btnQuery")));
            // the list shows the number with dashes
            Wait(() => browser.FindElements(By.CssSelector("[id$='gvSheetQuery'] a")).FirstOrDefault(a => a.Text.Replace("-", "") == "FL000260600001")).Click();
            Assert.Equal("FL000260600001", Wait(() => browser.Url.Contains("FLSheet.aspx") ? Value("ctl00_txtSheetNo").Replace("-", "") : null));
            Assert.Contains("1000.0000", browser.FindElement(By.CssSelector("[id$='gvStandard']")).GetAttribute("innerHTML"));
            Assert.NotEqual("", Value("ctl00_txtConfirmMan"));
            Assert.True(Field("btnPrint").Enabled);
            Assert.DoesNotContain(new[] { "btnSave", "btnApprove", "btnDeleteSheet" }, b => Field(b).Enabled);
            AssertNoScriptError();
        }

        /// <summary>返回 opens the 返利单 list, 新增 a blank sheet, 删除 deletes the draft and opens a blank sheet.</summary>
        [Fact]
        public void HeaderReturnsInsertsAndDeletes()
        {
            OpenDraft("FL000260600002");
            Click(Field("btnReturn"));
            Assert.True(Wait(() => browser.Url.Contains("/ProCode/Fim/FLSheetQuery.aspx?menuId=B102") && browser.FindElements(By.CssSelector("[id$='gvSheetQuery']")).Any()));
            Open(Sheet("FL000260600002"));
            Click(Field("btnInsert"));
            Assert.Equal("", Wait(() => browser.Url.Contains("FLSheet.aspx?menuId=B102&SHEET_NO=&") ? Value("ctl00_txtSheetNo") : null));
            Open(Sheet("FL000260600002"));
            Assert.Equal("删除成功!", Press("btnDeleteSheet"));
            Assert.True(Wait(() => browser.Url.Contains("FLSheet.aspx?menuId=B102&SHEET_NO=&")));
            Assert.Equal("0", Sql("SELECT COUNT(*) FROM t_fm_recpay_fl_master WHERE sheet_no = 'FL000260600002'"));
            AssertNoScriptError();
        }

        /// <summary>组合商品 (1103): 返回 in the editor opened from a 货号 link opens the 组合商品 list.</summary>
        [Fact]
        public void ComposeEditorReturnsToTheList()
        {
            Open(root + "ProCode/Bas/ItemCompose.aspx?menuId=1103");
            Row("gvSheetQuery", "矿泉水礼盒").FindElement(By.TagName("a")).Click();
            Wait(() => browser.Url.Contains("ItemComposeInput") && browser.FindElements(By.Id("btnReturn")).Any());
            Click(Field("btnReturn"));
            Assert.Contains("矿泉水礼盒", Wait(() => browser.Url.EndsWith("/ProCode/Bas/ItemCompose.aspx?menuId=1103") ? Rows("gvSheetQuery", "矿泉水礼盒") : null));
            AssertNoScriptError();
        }
    }
}
