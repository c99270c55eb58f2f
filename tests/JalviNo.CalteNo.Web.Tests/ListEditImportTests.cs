using System;
using System.IO;
using System.Linq;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// Lists and imports opened from the menu, in chromium on the running site: 会员商品's
    /// 修改 saves again, 商品货位's start shelf opens for 修改, 营销方案's 导入 stays on 会员筛选 with captions.
    /// </summary>
    public class ListEditImportTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public ListEditImportTests(LoggedInBrowser logged) : base(logged)
        {
            browser.SwitchTo().DefaultContent();
        }

        /// <summary>会员商品: the listed gift opened by 修改 saves with its 数量 (vg_num, the entity's Int16) as read back.</summary>
        [Fact]
        public void VipGoodsModifiedGiftSaves()
        {
            Open(root + "ProCode/Vip/VipGoods.aspx?menuId=6302");
            ChooseRow("gvItemGift", "矿泉水");
            Click(Field("btnModify"));
            IntoLayer();
            Type("txtAcc", "120");
            // the page refuses a start before today
            browser.ExecuteScript("_el('txtDate_txtBeginDate').value = arguments[0]; _el('txtDate_txtEndDate').value = arguments[1];",
                DateTime.Today.ToString("yyyy-MM-dd"), DateTime.Today.AddYears(1).ToString("yyyy-MM-dd"));
            Click(Field("btnSave"));
            browser.SwitchTo().DefaultContent();
            Assert.Contains("120.0000", Rows("gvItemGift", "120.0000"));
            AssertNoScriptError();
        }

        /// <summary>商品货位: the start shelf, under its warehouse 000101 as the page keeps places, opens for 修改.</summary>
        [Fact]
        public void ItemPlaceStartShelfOpens()
        {
            Open(root + "ProCode/Bas/ItemPlace.aspx?menuId=1108");
            Type("txtQuery", "一号货架一层");
            Click(Field("btnQuery"));
            Rows("gvItemFabric", "一号货架一层");
            ChooseRow("gvItemFabric", "一号货架一层");
            Click(Field("btnModify"));
            IntoLayer();
            Assert.Equal("一号货架一层", Wait(() => Field("txtplace_name").GetAttribute("value")));
        }

        /// <summary>营销方案: 导入 on step 3 (会员筛选) takes the chosen file's members, and only them; that step shows again, with them under captions.</summary>
        [Fact]
        public void PlanImportStaysOnItsStep()
        {
            string file = Path.Combine(Path.GetTempPath(), "v1members.txt");
            File.WriteAllText(file, "V0002\r\n");
            Open(root + "ProCode/Vip/VipMarkPlanInfo.aspx?operType=1&menuId=6301");
            Click(Field("market_custom"));
            Wait(() => !Field("ckRegisterDay").Selected);
            Click(Field("btnForward"));
            Click(Wait(() => browser.FindElement(By.Id("divTab1")).Displayed ? Field("btnForward") : null));
            Wait(() => browser.FindElement(By.Id("divTab2")).Displayed);
            Field("fileUploadItemNo").SendKeys(file);
            Assert.Equal("导入完成,无效的会员号会自动舍弃", Press("btnImport"));
            Assert.StartsWith("选择 卡号 姓名", Wait(() => Field("gvVipInfo").Displayed ? Field("gvVipInfo").Text : null));
            Assert.Contains("王五", Field("gvVipInfo").Text);
            Assert.DoesNotContain("李四", Field("gvVipInfo").Text);
        }
    }
}
