using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// 商品更新清单 (1312): 新增, 修改, 复制 and the 货号 link open the item editor (BasItemImput) in a layer, and once the
    /// layer closes the list shows what its save changed, in chromium on the running site.
    /// </summary>
    public class ItemUpdateListEditorTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public ItemUpdateListEditorTests(LoggedInBrowser logged) : base(logged)
        {
            browser.SwitchTo().DefaultContent();
        }

        /// <summary>Saves the item in the editor's layer (brand and supplier as their pickers fill them), closes the layer and waits until the list shows the text.</summary>
        private void SaveAndClose(string shown)
        {
            browser.ExecuteScript("_el('txtBranch_txtNO').value = '01'; _el('txtSupNo_txtNO').value = '0001';");
            Assert.Equal("保存成功!", Press("btnSave"));
            browser.SwitchTo().DefaultContent();
            Click(browser.FindElement(By.CssSelector(".dlg-close")));
            Rows("gvOrderList", shown);
        }

        /// <summary>Opens the list, chooses the class 日用品 in its tree and saves a new item through its 新增.</summary>
        private void Insert(string no, string name)
        {
            Open(root + "ProCode/Bas/UpdateItemList.aspx?menuId=1312");
            Click(browser.FindElement(By.LinkText("[02]日用品")));
            Rows("gvOrderList", "牙刷");
            Click(Field("btnInsert"));
            IntoLayer();
            Type("txtItemNo", no);
            Type("txtItemName", name);
            Type("txtSubNo", no);
            SaveAndClose(no);
        }

        /// <summary>Ticks the row of the item and presses the list's button, whose editor layer is then entered.</summary>
        private void TickAndPress(string no, string button)
        {
            Click(Row("gvOrderList", no).FindElement(By.CssSelector("input[type=checkbox]")));
            Click(Field(button));
            IntoLayer();
        }

        [Fact]
        public void InsertMakesTheItemUnderTheChosenClass()
        {
            Insert("T560001", "更新清单新增品");
            Assert.Contains("更新清单新增品 日用品", Row("gvOrderList", "T560001").Text);
            Assert.Equal("02", Sql("select item_clsno from t_bd_item_info where item_no = 'T560001'"));
            AssertNoScriptError();
        }

        [Fact]
        public void ModifyChangesTheTickedItemsName()
        {
            Insert("T560002", "更新清单修改品");
            TickAndPress("T560002", "btnModify");
            Assert.Equal("更新清单修改品", Field("txtItemName").GetAttribute("value"));
            Type("txtItemName", "更新清单已修改");
            SaveAndClose("更新清单已修改");
            Assert.Equal("更新清单已修改", Sql("select item_name from t_bd_item_info where item_no = 'T560002'"));
            AssertNoScriptError();
        }

        [Fact]
        public void ItemNoLinkChangesTheItemsName()
        {
            Insert("T560003", "更新清单链接品");
            Click(browser.FindElement(By.LinkText("T560003")));
            IntoLayer();
            Type("txtItemName", "更新清单链接改");
            SaveAndClose("更新清单链接改");
            Assert.Equal("更新清单链接改", Sql("select item_name from t_bd_item_info where item_no = 'T560003'"));
            AssertNoScriptError();
        }

        [Fact]
        public void CopyOpensANewItemFilledFromTheTickedOne()
        {
            Insert("T560004", "更新清单原品");
            TickAndPress("T560004", "btnCopy");
            Assert.Equal("", Field("txtItemNo").GetAttribute("value"));
            Assert.Equal("更新清单原品", Field("txtItemName").GetAttribute("value"));
            Assert.Equal("02", Field("txtItemCls_txtNO").GetAttribute("value"));
            Type("txtItemNo", "T560005");
            Type("txtItemName", "更新清单复制品");
            Type("txtSubNo", "T560005");
            SaveAndClose("T560005");
            Assert.Equal("02", Sql("select item_clsno from t_bd_item_info where item_no = 'T560005'"));
            AssertNoScriptError();
        }
    }
}
