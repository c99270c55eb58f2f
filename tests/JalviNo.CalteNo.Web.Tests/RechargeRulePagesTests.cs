/*
 * Drives the 门店储值设置, 充值赠送方案, 储值充值 and 储值设置 pages in the logged-in browser the class fixture
 * shares. Boxes are filled either by typing or by setting their value through the page's _el
 * script. Each step presses a button and compares the message Press returns, then reads the grid
 * rows and at times counts database rows through Sql. Within a test the steps run in order: a row
 * is added, then found again by a value that stays the same, chosen, changed and deleted. The
 * present rules are saved by calling the page's AddRecharegBranch and AddRechareg scripts
 * directly, and the recharge page then reads them.
 */
using System;
using System.Linq;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// 门店储值设置 (6113), 充值赠送方案 (6219), 储值充值 with their rules (6201) and 储值设置's 积分档 (6106), in chromium
    /// on the running site.
    /// </summary>
    public class RechargeRulePagesTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public RechargeRulePagesTests(LoggedInBrowser logged) : base(logged)
        {
        }

        [Fact]
        public void BranchGrantIsAddedChangedAndDeleted()
        {
            Open(root + "ProCode/Vip/VipBranchSaveSet.aspx?menuId=6113");
            // The branch number is written straight into the store box's number input rather than
            // picked.
            browser.ExecuteScript("_el('txtBranchList_txtNO').value = '0001';");
            Type("txtEndAmt", "5000");
            Type("txtBeginDate", "2026-01-01");
            Type("txtEndDate", "2026-12-31");
            // The grant type's value 'm' is listed as 按月 in the grid row, and the value 'y' as 按年
            // after the change below.
            browser.ExecuteScript("_el('ddlGrantType').value = 'm';");
            Assert.Equal("新增成功！", Press("btnInsert"));
            Assert.Contains("0001 一号店 按月 5000", Rows("gvVipRecharge", "0001"));
            // The header text 授权金额 must also be found among the rows the grid shows.
            Assert.Contains("授权金额", Rows("gvVipRecharge", "0001"));

            ChooseRow("gvVipRecharge", "0001");
            // The form shows the amount with two decimals (5000.00), while the grid showed it as
            // 5000.
            Assert.Equal("5000.00", Field("txtEndAmt").GetAttribute("value"));
            Type("txtEndAmt", "8000");
            browser.ExecuteScript("_el('ddlGrantType').value = 'y';");
            Assert.Equal("修改成功！", Press("btnModify"));
            // The row is looked up by the new amount 8000, so this waits until the grid shows the
            // change.
            Assert.Contains("0001 一号店 按年 8000", Rows("gvVipRecharge", "8000"));

            ChooseRow("gvVipRecharge", "0001");
            Assert.Equal("删除成功！", Press("btnDelete"));
            Rows("gvVipRecharge", "0001", true);
            // Besides the grid, the database must keep no grant for branch 0001.
            Assert.Equal("0", Sql("select count(*) from t_sys_saving_grant where branch_no = '0001'"));
            AssertNoScriptError();
        }

        /// <summary>充值赠送方案: a rule of every branch (ALL) is added, shown, changed and deleted from the page.</summary>
        [Fact]
        public void RechargeRuleForAllBranchesIsAddedChangedAndDeleted()
        {
            Open(root + "ProCode/Vip/VipRechargePresentNew.aspx?menuId=6219");
            browser.ExecuteScript("_el('txtBranchList_txtNO').value = 'ALL';");
            Type("txtStartAmt", "800");
            Type("txtEndAmt", "900");
            Type("txtBeginDate", "2026-01-01");
            Type("txtEndDate", "2027-12-31");
            Type("txtSendAmt", "30");
            Assert.Equal("新增成功！", Press("btnInsert"));
            // This is a regular expression: " +" lets one or more spaces stand between ALL and the
            // start amount, which the grid shows with four decimals.
            Assert.Matches("ALL +800.0000 900.0000", Rows("gvVipRecharge", "800.0000"));

            // The row is found by its start amount, which the change leaves as it is, so the same
            // lookup finds it again before 删除.
            ChooseRow("gvVipRecharge", "800.0000");
            Assert.Equal("900.00", Field("txtEndAmt").GetAttribute("value"));
            Type("txtSendAmt", "35");
            Assert.Equal("修改成功！", Press("btnModify"));
            Assert.Contains("35.0000", Rows("gvVipRecharge", "35.0000"));

            ChooseRow("gvVipRecharge", "800.0000");
            Assert.Equal("删除成功！", Press("btnDelete"));
            Rows("gvVipRecharge", "800.0000", true);
            AssertNoScriptError();
        }

        /// <summary>
        /// 储值充值 with rules saved through 充值赠送方案's AddRecharegBranch: an amount inside one gives its present, one
        /// inside two opens the picker listing both, and the one clicked gives its present.
        /// </summary>
        [Fact]
        public void RechargeInsideOneRuleGivesItsPresentAndInsideTwoLetsTheUserChoose()
        {
            Open(root + "ProCode/Vip/VipRechargePresentNew.aspx?menuId=6219");
            // The arguments are start amount, end amount, begin date, end date, present and
            // branch. The two rules overlap between 5500 and 6000.
            foreach (string rule in new[] { "'5000', '6000', '2026-01-01', '2027-12-31', '7', 'ALL'", "'5500', '7000', '2026-01-01', '2027-12-31', '9', '0000'" })
            {
                // An answer of "0" means the rule was saved, as the last test also checks.
                Assert.Equal("0", browser.ExecuteScript("return ProCode_Vip_VipRechargePresentNew.AddRecharegBranch(" + rule + ", '', '', '', '', '', '', '').value;"));
            }

            Open(root + "ProCode/Vip/ValueCardRecharge.aspx?menuId=6201");
            Type("cardid", "V0001");
            Click(Field("btnQ"));
            Wait(() => Field("card_id").GetAttribute("value") == "V0001");
            Type("recharge_amt", "5200");
            // A change event is sent so that the page's change handler runs on the new amount.
            browser.ExecuteScript("_el('recharge_amt').dispatchEvent(new Event('change'));");
            // 5200 lies only inside 5000–6000, so that rule's present 7 is filled in without a
            // picker.
            Assert.Equal("7.00", Wait(() => Field("txtSendAmt").GetAttribute("value") == "7.00" ? "7.00" : null));

            // 5600 lies inside both 5000–6000 and 5500–7000, so a picker layer opens in a .dlg-box
            // iframe.
            Type("recharge_amt", "5600");
            browser.ExecuteScript("_el('recharge_amt').dispatchEvent(new Event('change'));");
            browser.SwitchTo().Frame(Wait(() => browser.FindElements(By.CssSelector(".dlg-box iframe")).FirstOrDefault()));
            string rows = Rows("gvVipRecharge", "9.0000");
            Assert.Contains("7.0000", rows);
            // The fourth cell of the row with present 9.0000 is clicked to choose that rule.
            Click(browser.FindElements(By.CssSelector("[id$='gvVipRecharge'] tr")).First(r => r.Text.Contains("9.0000")).FindElements(By.TagName("td"))[3]);
            browser.SwitchTo().DefaultContent();
            Assert.Equal("9.00", Wait(() => Field("txtSendAmt").GetAttribute("value") == "9.00" ? "9.00" : null));
            AssertNoScriptError();
        }

        /// <summary>充值赠送方案's AddRechareg (a rule of every branch) answers 0 for the rule it saves.</summary>
        [Fact]
        public void RechargeRuleAddedThroughAddRecharegIsAnsweredAsSaved()
        {
            Open(root + "ProCode/Vip/VipRechargePresentNew.aspx?menuId=6219");
            Assert.Equal("0", browser.ExecuteScript("return ProCode_Vip_VipRechargePresentNew.AddRechareg('7100', '7200', '2026-01-01', '2027-12-31', '11', '').value;"));
            // Exactly one rule row with start amount 7100 must exist afterwards.
            Assert.Equal("1", Sql("select count(*) from t_rm_vip_saveset where start_amt = 7100"));
        }

        /// <summary>储值设置: a second 积分档 of the same points is refused (IsExistVipAcc) and not saved.</summary>
        [Fact]
        public void DuplicatePointsTierIsRefused()
        {
            Open(root + "ProCode/Vip/SaveCardSetting.aspx?menuId=6106");
            Type("txtScore", "300");
            Type("txtSavValue", "30");
            Click(Field("btnAdd"));
            // This waits for the first tier's row to show before the same points are typed again.
            Rows("gv1", "300.0000");
            Type("txtScore", "300");
            Type("txtSavValue", "35");
            Assert.Equal("添加失败！该积分档已存在列表中！", Press("btnAdd"));
            // After the refusal, only the first tier of 300 points is stored.
            Assert.Equal("1", Sql("select count(*) from t_vip_acctoamt_set where vip_acc = 300"));
        }
    }
}
