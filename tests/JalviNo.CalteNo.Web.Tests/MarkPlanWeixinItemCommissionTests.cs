using System;
using System.Linq;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>营销方案查询's 新增, 微信商品's 添加商品 and 类别新增, and 营业员提成 of a 实收价格 rate, in chromium.</summary>
    public class MarkPlanWeixinItemCommissionTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public MarkPlanWeixinItemCommissionTests(LoggedInBrowser logged) : base(logged)
        {
        }

        /// <summary>营销方案查询: 新增 opens the plan editor for a new plan in a layer over the list, which stays; its 保存 is
        /// refused by the member-marketing licence check.</summary>
        [Fact]
        public void MarkPlanInsertOpensTheEditorLayer()
        {
            Open(root + "ProCode/Vip/VipMarkPlanQuery.aspx?menuId=6301");
            browser.ExecuteScript("window.notReloaded = true;");
            Click(browser.FindElement(By.Id("btnInsert")));
            IWebElement layer = Wait(() => browser.FindElements(By.CssSelector(".dlg-box iframe")).FirstOrDefault());
            Assert.Contains("VipMarkPlanInfo.aspx?operType=1&menuId=6301", layer.GetAttribute("src"));
            System.Threading.Thread.Sleep(1500);
            Assert.True((bool)browser.ExecuteScript("return window.notReloaded === true && document.querySelectorAll('.dlg-box').length === 1;"));

            browser.SwitchTo().Frame(layer);
            Click(Wait(() => Field("btnSave")));
            Assert.Equal("会员营销模块未注册，功能受限，如需正常使用，请联系当地经销商进行注册购买。", Wait(() => Alert()));
            browser.SwitchTo().ParentFrame();
            AssertNoScriptError();
        }

        /// <summary>微信商品: 添加商品 opens the item picker; the item ticked there joins the WeChat item list (SelectItems).</summary>
        [Fact]
        public void WeixinListGetsThePickedItem()
        {
            Open(root + "ProCode/Weixin/WItemInfo.aspx?menuId=G101");
            Click(Field("btnItems"));
            browser.SwitchTo().Frame(Wait(() => browser.FindElement(By.CssSelector(".dlg-box iframe"))));
            Click(Wait(() => browser.FindElements(By.CssSelector("#gvItemList tr")).FirstOrDefault(r => r.Text.Contains("690000000003"))).FindElement(By.CssSelector("input[type=checkbox]")));
            Click(browser.FindElement(By.Id("btnOK")));
            browser.SwitchTo().ParentFrame();
            Assert.True(Wait(() => browser.FindElement(By.Id("SheetDetailDiv")).Text.Contains("690000000003")));
            Assert.Equal("1", Sql("select count(*) from t_bd_item_info_weixin where item_no = '690000000003'"));
            AssertNoScriptError();
        }

        /// <summary>微信商品's 类别新增: a class chosen in the picker is saved, and with 输入类别编号 the typed number and name;
        /// both are listed, and nothing chosen answers 请输入类别编号！.</summary>
        [Fact]
        public void WeixinClassIsAddedPickedOrTyped()
        {
            Open(root + "ProCode/Weixin/WItemInfo.aspx?menuId=G101");
            Reloads(() => Click(Field("btnInsert")));
            Assert.Equal("请输入类别编号！", Press("btnSave"));
            PickCode("txtItemCls", "02");
            Assert.Equal("保存成功！", Press("btnSave"));
            Click(Field("rdbMode_1"));
            Type("txtClsNO", "W1");
            Type("txtClsName", "微信一");
            Assert.Equal("保存成功！", Press("btnSave"));
            Assert.True(Wait(() => Field("TVItemType").Text.Contains("[02]日用品") && Field("TVItemType").Text.Contains("[W1]微信一")));
            AssertNoScriptError();
        }

        /// <summary>营业员提成: a goods' rate of type 实收价格 set on 商品扣率 is an amount per unit sold, returns taken off.</summary>
        [Fact]
        public void FixedAmountRateGivesItsAmountPerUnitSold()
        {
            string today = DateTime.Today.ToString("yyyy-MM-dd");
            Open(root + "ProCode/Rtm/DuductItemInput.aspx?menuId=4204&type=0");
            browser.ExecuteScript("_el('ucWarehouse_txtNO').value = '0001'; _el('txtItemNo_txtNO').value = '690000000003'; _el('txtDiscount').value = '2';");
            Click(Field("rdoDpfmTypeJ"));
            Click(Field("btnSave"));
            Assert.Equal("保存成功!", Wait(() => Alert()));
            Sql("insert into t_rm_saleflow (com_no, flow_no, flow_id, branch_no, item_no, sale_qnty, sale_money, sell_way, sale_man, oper_date) values " +
                "(1, 'SJ01', 1, '0001', '690000000003', 3, 30, 'A', '004', '" + today + " 09:00'), (1, 'SJ02', 1, '0001', '690000000003', 1, 10, 'B', '004', '" + today + " 10:00')");

            Open(root + "ProCode/Rtm/SaleManPercentage.aspx?menuId=4203");
            browser.ExecuteScript("_el('ucOperDateStart_txtBeginDate').value = _el('ucOperDateStart_txtEndDate').value = arguments[0]; _el('ucWarehouse_txtNO').value = '0001';", today);
            Click(Field("btnSave"));
            Assert.Equal("计算完成!", Wait(() => Alert()));
            Assert.Equal("4.0000", Sql("select deduct_amt from t_bd_deduct_result where sale_id = '004' and item_no = '690000000003'"));
            AssertNoScriptError();
        }
    }
}
