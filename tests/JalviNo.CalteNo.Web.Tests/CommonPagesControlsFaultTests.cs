using System.Linq;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// The store picker (CommonPage/UCBranchNo) as a store box opens it, logged in as store 0000's operator 1001, on the
    /// CalteNo start rows (store 0001 with its warehouse 000101).
    /// </summary>
    [Collection(PageSiteCollection.Name)]
    public class CommonPagesPickerFaultTests
    {
        private readonly PageSite _site;

        public CommonPagesPickerFaultTests(PageSite site)
        {
            _site = site;
        }

        private string Picked(string type)
        {
            string page = System.Web.HttpUtility.HtmlDecode(_site.Get("CommonPage/UCBranchNo.aspx", "UCBaseType=" + type + "&BranchCls=All&PageName=NULL&HidButtonID=&txtShow=s&txtNO=n&txtName=m"));
            Assert.True(page.StartsWith("200") && !page.Contains("ErrorPage.aspx"), page);
            return page;
        }

        /// <summary>
        /// A box that sets no type (User) lists stores and warehouses; a warehouse box only warehouses; a store box only
        /// stores: each row writes its number into the box.
        /// </summary>
        [Fact]
        public void StorePickerListsWhatTheBoxTypeHolds()
        {
            string any = Picked("User");
            Assert.Contains("getElementById('n').value='0001'", any);
            Assert.Contains("getElementById('n').value='000101'", any);

            string warehouses = Picked("StoreHouse");
            Assert.Contains("getElementById('n').value='000101'", warehouses);
            Assert.DoesNotContain("getElementById('n').value='0001'", warehouses);

            string stores = Picked("Branch");
            Assert.Contains("getElementById('n').value='0001'", stores);
            Assert.DoesNotContain("getElementById('n').value='000101'", stores);
        }

        /// <summary>列表设置: a column's 下移 moves it below the next one (the 排序 column the page reads by name).</summary>
        [Fact]
        public void ColumnSettingsMoveAColumnDown()
        {
            _site.Sql("INSERT INTO t_sys_columns (frm_id, frm_name, table_id, oper_id, oper_date, col_id, col_name, col_defname, col_visible, col_defvisible, prt_visible, "
                + "col_width, col_defwidth, col_order, col_flag, col_format, page_size, def_page_size) VALUES ('T36', 'T36', 1, '1001', '2026-01-01', 'c1&c2&c3&', "
                + "'ColA36&ColB36&ColC36&', 'ColA36&ColB36&ColC36&', '1&1&1&', '1&1&1&', '1&1&1&', '80&80&80&', '80&80&80&', '1&2&3&', '0&0&0&', '&&&', 20, 20)");
            const string page = "CommonPage/ColumnSet.aspx", query = "t=1&frm_id=T36&table_id=1&oper_id=1001";
            string listed = System.Web.HttpUtility.HtmlDecode(_site.Get(page, query));
            Assert.True(listed.IndexOf("ColB36") < listed.IndexOf("ColC36"), listed);
            string down = System.Text.RegularExpressions.Regex.Matches(listed, @"__doPostBack\('([^']*lnkDown)'")[1].Groups[1].Value;
            string moved = System.Web.HttpUtility.HtmlDecode(_site.PostBackFrom(listed, page, query, "__EVENTTARGET=" + down, "__EVENTARGUMENT="));
            Assert.True(moved.IndexOf("ColC36") < moved.IndexOf("ColB36"), moved);
        }
    }

    /// <summary>
    /// The code box, 设置's column settings, the partial-stop window and the chart page in chromium, on the site as 021_JalviNo/run-site.sh starts
    /// it, logged in as operator 1001.
    /// </summary>
    public class CommonPagesControlsFaultTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public CommonPagesControlsFaultTests(LoggedInBrowser logged) : base(logged)
        {
        }

        /// <summary>会员查询's store box: 选择 opens the picker in a layer; a row fills the box ([0001]一号店) and closes it.</summary>
        [Fact]
        public void CodeBoxPickerFillsTheBox()
        {
            Open(root + "ProCode/Vip/RptVipInfoQuery.aspx?menuId=6501");
            browser.FindElement(By.Id("ctl00_rptQuery_txtBranch_btnNO")).Click();
            browser.SwitchTo().Frame(Wait(() => browser.FindElements(By.CssSelector(".dlg-box iframe")).FirstOrDefault()));
            // A row found while the picker's frame is still loading can go stale: look again.
            Wait(() =>
            {
                try
                {
                    IWebElement row = browser.FindElements(By.CssSelector("tr")).FirstOrDefault(r => r.Text.Contains("0001"));
                    row?.Click();
                    return row != null;
                }
                catch (StaleElementReferenceException)
                {
                    return false;
                }
            });
            browser.SwitchTo().DefaultContent();
            Assert.Equal("[0001]一号店", Wait(() => Value("ctl00_rptQuery_txtBranch_txtShow") == "" ? null : Value("ctl00_rptQuery_txtBranch_txtShow")));
            Assert.Equal("0001", Value("ctl00_rptQuery_txtBranch_txtNO"));
            // Read in one script: a closed layer is removed from the page while the test would read it.
            Assert.Equal(0L, browser.ExecuteScript("return Array.prototype.filter.call(document.querySelectorAll('.dlg-box iframe'), function (f) { return f.offsetParent !== null; }).length;"));
            AssertNoScriptError();
        }

        /// <summary>The code box's functions: limitLength keeps an IsWorder code short; SetItemName writes a picked item's name.</summary>
        [Fact]
        public void CodeBoxFunctionsKeepTheCodeShortAndNameTheItem()
        {
            Open(root + "ProCode/Vip/RptVipInfoQuery.aspx?menuId=6501");
            Assert.Equal("ab", browser.ExecuteScript("var b = document.getElementById('ctl00_rptQuery_txtBranch_txtNO'); b.value = 'ab12'; limitLength(b, 2); return b.value;"));
            browser.ExecuteScript("SetItemName('690000000001', 'ctl00_rptQuery_txtBranch_txtName');");
            Assert.Equal("矿泉水", Value("ctl00_rptQuery_txtBranch_txtName"));
            AssertNoScriptError();
        }

        /// <summary>
        /// 会员查询's 设置 opens its columns at the declared width (100) and saves them so; a hidden, a renamed and a widened
        /// column stay so when the page is opened again (its load refreshes the declared layout, ColumnsSetting.DefaultSettings),
        /// and 恢复默认 gives the declared layout back.
        /// </summary>
        [Fact]
        public void ColumnSettingsStayOnReopening()
        {
            const string page = "ProCode/Vip/RptVipInfoQuery.aspx?menuId=6501";
            System.Func<string, string, IWebElement> box = (column, id) => Row("gvCol", column).FindElement(By.CssSelector("input[id*='" + id + "']"));
            Open(root + page);
            Click(Field("btnSet"));
            IntoLayer();
            Assert.Equal("100", box("mobile", "txtCol4").GetAttribute("value"));
            box("card_type_name", "chkView").Click();
            box("vip_name", "txtCol3").Clear();
            box("vip_name", "txtCol3").SendKeys("会员姓名");
            box("mobile", "txtCol4").Clear();
            box("mobile", "txtCol4").SendKeys("150");
            Assert.Equal("设置成功!", Press("btnSave"));
            browser.SwitchTo().DefaultContent();
            Open(root + page);
            Click(Field("btnSet"));
            IntoLayer();
            Assert.False(box("card_type_name", "chkView").Selected);
            Assert.Equal("会员姓名", box("vip_name", "txtCol3").GetAttribute("value"));
            Assert.Equal("150", box("mobile", "txtCol4").GetAttribute("value"));
            Assert.Equal("操作成功", Press("btnDefaul"));
            browser.SwitchTo().DefaultContent();
            Open(root + page);
            Assert.Contains("会员等级", Rows("gvRpt", "姓名"));
        }

        /// <summary>
        /// 返利单's 设置: a post after a typed cell (the refused width 0, a 名称 before 下移) keeps the ticks and the move,
        /// so 保存 hides only the unticked column (GridViewEx rebuilt the rows from DtSource, dropping the page's ticks).
        /// </summary>
        [Fact]
        public void ColumnSettingsKeepTheTicksAfterATypedCell()
        {
            System.Func<string, string, IWebElement> box = (column, id) => Row("gvCol", column).FindElement(By.CssSelector("[id*='" + id + "']"));
            Open(root + "ProCode/Fim/FLSheet.aspx?menuId=B102&SHEET_NO=&general=");
            Click(Field("btnSet"));
            IntoLayer();
            box("total_amt", "chkView").Click();
            box("return_amt", "txtCol4").Clear();
            box("return_amt", "txtCol4").SendKeys("0");
            Assert.Equal("宽度值需为大于0的正整数！", Press("btnSave"));
            Assert.True(Wait(() => box("return_amt", "chkView").Selected));
            box("return_amt", "txtCol3").SendKeys("1");
            Reloads(() => Click(box("total_amt", "lnkDown")));
            box("return_amt", "txtCol4").Clear();
            box("return_amt", "txtCol4").SendKeys("90");
            Assert.Equal("设置成功!", Press("btnSave"));
            // 行号, then the moved 返利金额 ahead of the unticked 超过金额
            Assert.Equal("1&1&0&", Sql("SELECT col_visible FROM t_sys_columns WHERE frm_id = 'B102'"));
        }

        /// <summary>部分终止: the ticked class is stopped and the window says so (SaveCallback), listing it as stopped.</summary>
        [Fact]
        public void PartialStopStopsTheTickedRowAndSaysSo()
        {
            Sql("INSERT INTO t_rm_plan_detail (plan_no, row_id, rule_para, rule_val, stop_flag) VALUES ('PS36', 1, 'CLS', '01', '0')");
            Open(root + "CommonPage/ParStopWindow.aspx?protype=C&plan_no=PS36");
            browser.FindElement(By.CssSelector("#gvItemList input[type=checkbox]")).Click();
            browser.FindElement(By.Id("btnSave")).Click();
            Assert.Equal("终止成功！", Wait(() => Alert()));
            Assert.Equal("1", Sql("SELECT stop_flag FROM t_rm_plan_detail WHERE plan_no = 'PS36'"));
            AssertNoScriptError();
        }

        /// <summary>经营概况: refreshing the branch sales redraws the chart (GetMainChart posts btnUpdate) without a script error.</summary>
        [Fact]
        public void ChartRefreshRedrawsTheChart()
        {
            Open(root + "MainPage/MainChart.aspx");
            browser.FindElement(By.Id("ImgButtonSalesData")).Click();
            Assert.Equal("2", Wait(() => browser.FindElements(By.Id("hidflag")).Select(e => e.GetAttribute("value")).FirstOrDefault(v => v == "2")));
            AssertNoScriptError();
        }
    }
}
