/*
 * Tests the sheet and report business classes against the CalteNoSite rows: purchase guide orders,
 * stocktake, sales targets, settlement checks, distribution rebate and franchise rebate tiers.
 * Each test seeds extra rows with BLL calls or DBHelper where needed. It then checks counts,
 * amounts and totals returned in DataTables or in a PagingBase, whose DicSum receives the totals
 * of the columns it names.
 */
using System;
using System.Collections.Generic;
using Enterprise.Tests.Shared;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using Xunit;

namespace EVMETOR.ISHOP4.Tests
{
    /// <summary>
    /// Sheets and reports (PM/IM/FM/Rpt*) on the stand-in with db/CalteNo's start rows: the sample items, branch 0001 (a
    /// franchise branch) and the approved 配送出库 DO00000000000001 of 60.00 to it.
    /// </summary>
    public class SheetTests : IClassFixture<CalteNoSite>
    {
        private readonly CalteNoSite _db;

        public SheetTests(CalteNoSite db)
        {
            _db = db;
        }

        [Fact]
        public void PurchaseGuideOrdersAreSavedAndListedAgain()
        {
            _db.Run(() =>
            {
                var bll = new PMSheetMasterBll();
                // item^trans_qty^main_no^large_qty^real_qty^memo^valid_price^sub_amt^tax^sale_price^supcust_no^branch_no^sheet_no
                string[] lines =
                {
                    "690000000001^48^^2^48^^1^48^13^2^0001^0000^PO90000000000001",
                    "690000000003^10^^10^10^^6^60^13^10^0001^0000^PO90000000000001",
                    "690000000002^12^^1^12^^3^36^13^6^0002^0000^PO90000000000002"
                };
                Assert.False(bll.Exists("PO90000000000001"));
                // The three lines are split into two sheets by their last field: 48 + 60 = 108
                // under PO90000000000001 and 36 under PO90000000000002. InsertOrderDetail returns
                // the 3 lines written.
                Assert.Equal(3, bll.InsertOrderDetail("0000", "1001", lines, "2026-12-31"));

                Assert.True(bll.Exists("PO90000000000001"));
                // DicSum names the column to total; after the call, sheet_amt holds the sum over
                // both sheets, 108 + 36 = 144.
                var page = new PagingBase { PageIndex = 0, PageSize = 10, DicSum = new Dictionary<string, decimal> { { "sheet_amt", 0 } } };
                bll.GetOrderList("'PO90000000000001','PO90000000000002'", page);
                Assert.Equal(2, page.RowCount);
                Assert.Equal("0001", page.ResultDt.Rows[0]["supcust_no"].ToString().Trim());
                Assert.Equal(108m, Convert.ToDecimal(page.ResultDt.Rows[0]["sheet_amt"]));
                Assert.Equal(144m, page.DicSum["sheet_amt"]);
            });
        }

        [Fact]
        public void StocktakeRecordsItsStockAndRefusesASecondOpenOne()
        {
            _db.Run(() =>
            {
                var bll = new IMCheckInitBll();
                var first = new t_im_check_init { sheet_no = "PD90000000000001", oper_range = "2", branch_no = "000001", check_cls = "01", oper_id = "1001", approve_flag = "0" };
                Assert.Equal(0, bll.GetExistsNotApproved("000001").Rows.Count);
                // The first sheet covers class 01 with oper_range '2' and ALL for the other two
                // ranges, and once written it is the branch's open sheet.
                Assert.True(bll.Insert2(first, "0", "ALL", "ALL") > 0);
                Assert.Equal("PD90000000000001", bll.GetExistsNotApproved("000001").Rows[0]["sheet_no"].ToString());

                var second = new t_im_check_init { sheet_no = "PD90000000000002", oper_range = "1", branch_no = "000001", oper_id = "1001", approve_flag = "0" };
                // A second sheet for the same branch, while the first is unapproved, writes
                // nothing and returns 0.
                Assert.Equal(0, bll.Insert2(second, "0", "ALL", "ALL"));
                Assert.Single(bll.GetExistsNotApproved("000001").Rows);

                // the range check the count pages make against it: class 01 only
                var check = new IMCheckMasterBll();
                Assert.True(check.CheckItemRange("PD90000000000001", "690000000001", "2", ""));
                Assert.False(check.CheckItemRange("PD90000000000001", "690000000002", "2", ""));
            });
        }

