using System.Linq;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>赠品方案's save and batch (its Ajax methods) and the Youzan item lists' picked items (SelectItems), in chromium.</summary>
    public class GiftProjectYouzanTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public GiftProjectYouzanTests(LoggedInBrowser logged) : base(logged)
        {
        }

        private void Type(string id, string value)
        {
            browser.ExecuteScript("arguments[0].value = arguments[1];", Field(id), value);
        }

        /// <summary>Clicks the button (a postback, or 确定/批量生成 whose success queries the list again) and gives the
        /// alert it shows, if any, once the page it leads to has loaded.</summary>
        private string Press(IWebElement button, bool reloads = true)
        {
            bool alerts = button.GetAttribute("onclick") != null;
            browser.ExecuteScript("window.stale = 1;");
            Click(button);
            string answer = alerts ? Wait(() => Alert()) : null;
            if (reloads) Wait(() => (bool)browser.ExecuteScript("return window.stale === undefined && document.readyState === 'complete';"));
            return answer;
        }

        private string Batch(bool succeeds)
        {
            Press(Field("btnInsert"));
            Type("txtAmtInput", "50");
            Type("txtPre", "PL");
            Type("txtBeginNo", "0001");
            Type("txtQty", "3");
            return Press(Field("btnCreate"), succeeds);
        }

        /// <summary>
        /// 确定 saves a new certificate (SaveData) and, opened again from its row, its new amount (SaveData1); 批量生成 makes
        /// 3 (CreateData), and a second time refuses the numbers that exist. Each success closes the panel and lists them.
        /// </summary>
        [Fact]
        public void GiftProjectSavesOneCertificateAndABatchOfThree()
        {
            Open(root + "ProCode/Prc/GiftProject.aspx?menuId=3103");
            Press(Field("btnInsert"));
            Type("txtGiftNoInput", "ZP4201");
            Type("txtAmtInput", "20");
            Assert.Equal("保存成功！", Press(Field("btnOK")));
            Assert.False(Field("pnlNew").Displayed);

            Press(browser.FindElement(By.LinkText("ZP4201")));
            Assert.NotNull(Field("txtGiftNoInput").GetAttribute("readonly"));
            Type("txtAmtInput", "30");
            Assert.Equal("修改成功！", Press(Field("btnOK")));
            Assert.Equal("30", Sql("select cast(gift_money as int) from t_rm_gift_certificate where giftcert_no = 'ZP4201'"));

            Assert.Equal("生成成功！", Batch(true));
            Assert.Equal(new[] { "PL0001", "PL0002", "PL0003" }, new[] { 1, 2, 3 }.Select(i => browser.FindElement(By.LinkText("PL000" + i)).Text));
            Assert.Equal("3", Sql("select count(*) from t_rm_gift_certificate where giftcert_no like 'PL000%' and gift_money = 50"));
            Assert.Equal("要生成的券号已存在!", Batch(false));
            AssertNoScriptError();
        }

        /// <summary>添加商品 on either Youzan item list opens the item picker; the item ticked there joins the list (SelectItems).</summary>
        [Fact]
        public void YouzanListsGetThePickedItem()
        {
            foreach (var page in new[] { new[] { "YZItemInfo.aspx?menuId=G201", "690000000001" }, new[] { "YZItemInfoNew.aspx?menuId=G202", "690000000003" } })
            {
                Open(root + "ProCode/Weixin/" + page[0]);
                Click(Field("btnItems"));
                browser.SwitchTo().Frame(Wait(() => browser.FindElement(By.CssSelector(".dlg-box iframe"))));
                Click(Wait(() => browser.FindElements(By.CssSelector("#gvItemList tr")).FirstOrDefault(r => r.Text.Contains(page[1]))).FindElement(By.CssSelector("input[type=checkbox]")));
                Click(browser.FindElement(By.Id("btnOK")));
                browser.SwitchTo().ParentFrame();
                Assert.True(Wait(() => browser.FindElement(By.Id("SheetDetailDiv")).Text.Contains(page[1])));
                Assert.Empty(browser.FindElements(By.CssSelector(".dlg-box")));
                Assert.Equal("1", Sql("select count(*) from t_bd_item_info_yz where item_no = '" + page[1] + "'"));
            }
            AssertNoScriptError();
        }
    }
}
