using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// What the browser test classes share: the site as 021_JalviNo/run-site.sh starts it with chromium logged in to it as
    /// operator 1001 (each class takes its own as its IClassFixture, since some tests change the database), and the
    /// steps a test takes on its pages.
    /// </summary>
    public abstract class BrowserPageTests
    {
        protected readonly LoggedInBrowser logged;
        protected readonly ChromeDriver browser;
        protected readonly string root;

        protected BrowserPageTests(LoggedInBrowser logged)
        {
            this.logged = logged;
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
                // chromedriver answers a command only once the page load it started has ended (it waits up to its page load timeout,
                // 300 s): the client waits as long, where its default 60 s gave up on a page the site builds on its first request
                Browser = new ChromeDriver(ChromeDriverService.CreateDefaultService("/usr/bin", "chromedriver"), options, TimeSpan.FromMinutes(5));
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

        /// <summary>Opens a page from the site (BasePage sends one without a referrer to the login) and waits until it is loaded.</summary>
        protected void Open(string url)
        {
            // the main frame opens its online page in a window of its own (MainIndex's AddMenuNew): an earlier one's goes
            // first, as the browser refuses to navigate that window again from another main frame
            string current = browser.CurrentWindowHandle;
            foreach (string window in url.EndsWith("MainFrame.aspx") ? browser.WindowHandles.Where(w => w != current).ToList() : new List<string>())
            {
                browser.SwitchTo().Window(window).Close();
            }
            browser.SwitchTo().Window(current);
            browser.ExecuteScript("location.href = arguments[0];", url);
            Wait(() => browser.Url == url && (string)browser.ExecuteScript("return document.readyState;") == "complete");
        }

        /// <summary>The text of the alert shown, which is accepted; null when none shows.</summary>
        protected string Alert()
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

        /// <summary>
        /// What found gives once it is something (not null, not false), or what it gives after 30 seconds. A page being
        /// reloaded or a frame still loading makes found throw, as does a cast of the nothing chromedriver answers when an alert
        /// (BasePage.Alert's, 200 ms after the page) opens while found's script runs: it is asked again; an alert nobody expected
        /// still fails the test.
        /// </summary>
        protected static T Wait<T>(Func<T> found)
        {
            for (DateTime until = DateTime.Now.AddSeconds(30); ; System.Threading.Thread.Sleep(200))
            {
                T value;
                try
                {
                    value = found();
                }
                catch (Exception e) when (e is WebDriverException && !(e is UnhandledAlertException) || e is NullReferenceException)
                {
                    value = default(T);
                }
                if (value != null && !(value is bool && !(bool)(object)value) || DateTime.Now > until)
                {
                    return value;
                }
            }
        }

        /// <summary>No severe error in the browser's console since it was last read (the missing favicon.ico aside).</summary>
        protected void AssertNoScriptError()
        {
            Assert.Empty(browser.Manage().Logs.GetLog(LogType.Browser).Where(e => e.Level == LogLevel.Severe && !e.Message.Contains("favicon.ico")));
        }

        /// <summary>
        /// Runs sql on the site's database and gives its first value as text; unpooled, as SqlServerStandIn's connections:
        /// a later class's stand-in may get this one's port, where a pooled connection to the stopped one would fail.
        /// </summary>
        protected string Sql(string sql)
        {
            using (var connection = new SqlConnection(logged.Site.Database + ";Pooling=false"))
            {
                connection.Open();
                return Convert.ToString(new SqlCommand(sql, connection).ExecuteScalar());
            }
        }

        /// <summary>A control by its id, also inside a master page (ctl00_..._id).</summary>
        protected IWebElement Field(string id)
        {
            return browser.FindElement(By.CssSelector("#" + id + ", [id$='_" + id + "']"));
        }

        /// <summary>The value of the control with exactly this id.</summary>
        protected string Value(string id)
        {
            return browser.FindElement(By.Id(id)).GetAttribute("value");
        }

        /// <summary>The control with this id when it shows, else null.</summary>
        protected IWebElement Shown(string id)
        {
            return browser.FindElements(By.Id(id)).FirstOrDefault(e => e.Displayed);
        }

        /// <summary>Clicks an element through script, as the page's own code would.</summary>
        protected void Click(IWebElement element)
        {
            browser.ExecuteScript("arguments[0].click();", element);
        }

        /// <summary>Types the text into the box, in place of what it held.</summary>
        protected void Type(string id, string text)
        {
            Field(id).Clear();
            Field(id).SendKeys(text);
        }

        /// <summary>Runs the step, which posts the page back, and waits until the page is loaded again.</summary>
        protected void Reloads(System.Action step)
        {
            browser.ExecuteScript("window.notPosted = true;");
            step();
            Assert.True(Wait(() => (bool)browser.ExecuteScript("return window.notPosted === undefined && document.readyState === 'complete';")));
        }

        /// <summary>Clicks the button and gives the alert it shows.</summary>
        protected string Press(string id)
        {
            Click(Field(id));
            return Wait(() => Alert());
        }

        /// <summary>The text of the grid's rows, once one holds text (or none does, when absent is true).</summary>
        protected string Rows(string grid, string text, bool absent = false)
        {
            return Wait(() =>
            {
                string rows = string.Join("\n", browser.FindElements(By.CssSelector("[id$='" + grid + "'] tr")).Select(r => r.Text));
                return rows.Contains(text) != absent ? rows : null;
            });
        }

        /// <summary>The grid's first row that holds the text, once there is one.</summary>
        protected IWebElement Row(string grid, string text)
        {
            return Wait(() => browser.FindElements(By.CssSelector("[id$='" + grid + "'] tr")).FirstOrDefault(r => r.Text.Contains(text)));
        }

        /// <summary>Into the newest dialog layer shown (of the page, or of the layer it is in), once its page has loaded.</summary>
        protected void IntoLayer()
        {
            browser.SwitchTo().Frame(Wait(() => browser.FindElements(By.CssSelector(".dlg-box iframe")).LastOrDefault(f => f.Displayed)));
            Wait(() => (string)browser.ExecuteScript("return location.href;") != "about:blank" && (string)browser.ExecuteScript("return document.readyState;") == "complete"
                && browser.FindElements(By.TagName("form")).Any());
        }

        /// <summary>Chooses the code in the picker that the code box's 选择 (box_btnNO) opens in a layer.</summary>
        protected void PickCode(string box, string code)
        {
            Click(Field(box + "_btnNO"));
            IntoLayer();
            Wait(() => browser.FindElements(By.CssSelector("#gvBaseCode td:nth-child(2)")).FirstOrDefault(c => c.Text.Trim() == code)).Click();
            browser.SwitchTo().DefaultContent();
        }

        /// <summary>Clicks the second cell of the grid's row that holds the text, which chooses the row.</summary>
        protected void ChooseRow(string grid, string text)
        {
            browser.FindElements(By.CssSelector("[id$='" + grid + "'] tr")).First(r => r.Text.Contains(text)).FindElements(By.TagName("td"))[1].Click();
        }
    }
}
