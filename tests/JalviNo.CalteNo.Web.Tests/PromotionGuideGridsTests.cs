using System.Collections.Generic;
using System.Linq;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using Enterprise.Tests.Shared;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// 促销方案's guide (PromotionGuide, from 促销方案 3102) in chromium: a grid's row click chooses the row its 删除 takes,
    /// 赠品 and 必选商品 build their grids, the PG cost check of a store's 进价; and 赠品方案's (3103) status list.
    /// </summary>
    public class PromotionGuideGridsTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public PromotionGuideGridsTests(LoggedInBrowser logged) : base(logged)
        {
        }

        /// <summary>Clicks the control (its post back) and gives the alert the page comes back with at once, "" when none.</summary>
        private string Post(string id, string ready = "true")
        {
            browser.ExecuteScript("window.notPosted = true; arguments[0].click();", browser.FindElement(By.Id(id)));
            return Wait(() => Alert() ?? ((bool)browser.ExecuteScript("return window.notPosted === undefined && document.readyState === 'complete' && " + ready + ";") ? "" : null));
        }

        /// <summary>A new plan of the range and rule with the items put into its detail as the item picker does.</summary>
        private void NewPlan(string range, string rule, string items, string branch = "")
        {
            Open(root + "ProCode/Prc/PromotionGuide.aspx?menuId=3102&operType=1");
            Post(range, "hidCurrentPage.value === '3'");
            Post(rule, "hidCurrentPage.value === '3'");
            browser.ExecuteScript("txtBranchList.value = arguments[1]; hidCurrentPage.value = '2'; hidSelectItemOrSend.value = '0'; hidtxtSelects.value = arguments[0];", items, branch);
            Post("hidbtnSelects");
        }

        /// <summary>A row clicked in the detail is the row 删除 takes away.</summary>
        [Fact]
        public void ClickedRowIsTheRowDeleted()
        {
            NewPlan("rdoITEM", "rdoPS", "690000000001");
            Post("ImgGridInsert");
            Field("gvList").FindElements(By.TagName("td"))[0].Click();
            Assert.Equal("1", Value("hidIsDeleteRow"));
            Assert.Equal("", Post("ImgGridDelete"));
            Assert.DoesNotContain("矿泉水", Field("gvList").Text);
            Assert.Equal(2, Field("gvList").FindElements(By.TagName("tr")).Count);
        }

        /// <summary>
        /// 赠品 ticked builds the batch grid, whose 新增 adds a row and whose picker shows; 必选商品 ticked for an FU plan
        /// builds the required-item grid, which takes the item picked through its picture button.
        /// </summary>
        [Fact]
        public void GiftAndRequiredItemBoxesBuildTheirGrids()
        {
            NewPlan("rdoITEM", "rdoPS", "690000000001");
            Post("chkPS", "hidCurrentPage.value === '3'");
            Assert.NotNull(Shown("ImageButton3"));
            Assert.Equal("", Post("Button9"));
            Assert.NotNull(Shown("Gridbatch"));

            NewPlan("rdoITEM", "rdoFU", "690000000001");
            Post("chkM", "hidCurrentPage.value === '4'");
            browser.ExecuteScript("arguments[0].click();", Field("ImageItem"));
            browser.SwitchTo().Frame(Wait(() => browser.FindElements(By.CssSelector(".dlg-box iframe")).FirstOrDefault()));
            Wait(() => browser.FindElements(By.XPath("//td[text()='690000000001']/..//input[@type='checkbox']")).FirstOrDefault()).Click();
            browser.ExecuteScript("window.parent.notPosted = true;");
            browser.FindElement(By.Id("btnOK")).Click();
            browser.SwitchTo().DefaultContent();
            Wait(() => (bool)browser.ExecuteScript("return window.notPosted === undefined && document.readyState === 'complete';"));
            Assert.Contains("矿泉水", Field("GridMItemList").Text);
            AssertNoScriptError();
        }

        /// <summary>A brand-range plan's brands come through the detail's picker; the lower brand grid's 品牌选择, whose grid a
        /// brand range doesn't show, opens nothing (it answered HTTP 500).</summary>
        [Fact]
        public void BrandRangeTakesItsBrandsFromTheDetailPicker()
        {
            Open(root + "ProCode/Prc/PromotionGuide.aspx?menuId=3102&operType=1");
            Post("rdoBRAND", "hidCurrentPage.value === '3'");
            browser.ExecuteScript("arguments[0].click();", Field("ImgGridMoreBrand"));
            Assert.Empty(browser.FindElements(By.CssSelector(".dlg-box iframe")));
            browser.ExecuteScript("hidCurrentPage.value = '2'; hidSelectItemOrSend.value = '0'; hidSelectBrandOrCls.value = '0'; hidtxtSelects.value = '01';");
            Post("hidbtnSelects");
            Assert.Contains("自有品牌", Field("gvList").Text);
        }

        /// <summary>
        /// With cost_pc_combined = 1 a PG plan for store 0001, where an item's 进价 is 0 (the guide shows 0.00 for it), is
        /// refused with the check's message and not saved.
        /// </summary>
        [Fact]
        public void CombinedPlanWithAStoreItemWithoutCostIsRefused()
        {
            Sql("insert into t_sys_system (sys_var_id, sys_var_value) values ('cost_pc_combined', '1')");
            Sql("update t_pc_branch_price set price = 0 where branch_no = '0001' and item_no = '690000000002'");
            NewPlan("rdoITEM", "rdoPG", "690000000001,690000000002", "0001");
            string[] values = { "1", "1.5", "1", "1", "4", "2" };
            var boxes = browser.FindElements(By.CssSelector("#gvList input[name$=txtCol7], #gvList input[name$=txtCol8], #gvList input[name$=txtCol9]"));
            for (int i = 0; i < values.Length; i++)
            {
                boxes[i].SendKeys(values[i]);
            }
            Field("txtPlanName").SendKeys("CombinedStoreNoCost");
            browser.ExecuteScript("txtArea.value = hidArea.value = '0000';");
            string alert = Post("btnSave");
            Assert.Equal("商品[690000000002]没有进价，不能组合促销！", alert + Wait(() => alert != "" ? "" : Alert()));
            Assert.Equal("", Sql("select plan_no from t_rm_plan_master where plan_name = 'CombinedStoreNoCost'"));
        }

        /// <summary>赠品方案's 状态 已使用 lists only the used certificates.</summary>
        [Fact]
        public void StatusListFiltersTheCertificates()
        {
            Sql("update t_rm_gift_certificate set status = '2' where giftcert_no = 'GC2612010002'");
            Open(root + "ProCode/Prc/GiftProject.aspx?menuId=3103");
            browser.ExecuteScript("arguments[0].value = '2';", Field("rblStatus"));
            Post(Field("btnQuery").GetAttribute("id"));
            Assert.Contains("GC2612010002", Field("gvList").Text);
            Assert.DoesNotContain("GC2612010001", Field("gvList").Text);
        }
    }

    /// <summary>客户礼券生成's list (RMGiftCertificateBll.GetCustCertNoList) names a customer's certificate by the customer.</summary>
    [Collection(SiteCollection.Name)]
    public class CustomerCertificateNameTests
    {
        private readonly CalteNoSite _site;

        public CustomerCertificateNameTests(CalteNoSite site)
        {
            _site = site;
        }

        [Fact]
        public void CustomerCertificateIsListedWithTheCustomersName()
        {
            _site.Run(() =>
            {
                DBHelper.ExecuteSql("insert into t_bd_supcust_info (supcust_no, supcust_flag, sup_name, display_flag) values ('C49', 'C', '客户49', '1')");
                DBHelper.ExecuteSql("insert into t_rm_gift_certificate (giftcert_no, cert_code, card_id, status, gift_money) values ('K4901', '0001', 'C49', '1', 10)");
                var paging = new PagingBase { PageSize = 50, DicSum = new Dictionary<string, decimal>() };
                new RMGiftCertificateBll().GetCustCertNoList(paging, new Dictionary<string, string> { { "searchVal", "K49" } });
                Assert.Equal("客户49", paging.ResultDt.Rows.Cast<System.Data.DataRow>().Single()["vip_name"].ToString());
            });
        }
    }
}
