using System.IO;
using System.Linq;
using NPOI.XSSF.UserModel;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// 商品编码修改 (1311) with the 供应商 form, 采购向导, 商品成分 (1104), 证照类型 (1105), 商品税号 (1107), 会计科目 (1102)
    /// and 盘点申请 (9103), in chromium on the running site.
    /// </summary>
    public class BasPurStmPagesTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public BasPurStmPagesTests(LoggedInBrowser logged) : base(logged)
        {
            browser.SwitchTo().DefaultContent();
        }

        /// <summary>Clicks a cell (not a link) of the grid's row holding the text: the row is chosen.</summary>
        private void ChooseRow(string grid, string text, int cell = 1)
        {
            Assert.True(Wait(() =>
            {
                IWebElement row = browser.FindElements(By.CssSelector("[id$='" + grid + "'] tr")).FirstOrDefault(r => r.Text.Contains(text));
                row?.FindElements(By.TagName("td"))[cell].Click();
                return row != null;
            }));
        }

        /// <summary>Closes the layer from its opener and waits for the opener's refresh.</summary>
        private void CloseLayer()
        {
            browser.SwitchTo().DefaultContent();
            browser.ExecuteScript("close();");
            Wait(() => !browser.FindElements(By.CssSelector(".dlg-box")).Any());
        }

        private void NewSupplier(string number, string name)
        {
            Open(root + "ProCode/Pur/SupplierInputWithOtherInfo.aspx?menuId=2102&ComPage=1&item_no=&supFlag=S&type=1&Refreshid=x&gvCount=");
            Type("txtSupcustNo", number);
            Type("txtSupName", name);
            Assert.Equal("保存成功!", Press("btnSave"));
        }

        /// <summary>
        /// 商品编码修改: 选择 picks an item (its 品名 shows); a supplier saved from the 供应商 form (no script error) changes its
        /// number to a free one, and a number another supplier holds is refused.
        /// </summary>
        [Fact]
        public void SupplierNumberChangesToAFreeNumberAndATakenOneIsRefused()
        {
            NewSupplier("0006", "六号供应商");
            AssertNoScriptError();
            Open(root + "ProCode/Bas/ItemNoUpdate.aspx?menuId=1311");
            Click(Field("btnNO"));
            IntoLayer();
            ChooseRow("gvItemList", "690000000001", 3);
            browser.SwitchTo().DefaultContent();
            Assert.Equal("矿泉水", Wait(() => Field("txtItemName").GetAttribute("value") == "矿泉水" ? "矿泉水" : null));
            Reloads(() => Field("rblUpdType").FindElement(By.CssSelector("input[value='2']")).Click());
            browser.ExecuteScript("_el('txtSupcustNo_txtNO').value = '0006';");
            Type("txtItemNew", "0001");
            Assert.Equal("新供应商/客户编码[0001] 已存在，请重新修改！", Press("btnModify"));
            browser.ExecuteScript("_el('txtSupcustNo_txtNO').value = '0006';");
            Type("txtItemNew", "0016");
            Assert.StartsWith("供应商/客户/客户编码[0006] 更新为[0016]成功！", Press("btnModify"));
            Assert.Equal("六号供应商", Sql("select sup_name from t_bd_supcust_info where supcust_no = '0016'"));
        }

        /// <summary>
        /// 采购向导, 手工输入: imported lines get their 金额; the line chosen by its row takes another supplier from the picker
        /// (批量修改供应商), and 生成订单 makes one order per supplier with the lines' amounts.
        /// </summary>
        [Fact]
        public void PurchaseGuideImportMakesOrdersWithTheirAmounts()
        {
            NewSupplier("0007", "七号供应商");
            string file = Path.Combine(Path.GetTempPath(), "purchase-guide-amounts.xlsx");
            var book = new XSSFWorkbook();
            var sheet = book.CreateSheet("Sheet1");
            sheet.CreateRow(0).CreateCell(0).SetCellValue("690000000004");
            sheet.GetRow(0).CreateCell(1).SetCellValue(3);
            sheet.CreateRow(1).CreateCell(0).SetCellValue("690000000001");
            sheet.GetRow(1).CreateCell(1).SetCellValue(2);
            using (var stream = File.Create(file))
            {
                book.Write(stream);
            }
            Open(root + "ProCode/Pur/PurchaseGuide.aspx?menuId=2201");
            Reloads(() => Field("rdoCheck").FindElement(By.CssSelector("input[value='手工输入']")).Click());
            browser.ExecuteScript("_el('txtBranchNo_txtNO').value = '0000';");
            Reloads(() => Click(Field("btnNext")));
            Field("fileUploadItemNo2").SendKeys(file);
            Reloads(() => Click(Field("btnImportItemNo")));
            Assert.Contains("手机", Rows("gvDetail", "2400.0000"));

            ChooseRow("gvDetail", "矿泉水", 3);
            Assert.Equal("2", Field("hidGiftNo").GetAttribute("value"));
            Click(Field("btnSupcust"));
            IntoLayer();
            ChooseRow("gvItemList", "0007", 2);
            browser.SwitchTo().DefaultContent();
            Rows("gvDetail", "七号供应商");
            Assert.Equal("自动生成订单2张,订货2种", Press("btnNextEnd"));
            string orders = Rows("gvOrderList", "七号供应商");
            Assert.Contains("0001 默认供应商 2400.0000", orders);
            Assert.Contains("0007 七号供应商 2.0000", orders);
            AssertNoScriptError();
        }

        /// <summary>
        /// 商品成分: components saved for a main item (混售商品编辑) show under the main item's row once it is clicked; a
        /// changed 数量 is saved (保存) and the components are copied (复制) to a branch.
        /// </summary>
        [Fact]
        public void ItemElementRowLoadsItsComponentsWhichAreSavedAndCopied()
        {
            Sql("update t_bd_item_info set combine_sta = 'A' where item_no = '690000000004'");
            Open(root + "ProCode/Bas/ItemElementSetInput.aspx?menuId=1104&item_no=690000000004");
            browser.ExecuteScript("_el('hidItems').value = '690000000001,690000000002'; _el('btnSelectAll').click();");
            Rows("gvStandard", "牙刷");
            Assert.Equal("保存成功！", Press("btnSave"));

            Open(root + "ProCode/Bas/ItemElementSet.aspx?menuId=1104");
            Reloads(() => ChooseRow("gvSheetQuery", "牙刷", 1));
            Assert.Contains("行号 货号 品名 单位 数量", Rows("gvStandard", "矿泉水"));
            Reloads(() => browser.ExecuteScript("var b = document.querySelector('[id$=gvStandard] input[type=text]'); b.value = '3'; b.dispatchEvent(new Event('change'));"));
            Assert.Equal("保存成功！", Press("btnSave"));
            Assert.Equal("3", Sql("select cast(item_qty as int) from t_bd_item_element where comb_item_no = '690000000004' and item_no = '690000000001' and branch_no = 'ALL'"));

            Reloads(() => ChooseRow("gvSheetQuery", "牙刷", 1));
            Type("txtBranchNo", "0001");
            Assert.Equal("复制成功！", Press("btnSetCompose"));
            Assert.Equal("2", Sql("select count(*) from t_bd_item_element where comb_item_no = '690000000004' and branch_no = '0001'"));
            Click(browser.FindElements(By.CssSelector("[id$=gvSheetQuery] a")).First());
            IntoLayer();
            Assert.Equal("690000000004", Field("txtItemNo").GetAttribute("value"));
            AssertNoScriptError();
        }

        /// <summary>证照类型: a type added in its dialog is chosen by its row, shown unescaped for 修改, found by 查询 and deleted.</summary>
        [Fact]
        public void LicenceTypeIsEditedQueriedAndDeleted()
        {
            Open(root + "ProCode/Bas/ItemLicenceType.aspx?menuId=1105");
            Click(Field("btnInsert"));
            IntoLayer();
            Type("txtTypeNo", "L9");
            Type("txtTypeName", "卫生许可证");
            Assert.Equal("保存成功!", Press("btnSave"));
            CloseLayer();
            Rows("gvItemGift", "L9 卫生许可证");

            ChooseRow("gvItemGift", "L9");
            Click(Field("btnModify"));
            IntoLayer();
            Assert.Equal("卫生许可证", Field("txtTypeName").GetAttribute("value"));
            Type("txtTypeName", "食品经营许可证");
            Assert.Equal("保存成功!", Press("btnSave"));
            CloseLayer();
            Rows("gvItemGift", "L9 食品经营许可证");

            Type("txtQuery", "卫生");
            Reloads(() => Click(Field("btnQuery")));
            Rows("gvItemGift", "L9", true);
            Type("txtQuery", "食品");
            Reloads(() => Click(Field("btnQuery")));
            ChooseRow("gvItemGift", "L9");
            Click(Field("btnDelete"));
            Assert.Equal("确认删除编号为[L9]的证照类型吗?", Wait(() => Alert()));
            Assert.Equal("删除成功！", Wait(() => Alert()));
            Assert.Equal("0", Sql("select count(*) from t_bd_licence_type where type_no = 'L9'"));
            AssertNoScriptError();
        }

        /// <summary>商品税号: a tax number added is chosen by its row and changed; an .xlsx chosen is imported; the row is deleted.</summary>
        [Fact]
        public void TaxNumberIsChangedImportedAndDeleted()
        {
            Open(root + "ProCode/Bas/ItemTaxNo.aspx?menuId=1107");
            Click(Field("btnInsert"));
            IntoLayer();
            Type("txtitem_no", "690000000001");
            Type("txttax_no", "1030000000000000000");
            Assert.Equal("保存成功!", Press("btnSave"));
            CloseLayer();
            Reloads(() => Click(Field("btnQuery")));
            ChooseRow("gvOrderList", "690000000001");
            Click(Field("btnModify"));
            IntoLayer();
            Type("txttax_no", "1040000000000000000");
            Assert.Equal("保存成功!", Press("btnSave"));
            CloseLayer();
            Reloads(() => Click(Field("btnQuery")));
            Rows("gvOrderList", "1040000000000000000");

            string file = Path.Combine(Path.GetTempPath(), "item-tax-import.xlsx");
            var book = new XSSFWorkbook();
            var sheet = book.CreateSheet("Sheet1");
            sheet.CreateRow(0).CreateCell(0).SetCellValue("货号");
            sheet.GetRow(0).CreateCell(1).SetCellValue("税收分类编号");
            sheet.CreateRow(1).CreateCell(0).SetCellValue("690000000002");
            sheet.GetRow(1).CreateCell(1).SetCellValue("1090000000000000000");
            using (var stream = File.Create(file))
            {
                book.Write(stream);
            }
            Field("fileUploadItemNo").SendKeys(file);
            Assert.Equal("导入完成,无效的数据会自动舍弃", Press("Button1"));
            Assert.Equal("1090000000000000000", Sql("select tax_no from t_bd_item_tax where item_no = '690000000002'"));

            Reloads(() => Click(Field("btnQuery")));
            ChooseRow("gvOrderList", "690000000001");
            Click(Field("btnDelete"));
            Assert.Equal("确定要删除吗？", Wait(() => Alert()));
            Assert.Equal("删除成功!", Wait(() => Alert()));
            Assert.Equal("0", Sql("select count(*) from t_bd_item_tax where item_no = '690000000001'"));
        }

        /// <summary>会计科目: a code's link opens it for 修改 with its flags (BDPaymentInfoBll.Select gives the texts the form reads).</summary>
        [Fact]
        public void AccountingCodeOpensForModify()
        {
            Open(root + "ProCode/Bas/AccountingCode.aspx?menuId=1102");
            Click(browser.FindElements(By.CssSelector("[id$=TVItemType] a")).First(a => a.Text == "前台付款方式"));
            Rows("gvItemFabric", "银行卡");
            Click(browser.FindElements(By.CssSelector("[id$=gvItemFabric] tr")).First(r => r.Text.Contains("银行卡")).FindElement(By.TagName("a")));
            Assert.Equal("银行卡", Wait(() => Field("txtPayName").GetAttribute("value") == "银行卡" ? "银行卡" : null));
            Assert.True(Field("cbxJf_flag").Selected);
            AssertNoScriptError();
        }

        /// <summary>
        /// 盘点申请: 选择 shows the login branch's stores, 查询 finds one, a class comes from the class picker, the sheet is
        /// saved; in the menu frame, 返回 goes back to the home page.
        /// </summary>
        [Fact]
        public void CheckApplyChoosesAStoreAndAClassAndIsSaved()
        {
            Open(root + "ProCode/Stm/CheckNoApply.aspx?menuId=9103");
            Click(Field("imgBtnBranch"));
            Assert.True(Field("branchDiv").Displayed);
            Type("keyWord", "仓库");
            Reloads(() => Click(Field("btnBranchSearch")));
            Assert.True(Field("branchDiv").Displayed);
            ChooseRow("gvBranch", "000001", 0);
            Assert.Equal("000001", Field("txtBranchNo").GetAttribute("value"));
            Reloads(() => browser.ExecuteScript("var d = _el('ddlOperRange'); d.value = '2'; d.dispatchEvent(new Event('change'));"));
            Click(Field("imgBtnClsBrandNo"));
            IntoLayer();
            Click(Wait(() => browser.FindElements(By.CssSelector("[id$=gvList] tr")).First(r => r.Text.Contains("食品"))).FindElement(By.CssSelector("input[type=checkbox]")));
            Click(browser.FindElement(By.Id("btnOK")));
            browser.SwitchTo().DefaultContent();
            Assert.Equal("01", Wait(() => Field("txtClsBrandNo").GetAttribute("value")));
            Assert.Equal("保存成功！", Press("btnSave"));
            Assert.Equal("01", Sql("select check_cls from t_im_check_init where branch_no = '000001'"));
            AssertNoScriptError();

            Open(root + "MainPage/MainFrame.aspx");
            browser.ExecuteScript("document.getElementById('mainContent').src = arguments[0];", root + "ProCode/Stm/CheckNoApply.aspx?menuId=9103");
            browser.SwitchTo().Frame("mainContent");
            Click(Wait(() => Field("btnReturn")));
            browser.SwitchTo().DefaultContent();
            Assert.True(Wait(() => ((string)browser.ExecuteScript("return document.getElementById('mainContent').contentWindow.location.href;")).Contains("MainPage/Home.aspx")));
        }
    }
}
