using System;
using System.Linq;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// The site's client script (JS/Common.js) in chromium, on the site as 021_JalviNo/run-site.sh starts it, logged in as
    /// operator 1001.
    /// </summary>
    public class BrowserScriptTests : IClassFixture<BrowserScriptTests.LoggedInBrowser>
    {
        private readonly ChromeDriver browser;
        private readonly string root;

        public BrowserScriptTests(LoggedInBrowser logged)
        {
            browser = logged.Browser;
            root = logged.Site.Url;
        }

        /// <summary>The running site and chromium logged in to it, shared by the tests of the class.</summary>
        public sealed class LoggedInBrowser : IDisposable
        {
            internal readonly RunningSite Site = new RunningSite();
            internal readonly ChromeDriver Browser;

            public LoggedInBrowser()
            {
                var options = new ChromeOptions();
                options.AddArguments("--headless=new", "--no-sandbox", "--disable-gpu", "--disable-background-networking", "--no-first-run");
                options.SetLoggingPreference(LogType.Browser, LogLevel.All);
                Browser = new ChromeDriver(ChromeDriverService.CreateDefaultService("/usr/bin", "chromedriver"), options);
                Browser.Navigate().GoToUrl(Site.Url + "Login.aspx");
                Browser.FindElement(By.Id("Loginid")).SendKeys("1001");
                Browser.FindElement(By.Id("PassWord")).SendKeys("1001");
                Browser.FindElement(By.TagName("button")).Click();
                Wait(() => Browser.Url.Contains("MainFrame"));
            }

            public void Dispose()
            {
                Browser.Quit();
                Site.Dispose();
            }
        }

        /// <summary>
        /// 商品批量修改 (ItemAllUpdateOther): the items ticked in the item picker reach hidItem_No, and the batch change of
        /// the purchase tax changes those two items and not a third; no page logs a script error.
        /// </summary>
        [Fact]
        public void ItemsTickedInThePickerAreTheOnesTheBatchChangeChanges()
        {
            // A page opened from the site (BasePage sends one without a referrer to the login).
            Open(browser, root + "ProCode/Bas/ItemAllUpdateOther.aspx?menuId=B1");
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
            Assert.Equal("批量修改完成!", Wait(() => Alert(browser)));

            foreach (string item in new[] { "690000000001", "690000000003", "690000000005" })
            {
                Open(browser, root + "ProCode/Bas/BasItemImput.aspx?menuId=1301&type=2&item_no=" + item);
                Assert.Equal(item == "690000000005" ? "0.0000" : "13.0000", browser.FindElement(By.Id("txtPurchaseTax")).GetAttribute("value"));
            }
            Assert.Empty(browser.Manage().Logs.GetLog(LogType.Browser).Where(e => e.Level == LogLevel.Severe && !e.Message.Contains("favicon.ico")));
        }

        /// <summary>
        /// 积分规则 (ScoreRule): with the weekly rule on, Monday and Wednesday ticked and saved come back ticked, the other
        /// days not (SetWeekDisabled puts the ticked days into hidweek, which the save stores).
        /// </summary>
        [Fact]
        public void WeekDaysTickedUnderTheWeeklyRuleAreSaved()
        {
            string page = root + "ProCode/Vip/ScoreRule.aspx?menuId=6213";
            Open(browser, page);
            browser.FindElement(By.Id("Radio9")).Click();
            browser.FindElement(By.Id("week1")).Click();
            browser.FindElement(By.Id("week3")).Click();
            browser.FindElement(By.Id("btnSave")).Click();
            Assert.Equal("保存成功!", Wait(() => Alert(browser)));

            Open(browser, page);
            Assert.Equal(new[] { true, false, true, false, false, false, false },
                Enumerable.Range(1, 7).Select(day => browser.FindElement(By.Id("week" + day)).Selected).ToArray());
            Assert.Empty(browser.Manage().Logs.GetLog(LogType.Browser).Where(e => e.Level == LogLevel.Severe && !e.Message.Contains("favicon.ico")));
        }

        private static void Open(ChromeDriver browser, string url)
        {
            browser.ExecuteScript("location.href = arguments[0];", url);
            Wait(() => browser.Url == url && (string)browser.ExecuteScript("return document.readyState;") == "complete");
        }

        private static string Alert(ChromeDriver browser)
        {
            try
            {
                IAlert alert = browser.SwitchTo().Alert();
                string text = alert.Text;
                alert.Accept();
                return text;
            }
            catch (NoAlertPresentException)
            {
                return null;
            }
        }

        private static T Wait<T>(Func<T> found)
        {
            for (DateTime until = DateTime.Now.AddSeconds(30); ; System.Threading.Thread.Sleep(200))
            {
                T value = found();
                if (value != null && !(value is bool && !(bool)(object)value) || DateTime.Now > until)
                {
                    return value;
                }
            }
        }
    }
}
