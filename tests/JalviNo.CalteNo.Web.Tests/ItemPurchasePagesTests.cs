using System.IO;
using System.Linq;
using NPOI.XSSF.UserModel;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// The item pages (新增商品, 商品批量修改(其他), the item picker), 采购向导's import and the supplier editor, in chromium on
    /// the running site.
    /// </summary>
    public class ItemPurchasePagesTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public ItemPurchasePagesTests(LoggedInBrowser logged) : base(logged)
        {
        }

        /// <summary>The picker opens on its first class (01); a 关键字 finds an item of another class (690000000002, class 02).</summary>
        [Fact]
        public void PickerKeywordFindsItemsOfEveryClass()
        {
            Open(root + "CommonPage/ItemSelect.aspx?mutilFlag=1");
            Assert.DoesNotContain("690000000002", Field("gvItemList").Text);
            Field("txtQuery").Clear();
            Field("txtQuery").SendKeys("690000000002");
            Click(Field("hidQuery"));
            Assert.True(Wait(() => browser.FindElements(By.CssSelector("[id$='gvItemList'] tr")).Any(r => r.Text.Contains("牙刷"))));
        }

        /// <summary>The picker for a code box (MasterSel 1) whose box id holds a quote gives a row's click that id as script text.</summary>
        [Fact]
        public void PickerRowClickHoldsTheBoxIdEncoded()
        {
            Open(root + "CommonPage/ItemSelect.aspx?mutilFlag=0&MasterSel=1&txtNo=a%27b&txtName=n&txtShow=s");
            Assert.Contains("getElementById('a\\u0027b')", Row("gvItemList", "690000000001").GetAttribute("onclick"));
        }

        /// <summary>The picker that gives back the chosen row's data (returnRowData 1) gives a name with an apostrophe as it is.</summary>
        [Fact]
        public void PickerRowDataKeepsAnApostropheInTheName()
        {
            Sql("update t_bd_item_info set item_name = 'O''Brien矿泉水' where item_no = '690000000001'");
            Open(root + "CommonPage/ItemSelect.aspx?mutilFlag=0&returnRowData=1");
            browser.ExecuteScript("window.close = function (done) { done(); }; window.SetValue = function (rows) { window.picked = rows[0].item_name; };");
            Click(Row("gvItemList", "690000000001"));
            Assert.Equal("O'Brien矿泉水", Wait(() => (string)browser.ExecuteScript("return window.picked;")));
        }

        /// <summary>
        /// The picker opened for a promotion (modeItem Promotion) leaves out the retired item 690000000003 (苹果); the picker
        /// opened next without that mode lists it.
        /// </summary>
        [Fact]
        public void PickerOpenedAfterAPromotionPickerListsEveryItem()
        {
            Open(root + "CommonPage/ItemSelect.aspx?mutilFlag=1&modeItem=Promotion&item_no=690000000003");
            Assert.DoesNotContain("苹果", Field("gvItemList").Text);
            Open(root + "CommonPage/ItemSelect.aspx?mutilFlag=1&item_no=690000000003");
            Assert.Contains("苹果", Field("gvItemList").Text);
        }

        /// <summary>采购向导: an .xlsx of item numbers and quantities chosen and 导入 fills the order lines.</summary>
        [Fact]
        public void PurchaseGuideImportsAnXlsx()
        {
            string file = Path.Combine(Path.GetTempPath(), "purchase-guide-import.xlsx");
            var book = new XSSFWorkbook();
            var row = book.CreateSheet("Sheet1").CreateRow(0);
            row.CreateCell(0).SetCellValue("690000000004");
            row.CreateCell(1).SetCellValue(3);
            using (var stream = File.Create(file))
            {
                book.Write(stream);
            }
            Open(root + "ProCode/Pur/PurchaseGuide.aspx?menuId=2201");
            Field("fileUploadItemNo2").SendKeys(file);
            Field("btnImportItemNo").Click();
            IWebElement line = Wait(() => browser.FindElements(By.CssSelector("[id$='gvDetail'] tr")).FirstOrDefault(r => r.Text.Contains("690000000004")));
            Assert.Null(Alert());
            Assert.Equal("3", line.FindElement(By.CssSelector("input[name$='txtCol16']")).GetAttribute("value"));
        }

        /// <summary>商品批量修改(其他) with an option ticked and no item chosen answers its own check and changes nothing.</summary>
        [Fact]
        public void BatchChangeWithoutItemsAnswersItsCheck()
        {
            Open(root + "ProCode/Bas/ItemAllUpdateOther.aspx?menuId=1310");
            Field("rd0").Click();
            browser.ExecuteScript("document.getElementById('txtNewBrand_txtNO').value = '02';");
            Field("btnSave").Click();
            Assert.Equal("确定要批量修改所选商品吗？", Wait(() => Alert()));
            Assert.Equal("没有选择需要修改信息的商品！", Wait(() => Alert()));
            Assert.Equal("0", Sql("select count(*) from t_bd_item_info where item_no = '690000000001' and item_brand = '02'"));
        }

        /// <summary>新增商品 with verify_plu on: a typed EAN-13 gets its check digit (CheckItemNo); the box the messages call 自编码 is captioned so.</summary>
        [Fact]
        public void NewItemNumberGetsItsCheckDigit()
        {
            Sql("insert into t_sys_system (sys_var_id, sys_var_name, sys_var_value) values ('verify_plu', 'verify_plu', '1')");
            Open(root + "ProCode/Bas/BasItemImput.aspx?type=1&menuId=1106");
            Assert.Contains("*自编码：", browser.FindElement(By.TagName("body")).Text);
            Field("txtItemNo").SendKeys("6901234567899");
            Field("txtItemName").Click();
            Assert.True(Wait(() => Field("txtItemNo").GetAttribute("value") == "6901234567892"));
        }

        /// <summary>供应商: 经营方式 changed to 代销 (B) for a supplier with stock is warned (IsStockItem) and refused at the save (dx_flag on).</summary>
        [Fact]
        public void SaleWayChangeWithStockIsRefused()
        {
            Sql("insert into t_sys_system (sys_var_id, sys_var_name, sys_var_value) values ('dx_flag', 'dx_flag', '1')");
            Open(root + "ProCode/Pur/SupplierInputWithOtherInfo.aspx?menuId=2102&item_no=0001&supFlag=S&type=3");
            browser.ExecuteScript("window.notPosted = true;");
            Field("ddlSaleWay").FindElement(By.CssSelector("option[value='B']")).Click();
            Assert.StartsWith("供应商切换经营方式请确保其名下商品库存为0", Wait(() => Alert()));
            Assert.True(Wait(() => (bool)browser.ExecuteScript("return window.notPosted === undefined && document.readyState === 'complete';")));
            Field("btnSave").Click();
            Assert.StartsWith("供应商切换经营方式请确保其名下商品库存为0", Wait(() => Alert()));
            Assert.Equal("A", Sql("select sale_way from t_bd_supcust_info where supcust_no = '0001'"));
        }

        /// <summary>供应商: a picture path posted back outside the upload control's folder (Photo/Item) is shown, and kept, inside it.</summary>
        [Fact]
        public void PostedPicturePathStaysInTheUploadFolder()
        {
            Open(root + "ProCode/Pur/SupplierInputWithOtherInfo.aspx?menuId=2102&item_no=0001&supFlag=S&type=3");
            browser.ExecuteScript("arguments[0].value = 'SupplierInput'; arguments[1].value = '~/Web.config';", Field("hidPageName"), Field("hidImg"));
            Reloads(() => Click(Field("btnHid")));
            Assert.EndsWith("/Photo/Item/Web.config", Field("img_UpPic").GetAttribute("src"));
        }
    }
}
