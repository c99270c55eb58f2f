using System.Linq;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// 组合商品's and 商品成分's component editors and the 供应商 form: a row's click chooses the row that 删除
    /// removes; a changed 经营方式 reaches the supplier's items on 保存; a customer saved with its member card.
    /// </summary>
    public class ItemSupplierRowsTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public ItemSupplierRowsTests(LoggedInBrowser logged) : base(logged)
        {
        }

        /// <summary>Clicks the cell of the grid's row holding the text (the row is chosen), then 删除.</summary>
        private void DeleteRow(string grid, string text, int cell, string button)
        {
            browser.FindElements(By.CssSelector("[id$='" + grid + "'] tr")).First(r => r.Text.Contains(text)).FindElements(By.TagName("td"))[cell].Click();
            Reloads(Field(button).Click);
        }

        /// <summary>
        /// 组合商品 690000000005 (矿泉水) takes 牙刷 (选择商品's box): the grid has its captions; the 矿泉水 row clicked goes on
        /// 删除, and 牙刷 is saved with the 数量 typed in its row.
        /// </summary>
        [Fact]
        public void ComposeComponentClickedIsDeleted()
        {
            Open(root + "ProCode/Bas/ItemComposeInput.aspx?menuId=1103&item_no=690000000005");
            browser.ExecuteScript("_el('hidItems').value = '690000000002'; _el('btnSelectAll').click();");
            Assert.StartsWith("行号 货号 自编码 品名 单位 规格 数量 进价 零售价", Rows("gvStandard", "牙刷"));
            DeleteRow("gvStandard", "矿泉水", 2, "btnDeleteRow");
            Assert.DoesNotContain("矿泉水", Rows("gvStandard", "牙刷"));
            browser.FindElements(By.CssSelector("[id$='gvStandard'] input[type=text]")).Last().SendKeys(Keys.Control + "a" + Keys.Null + "2");
            Reloads(Field("txtItemName").Click);
            Assert.Equal("保存成功！", Press("btnSave"));
            Assert.Equal("690000000002/2", Sql("select max(item_no) + '/' + cast(cast(sum(item_qty) as int) as varchar) from t_bd_item_combsplit where comb_item_no = '690000000005'"));
            AssertNoScriptError();
        }

        /// <summary>
        /// 组合商品 T5301 (捆绑商品) whose component T5302 has since become 批次库管 (stock_type P): 保存 is refused with the
        /// page's message naming the component, and the 数量 typed in its row is not saved.
        /// </summary>
        [Fact]
        public void BundleWithABatchComponentIsNotSaved()
        {
            Sql("INSERT INTO t_bd_item_info (item_no, item_name, item_subno, item_clsno, combine_sta, main_supcust) VALUES ('T5301', 'BundleFiftyThree', 'S5301', '0101', '1', '0001')");
            Sql("INSERT INTO t_bd_item_info (item_no, item_name, item_subno, item_clsno, combine_sta, stock_type, main_supcust) VALUES ('T5302', 'BatchFiftyThree', 'S5302', '0101', '0', 'P', '0001')");
            Sql("INSERT INTO t_bd_item_combsplit (comb_item_no, item_no, item_qty, memo) VALUES ('T5301', 'T5302', 1, '')");
            Open(root + "ProCode/Bas/ItemComposeInput.aspx?menuId=1103&item_no=T5301");
            Rows("gvStandard", "BatchFiftyThree");
            browser.FindElements(By.CssSelector("[id$='gvStandard'] input[type=text]")).Last().SendKeys(Keys.Control + "a" + Keys.Null + "2");
            Reloads(Field("txtItemName").Click);
            Assert.Equal("捆绑商品的成分商品只能选择非批次库管商品，T5302不能为成分商品！", Press("btnSave"));
            Assert.Equal("1", Sql("select cast(cast(sum(item_qty) as int) as varchar) from t_bd_item_combsplit where comb_item_no = 'T5301'"));
        }

        /// <summary>混售商品编辑 (选择商品's box): the grid has its captions; the 矿泉水 row clicked goes on 删除 and 保存 keeps 牙刷 alone.</summary>
        [Fact]
        public void ElementClickedIsDeletedAndTheGridHasCaptions()
        {
            Open(root + "ProCode/Bas/ItemElementSetInput.aspx?menuId=1104&item_no=690000000004");
            browser.ExecuteScript("_el('hidItems').value = '690000000001,690000000002'; _el('btnSelectAll').click();");
            Assert.StartsWith("行号 货号 自编码 品名 单位 规格 数量", Rows("gvStandard", "牙刷"));
            DeleteRow("gvStandard", "矿泉水", 3, "btnDeleteRow");
            Assert.DoesNotContain("矿泉水", Rows("gvStandard", "牙刷"));
            Assert.Equal("保存成功！", Press("btnSave"));
            Assert.Equal("690000000002/1", Sql("select max(item_no) + '/' + cast(count(*) as varchar) from t_bd_item_element where comb_item_no = '690000000004'"));
        }

        /// <summary>供应商 0001 changed to 代销: 保存 gives its items the sale way and logs it.</summary>
        [Fact]
        public void SupplierSaleWayReachesItsItems()
        {
            Open(root + "ProCode/Pur/SupplierInput.aspx?menuId=2102&item_no=0001&supFlag=S&type=3&Refreshid=");
            Reloads(Field("ddlSaleWay").FindElement(By.CssSelector("option[value='B']")).Click);
            Reloads(Field("ddlCheckOutFlag").FindElement(By.CssSelector("option[value='2']")).Click);
            Type("txtCheckOutDay", "30");
            Assert.Equal("保存成功!", Press("btnSave"));
            Assert.Equal("B", Sql("select item_sup_flag from t_bd_item_info where item_no = '690000000002'"));
            Assert.Equal("1", Sql("select count(*) from t_sys_operator_log where trans_no = '供应商变更经营方式' and modify_values = '0001'"));
        }

        /// <summary>
        /// With members kept beside customers (supcust_async_vip 1), a customer saved with 同步会员 ticked gets its member card
        /// (卡号 = 客户编码, the contact's name), which 卡操作 (6110) finds.
        /// </summary>
        [Fact]
        public void CustomerSavedWithItsMemberCard()
        {
            Sql("insert into t_sys_system (sys_var_id, sys_var_value) values ('supcust_async_vip', '1')");
            try
            {
                Open(root + "ProCode/Pur/SupplierInput.aspx?menuId=2102&item_no=&saleWay=&supperNo=&supFlag=C&type=1&Refreshid=");
                Type("txtSupcustNo", "C901");
                Type("txtSupName", "客户901");
                Type("txtSupMan", "Member901");
                Reloads(Field("chkAsync_Vip").Click);
                Assert.Equal("保存成功!", Press("btnSave"));
                Open(root + "ProCode/Vip/CardOperate.aspx?menuId=6110");
                browser.ExecuteScript("_el('txtVipInfoNO_txtNO').value = 'C901';");
                Reloads(Field("btnQuery").Click);
                Assert.Equal("C901", Value("card_id"));
                Assert.Equal("Member901", Sql("select vip_name from t_rm_vip_info where card_id = 'C901'"));
            }
            finally
            {
                Sql("delete from t_sys_system where sys_var_id = 'supcust_async_vip'");
            }
        }

        /// <summary>
        /// A customer saved on the form: of the two items its 商品价格's 选择商品 picks, the 苹果 row clicked goes on 删除, and
        /// 保存 keeps 矿泉水 alone with the 约定价格 typed.
        /// </summary>
        [Fact]
        public void CustomerPriceRowClickedIsDeleted()
        {
            Open(root + "ProCode/Pur/SupplierInput.aspx?menuId=2102&item_no=&saleWay=&supperNo=&supFlag=C&type=1&Refreshid=");
            Type("txtSupcustNo", "C9101");
            Type("txtSupName", "客户9101");
            Assert.Equal("保存成功!", Press("btnSave"));
            Open(root + "ProCode/Pur/SupplierInput.aspx?menuId=2102&item_no=C9101&supFlag=C&type=3&Refreshid=");
            Click(Field("btnBatchSelectGoods"));
            browser.SwitchTo().Frame(Wait(() => browser.FindElements(By.CssSelector(".dlg-box iframe")).FirstOrDefault()));
            foreach (string item in new[] { "矿泉水", "苹果" })
            {
                Click(Wait(() => browser.FindElements(By.CssSelector("#gvItemList tr")).FirstOrDefault(r => r.Text.Contains(item))).FindElement(By.TagName("input")));
            }
            Click(browser.FindElement(By.Id("btnOK")));
            browser.SwitchTo().DefaultContent();
            Assert.StartsWith("行号 货号 品名 单位 规格 进价 约定价格 毛利率", Rows("gvItemList", "苹果"));
            DeleteRow("gvItemList", "苹果", 2, "btDelCustomerPrice");
            Assert.DoesNotContain("苹果", Rows("gvItemList", "矿泉水"));
            browser.FindElement(By.CssSelector("[id$='gvItemList'] input[type=text]")).SendKeys(Keys.Control + "a" + Keys.Null + "2");
            Reloads(Field("txtSupName").Click);
            Assert.Equal("保存成功!", Press("btnSave"));
            Assert.Equal("690000000001/2", Sql("select max(item_no) + '/' + cast(cast(sum(appointed_price) as int) as varchar) from t_bd_supcust_item where supcust_no = 'C9101'"));
            AssertNoScriptError();
        }
    }
}
