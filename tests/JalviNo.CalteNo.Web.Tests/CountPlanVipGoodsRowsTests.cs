using System.Linq;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// 计次方案 (6304) and its editor JCPlanDetail, 会员商品 (6302): a row's click chooses the row the buttons act on, in
    /// chromium on the running site. JC52 and its stores are start rows (db/CalteNo/100_count_plan.sql).
    /// </summary>
    public class CountPlanVipGoodsRowsTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public CountPlanVipGoodsRowsTests(LoggedInBrowser logged) : base(logged)
        {
        }

        /// <summary>Closes the layer with its button and waits for the list, refreshed.</summary>
        private void CloseLayer(string button)
        {
            Click(Field(button));
            browser.SwitchTo().DefaultContent();
            Wait(() => !browser.FindElements(By.CssSelector(".dlg-box")).Any() && (string)browser.ExecuteScript("return document.readyState;") == "complete");
        }

        /// <summary>Clicks the row of the grid that holds the text (in a layer, where the row may lie under its edge).</summary>
        private void Choose(string grid, string text)
        {
            Click(browser.FindElements(By.CssSelector("#" + grid + " td")).First(c => c.GetAttribute("textContent") == text));
        }

        /// <summary>The box in the column of 计次商品's row whose boxes hold the item ("": the blank row).</summary>
        private IWebElement Box(string item, int column)
        {
            return Wait(() => browser.FindElements(By.CssSelector("#gvStandard tr")).First(r => r.FindElements(By.TagName("input")).Any(e => e.GetAttribute("value") == item)))
                .FindElements(By.TagName("td"))[column].FindElement(By.TagName("input"));
        }

        /// <summary>
        /// A plan added under its type with a batch item typed in 计次商品 saves the item's 扣减次数 and 批次; a list row's click
        /// chooses it for 修改, which opens it with the 扣减次数 and saves it again (the 批次 kept), and for 删除, which removes
        /// it from the list.
        /// </summary>
        [Fact]
        public void CountPlanKeepsItsDeductAndItsRowIsModifiedAndDeleted()
        {
            Open(root + "ProCode/Vip/JCPlan.aspx?menuId=6304");
            Reloads(() => Click(Wait(() => Field("TVItemType").FindElements(By.TagName("a")).FirstOrDefault(a => a.Text == "[52]美容计次"))));
            Click(Field("btnInsert"));
            IntoLayer();
            Type("txtplan_no", "JC53");
            Type("txtplan_name", "美容五次");
            Type("comsum_amt", "100");
            Type("cost_amt", "0");
            Type("single_cost_amt", "0");
            Type("txtcomsum_count", "5");
            Type("ddlValidDays", "30");
            Click(Field("btnItem"));
            Box("", 1).SendKeys("690000000001");
            foreach (string cell in new[] { "3=1", "4=1", "12=B20261201" })
            {
                Box("690000000001", int.Parse(cell.Split('=')[0])).Clear();
                Box("690000000001", int.Parse(cell.Split('=')[0])).SendKeys(cell.Split('=')[1]);
            }
            Assert.Equal("保存成功！", Press("btnInsert"));
            Assert.Equal("1", Sql("select count(*) from t_rm_vip_storedinfo_item where server_no = 'JC53' and item_no = '690000000001' and consume_deduct = 1"));
            CloseLayer("btnClose");

            ChooseRow("gvItemFabric", "JC53");
            Click(Field("btnModify"));
            IntoLayer();
            Assert.Equal("JC53", Value("txtplan_no"));
            Assert.Equal(1m, decimal.Parse(Box("690000000001", 3).GetAttribute("value")));
            Assert.Equal("保存成功！", Press("btnInsert"));
            Assert.Equal("B20261201", Sql("select item_barcode from t_rm_vip_storedinfo_item where server_no = 'JC53'"));
            CloseLayer("btnClose");

            ChooseRow("gvItemFabric", "JC53");
            Assert.Equal("确认删除本条记录吗?", Press("btnDelete"));
            Assert.Equal("删除成功！", Wait(() => Alert()));
            Assert.Contains("JC52", Rows("gvItemFabric", "JC53", true));
            AssertNoScriptError();
        }

        /// <summary>
        /// JC52 opens from its number link with its goods, stores and operators; a click on a 充值门店 and a 使用门店 row
        /// chooses it for its 删除, and the plan saves again with the stores left.
        /// </summary>
        [Fact]
        public void CountPlanReopensFromItsLinkDeletesClickedStoresAndSavesAgain()
        {
            Open(root + "ProCode/Vip/JCPlan.aspx?menuId=6304");
            Click(Wait(() => browser.FindElements(By.LinkText("JC52")).FirstOrDefault()));
            IntoLayer();
            Assert.Equal("系统管理员", Field("lblOperName").Text);
            Assert.Equal("系统管理员", Field("lblLastOperName").Text);
            Choose("gvSBList", "000101");
            Click(Field("btnSBDelete"));
            Assert.DoesNotContain("000101", Rows("gvSBList", "000101", true));
            Choose("gvUBList", "0001");
            Click(Field("btnUBDelete"));
            Assert.Contains("000101", Rows("gvUBList", "0001 一号店", true));

            Assert.Equal("保存成功！", Press("btnInsert"));
            Assert.Equal("0001", Sql("select group_concat(branch_no) from t_rm_vip_storedinfo_branch where server_no = 'JC52' and branch_flag = '0'"));
            Assert.Equal("000101", Sql("select group_concat(branch_no) from t_rm_vip_storedinfo_branch where server_no = 'JC52' and branch_flag = '1'"));
            Assert.Equal("2", Sql("select count(*) from t_rm_vip_storedinfo_item where server_no = 'JC52'"));
            AssertNoScriptError();
        }

        /// <summary>
        /// A gift saved on 会员商品's 新增 beside the gift already listed: a click on its row chooses it for 修改, which opens
        /// that gift, and for 删除, which removes only that row.
        /// </summary>
        [Fact]
        public void VipGoodsRowIsModifiedAndDeleted()
        {
            Open(root + "ProCode/Vip/VipGoods.aspx?menuId=6302");
            Click(Field("btnInsert"));
            IntoLayer();
            Click(Field("rdoItem"));
            browser.ExecuteScript("_el('txtVg_txtNO').value = '690000000002';");
            Type("txtAcc", "50");
            CloseLayer("btnSave");

            Rows("gvItemGift", "牙刷");
            ChooseRow("gvItemGift", "牙刷");
            Click(Field("btnModify"));
            IntoLayer();
            Assert.Equal("690000000002", Value("txtVg_txtNO"));
            CloseLayer("btnClose");

            ChooseRow("gvItemGift", "牙刷");
            Assert.Equal("成功删除1条！", Press("btnDelete"));
            Assert.Contains("矿泉水", Rows("gvItemGift", "牙刷", true));
            Assert.Equal("0", Sql("select count(*) from t_rm_vip_good where item_no = '690000000002'"));
            AssertNoScriptError();
        }
    }
}
