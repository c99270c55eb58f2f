using System;
using System.Linq;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// 累计满赠 (6218, its sheet editor VipCumalativeFullGiftSet), 计次类型 (6305) and 计次方案 (6304, its editor
    /// JCPlanDetail), in chromium on the running site.
    /// </summary>
    public class FullGiftCountPlanPagesTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public FullGiftCountPlanPagesTests(LoggedInBrowser logged) : base(logged)
        {
        }

        /// <summary>Clicks the picker button (by its own id first: 选择分店 btnNO beside the code boxes' txtVipType_btnNO), ticks the rows of the codes in its layer and gives them back with 确定.</summary>
        private void Pick(string button, params string[] codes)
        {
            Click(browser.FindElements(By.Id(button)).FirstOrDefault() ?? Field(button));
            IntoLayer();
            foreach (string code in codes)
            {
                Click(Wait(() => browser.FindElements(By.XPath("//td[text()='" + code + "']/..//input[@type='checkbox']")).FirstOrDefault()));
            }
            Click(browser.FindElement(By.Id("btnOK")));
            browser.SwitchTo().ParentFrame();
        }

        /// <summary>The values of the grid's inputs, once they hold text (when given).</summary>
        private string Inputs(string grid, string text = "")
        {
            return Wait(() =>
            {
                string values = string.Join(",", browser.FindElements(By.CssSelector("#" + grid + " input[type=text]")).Select(e => e.GetAttribute("value")));
                return values.Contains(text) ? values : null;
            });
        }

        /// <summary>Clicks the row of the grid whose inputs or text hold text (its first cell, the row number).</summary>
        private void ChooseRow(string grid, string text)
        {
            IWebElement row = Wait(() => browser.FindElements(By.CssSelector("[id$='" + grid + "'] tr")).FirstOrDefault(r => r.Text.Contains(text)
                || r.FindElements(By.TagName("input")).Any(e => e.GetAttribute("value") == text)));
            Click(row.FindElements(By.TagName("td"))[0]);
        }

        /// <summary>
        /// 累计满赠 by goods: the store picked, two goods picked and one deleted again, a gift picked; it saves, reopens with
        /// them from the list's link, and the list's row click chooses it for 审核.
        /// </summary>
        [Fact]
        public void GoodsPlanSavesWithPickedStoreGoodsAndGiftReopensAndIsApproved()
        {
            Open(root + "ProCode/Vip/VipCumalativeFullGift.aspx?menuId=6218");
            Click(Field("btnInsert"));
            IntoLayer();
            Assert.Contains("货号", Field("gvList").GetAttribute("textContent"));
            Pick("btnNO", "0001");
            Assert.Equal("0001", Wait(() => Value("txtBranchList") == "0001" ? "0001" : null));
            Type("txtBuyQty", "10");
            Type("txtGiftQty", "1");
            Pick("ImgGridMore", "690000000001", "690000000005");
            Inputs("gvList", "690000000005");
            Pick("ImgGridMoreSend", "690000000005");
            Inputs("gvListSend", "690000000005");
            ChooseRow("gvList", "690000000005");
            Click(Field("ImgGridDelete"));
            Assert.Equal("690000000001,", Wait(() => Inputs("gvList") == "690000000001," ? "690000000001," : null));

            Click(Field("btnSave"));
            Assert.Equal("保存成功!", Wait(() => Alert()));
            string sheetNo = Sql("select sheet_no from t_rm_vipcumalativefullgift_master where branch_list = '0001' and buy_qty = 10");
            Assert.Equal("690000000001", Sql("select var_code from t_rm_vipcumalativefullgift_detail where sheet_no = '" + sheetNo + "' and send_flag = '0'"));
            Assert.Equal("690000000005", Sql("select var_code from t_rm_vipcumalativefullgift_detail where sheet_no = '" + sheetNo + "' and send_flag = '1'"));
            Click(Field("btnCloseSave"));
            browser.SwitchTo().DefaultContent();
            Wait(() => !browser.FindElements(By.CssSelector(".dlg-box")).Any());

            // the link's dialog queries the list (btnQuery, in the page's UpdatePanel) once it closes: its rows are chosen in the
            // list that query puts in place of this one
            string shown = EVMETOR.Common.SIFunctions.FormatSheetNo(sheetNo);
            IWebElement link = Wait(() => browser.FindElements(By.LinkText(shown)).FirstOrDefault());
            browser.ExecuteScript("arguments[0].queried = true;", Field("gvSheetQuery"));
            Click(link);
            IntoLayer();
            Assert.Equal("0001", Value("txtBranchList"));
            Assert.Equal("690000000001", Inputs("gvList"));
            Assert.Equal("690000000005", Inputs("gvListSend"));
            Click(Field("btnCloseSave"));
            browser.SwitchTo().DefaultContent();
            Assert.True(Wait(() => (bool)browser.ExecuteScript("var list = document.querySelector(\"[id$='gvSheetQuery']\"); return list != null && !list.queried;")));

            ChooseRow("gvSheetQuery", shown);
            Click(Field("btnApprove"));
            Assert.Equal("审核成功！", Wait(() => Alert()));
            Assert.Equal("1", Sql("select approve_flag from t_rm_vipcumalativefullgift_master where sheet_no = '" + sheetNo + "'"));
            AssertNoScriptError();
        }

        /// <summary>累计满赠's 设置, inside the page's UpdatePanel, opens the column settings (ColumnSet) in a layer.</summary>
        [Fact]
        public void SettingsOpenTheColumnLayer()
        {
            Open(root + "ProCode/Vip/VipCumalativeFullGift.aspx?menuId=6218");
            Click(Field("btnSet"));
            IntoLayer();
            Assert.Contains("CommonPage/ColumnSet.aspx?", (string)browser.ExecuteScript("return location.href;"));
            browser.SwitchTo().DefaultContent();
            AssertNoScriptError();
        }

        /// <summary>
        /// A count type added on 计次类型 (under its tree's JC) is a type of 计次方案's tree; a plan of it gets a service, two
        /// goods picked, the one with batches deleted again, and saves with the other.
        /// </summary>
        [Fact]
        public void NewCountTypeShowsInPlanTreeAndPlanSavesWithPickedGoods()
        {
            Open(root + "ProCode/Vip/JCType.aspx?menuId=6305");
            Assert.Contains("[JC]计次类型", Field("TVItemType").Text);
            Click(Field("btnInsert"));
            Wait(() => Field("txtCodeID").Displayed);
            Type("txtCodeID", "06");
            Type("txtCodeName", "足浴计次");
            Click(Field("btnSave"));
            Assert.Equal("增加成功!", Wait(() => Alert()));

            Open(root + "ProCode/Vip/JCPlan.aspx?menuId=6304");
            Reloads(() => Click(Wait(() => Field("TVItemType").FindElements(By.TagName("a")).FirstOrDefault(a => a.Text == "[06]足浴计次"))));
            Click(Field("btnInsert"));
            IntoLayer();
            Assert.Equal(new[] { "洗护", "理疗" }, browser.FindElements(By.CssSelector("#ddlServerId option")).Select(o => o.Text).ToArray());
            Type("txtplan_no", "JC06");
            Type("txtplan_name", "足浴十次");
            Type("comsum_amt", "100");
            Type("cost_amt", "20");
            Type("single_cost_amt", "2");
            Type("txtcomsum_count", "10");
            Type("ddlValidDays", "365");
            Click(Field("btnItem"));
            Pick("ImgGridMoreBrand", "690000000001", "690000000005");
            Inputs("gvStandard", "690000000005");
            ChooseRow("gvStandard", "690000000001");
            Click(Field("ImgGridBrandDelete"));
            Wait(() => !Inputs("gvStandard").Contains("690000000001"));

            Click(Field("btnInsert"));
            Assert.Equal("保存成功！", Wait(() => Alert()));
            Assert.Equal("06", Sql("select server_id from t_rm_vip_storedinfo where server_no = 'JC06'"));
            Assert.Equal("01", Sql("select service_id from t_rm_vip_storedinfo where server_no = 'JC06'"));
            Assert.Equal("690000000005", Sql("select item_no from t_rm_vip_storedinfo_item where server_no = 'JC06' and item_kind = 0"));
            Assert.Equal("1", Sql("select count(*) from t_rm_vip_storedinfo_item where server_no = 'JC06' and item_kind = 0"));
            AssertNoScriptError();
        }

        /// <summary>
        /// 计次方案 numbered automatically (jc_server_no_auto) with a three-letter prefix (jc_server_no_pre JCX) saves a new plan
        /// as JCX0001.
        /// </summary>
        [Fact]
        public void AutoNumberedPlanWithAThreeLetterPrefixSaves()
        {
            Sql("insert into t_sys_system (sys_var_id, sys_var_name, sys_var_value) values ('jc_server_no_auto', 'jc_server_no_auto', '1')");
            Sql("insert into t_sys_system (sys_var_id, sys_var_name, sys_var_value) values ('jc_server_no_pre', 'jc_server_no_pre', 'JCX')");
            try
            {
                Open(root + "ProCode/Vip/JCPlan.aspx?menuId=6304");
                Reloads(() => Click(Wait(() => Field("TVItemType").FindElements(By.TagName("a")).FirstOrDefault(a => a.Text == "[01]洗护计次"))));
                Click(Field("btnInsert"));
                IntoLayer();
                Type("txtplan_name", "洗护五次");
                Type("comsum_amt", "100");
                Type("cost_amt", "0");
                Type("single_cost_amt", "0");
                Type("txtcomsum_count", "5");
                Type("ddlValidDays", "90");
                Assert.Equal("保存成功！", Press("btnInsert"));
                Assert.Equal("洗护五次", Sql("select server_name from t_rm_vip_storedinfo where server_no = 'JCX0001'"));
            }
            finally
            {
                browser.SwitchTo().DefaultContent();
                Sql("delete from t_sys_system where sys_var_id in ('jc_server_no_auto', 'jc_server_no_pre', 'jc_server_no')");
            }
        }
    }
}
