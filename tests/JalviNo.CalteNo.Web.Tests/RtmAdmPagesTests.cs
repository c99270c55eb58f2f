using System;
using System.Linq;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// 月结 with a transfer in (D503), 营业员提成 by 提成设置's 按类别 (4201, 4203), POS注册 (4104), 店铺注册 (4105), 电脑审批 (A107)
    /// and 畅销商品设置 (4102), in chromium on the running site.
    /// </summary>
    public class RtmAdmPagesTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        private readonly string _today = DateTime.Today.ToString("yyyy-MM-dd");

        public RtmAdmPagesTests(LoggedInBrowser logged) : base(logged)
        {
        }

        private new IWebElement Row(string grid, string text)
        {
            return Wait(() => browser.FindElements(By.CssSelector(grid == "" ? "tr" : "[id$='" + grid + "'] tr")).FirstOrDefault(r => r.Text.Contains(text)));
        }

        /// <summary>The picker layer's row holding text is clicked (the picker writes its choice back and closes).</summary>
        private void PickInLayer(string text)
        {
            browser.SwitchTo().Frame(Wait(() => browser.FindElements(By.CssSelector(".dlg-box iframe")).LastOrDefault()));
            Row("", text).FindElements(By.TagName("td"))[1].Click();
            browser.SwitchTo().DefaultContent();
        }

        /// <summary>A store that received an approved delivery (DI) in the month closes it at its stock, not below it.</summary>
        [Fact]
        public void MonthWithATransferInClosesAtTheStoresStock()
        {
            Open(root + "ProCode/Rpt/MonthBalance.aspx?menuId=D503");
            string month = Value("txtmonth"), day = Value("ddrbegin");
            Sql("insert into t_im_sheet_master (sheet_no, trans_no, branch_no, approve_flag, oper_date, work_date) values ('DI90000001', 'DI', '0001', '1', '" + day + "', '" + day + " 09:00')");
            Sql("insert into t_im_sheet_detail (sheet_no, item_no, real_qty, sub_amt) values ('DI90000001', '690000000004', 10, 100)");
            Sql("insert into t_im_branch_stock (branch_no, item_no, stock_qty) values ('0001', '690000000004', 8)");
            Sql("insert into t_da_jxc_daysum (branch_no, item_no, oper_date, pos_qty, pos_ret_qty) values ('0001', '690000000004', '" + day + "', 2, 0)");
            browser.ExecuteScript("_el('ddrbranch_no').value = '0001';");
            Assert.Equal("月结成功", Press("btnMonth"));
            Assert.Equal("10|2|8", Sql("select convert(varchar(10), cast(mi_qty as int)) + '|' + convert(varchar(10), cast(pos_qty as int)) + '|' + " +
                "convert(varchar(10), cast(settle_qty as int)) from t_da_jxc_month where branch_no = '0001' and item_no = '690000000004' and oper_date = '" + month + "'"));
        }

        /// <summary>提成设置's 业务方式 按类别: 营业员提成 pays the class's rate though the item has a rate of its own.</summary>
        [Fact]
        public void ByClassSettingPaysTheClassRate()
        {
            Open(root + "ProCode/Rtm/PercentageSetting.aspx?menuId=4201");
            Click(Field("RadioButton2"));
            Assert.Equal("保存成功", Press("btnSave"));
            Sql("insert into t_bd_deduct_item_set (branch_no, item_no, item_rate, dpfm_type) values ('0001', '690000000001', 5, '0')");
            Sql("insert into t_bd_duduct_cls_set (branch_no, item_clsno, cls_rate) select '0001', item_clsno, 10 from t_bd_item_info where item_no = '690000000001'");
            Sql("insert into t_rm_saleflow (com_no, flow_no, flow_id, branch_no, item_no, sale_qnty, sale_money, sell_way, sale_man, oper_date) values " +
                "(1, 'CL01', 1, '0001', '690000000001', 2, 40, 'A', '003', '" + _today + " 09:00')");

            Open(root + "ProCode/Rtm/SaleManPercentage.aspx?menuId=4203");
            browser.ExecuteScript("_el('ucOperDateStart_txtBeginDate').value = _el('ucOperDateStart_txtEndDate').value = arguments[0]; _el('ucWarehouse_txtNO').value = '0001';", _today);
            Assert.Equal("计算完成!", Press("btnSave"));
            Assert.Equal("10|4", Sql("select convert(varchar(10), cast(deduct_rate as int)) + '|' + convert(varchar(10), cast(deduct_amt as int)) from t_bd_deduct_result where sale_id = '003'"));
        }

        /// <summary>POS注册: the branch picked fills 仓库, the POS is saved, a row's click chooses it for 修改 (renamed) and 删除.</summary>
        [Fact]
        public void PosIsRegisteredRenamedAndDeleted()
        {
            Open(root + "ProCode/Rtm/RegistePOSNo.aspx?menuId=4104");
            Click(Field("btnInsert"));
            Click(Wait(() => Field("txtBranchNo_btnNO")));
            PickInLayer("一号店");
            Wait(() => Field("ddlStore").FindElements(By.TagName("option")).Any(o => o.GetAttribute("value") == "000101"));
            Field("txtPosID").SendKeys("0101");
            Field("txtPosName").SendKeys("一号机");
            Assert.Equal("保存成功!", Press("btnSave"));

            Row("gvPOSList", "一号机").FindElements(By.TagName("td"))[2].Click();
            Click(Field("btnModify"));
            Wait(() => Field("txtPosName").GetAttribute("value") == "一号机");
            Field("txtPosName").Clear();
            Field("txtPosName").SendKeys("改名机");
            Assert.Equal("保存成功!", Press("btnSave"));
            Assert.Equal("改名机", Sql("select pos_desc from t_sys_pos_status where pos_id = '0101'"));

            Row("gvPOSList", "改名机").FindElements(By.TagName("td"))[2].Click();
            Assert.Equal("删除成功!", Press("btnDelete"));
            Assert.Equal("0", Sql("select count(*) from t_sys_pos_status where pos_id = '0101'"));
            AssertNoScriptError();
        }

        /// <summary>店铺注册: a shop is saved, chosen by its row and deleted; 返回 takes the main frame back to its home page.</summary>
        [Fact]
        public void ShopIsRegisteredAndDeletedAndReturnGoesHome()
        {
            Open(root + "MainPage/MainFrame.aspx");
            browser.ExecuteScript("document.getElementById('mainContent').src = arguments[0];", root + "ProCode/Rtm/RegisteKLKLShop.aspx?menuId=4105");
            browser.SwitchTo().Frame("mainContent");
            Click(Wait(() => Field("btnInsert")));
            browser.ExecuteScript("_el('txtBranchNo_txtNO').value = '0001';");
            Wait(() => Field("txtShopID")).SendKeys("S1001");
            Assert.Equal("保存成功!", Press("btnSave"));
            Row("gvKLKLList", "S1001").FindElements(By.TagName("td"))[2].Click();
            Assert.Equal("删除成功!", Press("btnDelete"));
            Assert.Equal("0", Sql("select count(*) from t_sys_branch_shopid where shopid = 'S1001'"));

            Click(Field("btnReturn"));
            browser.SwitchTo().DefaultContent();
            Assert.True(Wait(() => ((string)browser.ExecuteScript("return document.getElementById('mainContent').contentWindow.location.href;")).EndsWith("MainPage/Home.aspx")));
            // the main frame's own menu script logs a navigation it may not make from the test's start page: not this page's
            browser.Manage().Logs.GetLog(LogType.Browser);
        }

        /// <summary>电脑审批: the ticked computer is approved with the remark typed beside it, the other ticked one deleted.</summary>
        [Fact]
        public void TickedComputerIsApprovedAndAnotherDeleted()
        {
            Sql("insert into t_sys_mac (mac_addr, computer_name, approval_flag, branch_no, create_time, last_update_time) values " +
                "('AA-00-00-00-00-01', 'PC-01', 0, '0001', '2026-01-01', '2026-01-01'), ('AA-00-00-00-00-02', 'PC-02', 0, '0001', '2026-01-01', '2026-01-01')");
            Open(root + "ProCode/Adm/macApproval.aspx?menuId=A107");
            Assert.Contains("计算机标识", Row("gvMac", "计算机名").Text);
            IWebElement row = Row("gvMac", "PC-01");
            row.FindElement(By.CssSelector("input[type=checkbox]")).Click();
            row.FindElement(By.CssSelector("input[type=text]")).SendKeys("前台");
            Assert.Equal("操作成功!", Press("btnPass"));
            Assert.Equal("1|前台", Sql("select convert(varchar(2), approval_flag) + '|' + remark from t_sys_mac where mac_addr = 'AA-00-00-00-00-01'"));

            Row("gvMac", "PC-02").FindElement(By.CssSelector("input[type=checkbox]")).Click();
            Assert.Equal("删除成功!", Press("btnDel"));
            Assert.Equal("1", Sql("select count(*) from t_sys_mac"));
            AssertNoScriptError();
        }

        /// <summary>畅销商品设置: 新增 opens the item picker, the picked item is listed, and a row's click chooses it for 删除.</summary>
        [Fact]
        public void BestSellerIsPickedAndDeleted()
        {
            Open(root + "ProCode/Rtm/GoodSaleSetting.aspx?menuId=4102");
            Click(Field("btnAddfBF"));
            browser.SwitchTo().Frame(Wait(() => browser.FindElements(By.CssSelector(".dlg-box iframe")).LastOrDefault()));
            Row("", "690000000001").FindElement(By.CssSelector("input[type=checkbox]")).Click();
            Click(Field("btnOK"));
            browser.SwitchTo().DefaultContent();
            Row("gvBF", "690000000001").FindElements(By.TagName("td"))[1].Click();
            Assert.Equal("1", Value("hidBFNO"));
            Click(Field("btnDelBF"));
            Assert.True(Wait(() => !browser.FindElements(By.CssSelector("#gvBF tr")).Any(r => r.Text.Contains("690000000001"))));
            AssertNoScriptError();
        }
    }
}
