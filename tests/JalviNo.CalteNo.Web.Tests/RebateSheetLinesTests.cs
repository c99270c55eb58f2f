using System.Linq;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>返利单's lines (FLSheet, B102): typed into the rows 新增页 gives, saved with the sheet and changed on its draft.</summary>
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

        /// <summary>Types the text into the sheet's box number index (超过金额 and 返利金额 by turns) and leaves it, which posts the cell.</summary>
        private void TypeCell(int index, string text)
        {
            browser.FindElements(By.CssSelector("[id$='gvStandard'] input[type=text]"))[index].SendKeys(text + Keys.Tab);
        }

        /// <summary>
        /// B102 新增, 新增页, a line refused before the store is chosen, store 0001 and three lines typed, a repeated 超过金额
        /// refused: 保存 keeps them under the sheet's number, it reopens with them, and a 返利金额 changed on the draft is kept.
        /// </summary>
        [Fact]
        public void TypedLinesAreSavedAndAChangedOneIsKept()
        {
            // 保存 answers with its plain message, not with its 是否审核 prompt
            Sql("INSERT INTO t_sys_system (sys_var_id, sys_var_value) VALUES ('Prompt_approve', '0')");
            Open(root + "ProCode/Fim/FLSheetQuery.aspx?menuId=B102");
            Reloads(() => Click(Field("btnInsert")));
            Reloads(() => Click(Field("ImgPageInsert")));
            TypeCell(0, "500");
            Assert.Equal("加盟店不能为空,请输入！", Wait(() => Alert()));
            PickCode("txtBranchNo", "0001");
            string[] typed = { "1000", "10", "2000", "25" };
            for (int i = 0; i < typed.Length; i++)
            {
                int index = i;
                Reloads(() => TypeCell(index, typed[index]));
            }
            TypeCell(4, "2000");
            Assert.Equal("同一张单中超过金额不能重复，请重新输入！", Wait(() => Alert()));
            Reloads(() => TypeCell(4, "3000"));
            Reloads(() => TypeCell(5, "40"));
            Assert.Equal("保存成功!", Press("btnSave"));
            string sheetNo = Value("ctl00_hidSheetNo");
            Assert.Equal("3", Sql("SELECT COUNT(*) FROM t_fm_recpay_fl_detail WHERE sheet_no = '" + sheetNo + "'"));

            string sheet = root + "ProCode/Fim/FLSheet.aspx?menuId=B102&SHEET_NO=" + sheetNo + "&general=";
            Open(sheet);
            Assert.Equal(new[] { "1000.0000", "10.0000", "2000.0000", "25.0000", "3000.0000", "40.0000" }, Lines());
            Reloads(() => TypeCell(3, Keys.Control + "a" + Keys.Null + "30"));
            Assert.Equal("保存成功!", Press("btnSave"));
            Open(sheet);
            Assert.Equal("30.0000", Lines()[3]);
            AssertNoScriptError();
        }
    }
}
