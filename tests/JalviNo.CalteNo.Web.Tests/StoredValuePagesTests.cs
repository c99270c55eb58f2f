using System.Linq;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// 储值卡提醒 (6205) and 储值卡充值 (6204) on the member V0048 of db/CalteNo/097_stored_value.sql, 充值赠送方案 (6219)
    /// with 储值充值 (6201) and 储值充值's 专项赠送 plan, in chromium on the running site (issues 47, 49).
    /// </summary>
    public class StoredValuePagesTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public StoredValuePagesTests(LoggedInBrowser logged) : base(logged)
        {
        }

        private new IWebElement Row(string grid, string text)
        {
            return Wait(() => browser.FindElements(By.CssSelector("[id$='" + grid + "'] tr")).FirstOrDefault(r => r.GetAttribute("textContent").Contains(text)));
        }

        /// <summary>Clicks a cell of the grid's row holding text (in the layer's page when one is open), then goes back to the page.</summary>
        private void ClickRow(string grid, string text, bool inLayer = false)
        {
            if (inLayer)
            {
                browser.SwitchTo().Frame(Wait(() => browser.FindElements(By.CssSelector(".dlg-box iframe")).FirstOrDefault()));
            }
            Click(Row(grid, text).FindElements(By.TagName("td"))[1]);
            browser.SwitchTo().DefaultContent();
        }

        private IWebElement Cell(string grid, int column)
        {
            return Wait(() => browser.FindElements(By.CssSelector("[id$='" + grid + "_ctl02_txtCol" + column + "_0']")).FirstOrDefault());
        }

        /// <summary>
        /// 储值卡提醒: a member row's click chooses the member, 选择项目 adds the item picked, and its limit is saved; 储值卡充值
        /// takes the member from the picker with that item left (no HTTP 500), fills 3, saves, reopens the sheet through 打开,
        /// approves it, and the member's item then has 8 left.
        /// </summary>
        [Fact]
        public void ItemsSetOnTheCardAreFilledAndApproved()
        {
            Open(root + "ProCode/Vip/ValueTendCardMind.aspx?menuId=6205");
            Click(Field("btnSearch"));
            Click(Row("gvVipInfoList", "V0048").FindElements(By.TagName("td"))[2]);
            Assert.Equal("V0048", Wait(() => Field("HCardID").GetAttribute("value") == "V0048" ? "V0048" : null));
            Click(Field("btnItems"));
            browser.SwitchTo().Frame(Wait(() => browser.FindElements(By.CssSelector(".dlg-box iframe")).FirstOrDefault()));
            Click(Row("gvItemList", "690000000001").FindElement(By.CssSelector("input[type=checkbox]")));
            Click(browser.FindElement(By.Id("btnOK")));
            browser.SwitchTo().DefaultContent();
            Assert.Contains("矿泉水", Row("gvTendItemList", "矿泉水").Text);
            Cell("gvTendItemList", 2).Clear();
            Cell("gvTendItemList", 2).SendKeys("5");
            Cell("gvTendItemList", 5).Clear();
            Cell("gvTendItemList", 5).SendKeys("10");
            Click(Field("btnSave"));
            Assert.Equal("保存成功", Wait(() => Alert()));

            Open(root + "ProCode/Vip/ValueTendCardRecharge.aspx?menuId=6204");
            Click(Field("txtUcVipID_btnNO"));
            ClickRow("gvBaseCode", "V0048", true);
            Assert.Contains("690000000001 2.0000 5 10", Row("gvTendItemList", "690000000001").Text);
            Cell("gvTendItemList", 5).SendKeys("3");
            Click(Field("btnSave"));
            Assert.Equal("保存成功", Wait(() => Alert()));
            string sheet = Field("txtSheetNO").GetAttribute("value");

            Open(root + "ProCode/Vip/ValueTendCardRecharge.aspx?menuId=6204");
            Click(Field("btnOpen"));
            ClickRow("gvVipTendInfo", sheet, true);
            Assert.Equal(sheet, Wait(() => Field("txtSheetNO").GetAttribute("value") == sheet ? sheet : null));
            Click(Field("btnApprove"));
            Assert.Equal("1", Wait(() => Field("HIsApporve").GetAttribute("value") == "1" ? "1" : null));

            Click(Field("btnAdd"));
            Click(Wait(() => Field("txtUcVipID_btnNO")));
            ClickRow("gvBaseCode", "V0048", true);
            Assert.Contains("690000000001 2.0000 8 16", Row("gvTendItemList", "690000000001").Text);
            AssertNoScriptError();
        }

        /// <summary>A 充值赠送方案 rule of 50 points saved without a points type gives the 50 points on 储值充值.</summary>
        [Fact]
        public void RuleWithoutPointsTypeGivesItsPoints()
        {
            Open(root + "ProCode/Vip/VipRechargePresentNew.aspx?menuId=6219");
            browser.ExecuteScript("_el('txtBranchList_txtNO').value = 'ALL';");
            Type("txtStartAmt", "300");
            Type("txtEndAmt", "400");
            Type("txtBeginDate", "2026-01-01");
            Type("txtEndDate", "2027-12-31");
            Type("txtSendAcc", "50");
            Click(Field("btnInsert"));
            Assert.Equal("新增成功！", Wait(() => Alert()));

            Open(root + "ProCode/Vip/ValueCardRecharge.aspx?menuId=6201");
            Type("cardid", "V0048");
            Click(Field("btnQ"));
            Wait(() => Field("card_id").GetAttribute("value") == "V0048");
            Type("recharge_amt", "350");
            browser.ExecuteScript("_el('recharge_amt').dispatchEvent(new Event('change'));");
            Assert.Equal("50.00", Wait(() => Field("txtSendAcc").GetAttribute("value") == "50.00" ? "50.00" : null));
            Click(Field("btnAdd"));
            Assert.Equal("充值成功！", Wait(() => Alert()));
            Wait(() => Alert());
            Type("cardid", "V0048");
            Click(Field("btnQ"));
            Assert.Equal("50.00", Wait(() => Field("now_acc_num").GetAttribute("value") == "50.00" ? "50.00" : null));
        }

        /// <summary>
        /// 储值充值's 专项赠送 选择方案: the plan clicked in 专项储值方案 fills the 专项赠送 grid with its kinds named; 专项储值方案's
        /// 删除 takes the chosen plan away.
        /// </summary>
        [Fact]
        public void SpecialSendPlanIsChosenAndDeleted()
        {
            Sql("insert into t_rm_vip_specsav_master (plan_no, plan_name, branch_no) values ('P47', '水专项', 'ALL'); insert into t_rm_vip_specsav_detail (plan_no, row_id, check_flag, check_item_no, check_item_name, pay_rate) values ('P47', 1, 'I', '690000000001', '矿泉水', 50)");
            Open(root + "ProCode/Vip/ValueCardRecharge.aspx?menuId=6201");
            Type("cardid", "V0048");
            Click(Field("btnQ"));
            Wait(() => Field("card_id").GetAttribute("value") == "V0048");
            browser.ExecuteScript("_el('txtSendAmtSpec').value = '10';");
            Click(Field("chkIsSpecialSend"));
            Click(Wait(() => Field("btnSelectSpecSend").Enabled ? Field("btnSelectSpecSend") : null));
            ClickRow("gvVipRecharge", "P47", true);
            Assert.Contains("商品690000000001矿泉水50.0000", Row("gvSpecSend", "690000000001").GetAttribute("textContent").Replace("\n", "").Replace("\t", ""));

            Open(root + "ProCode/Vip/VipRechargeSpec.aspx?menuId=6201");
            ClickRow("gvVipRecharge", "P47");
            Click(Field("btnDelete"));
            Assert.Equal("确定要删除吗？", Wait(() => Alert()));
            Assert.Equal("删除成功！", Wait(() => Alert()));
            Assert.Equal("0", Sql("select count(*) from t_rm_vip_specsav_master where plan_no = 'P47'"));
            AssertNoScriptError();
        }

        /// <summary>储值项目选择 opened for 储值卡发卡 sheets (TranNO=CV): its 查询 lists those sheets again, not 充值 (CF) ones.</summary>
        [Fact]
        public void TendSelectQueryKeepsTheSheetKindItOpenedFor()
        {
            Sql("insert into t_rm_tend_vip_conver_master (sheet_no, trans_no, card_id, card_no, branch_no, approve_flag) values ('CV5000000050', 'CV', 'V5050', 'V5050', '0000', '1')");
            Open(root + "CommonPage/ValueTendSelect.aspx?TranNO=CV");
            Assert.Contains("CV5000000050", Rows("gvVipTendInfo", "CV5000000050"));
            Reloads(() => Click(Field("btnSearch")));
            Assert.Contains("CV5000000050", Rows("gvVipTendInfo", "CV5000000050"));
        }
    }
}
