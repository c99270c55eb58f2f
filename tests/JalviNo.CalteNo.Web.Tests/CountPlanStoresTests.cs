using System.Linq;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// 计次方案 (6304)'s editor JCPlanDetail: 充值门店 and 使用门店 get their stores through the store picker
    /// (CommonPage/UCBranchNo), which fills hidNewSelBranchNo / hidNewSelBranchName and presses the grid's 添加门店, in
    /// chromium on the running site.
    /// </summary>
    public class CountPlanStoresTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public CountPlanStoresTests(LoggedInBrowser logged) : base(logged)
        {
        }

        /// <summary>Opens the picker with the button, clicks the store's row and waits for the editor's grid to list it.</summary>
        private void AddStore(string button, string grid, string store)
        {
            Click(Field(button));
            IntoLayer();
            Click(Wait(() => browser.FindElements(By.CssSelector("#gvBaseCode td")).FirstOrDefault(c => c.Text == store)));
            browser.SwitchTo().ParentFrame();
            Rows(grid, store);
        }

        /// <summary>
        /// A new plan gets two 充值门店 and one 使用门店 through 添加's picker, saves them and reopens from its link
        /// with them.
        /// </summary>
        [Fact]
        public void NewCountPlanTakesItsStoresFromThePickerAndReopensWithThem()
        {
            Sql("INSERT INTO t_bd_branch_info (branch_no, branch_name, trade_type, branch_clsno, display_flag) VALUES ('0002', '二号店', '1', '0101', '1')");
            Open(root + "ProCode/Vip/JCPlan.aspx?menuId=6304");
            Reloads(() => Click(Wait(() => Field("TVItemType").FindElements(By.TagName("a")).FirstOrDefault(a => a.Text == "[01]洗护计次"))));
            Click(Field("btnInsert"));
            IntoLayer();
            Type("txtplan_no", "JC56");
            Type("txtplan_name", "理疗十次");
            Type("comsum_amt", "200");
            Type("cost_amt", "0");
            Type("single_cost_amt", "0");
            Type("txtcomsum_count", "10");
            Type("ddlValidDays", "90");
            AddStore("btnSBAdd", "gvSBList", "0001");
            AddStore("btnSBAdd", "gvSBList", "0002");
            AddStore("btnUBAdd", "gvUBList", "0002");
            Assert.Equal("保存成功！", Press("btnInsert"));
            Assert.Equal("0001,0002", Sql("select group_concat(branch_no) from (select branch_no from t_rm_vip_storedinfo_branch where server_no = 'JC56' and branch_flag = '0' order by branch_no)"));
            Assert.Equal("0002", Sql("select group_concat(branch_no) from t_rm_vip_storedinfo_branch where server_no = 'JC56' and branch_flag = '1'"));

            browser.SwitchTo().DefaultContent();
            Open(root + "ProCode/Vip/JCPlan.aspx?menuId=6304");
            Click(Wait(() => browser.FindElements(By.LinkText("JC56")).FirstOrDefault()));
            IntoLayer();
            Assert.Contains("0002 二号店", Rows("gvSBList", "0001 一号店"));
            Assert.DoesNotContain("0001", Rows("gvUBList", "0002 二号店"));
            Assert.True(Field("chkLimitSendBranch").Selected && Field("chkLimitUseBranch").Selected);
            AssertNoScriptError();
        }
    }
}
