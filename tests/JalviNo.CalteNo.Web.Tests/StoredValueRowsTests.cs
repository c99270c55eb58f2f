/*
 * Checks in the browser that deleting from a detail grid removes the row that was clicked. This is
 * tested on the recharge page's two special grids, the special plan page and the card-reminder
 * goods list. It also checks that the open picker on the card recharge page shows its column
 * captions. AddTwoAndDeleteOne is the shared path: it fills a class picker with two classes and a
 * rate by script, adds them, clicks the second class's row, deletes it and checks that only the
 * first remains.
 */
using System.Linq;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// The detail grids' 删除 of 储值充值 (6201), its 专项储值方案, 储值卡提醒 (6205) take the row clicked, and 储值卡充值 (6204)'s
    /// 打开 lists with captions, in chromium on the running site (issues 52, 53).
    /// </summary>
    public class StoredValueRowsTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public StoredValueRowsTests(LoggedInBrowser logged) : base(logged)
        {
        }

        private string GridText(string grid)
        {
            // textContent is read instead of Text, so text in rows that are not displayed still
            // counts.
            return string.Join("\n", browser.FindElements(By.CssSelector("[id$='" + grid + "'] tr")).Select(r => r.GetAttribute("textContent")));
        }

        /// <summary>Adds the classes 食品 and 日用品 to the grid with the add button, clicks 日用品's row, presses delete: 食品 is left.</summary>
        private void AddTwoAndDeleteOne(string box, string rate, string add, string grid, string delete)
        {
            // arguments[0] is the picker prefix and arguments[1] the rate box. The picker's _txtNO
            // and _txtName get matching comma lists, pairing 01 with 食品 and 02 with 日用品, and the
            // rate is set to 100.
            browser.ExecuteScript("_el(arguments[0] + '_txtNO').value = '01,02'; _el(arguments[0] + '_txtName').value = '食品,日用品'; _el(arguments[1]).value = '100';", box, rate);
            Click(Field(add));
            Wait(() => GridText(grid).Contains("日用品"));
            // The second cell of the 日用品 row is clicked to select that row before the delete
            // button is pressed.
            Click(browser.FindElements(By.CssSelector("[id$='" + grid + "'] tr")).First(r => r.GetAttribute("textContent").Contains("日用品")).FindElements(By.TagName("td"))[1]);
            Click(Field(delete));
            // The test passes only if 日用品 is gone and 食品 remains, so a delete that removed the
            // first row or every row fails.
            Assert.True(Wait(() => !GridText(grid).Contains("日用品")));
            Assert.Contains("食品", GridText(grid));
        }

        [Fact]
        public void RechargeSpecialRowsAreDeleted()
        {
            Open(root + "ProCode/Vip/ValueCardRecharge.aspx?menuId=6201");
            Type("cardid", "V0048");
            Click(Field("btnQ"));
            Wait(() => Field("card_id").GetAttribute("value") == "V0048");
            Click(Field("chkIsSpecial"));
            // The special grid's add button is enabled only after the checkbox is ticked, so the
            // test waits for it.
            Wait(() => Field("btnAddSpec").Enabled);
            AddTwoAndDeleteOne("txtClass", "txtPayRate", "btnAddSpec", "gvSpec", "btnDelSpec");
            // The special present amount is set before the second grid's checkbox is ticked.
            browser.ExecuteScript("_el('txtSendAmtSpec').value = '10';");
            Click(Field("chkIsSpecialSend"));
            Wait(() => Field("btnAddSpecSend").Enabled);
            AddTwoAndDeleteOne("txtClassSend", "txtPayRateSend", "btnAddSpecSend", "gvSpecSend", "btnDelSpecSend");
            AssertNoScriptError();
        }

        [Fact]
        public void SpecPlanRowIsDeleted()
        {
            Open(root + "ProCode/Vip/VipRechargeSpecDetail.aspx?menuId=6201&type=0");
            AddTwoAndDeleteOne("txtClass", "txtPayRate", "btnAddSpec", "gvSpec", "btnDelSpec");
            AssertNoScriptError();
        }

        [Fact]
        public void CardItemRowIsDeleted()
        {
            Open(root + "ProCode/Vip/ValueTendCardMind.aspx?menuId=6205");
            Click(Field("btnSearch"));
            // The third cell of the V0048 row selects the card; HCardID must then hold that card's
            // id.
            Click(Wait(() => browser.FindElements(By.CssSelector("[id$='gvVipInfoList'] tr")).FirstOrDefault(r => r.Text.Contains("V0048"))).FindElements(By.TagName("td"))[2]);
            Wait(() => Field("HCardID").GetAttribute("value") == "V0048");
            Click(Field("btnItems"));
            browser.SwitchTo().Frame(Wait(() => browser.FindElements(By.CssSelector(".dlg-box iframe")).FirstOrDefault()));
            foreach (string item in new[] { "690000000001", "690000000005" })
            {
                // Both goods are ticked in the dialog's list before OK is pressed.
                Click(Wait(() => browser.FindElements(By.CssSelector("[id$='gvItemList'] tr")).FirstOrDefault(r => r.Text.Contains(item))).FindElement(By.CssSelector("input[type=checkbox]")));
            }
            Click(browser.FindElement(By.Id("btnOK")));
            browser.SwitchTo().DefaultContent();
            Rows("gvTendItemList", "礼盒");
            Click(browser.FindElements(By.CssSelector("[id$='gvTendItemList'] tr")).First(r => r.Text.Contains("礼盒")).FindElements(By.TagName("td"))[1]);
            Click(Field("lbtnDelete"));
            // After the 礼盒 row is deleted, the other good, 矿泉水, must still be listed.
            Assert.Contains("矿泉水", Rows("gvTendItemList", "礼盒", true));
            AssertNoScriptError();
        }

        [Fact]
        public void OpenPickerHasCaptions()
        {
            Open(root + "ProCode/Vip/ValueTendCardRecharge.aspx?menuId=6204");
            Click(Field("btnOpen"));
            browser.SwitchTo().Frame(Wait(() => browser.FindElements(By.CssSelector(".dlg-box iframe")).FirstOrDefault()));
            // The header row's captions must appear in this order, joined by spaces in the row
            // text.
            Assert.Contains("单号 会员ID 会员卡号 姓名 审核标志", Rows("gvVipTendInfo", "单号"));
            browser.SwitchTo().DefaultContent();
        }
    }
}
