using System.Linq;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>商品成分 (1104) lists the 混售商品 (combine_sta A), with their components where they have them.</summary>
    public class ItemElementListTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public ItemElementListTests(LoggedInBrowser logged) : base(logged)
        {
            browser.SwitchTo().DefaultContent();
        }

        /// <summary>新增商品 saves a 普通商品, or a 混售商品 (商品属性's change posts the page back first).</summary>
        private void SaveItem(string itemNo, string name, bool mixed)
        {
            Open(root + "ProCode/Bas/BasItemImput.aspx?type=1&menuId=1106");
            if (mixed)
            {
                Reloads(Field("ddlItemType").FindElement(By.CssSelector("option[value='A']")).Click);
            }
            Field("txtItemNo").SendKeys(itemNo);
            Field("txtItemName").SendKeys(name);
            Field("txtSubNo").SendKeys("S" + itemNo);
            browser.ExecuteScript("_el('txtItemCls_txtNO').value = '0101'; _el('txtSupNo_txtNO').value = '0001'; _el('txtBranch_txtNO').value = '01';");
            Assert.Equal("保存成功!", Press("btnSave"));
        }

        /// <summary>
        /// An item saved as 混售商品 is listed without components; its link opens 混售商品编辑, where two items picked by
        /// 选择商品 are saved; listed again it shows them, and its link opens them.
        /// </summary>
        [Fact]
        public void NewMixedItemGetsItsFirstComponentsThroughItsLink()
        {
            SaveItem("C5702", "成分乙", false);
            SaveItem("M5701", "混售主品", true);
            Open(root + "ProCode/Bas/ItemElementSet.aspx?menuId=1104");
            Click(Wait(() => browser.FindElements(By.LinkText("M5701")).FirstOrDefault()));
            IntoLayer();
            Click(Field("btnItems"));
            IntoLayer();
            foreach (string itemNo in new[] { "690000000001", "C5702" })
            {
                Click(Row("gvItemList", itemNo).FindElement(By.CssSelector("input[type=checkbox]")));
            }
            Click(Field("btnOK"));
            browser.SwitchTo().ParentFrame();
            Rows("gvStandard", "成分乙");
            Assert.Equal("保存成功！", Press("btnSave"));

            Open(root + "ProCode/Bas/ItemElementSet.aspx?menuId=1104");
            Assert.Contains("M5701 混售主品 ALL C5702 成分乙", Rows("gvSheetQuery", "C5702"));
            Click(browser.FindElements(By.LinkText("M5701")).First());
            IntoLayer();
            Assert.Contains("矿泉水", Rows("gvStandard", "成分乙"));
            AssertNoScriptError();
        }
    }
}
