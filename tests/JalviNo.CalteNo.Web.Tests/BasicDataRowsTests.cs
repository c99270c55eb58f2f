using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// 门店信息 (1201), 商品货位 (1108), 门店商品价格 (1205), 商品不打折 (1313) and 商品更新清单 (1312): a row's click chooses
    /// it for 修改 and 删除, and an .xls chosen in the file box is imported, in chromium on the running site;
    /// 门店配送商品 (5103)'s 新增 opens its editor.
    /// </summary>
    public class BasicDataRowsTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public BasicDataRowsTests(LoggedInBrowser logged) : base(logged)
        {
            browser.SwitchTo().DefaultContent();
        }

        /// <summary>An .xls file whose first sheet holds the rows (no header), chosen in the page's file box.</summary>
        private void ChooseFile(string name, params object[][] rows)
        {
            string file = Path.Combine(Path.GetTempPath(), name + ".xls");
            var book = new HSSFWorkbook();
            var sheet = book.CreateSheet("Sheet1");
            for (int r = 0; r < rows.Length; r++)
            {
                var row = sheet.CreateRow(r);
                for (int c = 0; c < rows[r].Length; c++)
                {
                    if (rows[r][c] is string) row.CreateCell(c).SetCellValue((string)rows[r][c]);
                    else row.CreateCell(c).SetCellValue((double)rows[r][c]);
                }
            }
            using (var stream = File.Create(file))
            {
                book.Write(stream);
            }
            Field("fileUploadItemNo").SendKeys(file);
        }

        /// <summary>Opens the list, finds the row by its name (查询) and clicks it; the layer 修改 opens shows the name.</summary>
        private void ModifyOpensTheRow(string page, string grid, string name, string nameBox)
        {
            Open(root + page);
            Type("txtQuery", name);
            Click(Field("btnQuery"));
            Rows(grid, name);
            ChooseRow(grid, name);
            Click(Field("btnModify"));
            browser.SwitchTo().Frame(Wait(() => browser.FindElements(By.CssSelector(".dlg-box iframe")).LastOrDefault()));
            Assert.Equal(name, Wait(() => Field(nameBox).GetAttribute("value")));
            browser.SwitchTo().DefaultContent();
        }

        /// <summary>Opens the list, clicks the row and deletes it (its confirm accepted); the list no longer shows it.</summary>
        private void DeleteRemovesTheRow(string page, string grid, string name)
        {
            Open(root + page);
            Type("txtQuery", name);
            Click(Field("btnQuery"));
            Rows(grid, name);
            ChooseRow(grid, name);
            Assert.Equal("确认删除本条记录吗?", Press("btnDelete"));
            Assert.Equal("删除成功！", Wait(() => Alert()));
            Rows(grid, name, true);
        }

        /// <summary>门店信息: a store saved in its editor is opened by 修改 once its row is clicked, and 删除 removes it.</summary>
        [Fact]
        public void StoreRowIsModifiedAndDeleted()
        {
            Open(root + "ProCode/Bas/StoreDetail.aspx?menuId=1201&type=");
            Field("txtbranch_no").SendKeys("0026");
            Field("txtbranch_name").SendKeys("二六号店");
            Assert.Equal("保存成功！", Press("btnSave"));
            ModifyOpensTheRow("ProCode/Bas/StoreInfo.aspx?menuId=1201", "gvItemFabric", "二六号店", "txtbranch_name");
            DeleteRemovesTheRow("ProCode/Bas/StoreInfo.aspx?menuId=1201", "gvItemFabric", "二六号店");
            AssertNoScriptError();
        }

        /// <summary>门店配送商品: 新增 opens the editor beside the list in a layer; a store's item saved there with its quantities is listed.</summary>
        [Fact]
        public void StoreDeliveryItemIsAddedInItsEditor()
        {
            Open(root + "ProCode/Dcm/BranchItemDcmSet.aspx?menuId=5103");
            Click(Field("btnInsert"));
            IntoLayer();
            browser.ExecuteScript("document.getElementById('ucWarehouse_txtNO').value = '0001'; document.getElementById('txtItemNo_txtNO').value = '690000000002';");
            Type("txtMaxQty", "50");
            Type("txtMinQty", "5");
            Assert.Equal("保存成功!", Press("btnSave"));
            Click(Field("btnClose"));
            browser.SwitchTo().DefaultContent();
            Assert.Contains("5.0000 50.0000", Rows("gvVipInfoList", "牙刷"));
            AssertNoScriptError();
        }

        /// <summary>商品货位: a place imported from an .xls (机构, 编码, 名称) is listed, opened by 修改 and removed by 删除.</summary>
        [Fact]
        public void ImportedPlaceIsModifiedAndDeleted()
        {
            Open(root + "ProCode/Bas/ItemPlace.aspx?menuId=1108");
            ChooseFile("item-place", new object[] { "000101", "S8", "八号货架" });
            Assert.Equal("导入完成,系统将自动过滤无效数据", Press("Button1"));
            Assert.Equal("1", Sql("select count(1) from t_bd_item_place where place_no = '000101S8' and place_name = '八号货架'"));
            ModifyOpensTheRow("ProCode/Bas/ItemPlace.aspx?menuId=1108", "gvItemFabric", "八号货架", "txtplace_name");
            DeleteRemovesTheRow("ProCode/Bas/ItemPlace.aspx?menuId=1108", "gvItemFabric", "八号货架");
            AssertNoScriptError();
        }

        /// <summary>门店商品价格: an .xls of 机构, 货号, 最低售价, 最高售价 is imported, and the list shows the prices.</summary>
        [Fact]
        public void BranchPricesAreImported()
        {
            Open(root + "ProCode/Bas/BranchItemPriceSet.aspx?menuId=1205");
            ChooseFile("branch-prices", new object[] { "0001", "690000000002", 4.5, 7.5 });
            Assert.Equal("导入完成,文件共1条数据，成功导入1条，无效的数据会自动舍弃", Press("Button1"));
            Assert.Matches("牙刷.*4.5.*7.5", Rows("gvVipInfoList", "牙刷"));
            AssertNoScriptError();
        }

        /// <summary>门店商品价格: 修改 of a row shows its stored prices and note; saving one changed price keeps the others.</summary>
        [Fact]
        public void BranchPriceModifyKeepsWhatWasNotTyped()
        {
            Sql("insert into t_pc_branch_price_extend (branch_no, item_no, sale_max_price, sale_min_price, price_memo) values ('0001', '690000000003', 8, 3, 'z2 1')");
            Open(root + "ProCode/Bas/BranchItemPriceSet.aspx?menuId=1205");
            Click(Field("btnQuery"));
            Rows("gvVipInfoList", "苹果");
            ChooseRow("gvVipInfoList", "苹果");
            Click(Field("btnModify"));
            IntoLayer();
            Assert.Equal("3.0000 z2 1", Value("txtMinPrice") + " " + Value("txtMomo"));
            Type("txtMaxPrice", "9.5");
            Assert.Equal("保存成功!", Press("btnSave"));
            browser.SwitchTo().DefaultContent();
            Assert.Equal("1", Sql("select count(1) from t_pc_branch_price_extend where item_no = '690000000003' and sale_max_price = 9.5 and sale_min_price = 3 and price_memo = 'z2 1'"));
            AssertNoScriptError();
        }

        /// <summary>商品不打折: the list's headers are the Chinese captions; an .xls of 货号 lists those items.</summary>
        [Fact]
        public void ItemOutDisImportsItemsUnderCaptions()
        {
            Open(root + "ProCode/Bas/ItemOutDis.aspx?menuId=1313");
            ChooseFile("items-out", new object[] { "690000000002" });
            Assert.Equal("导入完成，无效的商品号会自动舍弃。", Press("btnImport"));
            string rows = Rows("gvOrderList", "牙刷");
            Assert.Contains("货号 自编码 品名", rows);
            Assert.DoesNotContain("矿泉水", rows);
            Assert.DoesNotContain("item_name", rows);
            AssertNoScriptError();
        }

        /// <summary>商品更新清单: two items saved in the item editor are ticked on the list, and 删除 deletes both.</summary>
        [Fact]
        public void TickedItemsAreDeleted()
        {
            foreach (string no in new[] { "T260001", "T260002" })
            {
                Open(root + "ProCode/Bas/BasItemImput.aspx?menuId=1312&type=1");
                Field("txtItemNo").SendKeys(no);
                Field("txtItemName").SendKeys("删除品" + no);
                Field("txtSubNo").SendKeys("S" + no);
                browser.ExecuteScript("_el('txtItemCls_txtNO').value = '0101'; _el('txtSupNo_txtNO').value = '0001'; _el('txtBranch_txtNO').value = '01';");
                Assert.Equal("保存成功!", Press("btnSave"));
            }
            Open(root + "ProCode/Bas/UpdateItemList.aspx?menuId=1312");
            Type("txtItemNo", "删除品");
            Click(Field("btnQuery"));
            Rows("gvOrderList", "T260002");
            foreach (IWebElement row in browser.FindElements(By.CssSelector("[id$='gvOrderList'] tr")).Where(r => r.Text.Contains("删除品")))
            {
                row.FindElement(By.CssSelector("input[type=checkbox]")).Click();
            }
            Assert.Equal("删除成功！", Press("btnDelete"));
            Rows("gvOrderList", "删除品", true);
            Assert.Equal("0", Sql("select count(1) from t_bd_item_info where item_no like 'T26%'"));
            AssertNoScriptError();
        }

        /// <summary>门店配送商品: an .xls of 货号, 按比率, 扣率 imported for store 0001 chosen in the tree is stored with its rate.</summary>
        [Fact]
        public void StoreDeliveryImportStoresTheRows()
        {
            Open(root + "ProCode/Dcm/BranchItemDcmSet.aspx?menuId=5103");
            Reloads(() => Click(browser.FindElements(By.CssSelector("[id$='TVVipType'] a")).First(a => a.Text == "一号店")));
            ChooseFile("branch-delivery", new object[] { "690000000003", "按比率", 5.0 });
            Assert.Equal("导入完成,无效的商品编号会自动舍弃", Press("Button1"));
            Assert.Equal("1", Sql("select count(1) from t_bd_deduct_item_set where branch_no = '0001' and item_no = '690000000003' and dpfm_type = '0' and item_rate = 5 and memo = '外部文件导入'"));
            AssertNoScriptError();
        }
    }
}
