using System.Linq;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>计次方案 (6304, #53.1): a plan with a batch item keeps the item's 批次, so it reopens from its link and saves again.</summary>
    public class CountPlanBatchTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public CountPlanBatchTests(LoggedInBrowser logged) : base(logged)
        {
        }

        /// <summary>The box in the column of 计次商品's row whose boxes hold the item ("": the blank row).</summary>
        private IWebElement Box(string item, int column)
        {
            return Wait(() => browser.FindElements(By.CssSelector("#gvStandard tr")).First(r => r.FindElements(By.TagName("input")).Any(e => e.GetAttribute("value") == item)))
                .FindElements(By.TagName("td"))[column].FindElement(By.TagName("input"));
        }

        [Fact]
        public void PlanWithBatchItemSavesAgainAfterReopening()
        {
            Open(root + "ProCode/Vip/JCPlan.aspx?menuId=6304");
            browser.ExecuteScript("window.notPosted = true; arguments[0].click();", Wait(() => Field("TVItemType").FindElements(By.TagName("a")).FirstOrDefault(a => a.Text == "[01]洗护计次")));
            Wait(() => (bool)browser.ExecuteScript("return window.notPosted === undefined && document.readyState === 'complete';"));
            Click(Field("btnInsert"));
            IntoLayer();
            foreach (string box in new[] { "txtplan_no=JCB1", "txtplan_name=批次计次", "comsum_amt=100", "cost_amt=0", "single_cost_amt=0", "txtcomsum_count=5", "ddlValidDays=30" })
            {
                Type(box.Split('=')[0], box.Split('=')[1]);
            }
            Click(Field("btnItem"));
            Box("", 1).SendKeys("690000000001");
            foreach (string cell in new[] { "4=1", "12=B20261201" })
            {
                Box("690000000001", int.Parse(cell.Split('=')[0])).Clear();
                Box("690000000001", int.Parse(cell.Split('=')[0])).SendKeys(cell.Split('=')[1]);
            }
            Assert.Equal("保存成功！", Press("btnInsert"));
            Click(Field("btnClose"));
            browser.SwitchTo().DefaultContent();
            Click(Wait(() => browser.FindElements(By.LinkText("JCB1")).FirstOrDefault()));
            IntoLayer();
            Assert.Equal("保存成功！", Press("btnInsert"));
            Assert.Equal("B20261201", Sql("select item_barcode from t_rm_vip_storedinfo_item where server_no = 'JCB1'"));
        }
    }
}
