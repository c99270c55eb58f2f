using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Enterprise.Tests.Shared;
using EVMETOR.ISHOP4.DAL;
using Newtonsoft.Json.Linq;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// Sheets and payments of the till (PosService, as the SOAP handler calls it) read back through 022's
    /// controllers, and the stock that approvals move (t_im_branch_stock, as the till's stock query reads it).
    /// </summary>
    [Collection(SiteCollection.Name)]
    public class SheetStockTests
    {
        private readonly CalteNoSite _site;

        public SheetStockTests(CalteNoSite site)
        {
            _site = site;
        }

        private static DataTable Lines(params object[] itemQtyPrice)
        {
            var lines = new DataTable();
            lines.Columns.Add("item_no");
            lines.Columns.Add("real_qty");
            lines.Columns.Add("valid_price");
            for (int i = 0; i < itemQtyPrice.Length; i += 3)
            {
                lines.Rows.Add(itemQtyPrice[i], itemQtyPrice[i + 1], itemQtyPrice[i + 2]);
            }
            return lines;
        }

        /// <summary>销售订单: the lines of an order the till saved come back from the phone page's query with their totals.</summary>
        [Fact]
        public void TillSalesOrderLinesComeBackWithTotals()
        {
            _site.Run(() =>
            {
                string sheetNo = "";
                Assert.True(new PosService().SaveSOSheet("1001", "0001", "0001", "", "0001", "1001", "", DateTime.Today, Lines("690000000001", 3, 2, "690000000002", 1, 6), ref sheetNo), sheetNo);
                JObject grid = WebApiRoute.PostJson("api/MSO/QueryDetails", "{\"sheetNo\":\"" + sheetNo + "\",\"rows\":10,\"page\":1}");
                Assert.True(grid["success"].Value<bool>(), grid.ToString());
                Assert.Equal(2, grid["rows"].Select(r => r["flow_id"].Value<decimal>()).Distinct().Count());
                Assert.Equal(4m, grid["footer"][0]["real_qty"].Value<decimal>());
                Assert.Equal(12m, grid["footer"][0]["sub_amt"].Value<decimal>());
            });
        }

        /// <summary>储值余额: the member funds report shows the balance a till payment leaves on V0001 (150 at the start).</summary>
        [Fact]
        public void FundsReportShowsTheBalanceATillPaymentLeaves()
        {
            _site.Run(() =>
            {
                string mess = "";
                Assert.Equal(1, new PosService().SavCardPlusAmt("0001", false, "V0001", "V0001", "", 30, false, "S33-F1", "1001", false, "", null, ref mess));
                JObject grid = WebApiRoute.PostJson("api/RptVipFundsQuery/Query", "{\"rows\":10,\"page\":1,\"gridFlag\":\"1\",\"cardId\":\"V0001\"}");
                Assert.True(grid["success"].Value<bool>(), grid.ToString());
                Assert.Equal(120m, grid["rows"].Single(r => r["card_id"].Value<string>() == "V0001")["residual_amt"].Value<decimal>());
            });
        }

        /// <summary>采购收货: approving a receipt of 7 raises the stock by 7; a second approval is refused and moves nothing.</summary>
        [Fact]
        public void ApprovedReceiptRaisesTheStockOnce()
        {
            _site.Run(() =>
            {
                var service = new PosService();
                decimal before = service.GetItemStockQty("0001", "690000000002");
                string sheetNo = "", message;
                Assert.True(service.SavePiSheet("1001", "0001", "0001", "A", "0001", "1001", "", DateTime.Today, Lines("690000000002", 7, 3), ref sheetNo), sheetNo);
                Assert.True(service.ApprovePiSheet(sheetNo, "1001", "0001", "", out message), message);
                Assert.Equal(before + 7, service.GetItemStockQty("0001", "690000000002"));
                Assert.False(service.ApprovePiSheet(sheetNo, "1001", "0001", "", out message));
                Assert.Equal("单据已审核!", message);
                Assert.Equal(before + 7, service.GetItemStockQty("0001", "690000000002"));
            });
        }

        /// <summary>
        /// An order moves no stock; a loss takes its lines off, starting the stock row of a store that had none (the
        /// loss has its own approval in the till's service).
        /// </summary>
        [Fact]
        public void OrdersMoveNoStockAndALossTakesItOff()
        {
            _site.Run(() =>
            {
                var service = new PosService();
                decimal before = service.GetItemStockQty("0001", "690000000001");
                string sheetNo = "", message;
                Assert.True(service.SaveSOSheet("1001", "0001", "0001", "", "0001", "1001", "", DateTime.Today, Lines("690000000001", 5, 2), ref sheetNo), sheetNo);
                Assert.True(service.ApproveSOSheet(sheetNo, "1001", "0001", "", out message), message);
                Assert.Equal(before, service.GetItemStockQty("0001", "690000000001"));

                Assert.True(service.SaveJOSheet("S3301", "", "1001", "1001", "", "0001", "", Lines("690000000001", 2, 1), out message), message);
                Assert.True(service.ApproveJoSheet(message, "1001", "0001", "", out message), message);
                Assert.Equal(-2m, service.GetItemStockQty("S3301", "690000000001"));
            });
        }

        /// <summary>批发出库: the phone page's approval (027's BaseSheetAppService) takes a wholesale sheet's lines off the stock.</summary>
        [Fact]
        public void ApprovedWholesaleSheetTakesItsLinesOff()
        {
            _site.Run(() =>
            {
                DBHelper.ExecuteSql("insert into t_bd_supcust_info (supcust_no, supcust_flag, sup_name, order_flag, display_flag) values ('C33', 'C', '批发客户', '0', '1')");
                DBHelper.ExecuteSql("insert into t_wm_sheet_master (sheet_no, trans_no, branch_no, supcust_no, sheet_amt, approve_flag, order_status, oper_id, oper_date) "
                    + "values ('SS33000001', 'SS', '0001', 'C33', 8, '0', '0', '1001', @now)", new SqlParameter("@now", DateTime.Now));
                DBHelper.ExecuteSql("insert into t_wm_sheet_detail (sheet_no, row_id, item_no, real_qty, valid_price, sub_amt) values ('SS33000001', 1, '690000000001', 4, 2, 8)");
                decimal before = new PosService().GetItemStockQty("0001", "690000000001");
                JObject approved = WebApiRoute.PostJson("api/LORREVEX/ApproveSheet", "{\"sheetno\":\"SS33000001\"}");
                Assert.True(approved["success"].Value<bool>(), approved.ToString());
                Assert.Equal(before - 4, new PosService().GetItemStockQty("0001", "690000000001"));
            });
        }
    }
}
