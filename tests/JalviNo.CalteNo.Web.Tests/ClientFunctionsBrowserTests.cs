using System.Linq;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// The client functions several pages call (JS/Common.js) in chromium, on the running site, logged in as 1001.
    /// </summary>
    public class ClientFunctionsBrowserTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public ClientFunctionsBrowserTests(LoggedInBrowser logged) : base(logged)
        {
        }

        /// <summary>
        /// 角色管理 (Role): the role's right boxes reach IDS/IDSNO, which 权限保存 reads: a right taken away is in IDSNO, a
        /// module's rows that the server did not write come from GetChildModules when its bar is clicked, and its box
        /// ticks all their rights into IDS; no "is not defined" on the way. 权限保存 saves them: the right taken away
        /// is gone when the role is chosen again.
        /// </summary>
        [Fact]
        public void RoleTicksReachTheRightsTheSaveReads()
        {
            Open(root + "ProCode/Adm/Role.aspx?menuId=A102");
            Click(browser.FindElements(By.CssSelector("a[href*='TVRoles']")).First(a => a.Text.Contains("[001]")));
            IWebElement right = Wait(() => browser.FindElements(By.CssSelector("input[rid='1101_grant2']")).FirstOrDefault());
            Assert.True(right.Selected);
            Click(right);
            Assert.Contains("1101_grant2", Field("IDSNO").GetAttribute("value").Split(','));
            Assert.DoesNotContain("1101_grant2", Field("IDS").GetAttribute("value").Split(','));

            Assert.Empty(browser.FindElements(By.CssSelector("input[rid^='2']")));
            browser.ExecuteScript("document.getElementById('img2000').closest('tr').click();");
            Assert.NotEmpty(Wait(() => browser.FindElements(By.CssSelector("input[rid^='2']")).Count > 0 ? browser.FindElements(By.CssSelector("input[rid^='2']")) : null));
            browser.ExecuteScript("var b = document.querySelector('input[groupM=\"2000\"]:not([groupI]):not([grantGroup])'); b.checked = false; b.click();");
            string ids = Field("IDS").GetAttribute("value");
            Assert.All(browser.FindElements(By.CssSelector("input[rid^='2']:not([disabled])")),
                box => Assert.Contains(box.GetAttribute("rid"), ids.Split(',')));
            Assert.Equal("1", Field("hidIsSave").GetAttribute("value"));
            Assert.DoesNotContain(browser.Manage().Logs.GetLog(LogType.Browser), e => e.Message.Contains("is not defined"));

            Click(Field("btnSaves"));
            Assert.Equal("权限保存成功！", Wait(Alert));
            browser.ExecuteScript("window.chosenBefore = true;");
            Click(browser.FindElements(By.CssSelector("a[href*='TVRoles']")).First(a => a.Text.Contains("[001]")));
            Wait(() => (bool)browser.ExecuteScript("return !window.chosenBefore && document.readyState == 'complete';"));
            Assert.False(Wait(() => browser.FindElements(By.CssSelector("input[rid='1101_grant2']")).FirstOrDefault()).Selected);
        }

        /// <summary>
        /// 新增商品's class box and 操作员管理's role box keep the codes typed (0101, "002,003") when the cursor leaves
        /// them: checkObject(this,6) is a code box's check, not a percentage.
        /// </summary>
        [Fact]
        public void CodeBoxesKeepTheirCodes()
        {
            Open(root + "ProCode/Bas/BasItemImput.aspx?type=1&menuId=1106");
            Assert.Equal("0101", TypeAndLeave("txtItemCls_txtNO", "0101"));
            Open(root + "ProCode/Adm/Operator.aspx?menuId=A101");
            Assert.Equal("002,003", TypeAndLeave("txtRole_txtNO", "002,003"));
        }

        /// <summary>
        /// 群发短信 (SendGroup) with no contact (only the list's blank row): its message asking for a contact shows, not a
        /// network failure.
        /// </summary>
        [Fact]
        public void SendGroupWithNoContactShowsItsMessage()
        {
            Open(root + "ProCode/Sms/SendGroup.aspx?menuId=8602");
            Field("txtMemo").SendKeys("subject");
            Field("txtContent").SendKeys("content");
            Click(Field("btnSend"));
            Assert.Equal("请选择联系人!", Wait(Alert));
            AssertNoScriptError();
        }

        /// <summary>
        /// 会员类型 (VipType): closing VipTypeInput closes its layer and runs the list's query again (the "Load" postback
        /// that parent.ExecFun() asks for); 操作员管理 (Operator): closing OperatorDetail twice leaves the list's address
        /// as it was (its refresh button is reached through aspnetForm, not by appending ?filter=).
        /// </summary>
        [Fact]
        public void ClosedLayersRefreshTheirLists()
        {
            string vipType = root + "ProCode/Vip/VipType.aspx?menuId=6101";
            Open(vipType);
            Click(Field("btnInsert"));
            IWebElement layer = Wait(() => browser.FindElements(By.CssSelector(".dlg-box iframe")).FirstOrDefault());
            browser.ExecuteScript("window.notReloaded = true;");
            browser.SwitchTo().Frame(layer);
            Click(Wait(() => browser.FindElements(By.CssSelector("[id$='btnClose']")).FirstOrDefault()));
            browser.SwitchTo().DefaultContent();
            Assert.True(Wait(() => browser.ExecuteScript("return window.notReloaded === undefined && document.readyState === 'complete';") as bool?));
            Assert.Empty(browser.FindElements(By.CssSelector(".dlg-mask")));

            string operators = root + "ProCode/Adm/Operator.aspx?menuId=A101";
            Open(operators);
            for (int i = 0; i < 2; i++)
            {
                Click(Field("btnInsert"));
                browser.SwitchTo().Frame(Wait(() => browser.FindElements(By.CssSelector(".dlg-box iframe")).FirstOrDefault()));
                Click(Wait(() => browser.FindElements(By.CssSelector("[id$='btnClose']")).FirstOrDefault()));
                browser.SwitchTo().DefaultContent();
                Assert.True(Wait(() => browser.FindElements(By.CssSelector(".dlg-mask")).Count == 0));
                Wait(() => (string)browser.ExecuteScript("return document.readyState;") == "complete");
            }
            Assert.Equal(operators, browser.Url);
        }

        /// <summary>
        /// 角色管理 (Role): a new role's 新增 (连续新增 unticked) and then its 修改 each end with the role saved chosen in the
        /// tree, after the save's message (SelectLastRole): its node's click brings the page back with the role and
        /// its kind (自营店, 3); no script error.
        /// </summary>
        [Fact]
        public void RoleSavedIsChosenInTheTree()
        {
            Open(root + "ProCode/Adm/Role.aspx?menuId=A102");
            browser.Manage().Logs.GetLog(LogType.Browser); // the class's earlier tests' messages
            Reloads(() => Click(Field("btnInsert")));
            Type("txtRoleNO", "R70");
            Type("txtRoleName", "RoleSeventy");
            browser.ExecuteScript("_el('radioBranch_2').checked = true; _el('chkInsert').checked = false;");
            Assert.Equal("角色新增成功", Press("btnSave"));
            AssertRoleChosen("R70");
            Reloads(() => Click(Field("btnModify")));
            Type("txtRoleName", "RoleSeventyOne");
            Assert.Equal("角色修改成功", Press("btnSave"));
            AssertRoleChosen("R70");
        }

        /// <summary>The page back from the node's click (the save's page calls SelectLastRole, the click's does not) with the role and its kind.</summary>
        private void AssertRoleChosen(string role)
        {
            Assert.True(Wait(() => (bool)browser.ExecuteScript("return document.readyState == 'complete' && document.body.innerHTML.indexOf('SelectLastRole()') < 0;")));
            Assert.Equal(role, Field("hidRolesNo").GetAttribute("value"));
            Assert.Equal("3", Field("hidParentRole").GetAttribute("value"));
            AssertNoScriptError();
        }

        private string TypeAndLeave(string id, string value)
        {
            IWebElement box = Field(id);
            browser.ExecuteScript("arguments[0].value = arguments[1]; arguments[0].dispatchEvent(new Event('blur'));", box, value);
            Assert.Null(Alert());
            return box.GetAttribute("value");
        }
    }
}
