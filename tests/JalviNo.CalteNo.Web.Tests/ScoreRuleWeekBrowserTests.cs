using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// The score rule page (ScoreRule) in chromium, on the site as 021_JalviNo/run-site.sh starts it: the week days ticked
    /// under the weekly rule reach hidweek through SetWeekDisabled (JS/Common.js), which the save stores.
    /// </summary>
    public class ScoreRuleWeekBrowserTests
    {
        /// <summary>
        /// 积分规则: with the weekly rule on, Monday and Wednesday ticked and saved come back ticked, the other days not.
        /// </summary>
        [Fact]
        public void WeekDaysTickedUnderTheWeeklyRuleAreSaved()
        {
            string repo = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(repo, "Enterprise.sln")))
            {
                repo = Path.GetDirectoryName(repo.TrimEnd(Path.DirectorySeparatorChar));
            }
            string site = Path.Combine(Path.GetTempPath(), "browser-site-" + Guid.NewGuid().ToString("N"));
            PosServiceHttpTests.Copy(Path.Combine(repo, "021_JalviNo", "src", "JalviNo", "CalteNo", "Web"), site);
            int dbPort = PosServiceHttpTests.FreePort(), sitePort = PosServiceHttpTests.FreePort(), fcgiPort = PosServiceHttpTests.FreePort();
            string config = File.ReadAllText(Path.Combine(site, "web.config"));
            string connection = Convert.ToBase64String(Encoding.ASCII.GetBytes("Data Source=127.0.0.1," + dbPort + ";Initial Catalog=CalteNo;User ID=sa;Password=x"));
            File.WriteAllText(Path.Combine(site, "web.config"), Regex.Replace(config, "(name=\"issESHOP5\" connectionString=\")[^\"]*", "${1}" + connection));

            var start = new ProcessStartInfo("sh", Path.Combine(repo, "021_JalviNo", "run-site.sh")) { UseShellExecute = false };
            start.EnvironmentVariables["SITE"] = site;
            start.EnvironmentVariables["DB_PORT"] = dbPort.ToString();
            start.EnvironmentVariables["SITE_PORT"] = sitePort.ToString();
            start.EnvironmentVariables["FCGI_PORT"] = fcgiPort.ToString();
            Process run = Process.Start(start);
            string root = "http://127.0.0.1:" + sitePort + "/";
            var options = new ChromeOptions();
            options.AddArguments("--headless=new", "--no-sandbox", "--disable-gpu", "--disable-background-networking", "--no-first-run");
            options.SetLoggingPreference(LogType.Browser, LogLevel.All);
            ChromeDriver browser = null;
            try
            {
                for (DateTime until = DateTime.Now.AddMinutes(3); DateTime.Now < until && !run.HasExited; System.Threading.Thread.Sleep(1000))
                {
                    try
                    {
                        using (var client = new WebClient())
                        {
                            client.DownloadString(root + "Login.aspx");
                            break;
                        }
                    }
                    catch (WebException)
                    {
                    }
                }
                browser = new ChromeDriver(ChromeDriverService.CreateDefaultService("/usr/bin", "chromedriver"), options);
                browser.Navigate().GoToUrl(root + "Login.aspx");
                browser.FindElement(By.Id("Loginid")).SendKeys("1001");
                browser.FindElement(By.Id("PassWord")).SendKeys("1001");
                browser.FindElement(By.TagName("button")).Click();
                Wait(() => browser.Url.Contains("MainFrame"));

                string page = root + "ProCode/Vip/ScoreRule.aspx?menuId=6213";
                Open(browser, page);
                browser.FindElement(By.Id("Radio9")).Click();
                browser.FindElement(By.Id("week1")).Click();
                browser.FindElement(By.Id("week3")).Click();
                browser.FindElement(By.Id("btnSave")).Click();
                Assert.Equal("保存成功!", Wait(() =>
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
                }));

                Open(browser, page);
                Assert.Equal(new[] { true, false, true, false, false, false, false },
                    Enumerable.Range(1, 7).Select(day => browser.FindElement(By.Id("week" + day)).Selected).ToArray());
                Assert.Empty(browser.Manage().Logs.GetLog(LogType.Browser).Where(e => e.Level == LogLevel.Severe && !e.Message.Contains("favicon.ico")));
            }
            finally
            {
                if (browser != null)
                {
                    browser.Quit();
                }
                if (!run.HasExited)
                {
                    Process.Start("kill", "-TERM " + run.Id).WaitForExit();
                    run.WaitForExit(30000);
                }
                Directory.Delete(site, true);
            }
        }

        private static void Open(ChromeDriver browser, string url)
        {
            browser.ExecuteScript("location.href = arguments[0];", url);
            Wait(() => browser.Url == url && (string)browser.ExecuteScript("return document.readyState;") == "complete");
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
