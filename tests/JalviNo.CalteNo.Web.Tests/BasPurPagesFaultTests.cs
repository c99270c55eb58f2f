using System.Text.RegularExpressions;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>The basic-data and purchase pages' faults of issues 38 and 39 (helper 2's pages), run through the pages' own code.</summary>
    [Collection(PageSiteCollection.Name)]
    public class BasPurPagesFaultTests
    {
        private readonly PageSite _site;

        public BasPurPagesFaultTests(PageSite site)
        {
            _site = site;
        }

        private object Scalar(string sql)
        {
            using (var cn = new System.Data.SqlClient.SqlConnection(_site.Server.ConnectionString("CalteNo")))
            using (var cmd = new System.Data.SqlClient.SqlCommand(sql, cn))
            {
                cn.Open();
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>商品批量修改(其他) with no item chosen changes no item's purchase tax; with one chosen, only that one.</summary>
        [Fact]
        public void ItemAllUpdateOtherWithNothingChosenChangesNothing()
        {
            const string page = "ProCode/Bas/ItemAllUpdateOther.aspx";
            _site.Sql("INSERT INTO t_bd_item_info (item_no, item_name, item_clsno, purchase_tax) VALUES ('T3801', 'ItemThirtyEightOne', 'T38', 17)");
            _site.Sql("INSERT INTO t_bd_item_info (item_no, item_name, item_clsno, purchase_tax) VALUES ('T3802', 'ItemThirtyEightTwo', 'T38', 17)");
            string none = _site.PostBack(page, "menuId=1310", "rd12=on", "txtPurchaseTax=9", "hidItem_No=", "btnSave=btnSave");
            Assert.True(none.StartsWith("200"), Regex.Match(none, "(?s)<h2 class=\"exceptionMessage\">.{0,400}").Value);
            Assert.Equal(0, (int)System.Convert.ToInt64(Scalar("select count(*) from t_bd_item_info where purchase_tax = 9")));

            _site.PostBack(page, "menuId=1310", "rd12=on", "txtPurchaseTax=9", "hidItem_No=T3801", "btnSave=btnSave");
            Assert.Equal(9m, System.Convert.ToDecimal(Scalar("select purchase_tax from t_bd_item_info where item_no = 'T3801'")));
            Assert.Equal(17m, System.Convert.ToDecimal(Scalar("select purchase_tax from t_bd_item_info where item_no = 'T3802'")));
        }
    }
}
