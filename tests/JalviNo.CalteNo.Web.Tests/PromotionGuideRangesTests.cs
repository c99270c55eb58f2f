using System.Collections.Generic;
using System.IO;
using System.Linq;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// 促销方案 (PromotionGuide, opened from 促销方案 3102) in chromium: class- and brand-range plans picked through the
    /// detail's picture button, the export, and the cost check of combined (PG) items.
    /// </summary>
    public class PromotionGuideRangesTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public PromotionGuideRangesTests(LoggedInBrowser logged) : base(logged)
        {
        }

        /// <summary>Clicks the control (its post back) and gives the alert the page comes back with at once, "" when none.</summary>
        private string Post(string id, string ready = "true")
        {
            browser.ExecuteScript("window.notPosted = true; arguments[0].click();", browser.FindElement(By.Id(id)));
            return Wait(() => Alert() ?? ((bool)browser.ExecuteScript("return window.notPosted === undefined && document.readyState === 'complete' && " + ready + ";") ? "" : null));
        }

        /// <summary>
        /// A new plan of the range and rule (each radio's change resets the detail, then its class/brand lists: hidCurrentPage 3;
        /// DD, a new plan's rule, is chosen already and posts nothing).
        /// </summary>
        private void NewPlan(string range, string rule)
        {
            Open(root + "ProCode/Prc/PromotionGuide.aspx?menuId=3102&operType=1");
            Post(range, "hidCurrentPage.value === '3'");
            if (!browser.FindElement(By.Id(rule)).Selected)
            {
                Post(rule, "hidCurrentPage.value === '3'");
            }
        }

        /// <summary>Ticks the row of code in the picker the picture button opens and gives its choice back.</summary>
        private void Pick(string button, string code)
        {
            browser.ExecuteScript("arguments[0].click();", browser.FindElement(By.Id(button)));
            browser.SwitchTo().Frame(Wait(() => browser.FindElements(By.CssSelector(".dlg-box iframe")).FirstOrDefault()));
            Wait(() => browser.FindElements(By.XPath("//td[text()='" + code + "']/..//input[@type='checkbox']")).FirstOrDefault()).Click();
            browser.ExecuteScript("window.parent.notPosted = true;");
            browser.FindElement(By.Id("btnOK")).Click();
            browser.SwitchTo().DefaultContent();
            Wait(() => (bool)browser.ExecuteScript("return window.notPosted === undefined && document.readyState === 'complete';"));
        }

        /// <summary>
        /// Saves the plan under name and gives its number once it is stored, or "" with the alert that refused it (BasePage.Alert's,
        /// shown 200 ms after the page).
        /// </summary>
        private string Save(string name, out string alert)
        {
            Field("txtPlanName").SendKeys(name);
            browser.ExecuteScript("txtArea.value = hidArea.value = '0000';");
            string sql = "select plan_no from t_rm_plan_master where plan_name = '" + name + "'", posted = Post("btnSave");
            alert = posted + Wait(() => posted != "" || Sql(sql) != "" ? "" : Alert());
            return Sql(sql);
        }

        private string DetailPlan(string range, string button, string code, string name)
        {
            NewPlan(range, "rdoDD");
            Pick(button, code);
            IWebElement discount = Field("gvList").FindElement(By.CssSelector("input[name$=txtCol3]"));
            discount.Clear();
            discount.SendKeys("0.8");
            return Save(name, out _);
        }

        /// <summary>
        /// A 类别 plan and a 品牌 plan, their class and brand picked through the detail's 商品选择 (ImgGridMore), save and
        /// reopen with them.
        /// </summary>
        [Fact]
        public void ClassAndBrandPlansSaveAndReopenWithTheirCodes()
        {
            foreach (var plan in new[] { new[] { "rdoCLS", "0101", "CLS1", "饮料" }, new[] { "rdoBRAND", "02", "BRAND1", "通用品牌" } })
            {
                string planNo = DetailPlan(plan[0], "ImgGridMore", plan[1], "Range" + plan[1]);
                Assert.Equal(plan[1], Sql("select rule_val from t_rm_plan_detail where plan_no = '" + planNo + "' and rule_para = '" + plan[2] + "'"));
                Open(root + "ProCode/Prc/PromotionGuide.aspx?menuId=3102&operType=3&plan_no=" + planNo);
                Assert.Contains(plan[3], Field("gvList").Text);
                Assert.Equal(plan[1], Field("gvList").FindElement(By.CssSelector("input[name$=txtCol1]")).GetAttribute("value"));
            }
            AssertNoScriptError();
        }

        /// <summary>导出: a saved plan, passed the edition check, downloads an .xls made from the template.</summary>
        [Fact]
        public void PlanExportsAnXls()
        {
            string planNo = DetailPlan("rdoCLS", "ImgGridMore", "01", "ExportPlan");
            string folder = Path.Combine(Path.GetTempPath(), "promotion-export-" + planNo);
            Directory.CreateDirectory(folder);
            browser.ExecuteCdpCommand("Browser.setDownloadBehavior", new Dictionary<string, object> { { "behavior", "allow" }, { "downloadPath", folder } });
            Open(root + "ProCode/Prc/PromotionGuide.aspx?menuId=3102&operType=3&plan_no=" + planNo);
            Field("btnExport").Click();
            string file = Wait(() => Directory.GetFiles(folder, "*.xls").FirstOrDefault());
            Assert.NotNull(file);
            Assert.Equal(new byte[] { 0xD0, 0xCF, 0x11, 0xE0 }, File.ReadAllBytes(file).Take(4));
        }

        /// <summary>With cost_pc_combined = 1 a PG (组合特价) plan with an item without 进价 is refused and not saved.</summary>
        [Fact]
        public void CombinedPlanWithAnItemWithoutCostIsRefused()
        {
            Sql("insert into t_sys_system (sys_var_id, sys_var_value) values ('cost_pc_combined', '1')");
            Sql("update t_bd_item_info set price = 0 where item_no = '690000000002'");
            NewPlan("rdoITEM", "rdoPG");
            browser.ExecuteScript("hidCurrentPage.value = '2'; hidSelectItemOrSend.value = '0'; hidtxtSelects.value = '690000000001,690000000002';");
            Post("hidbtnSelects");
            string[] values = { "1", "1.5", "1", "1", "4", "2" };
            var boxes = browser.FindElements(By.CssSelector("#gvList input[name$=txtCol7], #gvList input[name$=txtCol8], #gvList input[name$=txtCol9]"));
            for (int i = 0; i < values.Length; i++)
            {
                boxes[i].SendKeys(values[i]);
            }
            Assert.Equal("", Save("CombinedNoCost", out string alert));
            Assert.Equal("商品[690000000002]没有进价，不能组合促销！", alert);
        }
    }
}
