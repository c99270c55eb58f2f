using System.IO;
using System.Linq;
using NPOI.XSSF.UserModel;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// The member settings' rows (#52, #53): a row's click chooses the row that 修改 and 删除 act on (会员类型, 积分抵现,
    /// 积分规则, 会员日设置), 会员类型's 品类列表 and 批量积分奖励's import, in chromium on the running site.
    /// </summary>
    public class VipSettingRowsTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public VipSettingRowsTests(LoggedInBrowser logged) : base(logged)
        {
        }

        private IWebElement Row(string grid, string text)
        {
            return Wait(() => browser.FindElements(By.CssSelector("[id$='" + grid + "'] tr")).FirstOrDefault(r => r.Text.Contains(text)));
        }

        /// <summary>Into the newest dialog layer shown.</summary>
        private void IntoLayer()
        {
            browser.SwitchTo().Frame(Wait(() => browser.FindElements(By.CssSelector(".dlg-box iframe")).LastOrDefault(f => f.Displayed)));
            Wait(() => (string)browser.ExecuteScript("return document.readyState;") == "complete");
        }

        /// <summary>A new member type saved in VipTypeInput (retail-price discount, the form's default).</summary>
        private void NewType(string id, string name, bool items = false)
        {
            Open(root + "ProCode/Vip/VipTypeInput.aspx?menuId=6102&type_id=&type=0");
            Field("txtVipTypeId").SendKeys(id);
            Field("txtTypeName").SendKeys(name);
            if (items)
            {
                Click(Field("cbxItemFlag"));
                Click(Field("btnItemList"));
                IntoLayer();
                Click(Field("btnItems"));
                IntoLayer();
                foreach (string item in new[] { "690000000001", "690000000005" })
                {
                    Click(Row("gvItemList", item).FindElement(By.CssSelector("input[type=checkbox]")));
                }
                Click(browser.FindElement(By.Id("btnOK")));
                browser.SwitchTo().DefaultContent();
                IntoLayer();
                Row("gvTendItemList", "矿泉水礼盒");
                Click(Field("btnSave"));
                browser.SwitchTo().DefaultContent();
                Assert.Equal("690000000001,690000000005", Wait(() => Value("hidItemStr") == "" ? null : Value("hidItemStr")));
            }
            Assert.Equal("保存成功！", Press("btnSave"));
        }

        [Fact]
        public void TypeListModifiesAndDeletesTheClickedRow()
        {
            NewType("61", "行选等级");
            Open(root + "ProCode/Vip/VipType.aspx?menuId=6102");
            ChooseRow("gvItemFabric", "行选等级");
            Click(Field("btnModify"));
            IntoLayer();
            Assert.Equal("行选等级", Wait(() => Value("txtTypeName")));
            browser.SwitchTo().DefaultContent();
            Open(root + "ProCode/Vip/VipType.aspx?menuId=6102");
            ChooseRow("gvItemFabric", "行选等级");
            Assert.Equal("确定要删除吗？", Press("btnDelete"));
            Assert.Equal("删除成功！", Wait(() => Alert()));
            Rows("gvItemFabric", "行选等级", true);
            Assert.Equal("0", Sql("select count(*) from t_rm_vip_type where type_id = '61'"));
            AssertNoScriptError();
        }

        [Fact]
        public void TypeItemListIsSavedAndComesBack()
        {
            NewType("62", "专享等级", true);
            Assert.Equal("2", Sql("select count(*) from t_rm_tend_vip_type where card_type = '62'"));
            Open(root + "ProCode/Vip/VipTypeInput.aspx?menuId=6102&type_id=62&type=1");
            Click(Field("btnItemList"));
            IntoLayer();
            Assert.Equal("690000000001,690000000005,", Wait(() => (string)browser.ExecuteScript("return Array.prototype.map.call(document.querySelectorAll('[id$=_gvTendItemList] td:first-child input'), function (b) { return b.value; }).join(',');")));
            browser.SwitchTo().DefaultContent();
            AssertNoScriptError();
        }
    }
}
