/*
 * Drives the gift-certificate page in a logged-in browser. It opens the menu frame and inserts
 * certificate 0356 limited to goods. Then, for the class range and the brand range in turn, it
 * picks the range, adds code 01, saves, returns to the list and reopens the certificate to check
 * that the range was kept. Finally it writes a one-column xlsx of three goods numbers to the temp
 * folder and imports it under the goods range, expecting only the two known numbers to remain in
 * the grid.
 */
using System.IO;
using System.Linq;
using NPOI.XSSF.UserModel;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>礼券设置's 商品范围 from the menu, in chromium on the running site.</summary>
    public class GiftCertificateRangeTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public GiftCertificateRangeTests(LoggedInBrowser logged) : base(logged)
        {
        }

        /// <summary>
        /// A certificate limited to 类别 01 and then to 品牌 01 saves and reopens with them; 商品's 导入 of a sheet with two
        /// goods and an unknown number lists the two.
        /// </summary>
        [Fact]
        public void RangeOfClassThenBrandIsKeptAndImportListsTheSheetsGoods()
        {
            Open(root + "MainPage/MainFrame.aspx");
            // The menu link lives in the mainMenu frame, so the driver must enter that frame
            // before searching and return to the top document before entering mainContent.
            browser.SwitchTo().Frame("mainMenu");
            Click(Wait(() => browser.FindElements(By.XPath("//a[text()='礼券设置']")).FirstOrDefault()));
            browser.SwitchTo().DefaultContent();
            browser.SwitchTo().Frame("mainContent");
            // Matching on the id suffix tolerates the naming-container prefix the page puts before
            // the insert button's id.
            Click(Wait(() => browser.FindElements(By.CssSelector("[id$='_btnInsert']")).FirstOrDefault()));
            Wait(() => Field("txtDescrible"));
            // Each entry is split at '=' into a field name and its text; for example
            // "txtCertVal=10" types 10 into txtCertVal.
            foreach (string box in new[] { "txtCertCode=0356", "txtDescrible=范围券", "txtCertVal=10", "txtValidity=30" }) Type(box.Split('=')[0], box.Split('=')[1]);
            Click(Field("chkLimitGoods"));
            Click(Field("rdoHand"));
            foreach (string[] range in new[] { new[] { "1", "食品" }, new[] { "2", "自有品牌" } })
            {
                Click(Field("radLimitGoods_" + range[0]));
                // With the class or brand range selected, the import button must be disabled and
                // the grid must not show 食品; on the brand pass this proves that switching range
                // cleared the class row saved in the first pass.
                Assert.True(Wait(() => Field("radLimitGoods_" + range[0]).Selected && !Field("btnGoodsImport").Enabled && !Goods().Contains("食品")));
                Click(Field("btnGoodsAdd"));
                Wait(() => Field("gvGoodsList").FindElements(By.CssSelector("input[name$='txtCol0']")).FirstOrDefault()).SendKeys("01");
                Assert.Equal("保存成功！", Press("btnSave"));
                Click(Field("btnReturn"));
                Wait(() => browser.FindElements(By.LinkText("0356")).FirstOrDefault()).Click();
                Assert.Contains(range[1], Rows("gvGoodsList", range[1]));
                Assert.True(Field("radLimitGoods_" + range[0]).Selected);
            }
            string file = Path.Combine(Path.GetTempPath(), "gift-range-import.xlsx");
            var sheet = new XSSFWorkbook();
            var rows = sheet.CreateSheet("Sheet1");
            // Each value goes into column A of a new row at index PhysicalNumberOfRows, so the
            // rows land at 0, 1 and 2; the third number is the one the import should drop.
            foreach (string item in new[] { "690000000001", "690000000002", "699999999999" }) rows.CreateRow(rows.PhysicalNumberOfRows).CreateCell(0).SetCellValue(item);
            using (var stream = File.Create(file))
            {
                sheet.Write(stream);
            }
            Click(Field("radLimitGoods_0"));
            Assert.True(Wait(() => Field("btnGoodsImport").Enabled));
            Field("fileUploadItemNo").SendKeys(file);
            Assert.Equal("导入完成,无效的商品号会自动舍弃", Press("btnGoodsImport"));
            Assert.Contains("矿泉水", Rows("gvGoodsList", "牙刷"));
            // Only the two known numbers may remain, in the order of the sheet.
            Assert.Equal(new[] { "690000000001", "690000000002" }, Field("gvGoodsList").FindElements(By.CssSelector("input[name$='txtCol0']")).Select(i => i.GetAttribute("value")));
            AssertNoScriptError();
        }

        /// <summary>
        /// Joins the visible text of every element whose id ends in gvGoodsList; the result is
        /// empty when no such grid is on the page.
        /// </summary>
        private string Goods()
        {
            return string.Join("\n", browser.FindElements(By.CssSelector("[id$='gvGoodsList']")).Select(g => g.Text));
        }
    }
}
