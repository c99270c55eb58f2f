using System.Linq;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// The retail, WeChat, beauty, visit and report pages and the report and sheet masters (issues 36 and 37) in chromium,
    /// on the site as 021_JalviNo/run-site.sh starts it, logged in as operator 1001.
    /// </summary>
    public class RetailVisitReportPagesTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public RetailVisitReportPagesTests(LoggedInBrowser logged) : base(logged)
        {
        }

        /// <summary>促销方案查询 (RptPage.master): Enter in the item box opens the item picker, whose row fills the box.</summary>
        [Fact]
        public void ReportItemBoxOpensThePickerAndTakesTheChosenItem()
        {
            Open(root + "ProCode/Prc/RptPromotionPlanQuery.aspx?menuId=3205");
            IWebElement box = browser.FindElement(By.Id("ctl00_rptQuery_txtItemNo"));
            box.SendKeys("6900");
            box.SendKeys(Keys.Enter);
            browser.SwitchTo().Frame(Wait(() => browser.FindElements(By.CssSelector(".dlg-box iframe")).FirstOrDefault()));
            var rows = Wait(() => browser.FindElements(By.CssSelector("#gvItemList tr")).Count > 2 ? browser.FindElements(By.CssSelector("#gvItemList tr")) : null);
            rows[2].FindElements(By.TagName("td"))[3].Click();
            browser.SwitchTo().DefaultContent();
            Assert.Equal("690000000002", Wait(() => browser.FindElement(By.Id("ctl00_rptQuery_txtItemNo")).GetAttribute("value") == "690000000002" ? "690000000002" : null));
            AssertNoScriptError();
        }

        /// <summary>促销方案查询 (RptPage.master, menu 3205): 终止 without a chosen row is refused before it posts.</summary>
        [Fact]
        public void ReportStopWithoutAChosenRowIsRefused()
        {
            Open(root + "ProCode/Prc/RptPromotionPlanQuery.aspx?menuId=3205");
            browser.FindElement(By.Id("ctl00_btnStop")).Click();
            Assert.Equal("请先选择一条记录！", Wait(() => Alert()));
            AssertNoScriptError();
        }

        /// <summary>畅销商品设置 (GoodSaleSetting): 启用 chosen (chkRadio) and saved comes back chosen.</summary>
        [Fact]
        public void GoodSaleManagementSwitchedOnIsSaved()
        {
            string page = root + "ProCode/Rtm/GoodSaleSetting.aspx?menuId=4102";
            Open(page);
            browser.FindElement(By.Id("rdoGoodSaleSetY")).Click();
            Assert.False(browser.FindElement(By.Id("rdoGoodSaleSetN")).Selected);
            browser.FindElement(By.Id("btnSave")).Click();
            Assert.Equal("保存成功!", Wait(() => Alert()));
            Open(page);
            Assert.True(browser.FindElement(By.Id("rdoGoodSaleSetY")).Selected);
            AssertNoScriptError();
        }

        /// <summary>回访类型 (VisitType, in MasterPage.master): a new type's code of one character is refused before saving
        /// (SaveCheckBrand); one of two is saved, and its row's link opens it for 修改 with its name.</summary>
        [Fact]
        public void VisitTypeNeedsATwoCharacterCodeAndOpensFromItsRow()
        {
            Open(root + "ProCode/Visit/VisitType.aspx?menuId=H103");
            browser.FindElement(By.Id("ctl00_MPContent_btnInsert")).Click();
            IWebElement code = Wait(() => Shown("ctl00_MPContent_txtCodeID"));
            code.SendKeys("7");
            browser.FindElement(By.Id("ctl00_MPContent_txtCodeName")).SendKeys("ProbeCall");
            browser.FindElement(By.Id("ctl00_MPContent_btnSave")).Click();
            Assert.Equal("请输入两位数的回访类型编码！", Wait(() => Alert()));

            code.Clear();
            code.SendKeys("77");
            browser.FindElement(By.Id("ctl00_MPContent_chkInsert")).Click();
            browser.FindElement(By.Id("ctl00_MPContent_btnSave")).Click();
            Assert.Equal("回访类型信息增加成功!", Wait(() => Alert()));

            Wait(() => browser.FindElements(By.LinkText("77")).FirstOrDefault()).Click();
            Assert.Equal("ProbeCall", Wait(() => Shown("ctl00_MPContent_txtCodeName")).GetAttribute("value"));
            Assert.Equal("77", browser.FindElement(By.Id("ctl00_MPContent_txtCodeID")).GetAttribute("value"));
            AssertNoScriptError();
        }

        /// <summary>回访主题 (VisitSubject): a detail without its code is refused before saving (SaveCheckDetail).</summary>
        [Fact]
        public void VisitDetailNeedsItsCode()
        {
            Open(root + "ProCode/Visit/VisitSubject.aspx?menuId=H102");
            browser.ExecuteScript("setTimeout(function () { window.checked = SaveCheckDetail(); }, 0);");
            Assert.Equal("明细编码不能为空,请重新输入！", Wait(() => Alert()));
            Assert.Equal(false, browser.ExecuteScript("return window.checked;"));
            AssertNoScriptError();
        }

        /// <summary>回访管理 (VisitInfo): a visit without its member is refused before saving (SaveCheckVisit).</summary>
        [Fact]
        public void VisitNeedsItsMember()
        {
            Open(root + "ProCode/Visit/VisitInfo.aspx?menuId=H101");
            browser.ExecuteScript("setTimeout(function () { window.checked = SaveCheckVisit(); }, 0);");
            Assert.Equal("请选择会员！", Wait(() => Alert()));
            Assert.Equal(false, browser.ExecuteScript("return window.checked;"));
            AssertNoScriptError();
        }

        /// <summary>会员回访-新增 (AddVip): 删除 with no member ticked is refused before it posts (CheckDeleteVip).</summary>
        [Fact]
        public void VisitMemberDeleteNeedsATickedMember()
        {
            Open(root + "ProCode/Visit/AddVip.aspx?menuId=H101&ComPage=1");
            browser.FindElement(By.Id("btnDelete")).Click();
            Assert.Equal("请先选择要删除的会员！", Wait(() => Alert()));
            AssertNoScriptError();
        }

        /// <summary>周结 and 月结: a period that is no year and week (month) is refused on leaving its box, and the
        /// settle button is switched off (checkYearWeek, checkYearMonth).</summary>
        [Theory]
        [InlineData("ProCode/Rpt/WeekBalance.aspx?menuId=C302", "txtweek", "btnWeek", "202654", "周结期间输入格式不正确!")]
        [InlineData("ProCode/Rpt/MonthBalance.aspx?menuId=D503", "txtmonth", "btnMonth", "202613", "月结期间输入格式不正确!")]
        public void SettlePeriodIsCheckedOnLeavingItsBox(string page, string box, string button, string period, string message)
        {
            Open(root + page);
            IWebElement input = browser.FindElement(By.Id(box));
            input.Clear();
            input.SendKeys(period);
            browser.ExecuteScript("arguments[0].blur();", input);
            Assert.Contains(message, Wait(() => browser.FindElement(By.Id("lblError")).Text.Contains(message) ? browser.FindElement(By.Id("lblError")).Text : null));
            Assert.False(browser.FindElement(By.Id(button)).Enabled);
            AssertNoScriptError();
        }

        /// <summary>美容师类型 (BeauticianType): a ticked row opens for 修改 with its name.</summary>
        [Fact]
        public void BeauticianTypeTickedRowOpensForModify()
        {
            Sql("insert into t_cl_beautician_type (type_no, type_name, memo) values ('78', 'ProbeNails', '')");
            Open(root + "ProCode/CL/BeauticianType.aspx?menuId=F102");
            IWebElement row = browser.FindElements(By.CssSelector("#gvList tr")).First(r => r.Text.Contains("ProbeNails"));
            row.FindElement(By.CssSelector("input[type=checkbox]")).Click();
            browser.FindElement(By.Id("btnModify")).Click();
            Assert.Equal("ProbeNails", Wait(() => Shown("txtTypeName")).GetAttribute("value"));
            AssertNoScriptError();
        }

        /// <summary>POS注册 (RegistePOSNo, in MasterPage.master): its form starts closed and 新增 opens it.</summary>
        [Fact]
        public void PosRegisterFormOpensOnInsert()
        {
            Open(root + "ProCode/Rtm/RegistePOSNo.aspx?menuId=4104");
            Assert.Empty(browser.FindElements(By.Id("ctl00_MPContent_txtPosID")));
            browser.FindElement(By.Id("ctl00_MPContent_btnInsert")).Click();
            Assert.NotNull(Wait(() => Shown("ctl00_MPContent_txtPosID")));
            AssertNoScriptError();
        }

        /// <summary>返利单 (SheetDetailPage.master): the master's 保存 runs the sheet's save, which answers a store that is
        /// no franchise with its message.</summary>
        [Fact]
        public void SheetSaveButtonSavesTheSheet()
        {
            Open(root + "ProCode/Fim/FLSheet.aspx?menuId=B102&SHEET_NO=&general=");
            // the store as its picker leaves it in the store box's number
            browser.ExecuteScript("document.getElementById('ctl00_CPHSheetMaster_txtBranchNo_txtNO').value = '0000';");
            browser.FindElement(By.Id("ctl00_btnSave")).Click();
            Assert.Equal("分店[0000]不是加盟店!", Wait(() => Alert()));
        }

        /// <summary>Opens the page and forgets what the browser logged before it: AssertNoScriptError speaks of this page.</summary>
        private new void Open(string url)
        {
            base.Open(url);
            browser.Manage().Logs.GetLog(LogType.Browser);
        }
    }
}
