/*
 * Posts JSON bodies through the Web API pipeline to report, query and export actions, reading the
 * seeded report rows of one store. Grid asks for the first page of a report and fails the test if
 * the answer is not a success. Row then picks one line by a key field. Some tests change the
 * SessionVar cookie of the current request before querying, so they run as another operator.
 * Others read a file the export writes, or a single receipt.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Http;
using JalviNo.CalteNo.Application.Rpt;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.WebApi.Rpt;
using Enterprise.Tests.Shared;
using static Enterprise.Tests.Shared.WebApiRoute;
using Newtonsoft.Json.Linq;
using Xunit;

namespace JalviNo.CalteNo.WebApi.Tests
{
    /// <summary>
    /// The chart base controller has no page of its own in the site; this one serves the member
    /// sale share chart as a page's chart controller would.
    /// </summary>
    public class ChartVipSaleRateController : BaseChartController<ChartVipSaleRateAnalysisDTO>
    {
        /// <summary>
        /// Web API routes api/ChartVipSaleRate to this class by its name. The app service passed to
        /// the base does the querying.
        /// </summary>
        public ChartVipSaleRateController() : base(new ChartVipSaleRateAnalysisAppService())
        {
        }
    }

    /// <summary>
    /// 022's reports and the CS/YX/QueryPos query actions through the Web API pipeline, on the
    /// start rows of db/CalteNo/027_reports.sql (store 0001, 2026-12-01 to 2026-12-06).
    /// </summary>
    [Collection(SiteCollection.Name)]
    public class ReportTests
    {
        /// <summary>
        /// The date range and store shared by every query, written without braces so it can be
        /// spliced into a larger JSON body.
        /// </summary>
        private const string Range = "\"beginDate\":\"2026-12-01\",\"endDate\":\"2026-12-06\",\"branchNo\":\"0001\"";
        private readonly CalteNoSite _site;

        public ReportTests(CalteNoSite site)
        {
            _site = site;
        }

        /// <summary>A grid page of a report; fails with the report's message when it answers none.</summary>
        private static JObject Grid(string report, string extra = "")
        {
            // Asks for page 1 of 20 rows. extra must begin with a comma, since it follows Range
            // inside the braces.
            var grid = PostJson("api/" + report + "/Query", "{\"rows\":20,\"page\":1," + Range + extra + "}");
            Assert.True(grid["success"].Value<bool>(), grid.ToString());
            return grid;
        }

        private static JToken Row(JObject grid, string key, string value)
        {
            // Takes the first row whose field equals the value. On failure the whole grid is
            // printed.
            var row = grid["rows"].FirstOrDefault(r => r[key].Value<string>() == value);
            Assert.True(row != null, key + "=" + value + " not in " + grid);
            return row;
        }

        [Fact]
        public void PurchaseReportsSetOrdersAgainstReceiptsAndReturnsByTheirGrouping()
        {
            _site.Run(() =>
            {
                var supply = Grid("RptArrivalRateSupply");
                var s = Row(supply, "supcust_no", "0001");
                Assert.Equal(150m, s["order_qty"].Value<decimal>());
                Assert.Equal(130m, s["in_qty"].Value<decimal>());
                // 130 received out of 150 ordered is 86.67 percent, rounded to two places.
                Assert.Equal(86.67m, s["qty_rate"].Value<decimal>());
                Assert.Equal(92m, s["amt_rate"].Value<decimal>());
                Assert.Equal(1, supply["total"].Value<int>());
                // With a single supplier, the footer's received amount of 230 is that supplier's
                // amount.
                Assert.Equal(230m, supply["footer"][0]["in_amt"].Value<decimal>());

                // the second page of one row, sorted by item number descending
                var item = PostJson("api/RptArrivalRateItem/Query", "{\"rows\":1,\"page\":2,\"sort\":\"item_no\",\"order\":\"desc\"," + Range + "}");
                // total counts both items, although only one row comes back on page 2.
                Assert.Equal(2, item["total"].Value<int>());
                Assert.Single(item["rows"]);
                // With one row per page and item numbers descending, page 2 holds the lower item
                // number.
                Assert.Equal("690000000001", item["rows"][0]["item_no"].Value<string>());
                Assert.Equal(80m, item["rows"][0]["qty_rate"].Value<decimal>());

                var bigClass = Grid("RptPurchaseItemQueryBigClass");
                Assert.Equal(80m, Row(bigClass, "item_clsno", "01")["real_qty"].Value<decimal>());
                Assert.Equal(150m, Row(bigClass, "item_clsno", "02")["sub_amt"].Value<decimal>());

                var returns = Grid("RptPurchaseROItemQueryItem");
                Assert.Equal(5m, Row(returns, "item_no", "690000000001")["real_qty"].Value<decimal>());

                var analysis = Grid("RptPurAnalysis");
                Assert.Equal(75m, Row(analysis, "item_no", "690000000001")["net_qty"].Value<decimal>());
            });
        }

        [Fact]
        public void MemberSaleReportsSumTheMembersSalesAndTheSalesmansPercentage()
        {
            _site.Run(() =>
            {
                var vip = Row(Grid("RptVipPlusSaleVipSum"), "card_id", "V0001");
                Assert.Equal(1032m, vip["sale_money"].Value<decimal>());
                Assert.Equal(216m, vip["profit_amt"].Value<decimal>());

                var man = Row(Grid("RptVipPlusSaleManPercentageSum"), "sale_man", "001");
                // 20.64 is 2 percent of the 1032 that member sold.
                Assert.Equal(20.64m, man["percentage_amt"].Value<decimal>());

                var brand = Grid("RptVipPlusSaleBrand");
                Assert.Equal(20m, Row(brand, "item_brand", "01")["sale_money"].Value<decimal>());
                // The brand footer totals the same 1032 as the member sum.
                Assert.Equal(1032m, brand["footer"][0]["sale_money"].Value<decimal>());
            });
        }

        /// <summary>
        /// A salesman operator (sale_flag) sees only the members he serves.
        /// </summary>
        [Fact]
        public void MemberSaleReportOfASalesmanKeepsOnlyHisMembers()
        {
            _site.Run(() =>
            {
                // Changing the cookie values of the current request before querying sets who the
                // report runs for.
                var login = HttpContext.Current.Request.Cookies["SessionVar"];
                login.Values["Sale_flag"] = "1";
                login.Values["Sale_id"] = "002";
                var grid = Grid("RptVipPlusSaleVipSum");
                // Salesman 002 serves none of the members in the range, so both the rows and the
                // total are empty.
                Assert.Empty(grid["rows"]);
                Assert.Equal(0, grid["total"].Value<int>());
            });
        }

        [Fact]
        public void GiftCertificateReportsListTheCertificatesAndTheirPayments()
        {
            _site.Run(() =>
            {
                var all = Grid("CustRptGiftCertificateQueryAll");
                Assert.Equal(2, all["total"].Value<int>());
                // The two certificates are worth 70 together.
                Assert.Equal(70m, all["footer"][0]["gift_money"].Value<decimal>());

                var vip = Grid("CustRptGiftCertificateQueryVip");
                Assert.Equal("李四", Row(vip, "giftcert_no", "GC2612010001")["vip_name"].Value<string>());
                Assert.Equal(1, vip["total"].Value<int>());

                // At store 0001, one certificate of 50 was paid.
                var pay = Row(Grid("CustRptGiftPay"), "pay_branch", "0001");
                Assert.Equal(1, pay["cert_count"].Value<int>());
                Assert.Equal(50m, pay["gift_money"].Value<decimal>());
            });
        }

        [Fact]
        public void SaleFlowReportsListTheLinesAndTheSalesmansProfit()
        {
            _site.Run(() =>
            {
                var lines = Grid("RptSaleFlowNoGroup");
                Assert.Equal(4, lines["total"].Value<int>());
                // The sale lines total 1042, which is 10 more than the 1032 the member report
                // sums.
                Assert.Equal(1042m, lines["footer"][0]["sale_money"].Value<decimal>());

                // flow_no narrows the history to the two lines of one receipt.
                var his = Grid("RptSaleFlowHis", ",\"flow_no\":\"2612020001\"");
                Assert.Equal(2, his["total"].Value<int>());

                Assert.Equal(216m, Row(Grid("RptSalemanProfit"), "sale_man", "001")["profit_amt"].Value<decimal>());

                var sn = Grid("RptSaleBaseFlagItemSn");
                // Single fails unless exactly one serial number row is found.
                Assert.Equal("SN20261203001", sn["rows"].Single()["item_sn"].Value<string>());
            });
        }

        /// <summary>
        /// An operator of the head office's warehouse is granted only that branch: store 0001's
        /// rows stay out of the report and its receipt is refused.
        /// </summary>
        [Fact]
        public void ReportsKeepToTheOperatorsBranches()
        {
            _site.Run(() =>
            {
                var login = HttpContext.Current.Request.Cookies["SessionVar"];
                // Operator 1002 logged in at 000001 is granted only that branch, so store 0001's
                // lines give a total of 0.
                login.Values["OperId"] = "1002";
                login.Values["LoginBranchNo"] = "000001";
                Assert.Equal(0, Grid("RptSaleFlowNoGroup")["total"].Value<int>());

                // The same operator is refused the store's receipt, with a message that names
                // store 0001.
                var pos = PostJson("api/RptSaleFlowHis/QueryPos", "{\"flow_no\":\"2612020001\"}");
                Assert.False(pos["success"].Value<bool>());
                Assert.Contains("0001", pos["message"].Value<string>());
            });
        }

        [Fact]
        public void FundsQueriesBalanceWhatIsOwedAgainstWhatIsPaid()
        {
            _site.Run(() =>
            {
                // Each funds query is sent gridFlag 1 along with the range.
                var supplier = Row(Grid("RptSupplierFundsQuery", ",\"gridFlag\":\"1\""), "supcust_no", "0001");
                Assert.Equal(230m, supplier["in_amt"].Value<decimal>());
                Assert.Equal(25m, supplier["balance_amt"].Value<decimal>());

                var branch = Row(Grid("RptBranchFundsQuery", ",\"gridFlag\":\"1\""), "branch_no", "0001");
                Assert.Equal(200m, branch["balance_amt"].Value<decimal>());

                var vip = Row(Grid("RptVipFundsQuery", ",\"gridFlag\":\"1\""), "card_id", "V0001");
                // Member V0001 saved 200 and spent 50 of stored value in the range.
                Assert.Equal(200m, vip["save_amt"].Value<decimal>());
                Assert.Equal(50m, vip["consum_amt"].Value<decimal>());

                // data must be true; otherwise the whole answer is printed.
                var sum = PostJson("api/RptVipFundsQuery/CreateReportSum", "{" + Range + "}");
                Assert.True(sum["data"].Value<bool>(), sum.ToString());
            });
        }

        [Fact]
        public void ExportWritesEveryRowOfTheReport()
        {
            _site.Run(() =>
            {
                // The export sends no rows or page, so every row is written, sorted by sub_amt
                // descending.
                var export = PostJson("api/RptPurchaseDetailQuery/Export", "{\"sort\":\"sub_amt\",\"order\":\"desc\"," + Range + "}");
                Assert.True(export["success"].Value<bool>(), export.ToString());
                // filePath is relative to the application's base directory, and the file is read
                // back with ExcelHelper.
                DataTable table = ExcelHelper.GetDataTable(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, export["filePath"].Value<string>()));
                Assert.Equal(3, table.Rows.Count);
                Assert.Equal("PI2612030001", table.Rows[0]["sheet_no"].ToString());
                // The return line's -5 sorts last.
                Assert.Equal("-5", table.Rows[2]["sub_amt"].ToString());
            });
        }

        [Fact]
        public void ChartGivesEachDaysMemberShareOfTheSales()
        {
            _site.Run(() =>
            {
                var chart = PostJson("api/ChartVipSaleRate/Query", "{" + Range + "}");
                Assert.True(chart["success"].Value<bool>(), chart.ToString());
                var day = chart["data"].Single(d => d["sale_date"].Value<string>() == "2026-12-02");
                Assert.Equal(42m, day["sale_money"].Value<decimal>());
                // 76.19 percent of the day's 42 is a member share of 32.
                Assert.Equal(76.19m, day["vip_rate"].Value<decimal>());
            });
        }

        [Fact]
        public void QueryPosShowsTheReceiptWithItsPayments()
        {
            _site.Run(() =>
            {
                var pos = PostJson("api/RptSaleFlowHis/QueryPos", "{\"flow_no\":\"2612030001\"}");
                Assert.True(pos["data"] != null, pos.ToString());
                Assert.Equal(1000m, pos["data"]["sale_money"].Value<decimal>());
                // The receipt has two payments, with stored value listed first.
                Assert.Equal(2, pos["data"]["pays"].Count());
                Assert.Equal("储值卡", pos["data"]["pays"][0]["pay_name"].Value<string>());

                var missing = PostJson("api/RptSaleFlowHis/QueryPos", "{\"flow_no\":\"9999\"}");
                // An unknown receipt number gives success false.
                Assert.False(missing["success"].Value<bool>());
            });
        }

        [Fact]
        public void ItemConvertOrdersASplitItemAsItsCombinedItem()
        {
            _site.Run(() =>
            {
                // A split item answers with its combined item. An item with no conversion answers
                // with itself.
                Assert.Equal("690000000005", PostJson("api/YX/ItemConvert", "{\"itemNo\":\"690000000001\"}")["itemNo"].Value<string>());
                Assert.Equal("690000000002", PostJson("api/YX/ItemConvert", "{\"itemNo\":\"690000000002\"}")["itemNo"].Value<string>());
            });
        }

        [Fact]
        public void CSCompletePriceInfoTakesTheStoresStockCost()
        {
            _site.Run(() =>
            {
                var ret = PostJson("api/CS/CompletePriceInfo", "{\"branchNo\":\"0001\",\"itemNos\":[\"690000000001\",\"690000000002\"]}");
                Assert.True(ret["success"].Value<bool>(), ret.ToString());
                // Prices come back in the order of itemNos: 1.1 for the first item and 3 for the
                // second.
                Assert.Equal(1.1m, ret["data"][0]["price"].Value<decimal>());
                Assert.Equal(3m, ret["data"][1]["price"].Value<decimal>());
            });
        }

        [Fact]
        public void CSQuerySheetNoListFindsTheStoresApprovedSheets()
        {
            _site.Run(() =>
            {
                // Mode ALL with the text 礼盒 finds exactly one approved sheet of the store.
                var ret = PostJson("api/CS/QuerySheetNoList", "{\"rows\":10,\"page\":1,\"mode\":\"ALL\",\"branchNo\":\"0001\",\"query\":\"礼盒\"}");
                Assert.True(ret["success"].Value<bool>(), ret.ToString());
                Assert.Equal("CS2612040001", ret["rows"].Single()["sheet_no"].Value<string>());
            });
        }

        [Fact]
        public void CSGetItemsAnswersOneItemOrTheCount()
        {
            _site.Run(() =>
            {
                // The partial code 5 matches exactly one item.
                var one = PostJson("api/CS/GetItems", "{\"itemNo\":\"5\"}");
                Assert.Equal(1, one["itemCount"].Value<int>());
                Assert.Equal("690000000005", one["item"]["item_no"].Value<string>());

                // No match gives a count of 0 and a message quoting the text searched for.
                var none = PostJson("api/CS/GetItems", "{\"itemNo\":\"nothing\"}");
                Assert.Equal(0, none["itemCount"].Value<int>());
                Assert.Contains("nothing", none["message"].Value<string>());
            });
        }

        [Fact]
        public void CSGetBarcodesFindsTheBatchInStock()
        {
            _site.Run(() =>
            {
                // The batch text picks the one batch with 24 in stock.
                var ret = PostJson("api/CS/GetBarcodes", "{\"branchNo\":\"0001\",\"itemNo\":\"690000000001\",\"query\":\"B2026\"}");
                Assert.Equal(1, ret["itemCount"].Value<int>());
                Assert.Equal(24m, ret["item"]["stock_qty"].Value<decimal>());
            });
        }

        [Fact]
        public void CSImportVoucherOrderDetailsListsTheComponents()
        {
            _site.Run(() =>
            {
                var ret = PostJson("api/CS/ImportVoucherOrderDetails", "{\"itemNo\":\"690000000005\",\"branchNo\":\"0001\"}");
                var line = ret["data"].Single();
                Assert.Equal("690000000001", line["item_no"].Value<string>());
                Assert.Equal(6m, line["qty"].Value<decimal>());
                // Six of the component at 1.1 each comes to 6.6, the same price CompletePriceInfo
                // gives for that item.
                Assert.Equal(6.6m, line["sub_amt"].Value<decimal>());
            });
        }

        [Fact]
        public void CSLoadReferenceInfoGivesTheItemsStockAtTheStore()
        {
            _site.Run(() =>
            {
                var ret = PostJson("api/CS/LoadReferenceInfo", "{\"itemNo\":\"690000000001\",\"branchNo\":\"0001\",\"supplyNo\":\"0001\"}");
                Assert.True(ret["success"].Value<bool>(), ret.ToString());
                Assert.Equal("矿泉水", ret["data"]["item_name"].Value<string>());
                // The item's name and its stock of 100 at store 0001 come back together with
                // success.
                Assert.Equal(100m, ret["data"]["stock_qty"].Value<decimal>());
            });
        }
    }
}
