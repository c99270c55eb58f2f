using System.Linq;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// Buttons and pages (商品批量修改, 组合商品, the customer editor, 客户礼券生成, the item picker), in
    /// chromium on the running site.
    /// </summary>
    public class ItemCustomerCertificateButtonsTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public ItemCustomerCertificateButtonsTests(LoggedInBrowser logged) : base(logged)
        {
        }

        /// <summary>商品批量修改 with 商品扩展属性1 on loads, and that field's picker lists the codes of its kind (S1).</summary>
        [Fact]
        public void BatchChangeLoadsWithAProCodeAndItsPickerListsItsCodes()
        {
            Sql("insert into t_sys_system (sys_var_id, sys_var_name, sys_var_value) values ('item_pro_code1', 'pro_code1', '1,颜色')");
            Sql("insert into t_bd_base_code (type_no, code_id, code_name) values ('S1', 'R', '红色')");
            Open(root + "ProCode/Bas/ItemAllUpdate.aspx?menuId=1309");
            Assert.Contains("颜色：", browser.PageSource);
            Click(browser.FindElement(By.CssSelector("input[id$='_btnNO'][onclick*='UCBaseType=ProCode1']")));
            browser.SwitchTo().Frame(Wait(() => browser.FindElements(By.CssSelector(".dlg-box iframe")).FirstOrDefault()));
            Assert.True(Wait(() => browser.FindElement(By.TagName("body")).Text.Contains("红色")));
            browser.SwitchTo().DefaultContent();
        }

        /// <summary>组合商品: a list row's click shows that combination's items (690000000005: 矿泉水 690000000001).</summary>
        [Fact]
        public void ComposeRowClickShowsItsItems()
        {
            Open(root + "ProCode/Bas/ItemCompose.aspx?menuId=1103");
            Assert.DoesNotContain("690000000001", Field("gvStandard").Text);
            Field("gvSheetQuery").FindElements(By.TagName("td"))[1].Click();
            Assert.True(Wait(() => Field("gvStandard").Text.Contains("690000000001")));
            AssertNoScriptError();
        }

        /// <summary>A new customer saved says so and the editor opens empty for the next one.</summary>
        [Fact]
        public void NewCustomerSavedSaysSo()
        {
            Open(root + "ProCode/Pur/SupplierInput.aspx?menuId=2102&item_no=&saleWay=&supperNo=&supFlag=C&type=1&Refreshid=");
            Field("txtSupcustNo").SendKeys("C9001");
            Field("txtSupName").SendKeys("客户9001");
            Field("btnSave").Click();
            Assert.Equal("保存成功!", Wait(() => Alert()));
            Assert.Equal("C", Sql("select supcust_flag from t_bd_supcust_info where supcust_no = 'C9001'"));
            Assert.True(Wait(() => browser.Url.Contains("&filter=0.") && Value("txtSupcustNo") == ""));
        }

        /// <summary>
        /// 客户礼券生成: a 终止 certificate opens as 终止; changing the status keeps the panel open (终止 locks the customer)
        /// and it is saved back as 终止.
        /// </summary>
        [Fact]
        public void StoppedCertificateEditedStaysStopped()
        {
            Sql("insert into t_bd_supcust_info (supcust_no, supcust_flag, sup_name, display_flag) values ('C90', 'C', '客户90', '1')");
            Sql("insert into t_rm_gift_certificate (giftcert_no, cert_code, gift_type, gift_money, card_id, status, oper_id, begin_date, end_date, send_branch) " +
                "values ('K9001', '0001', '0', 10, 'C90', '2', '1001', '2026-01-01', '2099-12-31', '0000')");
            Open(root + "ProCode/Prc/CustGiftCertificateCreate.aspx?menuId=3204");
            browser.ExecuteScript("ModifyModel('K9001');");
            Assert.Equal("2", Value("ctl00_MPContent_ddlStatusInput"));
            // the status box is drawn anew (without the mark) once its postback has answered
            const string change = "var s = _el('ddlStatusInput'); s.mark = 1; s.value = arguments[0]; s.dispatchEvent(new Event('change'));";
            browser.ExecuteScript(change, "1");
            Assert.True(Wait(() => (bool)browser.ExecuteScript("return !_el('ddlStatusInput').mark;")));
            browser.ExecuteScript(change, "2");
            Assert.True(Wait(() => (bool)browser.ExecuteScript("return !_el('ddlStatusInput').mark;")));
            Assert.False(Field("txtCardID_txtNO").Enabled);
            Assert.NotNull(Shown("ctl00_MPContent_pnlNew"));
            Field("btnSave").Click();
            Assert.Equal("修改成功！", Wait(() => Alert()));
            Assert.Equal("2", Sql("select status from t_rm_gift_certificate where giftcert_no = 'K9001'"));
        }

        /// <summary>The item picker's 关键字 finds an item by its 助记码 (item_rem).</summary>
        [Fact]
        public void PickerKeywordFindsAnItemByItsHelpCode()
        {
            Sql("update t_bd_item_info set item_rem = 'YS' where item_no = '690000000002'");
            Open(root + "CommonPage/ItemSelect.aspx?mutilFlag=1");
            Field("txtQuery").Clear();
            Field("txtQuery").SendKeys("ys");
            Click(Field("hidQuery"));
            Assert.True(Wait(() => browser.FindElements(By.CssSelector("[id$='gvItemList'] tr")).Any(r => r.Text.Contains("牙刷"))));
        }
    }
}
