using System.Data;
using System.Data.SqlClient;
using Enterprise.Tests.Shared;
using EVMETOR.ISHOP4.DAL;
using Newtonsoft.Json.Linq;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// The Web API's purchase approval (api/YX/ApproveSheet, 027's BaseSheetAppService on 016's
    /// t_pm_sheet_master) reads and saves the purchase sheets it approves.
    /// </summary>
    [Collection(SiteCollection.Name)]
    public class PurchaseApproveSheetTests
    {
        private readonly CalteNoSite _site;

        public PurchaseApproveSheetTests(CalteNoSite site)
        {
            _site = site;
        }

        /// <summary>
        /// A receipt of 7 into a warehouse (trade type 5, what the purchase validator takes for one), approved through
        /// the Web API, raises the warehouse's stock by 7; a second approval is refused and moves nothing.
        /// </summary>
        [Fact]
        public void Web_api_approval_of_a_receipt_raises_the_stock_once()
        {
            _site.Run(() =>
            {
                DBHelper.ExecuteSql("insert into t_bd_branch_info (branch_no, branch_name, trade_type, branch_clsno, display_flag, IsClose, isBranchPay, branch_header) "
                    + "values (@no, @name, '5', '01', '1', '0', '0', '0000')", new SqlParameter("@no", "W39"), new SqlParameter("@name", "采购仓库"));
                var service = new PosService();
                decimal before = service.GetItemStockQty("W39", "690000000003");
                var lines = new DataTable();
                lines.Columns.Add("item_no");
                lines.Columns.Add("real_qty");
                lines.Columns.Add("valid_price");
                lines.Rows.Add("690000000003", 7, 3);
                string sheetNo = "";
                Assert.True(service.SavePiSheet("1001", "0001", "0001", "A", "W39", "1001", "", System.DateTime.Today, lines, ref sheetNo), sheetNo);

                JObject approved = WebApiRoute.PostJson("api/YX/ApproveSheet", "{\"sheetno\":\"" + sheetNo + "\"}");
                Assert.True(approved["success"].Value<bool>(), approved.ToString());
                Assert.Equal(before + 7, service.GetItemStockQty("W39", "690000000003"));

                JObject again = WebApiRoute.PostJson("api/YX/ApproveSheet", "{\"sheetno\":\"" + sheetNo + "\"}");
                Assert.False(again["success"].Value<bool>(), again.ToString());
                Assert.Equal("单据[" + sheetNo + "]已审核！", again["message"].Value<string>());
                Assert.Equal(before + 7, service.GetItemStockQty("W39", "690000000003"));
            });
        }
    }
}
