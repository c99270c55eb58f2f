using System;
using System.Reflection;
using System.Web.UI.WebControls;
using Enterprise.Tests.Shared;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// The all-branches code "ALL" on the branch item settings, through the pages' own buttons: only the head office's
    /// operator may use it; a store's operator is refused as for a branch he may not use.
    /// </summary>
    [Collection(SiteCollection.Name)]
    public class AllBranchesRightsTests
    {
        private readonly CalteNoSite _site;

        public AllBranchesRightsTests(CalteNoSite site)
        {
            _site = site;
        }

        /// <summary>门店商品价格 (BranchItemPriceSetInput): store 0001's operator saving for ALL writes nothing; the head office's saves.</summary>
        [Fact]
        public void OnlyHeadOfficeSavesPriceLimitsForAllBranches()
        {
            _site.Run(() =>
            {
                // the rest of the login cookie as the login page writes it
                var login = System.Web.HttpContext.Current.Request.Cookies["SessionVar"];
                login.Values["RightDiscountRate"] = "1";
                foreach (string branch in new[] { "0001", "0000" })
                {
                    login.Values["LoginBranchNo"] = branch;
                    System.Web.HttpContext.Current.Session.Remove("GlobarVar"); // the page reads the login once a session
                    var page = new ProCode_Bas_BranchItemPriceSetInput();
                    var store = new Controls_UCBranchNo { objNo = new TextBox() };
                    store.objNo.Text = "ALL";
                    var item = new Controls_UCBaseCode { objNo = new TextBox { Text = "690000000003" } };
                    Set(page, "ucWarehouse", store);
                    Set(page, "txtItemNo", item);
                    Set(page, "txtMaxPrice", new TextBox { Text = "9" });
                    Set(page, "txtMinPrice", new TextBox());
                    Set(page, "txtMomo", new TextBox());
                    Click(page, "btnSave_Click");
                    Assert.Equal(branch == "0000" ? "1" : "0", EVMETOR.ISHOP4.DAL.DBHelper.GetSingle(
                        "select count(*) from t_pc_branch_price_extend where branch_no = 'ALL' and item_no = '690000000003'").ToString());
                }
            });
        }

        /// <summary>门店配送商品 (BranchItemDcmSet): store 0001's operator deleting an ALL row is refused and the row stays.</summary>
        [Fact]
        public void StoreCannotDeleteAnAllBranchesDeliveryRow()
        {
            _site.Run(() =>
            {
                // the rest of the login cookie as the login page writes it, for store 0001
                var login = System.Web.HttpContext.Current.Request.Cookies["SessionVar"];
                login.Values["RightDiscountRate"] = "1";
                login.Values["LoginBranchNo"] = "0001";
                EVMETOR.ISHOP4.DAL.DBHelper.ExecuteSql("insert into t_pc_branch_price_extend (branch_no, item_no, dm_min_vol, dm_max_vol) values ('ALL', '690000000001', 5, 50)");
                var page = new ProCode_Dcm_BranchItemDcmSet();
                Set(page, "hidCardID", new TextBox { Text = "ALL&branch_name=全部&item_no=690000000001" });
                Set(page, "gvVipInfoList", new EVMETOR.WebControl.GridViewEx()); // a deletion would rebind the list
                Click(page, "btnDelete_Click");
                Assert.Equal("1", EVMETOR.ISHOP4.DAL.DBHelper.GetSingle(
                    "select count(*) from t_pc_branch_price_extend where branch_no = 'ALL' and item_no = '690000000001'").ToString());
            });
        }

        private static void Set(object page, string name, object control)
        {
            page.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(page, control);
        }

        private static void Click(object page, string handler)
        {
            page.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { page, EventArgs.Empty });
        }
    }
}
