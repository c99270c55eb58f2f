using System.Linq;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// The site's client script (JS/Common.js) in chromium, on the site as 021_JalviNo/run-site.sh starts it, logged in as
    /// operator 1001.
    /// </summary>
    public class BrowserScriptTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public BrowserScriptTests(LoggedInBrowser logged) : base(logged)
        {
        }

        /// <summary>
        /// 商品批量修改 (ItemAllUpdateOther): the items ticked in the item picker reach hidItem_No, and the batch change of
        /// the purchase tax changes those two items and not a third; no page logs a script error.
        /// </summary>
        [Fact]
        public void ItemsTickedInThePickerAreTheOnesTheBatchChangeChanges()
        {
            // A page opened from the site (BasePage sends one without a referrer to the login).
            Open(root + "ProCode/Bas/ItemAllUpdateOther.aspx?menuId=B1");
            browser.FindElement(By.Id("btnSelectItems")).Click();
            browser.SwitchTo().Frame(Wait(() => browser.FindElements(By.CssSelector(".dlg-box iframe")).FirstOrDefault()));
            var rows = Wait(() => browser.FindElements(By.CssSelector("#gvItemList tr")).Count > 2 ? browser.FindElements(By.CssSelector("#gvItemList tr")) : null);
            rows[1].FindElement(By.CssSelector("input[type=checkbox]")).Click();
            rows[2].FindElement(By.CssSelector("input[type=checkbox]")).Click();
            browser.FindElement(By.Id("btnOK")).Click();
            browser.SwitchTo().DefaultContent();
            Assert.Equal("690000000001,690000000003", browser.FindElement(By.Id("hidItem_No")).GetAttribute("value"));

            browser.FindElement(By.Id("rd12")).Click();
            browser.FindElement(By.Id("txtPurchaseTax")).SendKeys("13");
            browser.FindElement(By.Id("btnSave")).Click();
            browser.SwitchTo().Alert().Accept();
            Assert.Equal("批量修改完成!", Wait(() => Alert()));

            foreach (string item in new[] { "690000000001", "690000000003", "690000000005" })
            {
                Open(root + "ProCode/Bas/BasItemImput.aspx?menuId=1301&type=2&item_no=" + item);
                Assert.Equal(item == "690000000005" ? "0.0000" : "13.0000", browser.FindElement(By.Id("txtPurchaseTax")).GetAttribute("value"));
            }
            AssertNoScriptError();
        }

        /// <summary>
        /// 积分规则 (ScoreRule): with the weekly rule on, Monday and Wednesday ticked and saved come back ticked, the other
        /// days not (SetWeekDisabled puts the ticked days into hidweek, which the save stores).
        /// </summary>
        [Fact]
        public void WeekDaysTickedUnderTheWeeklyRuleAreSaved()
        {
            string page = root + "ProCode/Vip/ScoreRule.aspx?menuId=6213";
            Open(page);
            browser.FindElement(By.Id("Radio9")).Click();
            browser.FindElement(By.Id("week1")).Click();
            browser.FindElement(By.Id("week3")).Click();
            browser.FindElement(By.Id("btnSave")).Click();
            Assert.Equal("保存成功!", Wait(() => Alert()));

            Open(page);
            Assert.Equal(new[] { true, false, true, false, false, false, false },
                Enumerable.Range(1, 7).Select(day => browser.FindElement(By.Id("week" + day)).Selected).ToArray());
            AssertNoScriptError();
        }
    }
}