        [Fact]
        public void SalesTargetsPageWithTotalsOverAllRows()
        {
            _db.Run(() =>
            {
                // Three new targets of 1000 sale and 100 profit each, for branch 0001 and two
                // other codes, each checked absent first.
                foreach (var code in new[] { "0001", "000001", "000101" })
                {
                    var target = new t_da_sale_target { Year_month = "2027-01", Code_id = code, Plan_type = "0", Time_type = "0", Sale_amt = 1000, Profit_amt = 100 };
                    Assert.False(TargetQueryBLL.ExistsSaleTarget("2027-01", code, "0", "0"));
                    Assert.True(TargetQueryBLL.InsertSaleTarget(target));
                }
                // The sale for 0001 becomes 4000, so the new targets total 6000 sale and 300
                // profit.
                var changed = TargetQueryBLL.GetSaleTarget("2027-01", "0001", "0", "0");
                changed.Sale_amt = 4000;
                Assert.True(TargetQueryBLL.UpdateSaleTarget(changed));

                // PageIndex counts from 0, so 1 asks for the second page of size 2.
                var page = new PagingBase { PageIndex = 1, PageSize = 2, DicSum = new Dictionary<string, decimal> { { "sale_amt", 0 }, { "profit_amt", 0 } } };
                TargetQueryBLL.GetSellAim(page, "0", null, "", "", "", true);
                // the start row's target of 0000 plus the three new ones; the second page holds the rest
                Assert.Equal(4, page.RowCount);
                Assert.Equal(2, page.ResultDt.Rows.Count);
                // Worked numbers: the totals cover all four rows, not just the page. 106000 - 6000
                // leaves 100000 sale, and 20300 - 300 leaves 20000 profit, for the start row's
                // target of 0000.
                Assert.Equal(106000m, page.DicSum["sale_amt"]);
                Assert.Equal(20300m, page.DicSum["profit_amt"]);

                // a login limited to branch 0001 sees only its own branch target
                page = new PagingBase { PageIndex = 0, PageSize = 10 };
                // The branch limit is passed as a quoted list of branch numbers.
                TargetQueryBLL.GetSellAim(page, "0", "'0001'", "", "", "", false);
                Assert.Equal(1, page.RowCount);

                // Deleting the target of 000101 makes the exists check false again.
                Assert.True(TargetQueryBLL.DeleteSaleTarget("2027-01", "000101", "0", "0"));
                Assert.False(TargetQueryBLL.ExistsSaleTarget("2027-01", "000101", "0", "0"));
            });
        }

        [Fact]
        public void SettlementIsRefusedWhileAnotherOfTheCounterpartyWaitsForApproval()
        {
            _db.Run(() =>
            {
                var bll = new FMRecpayMasterBll();
                string other = "";
                // The last number is the sheet being saved and is left out of the search; when a
                // waiting sheet is found, other receives its number.
                Assert.False(bll.ExistsNotApproveSheet("0001", "ZP", "ZP90000000000002", ref other));

                EVMETOR.ISHOP4.DAL.DBHelper.ExecuteSql(
                    "INSERT INTO t_fm_recpay_master (sheet_no, trans_no, supcust_no, approve_flag) VALUES ('ZP90000000000001', 'ZP', '0001', '0')");
                Assert.True(bll.ExistsNotApproveSheet("0001", "ZP", "ZP90000000000002", ref other));
                Assert.Equal("ZP90000000000001", other);
                // the waiting sheet itself may be saved again, and an approved one holds nothing up
                Assert.False(bll.ExistsNotApproveSheet("0001", "ZP", "ZP90000000000001", ref other));
                // Once approved, the other sheet no longer blocks a save.
                EVMETOR.ISHOP4.DAL.DBHelper.ExecuteSql("UPDATE t_fm_recpay_master SET approve_flag = '1' WHERE sheet_no = 'ZP90000000000001'");
                Assert.False(bll.ExistsNotApproveSheet("0001", "ZP", "ZP90000000000002", ref other));

                // 0001 is a franchise branch and 0000 isn't.
                Assert.True(new FMChargeMasterBll().IsJoinBranch("0001"));
                Assert.False(new FMChargeMasterBll().IsJoinBranch("0000"));
            });
        }

