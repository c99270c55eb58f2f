using System.Linq;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// 返利单's list filtered by its 加盟店, and 组合商品's list giving the combined item to its 货号 link and row click.
    /// </summary>
    public class RebateComposeListTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public RebateComposeListTests(LoggedInBrowser logged) : base(logged)
        {
        }

        /// <summary>返利单 (B102): 查询 with 加盟店 0001 (its picker's) lists 0001's 返利单, not that of 000101.</summary>
        [Fact]
        public void RebateListKeepsTheFranchiseBranchsSheets()
        {
            Sql("INSERT INTO t_fm_recpay_fl_master (sheet_no, trans_no, branch_no, customer_no, approve_flag, order_status, oper_id, oper_date, begin_date, end_date) VALUES "
                + "('FL2657010001', 'FL', '0000', '0001', '0', '0', '1001', GETDATE(), '2033-01-01', '2033-01-31'), ('FL2657010002', 'FL', '0000', '000101', '0', '0', '1001', GETDATE(), '2033-01-01', '2033-01-31')");
            Open(root + "ProCode/Fim/FLSheetQuery.aspx?menuId=B102");
            PickCode("txtBranchNo", "0001");
            Click(Field("btnQuery"));
            Assert.DoesNotContain("FL-265701-0002", Rows("gvSheetQuery", "FL-265701-0001"));
            AssertNoScriptError();
        }

        /// <summary>
        /// 组合商品 (1103): 矿泉水礼盒's 货号 link opens its editor with its component 矿泉水; the 数量 saved there shows under the
        /// list on the row's click.
        /// </summary>
        [Fact]
        public void ComposeLinkOpensTheCombinedItem()
        {
            Open(root + "ProCode/Bas/ItemCompose.aspx?menuId=1103");
            Row("gvSheetQuery", "矿泉水礼盒").FindElement(By.TagName("a")).Click();
            Assert.Equal("690000000005", Wait(() => browser.Url.Contains("ItemComposeInput") ? Value("txtItemNo") : null));
            Row("gvStandard", "矿泉水").FindElements(By.CssSelector("input[type=text]")).Last().SendKeys(Keys.Control + "a" + Keys.Null + "8");
            Assert.Equal("保存成功！", Press("btnSave"));
            Open(root + "ProCode/Bas/ItemCompose.aspx?menuId=1103");
            ChooseRow("gvSheetQuery", "矿泉水礼盒");
            Assert.Contains("690000000001 矿泉水 瓶 8", Rows("gvStandard", "690000000001"));
            AssertNoScriptError();
        }
    }
}
