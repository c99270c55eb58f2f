using System.Linq;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// The pickers (CommonPage/UCBaseCode, CommonPage/UCBranchNo) in chromium, on the site as 021_JalviNo/run-site.sh starts
    /// it, logged in as operator 1001 of the head office (trade type 0).
    /// </summary>
    public class PickerAddTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public PickerAddTests(LoggedInBrowser logged) : base(logged)
        {
        }

        /// <summary>
        /// The item form's class box (type ItemCls) and brand box (type TrandMark), as the item form (SupplierInput) opens
        /// their picker: its 新增 opens the class editor (ItemClass) and the brand editor (ItemBrand) in a layer.
        /// </summary>
        [Theory]
        [InlineData("ItemCls", "txtClsNo")]
        [InlineData("TrandMark", "txtBrandNo")]
        public void ClassAndBrandPickersOfTheItemFormOpenTheirEditorsFromNew(string type, string editorField)
        {
            Open(root + "CommonPage/UCBaseCode.aspx?UCBaseType=" + type + "&PageName=SupplierInput&HidButtonID=&FilterCondition=&txtShow=s&txtNO=n&txtName=m");
            browser.FindElement(By.Id("btnInsert")).Click();
            browser.SwitchTo().Frame(Wait(() => browser.FindElements(By.CssSelector(".dlg-box iframe")).FirstOrDefault()));
            Assert.NotNull(Wait(() => browser.FindElements(By.Id(editorField)).FirstOrDefault()));
            browser.SwitchTo().DefaultContent();
            AssertNoScriptError();
        }

        /// <summary>
        /// 采购向导 (PurchaseGuide) in 手工输入: its store box (type Branch) opens the store picker, which lists the stores and
        /// not the warehouses; the store picked is the box's.
        /// </summary>
        [Fact]
        public void PurchaseGuideStorePickerListsStores()
        {
            Open(root + "ProCode/Pur/PurchaseGuide.aspx?menuId=2201");
            browser.FindElement(By.CssSelector("input[type=radio][value='手工输入']")).Click();
            Wait(() => browser.FindElements(By.Id("ctl00_MPContent_txtBranchNo_btnNO")).FirstOrDefault()).Click();
            browser.SwitchTo().Frame(Wait(() => browser.FindElements(By.CssSelector(".dlg-box iframe")).FirstOrDefault()));
            var rows = Wait(() => browser.FindElements(By.CssSelector("#gvBaseCode tr")).Count > 1 ? browser.FindElements(By.CssSelector("#gvBaseCode tr")) : null);
            var numbers = rows.Skip(1).Select(r => r.FindElements(By.TagName("td"))).Where(c => c.Count > 1).Select(c => c[1].Text.Trim()).ToList();
            Assert.Contains("0001", numbers);
            Assert.DoesNotContain("000101", numbers);
            rows.Skip(1).First(r => r.FindElements(By.TagName("td"))[1].Text.Trim() == "0001").Click();
            browser.SwitchTo().DefaultContent();
            Assert.Equal("0001", Wait(() => browser.FindElement(By.Id("ctl00_MPContent_txtBranchNo_txtNO")).GetAttribute("value") == "0001" ? "0001" : null));
            AssertNoScriptError();
        }
    }
}