        [Fact]
        public void DistributionLineIsRebatedOnlyOnce()
        {
            _db.Run(() =>
            {
                var bll = new RptQueryBll();
                var today = DateTime.Today.ToString("yyyy-MM-dd");
                var period = new Dictionary<string, string>
                {
                    { "oper_date_start", today }, { "oper_date_end", today }, { "branch_no", "0001" }, { "tradeType", "0" }, { "loginBranchNo", "0000" }
                };
                // Today's distribution lines to branch 0001 count 2 before any rebate.
                Assert.Equal(2, bll.GetDcmFlowCount(period));
                // The rebate plan of branch 0001 is type 2 at rate 5.
                var rate = bll.GetRebateDetail("0001").Rows[0];
                Assert.Equal("2", rate["type_no"].ToString());
                Assert.Equal(5, Convert.ToInt32(rate["rebate_rate"]));

                var line = bll.GetDcmFlowBranch(period).Rows[0];
                // The first line's rebate is 5% of its sub_amt; InsertRebateFlow returns the 1 row
                // written.
                Assert.Equal(1, bll.InsertRebateFlow("0001", Convert.ToDecimal(line["flow_id"]), line["sheet_no"].ToString(), line["item_no"].ToString(),
                    Convert.ToDecimal(line["sheet_amt"]), 5, Convert.ToDecimal(line["sub_amt"]) * 0.05M, rate["sheet_no"].ToString(), "2", line["oper_date"].ToString()));
                // the next run of the page leaves the rebated line out
                Assert.Equal(1, bll.GetDcmFlowCount(period));
                Assert.Equal("690000000002", bll.GetDcmFlowBranch(period).Rows[0]["item_no"].ToString());
            });
        }

        [Fact]
        public void FranchiseRebateTakesTheHighestTierReached()
        {
            _db.Run(() =>
            {
                // An approved FL plan for customer 0001 over a wide period.
                EVMETOR.ISHOP4.DAL.DBHelper.ExecuteSql(
                    "INSERT INTO t_fm_recpay_fl_master (sheet_no, trans_no, customer_no, begin_date, end_date, approve_flag) " +
                    "VALUES ('FL90000000000001', 'FL', '0001', '2020-01-01', '2099-12-31 23:59:59', '1')");
                // Tiers as total_amt and return_amt: 50 returns 5, 60 returns 8, 100 returns 12.
                foreach (var tier in new[] { "50, 5", "60, 8", "100, 12" })
                {
                    EVMETOR.ISHOP4.DAL.DBHelper.ExecuteSql("INSERT INTO t_fm_recpay_fl_detail (sheet_no, total_amt, return_amt) VALUES ('FL90000000000001', " + tier + ")");
                }
                var bll = new FMRecpayFlMasterBll();
                Assert.True(bll.ExistsFlSheet("0001"));

                // Worked numbers: the customer's 60.00 reaches the 50 and 60 tiers but not 100, so
                // the highest tier reached, 60, gives 8. Column 1 holds that value with two
                // decimals, and voucher_no is still empty.
                var amounts = bll.GetFlSheetAmt("0001");
                Assert.Equal("FL90000000000001", amounts.Rows[0]["sheet_no"].ToString());
                Assert.Equal(60m, Convert.ToDecimal(amounts.Rows[0]["total_amt"]));
                Assert.Equal("8.00", amounts.Rows[0][1].ToString());
                Assert.Equal("", amounts.Rows[0]["voucher_no"].ToString());

                // a second plan overlapping the first is refused
                string other = "";
                // An empty own number with the same customer and an overlapping period finds the
                // first plan; passing that plan's own number leaves it out.
                Assert.True(bll.ExistsNotFlSheet("0001", "FL", "", "2026-06-01", "2026-06-30", ref other));
                Assert.Equal("FL90000000000001", other);
                Assert.False(bll.ExistsNotFlSheet("0001", "FL", "FL90000000000001", "2026-06-01", "2026-06-30", ref other));
            });
        }
    }
}
