using System.Linq;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// #53 in chromium: 促销方案's guide (3102) shows every row its four small grids are given, an FO brand plan takes its
    /// brands from the detail's picker, its 区域/门店 pictures show; 返利单 (B102), 销售目标 (C101) and 会员目标 (C102) caption their lists.
    /// </summary>
    public class PromotionGuideFaultTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public PromotionGuideFaultTests(LoggedInBrowser logged) : base(logged)
        {
        }

        /// <summary>Clicks the control (its post back) and gives the alert the page comes back with at once, "" when none.</summary>
        private string Post(string id, string ready = "true")
        {
            browser.ExecuteScript("window.notPosted = true; arguments[0].click();", browser.FindElement(By.Id(id)));
            return Wait(() => Alert() ?? ((bool)browser.ExecuteScript("return window.notPosted === undefined && document.readyState === 'complete' && " + ready + ";") ? "" : null));
        }

        /// <summary>A new plan of the range and rule; with items, the code's picked into the detail (as the pickers give them).</summary>
        private void NewPlan(string range, string rule, string items = null)
        {
            Open(root + "ProCode/Prc/PromotionGuide.aspx?menuId=3102&operType=1");
            Post(range, "hidCurrentPage.value === '3'");
            Post(rule, "hidCurrentPage.value === '3'");
            if (items != null)
            {
                browser.ExecuteScript("hidCurrentPage.value = '2'; hidSelectItemOrSend.value = '0'; hidSelectBrandOrCls.value = '0'; hidtxtSelects.value = arguments[0];", items);
                Post("hidbtnSelects");
            }
        }

        private int Rows(string grid)
        {
            return Field(grid).FindElements(By.TagName("tr")).Count;
        }

        /// <summary>
        /// The 区域 and 门店 pictures show; GR1 (MT), gvSetBCls (DM), Gridbatch (PS 赠品) show the rows two 新增 add, and
        /// GridMItemList (FU 必选商品) both items picked (each showed one row: a page size of 1).
        /// </summary>
        [Fact]
        public void FourGridsShowTwoAddedRows()
        {
            NewPlan("rdoITEM", "rdoMTWO");
            foreach (string picture in new[] { "txtAreaImg", "txtBranchImg" })
            {
                Assert.True((bool)browser.ExecuteScript("var i = arguments[0]; return i.src.endsWith('/Images/BlankImg.jpg') && i.complete && i.naturalWidth > 0;", Field(picture)));
            }
            int rows = Rows("GR1");
            Post("Button6");
            Post("Button6");
            Assert.Equal(rows + 2, Rows("GR1"));

            NewPlan("rdoCLS", "rdoDM", "01");
            rows = Rows("gvSetBCls");
            Post("ImgSetInsert");
            Post("ImgSetInsert");
            Assert.Equal(rows + 2, Rows("gvSetBCls"));

            NewPlan("rdoITEM", "rdoPS", "690000000001");
            Post("chkPS", "hidCurrentPage.value === '3'");
            rows = Rows("Gridbatch");
            Post("Button9");
            Post("Button9");
            Assert.Equal(rows + 2, Rows("Gridbatch"));

            NewPlan("rdoITEM", "rdoFU");
            Post("chkM", "hidCurrentPage.value === '4'");
            browser.ExecuteScript("hidCurrentPage.value = '4'; hidSelectItemOrSend.value = '0'; hidtxtSelects.value = '690000000001,690000000002';");
            Post("hidbtnSelects");
            Assert.Contains("矿泉水", Field("GridMItemList").Text);
            Assert.Contains("牙刷", Field("GridMItemList").Text);
        }

        /// <summary>
        /// An FO brand plan with brand 01 in its brand grid: the detail's picker with 01 and 02 (it answered HTTP 500,
        /// FO's detail has no brand_no) adds 02 there; the plan saves both and reopens with both.
        /// </summary>
        [Fact]
        public void FoBrandPlanTakesThePickedBrandsAndReopensWithThem()
        {
            NewPlan("rdoBRAND", "rdoFO");
            browser.ExecuteScript("hidtxtSelects.value = '01';");
            Post("hidbtnSelectsNew");
            browser.ExecuteScript("hidCurrentPage.value = '2'; hidSelectItemOrSend.value = '0'; hidSelectBrandOrCls.value = '0'; hidtxtSelects.value = '01|02';");
            Post("hidbtnSelects");
            Assert.Contains("通用品牌", Field("gvPubBrand").Text);

            Post("ImgGridInsert");
            Field("gvList").FindElement(By.CssSelector("input[name$=txtCol1]")).SendKeys("2");
            Field("gvList").FindElement(By.CssSelector("input[name$=txtCol2]")).SendKeys("5" + Keys.Tab);
            Field("gvList").FindElements(By.TagName("td"))[0].Click();
            browser.ExecuteScript("hidCurrentPage.value = '2'; hidSelectItemOrSend.value = '1'; hidtxtSelects.value = '690000000001';");
            Post("hidbtnSelects");
            Field("txtPlanName").SendKeys("FoBrand");
            browser.ExecuteScript("txtArea.value = hidArea.value = '0000';");
            Assert.Equal("", Post("btnSave"));

            string planNo = Sql("select plan_no from t_rm_plan_master where plan_name = 'FoBrand'");
            Assert.Equal("02", Sql("select rule_val from t_rm_plan_detail where plan_no = '" + planNo + "' and rule_para = 'BRAND2'"));
            Open(root + "ProCode/Prc/PromotionGuide.aspx?menuId=3102&operType=3&plan_no=" + planNo);
            Assert.Contains("自有品牌", Field("gvPubBrand").Text);
            Assert.Contains("通用品牌", Field("gvPubBrand").Text);
        }

        /// <summary>返利单, 销售目标 and 会员目标 caption their lists' columns in Chinese, not with the bound fields' names.</summary>
        [Fact]
        public void ListsCaptionTheirColumns()
        {
            Sql("INSERT INTO t_fm_recpay_fl_master (sheet_no, trans_no, branch_no, customer_no, approve_flag, oper_id, oper_date) VALUES ('FL2653010001', 'FL', '0001', '0001', '1', '1001', GETDATE())");
            Sql("INSERT INTO t_da_sale_target (year_month, code_id, code_name, plan_type, time_type, sale_amt) VALUES ('202653', 'V53', '会员53', '5', '1', 100)");
            foreach (var page in new[] { new[] { "Fim/FLSheetQuery.aspx?menuId=B102", "gvSheetQuery", "单号", "FL-265301-0001" }, new[] { "Rpt/TargetSetting.aspx?menuId=C101", "gvMsg", "销售目标", "总部" }, new[] { "Rpt/VipTargetSetting.aspx?menuId=C102", "gvMsg", "销售毛利", "会员53" } })
            {
                Open(root + "ProCode/" + page[0]);
                IWebElement grid = Field(page[1]);
                string header = grid.FindElement(By.TagName("tr")).Text;
                Assert.Contains(page[2], header);
                Assert.DoesNotContain("_", header);
                Assert.Contains(page[3], grid.Text);
            }
        }
    }
}
