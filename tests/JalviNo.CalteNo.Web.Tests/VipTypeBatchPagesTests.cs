/*
 * Drives the member-type dialogs and batch pages in a logged-in browser, filling fields and
 * clicking through nested layers. Results are checked both in what the page shows and directly in
 * the database through Sql. Rows and CellValues read grids by id suffix and yield null until the
 * expected content is there. Tests that depend on point balances first set those balances with
 * Sql, so each asserted total follows from known starting values.
 */
using System;
using System.Linq;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// 会员类型's dialogs 会员类别折扣 (6112) and 多账户设置 (6115), 批量积分奖励 (6210) with its value dialog (6211),
    /// 批量转储值 (6206) and 会员礼品设置 (6303), in chromium on the running site.
    /// </summary>
    public class VipTypeBatchPagesTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public VipTypeBatchPagesTests(LoggedInBrowser logged) : base(logged)
        {
        }

        /// <summary>The text of the grid's rows once one holds text.</summary>
        private string Rows(string grid, string text)
        {
            // Returns null rather than rows that lack the text, so a grid still loading is never
            // taken as the answer.
            return Wait(() =>
            {
                // The id is matched on its end, so the prefix a page adds to a server control's id
                // still matches.
                string rows = string.Join("\n", browser.FindElements(By.CssSelector("[id$='" + grid + "'] tr")).Select(r => r.Text));
                return rows.Contains(text) ? rows : null;
            });
        }

        /// <summary>The values of the grid's cell boxes, once they are there.</summary>
        private string[] CellValues(string grid)
        {
            return Wait(() =>
            {
                string[] values = browser.FindElements(By.CssSelector("[id$='" + grid + "'] input[type=text]")).Select(b => b.GetAttribute("value")).ToArray();
                // An empty array counts as not there yet, so the caller gets the boxes only once
                // the grid has at least one.
                return values.Length > 0 ? values : null;
            });
        }

        /// <summary>
        /// A new type's 品类折扣 takes a class from the class picker at 0.9 and its 多等级额度 a tier of 100 points for 5; the
        /// type's save writes both, and they show when the type opens again for 修改.
        /// </summary>
        [Fact]
        public void TypeSavesItsClassDiscountAndMultiAccountAmounts()
        {
            // An empty type_id with type=0 opens the form for a new type; 47 is the id reopened
            // below.
            Open(root + "ProCode/Vip/VipTypeInput.aspx?menuId=6102&type_id=&type=0");
            Field("txtVipTypeId").SendKeys("47");
            Field("txtTypeName").SendKeys("测试等级");

            Click(Field("btnClsDiscount"));
            IntoLayer();
            Click(Field("btnCls"));
            // The class picker opens as a layer inside the discount layer, so the driver steps
            // into it as well.
            IntoLayer();
            Click(Row("gvItemList", "食品"));
            browser.SwitchTo().DefaultContent();
            // Back to the page and into the discount layer again, since picking left the driver in
            // the nested frame.
            IntoLayer();
            // The discount is the last text box of the picked class's row.
            IWebElement discount = Wait(() => Row("gvClsDiscountList", "食品").FindElements(By.CssSelector("input[type=text]")).LastOrDefault());
            // Ctrl+A selects the value already in the box, so the typing replaces it instead of
            // adding to it.
            discount.SendKeys(Keys.Control + "a");
            discount.SendKeys("0.9" + Keys.Tab);
            // Tab leaves the box, and the rounded 0.90 in HClsDisInfo shows the change was taken
            // up before Save reads it.
            Wait(() => Field("HClsDisInfo").GetAttribute("value").Contains("0.90"));
            Click(Field("btnSave"));
            browser.SwitchTo().DefaultContent();

            Click(Field("chkMultiAccAmt"));
            Click(Field("btnMultiAccAmt"));
            IntoLayer();
            Click(Field("btnAddNew"));
            var boxes = Wait(() => browser.FindElements(By.CssSelector("[id$='gvTendItemList'] input[type=text]")).Take(2).ToArray());
            boxes[0].SendKeys("100");
            boxes[1].SendKeys("5");
            Click(Field("btnSave"));
            browser.SwitchTo().DefaultContent();
            // The hidden field joins amount and value at two places with "$": 100 and 5 give
            // "100.00$5.00".
            Assert.Equal("100.00$5.00", Wait(() => Value("hidMultiAccAmt") == "" ? null : Value("hidMultiAccAmt")));

            Click(Field("btnSave"));
            Assert.Equal("保存成功！", Wait(() => Alert()));

            // type_id=47 with type=1 reopens the saved type for 修改.
            Open(root + "ProCode/Vip/VipTypeInput.aspx?menuId=6102&type_id=47&type=1");
            Click(Field("btnClsDiscount"));
            IntoLayer();
            // The saved row reads back as class code 01 with the discount at four places.
            Assert.Equal(new[] { "01", "0.9000" }, CellValues("gvClsDiscountList"));
            Click(Field("btnExit"));
            browser.SwitchTo().DefaultContent();
            Click(Field("btnMultiAccAmt"));
            IntoLayer();
            Assert.Equal(new[] { "100.0000", "5.0000" }, CellValues("gvTendItemList"));
            browser.SwitchTo().DefaultContent();
            AssertNoScriptError();
        }

        /// <summary>批量积分奖励: the ticked member of the query gets the points entered in 批量积分调整.</summary>
        [Fact]
        public void BatchScoreGivesTheTickedMemberItsPoints()
        {
            // Starting from 300 points makes the total after the award known: 300 + 50 = 350.
            Sql("update t_rm_vip_info set acc_num = 300, dec_num = 0 where card_id = 'V0047'");
            Open(root + "ProCode/Vip/VipBatchScoreEncourage.aspx?menuId=6210");
            Field("txtCardId").SendKeys("V0047");
            Click(Field("btnQuery"));
            Assert.Contains("会员ID", Rows("gvVip", "V0047"));
            Click(Row("gvVip", "V0047").FindElement(By.CssSelector("input[type=checkbox]")));

            Click(browser.FindElement(By.Id("btnEncourage")));
            IntoLayer();
            Field("txtPNum").SendKeys("50");
            Click(Field("btnSave"));
            browser.SwitchTo().DefaultContent();
            Assert.Equal("批量积分奖励保存成功！", Wait(() => Alert()));
            // The balance is acc_num less dec_num, with nulls taken as 0.
            Assert.Equal("350", Sql("select isnull(acc_num, 0) - isnull(dec_num, 0) from t_rm_vip_info where card_id = 'V0047'"));
            AssertNoScriptError();
        }

        /// <summary>批量转储值: of the members listed, the unticked ones keep their points; the ticked one's are converted.</summary>
        [Fact]
        public void BatchToSaveConvertsOnlyTheTickedMembers()
        {
            // V0047 starts at 300 points with its stored value reset; V0002's 500 is what it must
            // still have afterwards.
            Sql("update t_rm_vip_info set acc_num = 300, dec_num = 0, residual_amt = dbo.fn_set_residual_amt(0) where card_id = 'V0047'");
            Sql("update t_rm_vip_info set acc_num = 500, dec_num = 0 where card_id = 'V0002'");
            Open(root + "ProCode/Vip/BatchToSave.aspx?menuId=6206");
            Click(Field("btnQ"));
            Rows("gvVipInfoList", "V0047");
            // The clicks untick these three rows, which leaves V0047 as the one ticked member, as
            // the checks below show.
            foreach (string card in new[] { "V0001", "V0002", "V0048" })
            {
                Click(Row("gvVipInfoList", card).FindElement(By.CssSelector("input[type=checkbox]")));
            }
            Field("txtUseNum").SendKeys("100");
            Click(Field("btnConvert"));
            Assert.Equal("批量积分转储值成功！", Wait(() => Alert()));
            // 300 points less the 100 converted leaves 200.
            Assert.Equal("200", Sql("select isnull(acc_num, 0) - isnull(dec_num, 0) from t_rm_vip_info where card_id = 'V0047'"));
            Assert.Equal("500", Sql("select isnull(acc_num, 0) - isnull(dec_num, 0) from t_rm_vip_info where card_id = 'V0002'"));
            // The 100 converted points show as 10.00 in V0047's row.
            Assert.Contains("10.00", Row("gvVipInfoList", "V0047").Text);
            AssertNoScriptError();
        }

        /// <summary>会员礼品设置: 选择商品 opens the item picker; the item ticked there is saved as a gift and listed.</summary>
        [Fact]
        public void GiftGoodsGetThePickedItem()
        {
            Open(root + "ProCode/Vip/VipGiftGoodsSet.aspx?menuId=6303");
            Click(Field("btnItems"));
            IntoLayer();
            Click(Row("gvItemList", "690000000005").FindElement(By.CssSelector("input[type=checkbox]")));
            Click(browser.FindElement(By.Id("btnOK")));
            browser.SwitchTo().DefaultContent();
            Assert.Equal("新增成功！", Wait(() => Alert()));
            Rows("gvItemCls", "690000000005");
            // Exactly one gift row for the item, so the pick was saved once.
            Assert.Equal("1", Sql("select count(*) from t_rm_giftgoods where item_no = '690000000005'"));
            AssertNoScriptError();
        }
    }
}
