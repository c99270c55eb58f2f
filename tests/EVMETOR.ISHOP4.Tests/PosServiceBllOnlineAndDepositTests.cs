/*
 * Walks the till web-service calls of PosServiceBll through their state changes. These cover
 * platform return applications, goods deposited and picked up by weight, till price changes, face
 * binding, online score exchange, online prizes, specific stored value and average daily sales.
 * Each test seeds its own rows with DBHelper, calls the business class, and checks either the
 * returned tables or the stored rows with direct SQL. Most tests repeat a call, because the
 * operations are expected to act once and then refuse, throw or change nothing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Enterprise.Tests.Shared;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.WEBSERVICE;
using Xunit;

namespace EVMETOR.ISHOP4.Tests
{
    /// <summary>
    /// The tills' web-service calls of PosService.Orders/.SheetsAndMembers (return applications, deposits, price change, face binding,
    /// online score exchange and prizes) through PosServiceBll on the CalteNo stand-in.
    /// </summary>
    public class PosServiceBllOnlineAndDepositTests : IClassFixture<CalteNoSite>
    {
        private readonly CalteNoSite _db;

        public PosServiceBllOnlineAndDepositTests(CalteNoSite db)
        {
            _db = db;
        }

        [Fact]
        public void PlatformReturnApplicationIsDealtOnceAndThenAwaitsTheReturn()
        {
            _db.Run(() =>
            {
                // The platform table carries the sheet, branch, order and amount columns as
                // strings. urge_flag is added later to show that resending the same sheet updates
                // it.
                var platform = new DataTable();
                platform.Columns.Add("sheet_no");
                platform.Columns.Add("branch_no");
                platform.Columns.Add("order_no");
                platform.Columns.Add("amount");
                platform.Rows.Add("CH1", "0001", "ORD1", "20");
                var bll = new PosServiceBll();

                Assert.True(bll.UpdatePosCHOrder(platform));
                // CheckNewChOrderNew returns the sheet number of an undealt application for the
                // branch, and an empty string once none is left.
                Assert.Equal("CH1", bll.CheckNewChOrderNew("0001"));
                Assert.Single(bll.GetCHOrderNewByWhere("0001", "", "ORD1").Rows.Cast<DataRow>());
                // Before it is dealt, the order is listed as a new application and not yet as
                // awaiting return.
                Assert.Empty(bll.GetToRetCHOrderByWhere("0001", "", "ORD1").Rows.Cast<DataRow>());

                // "1" deals the sheet. A second deal of the same sheet, here with state "2" and a
                // reason, must be refused, so the first outcome stands.
                Assert.True(bll.DealCHOrder("CH1", "1", ""));
                Assert.False(bll.DealCHOrder("CH1", "2", "late"));
                Assert.Equal("", bll.CheckNewChOrderNew("0001"));
                Assert.Single(bll.GetToRetCHOrderByWhere("0001", "", "ORD1").Rows.Cast<DataRow>());

                // Adding urge_flag and sending the same sheet again must succeed on the existing
                // sheet and carry the new value into t_rm_chorder_new.
                platform.Columns.Add("urge_flag");
                platform.Rows[0]["urge_flag"] = "1";
                Assert.True(bll.UpdatePosCHOrder(platform));
                Assert.Equal("1", DBHelper.GetSingle("select urge_flag from t_rm_chorder_new where sheet_no = 'CH1'").ToString());
            });
        }

        [Fact]
        public void DepositedGoodsArePickedUpDownToWhatIsLeft()
        {
            _db.Run(() =>
            {
                var lines = new DataTable();
                // Every column is untyped, so quantities travel as strings such as "5".
                foreach (string c in new[] { "flow_no", "card_no", "branch_no", "item_no", "real_qty", "oper_id" })
                {
                    lines.Columns.Add(c);
                }
                lines.Rows.Add("JC1", "8801", "0001", "690000000001", "5", "1001");
                var ds = new DataSet();
                ds.Tables.Add(lines);
                var bll = new PosServiceBll();

                // true saves JC1 as a deposit. The returned table holds what the card has left, 5.
                DataTable left = bll.SavePosLuggageForWeight(ds, true, "");
                Assert.Equal(5m, Convert.ToDecimal(left.Rows[0]["qty"]));

                // The same row is reused as pickup QH1 of 3 against deposit JC1, leaving 5 − 3 =
                // 2. Repeating that pickup must throw, and the balance read by card stays 2.
                lines.Rows[0]["flow_no"] = "QH1";
                lines.Rows[0]["real_qty"] = "3";
                Assert.Equal(2m, Convert.ToDecimal(bll.SavePosLuggageForWeight(ds, false, "JC1").Rows[0]["qty"]));
                Assert.Throws<InvalidOperationException>(() => bll.SavePosLuggageForWeight(ds, false, "JC1"));
                Assert.Equal(2m, Convert.ToDecimal(bll.GetGoodsByVipForWeight("0001", 8801, "").Rows[0]["qty"]));
            });
        }

        [Fact]
        public void TillPriceChangeNeedsTheCurrentPriceAndIsLogged()
        {
            _db.Run(() =>
            {
                var bll = new PosServiceBll();
                // The change from 6 to 7 passes because 6 is the price on record. The next call
                // still names 6 as the old price while 7 is current, so it throws.
                Assert.True(bll.ChangeSalePrice("690000000002", "0001", "1001", 6m, 7m, "POS1"));
                Assert.Equal(7m, Convert.ToDecimal(DBHelper.GetSingle("select sale_price from t_pc_branch_price where branch_no = '0001' and item_no = '690000000002'")));
                Assert.Throws<InvalidOperationException>(() => bll.ChangeSalePrice("690000000002", "0001", "1001", 6m, 8m, "POS1"));
                // The change is logged against t_pc_branch_price together with the computer name
                // given as the last argument.
                Assert.Equal("POS1", DBHelper.GetSingle("select computer_name from t_sys_operator_log where table_name = 't_pc_branch_price'").ToString());
            });
        }

        [Fact]
        public void FaceIsBoundOnceAndOnlyToAnExistingCard()
        {
            _db.Run(() =>
            {
                // Only F100 exists as a card, so binding FACE1 to NOCARD returns an empty string
                // and binds nothing.
                DBHelper.ExecuteSql("insert into t_rm_vip_info (card_id, card_no, card_status, branch_no) values ('F100', 'F100', '0', '0001')");
                var bll = new PosServiceBll();
                Assert.Equal("", bll.FaceCardId_ex("FACE1", "NOCARD"));
                Assert.Equal("F100", bll.FaceCardId_ex("FACE1", "F100"));
                // Once FACE1 is bound to F100, a bind to F200 returns the existing F100, and the
                // plain lookup by face agrees.
                Assert.Equal("F100", bll.FaceCardId_ex("FACE1", "F200"));
                Assert.Equal("F100", bll.FaceCardId("FACE1"));
            });
        }

        [Fact]
        public void OnlineScoreExchangeTakesPointsAndStockOnce()
        {
            _db.Run(() =>
            {
                // The card starts with 100 points and the branch with 10 of item 690000000003.
                DBHelper.ExecuteSql("insert into t_rm_vip_info (card_id, card_no, card_status, branch_no, acc_num) values ('S100', 'S100', '0', '0001', 100)");
                DBHelper.ExecuteSql("insert into t_im_branch_stock (item_no, branch_no, stock_qty) values ('690000000003', '0001', 10)");
                var items = new DataTable();
                items.Columns.Add("item_no");
                items.Columns.Add("item_barcode");
                items.Columns.Add("qty");
                items.Rows.Add("690000000003", "BC1", "2");
                var bll = new PosServiceBll();

                // The exchange costs 60 points and 2 items. The repeat with the same OL1/G1
                // numbers still returns true but must change nothing, so points end at 100 − 60 =
                // 40 and stock at 10 − 2 = 8.
                Assert.True(bll.OLScoreUpdateStock(items, false, "0001", "S100", "1001", 60, 0, "OL1", "G1"));
                Assert.True(bll.OLScoreUpdateStock(items, false, "0001", "S100", "1001", 60, 0, "OL1", "G1"));
                Assert.Equal(40m, Convert.ToDecimal(DBHelper.GetSingle("select acc_num from t_rm_vip_info where card_id = 'S100'")));
                Assert.Equal(8m, Convert.ToDecimal(DBHelper.GetSingle("select stock_qty from t_im_branch_stock where branch_no = '0001' and item_no = '690000000003'")));
                Assert.Equal("BC1", bll.OLScoreItembarcode("OL1", "690000000003").Rows[0]["item_barcode"].ToString());
                // A new exchange of another 60 points, with only 40 left on the card, is expected
                // to throw.
                Assert.Throws<InvalidOperationException>(() => bll.OLScoreUpdateStock(items, false, "0001", "S100", "1001", 60, 0, "OL2", "G2"));
            });
        }

        [Fact]
        public void OnlinePrizeIsTakenOnce()
        {
            _db.Run(() =>
            {
                // One prize, not yet taken (get_flag '0'), for this shop and mobile within the
                // queried range.
                DBHelper.ExecuteSql("insert into t_rm_online_prize (shopid, branch_no, mobile, award_name, num, get_flag, oper_date) values ('SHOP1', '0001', '13900000009', 'cup', 1, '0', '2026-06-01')");
                var bll = new PosServiceBll();
                List<RptOnlinePrizeDTO> prizes = bll.GetOnlinePrize("2026-01-01", "2026-12-31", "13900000009", "SHOP1");
                Assert.Single(prizes);
                // A flow number is set before saving. A failure's message is shown by the
                // assertion, the second save of the same prize is refused, and the stored get_flag
                // becomes "1".
                prizes[0].flow_no = "F9";
                string message = "";
                Assert.True(bll.SavePrize("SHOP1", prizes, ref message), message);
                Assert.False(bll.SavePrize("SHOP1", prizes, ref message));
                Assert.Equal("1", bll.GetOnlinePrizeList(new DateTime(2026, 1, 1), "0001").Single().get_flag);
            });
        }
        [Fact]
        public void SpecificStoredValueForPaymentHasABalanceAndHasBegun()
        {
            _db.Run(() =>
            {
                // Three rows: 50 of type '0' that has already begun, 30 of type '1' that begins
                // far in the future, and a zero balance under another flow.
                DBHelper.ExecuteSql("insert into t_rm_vip_specsav (card_id, acc_num, value_type, savelist_flowno, begin_date, end_date) values ('V100', 50, '0', 'CZ1', '2020-01-01', '2099-01-01')");
                DBHelper.ExecuteSql("insert into t_rm_vip_specsav (card_id, acc_num, value_type, savelist_flowno, begin_date, end_date) values ('V100', 30, '1', 'CZ1', '2098-01-01', '2099-01-01')");
                DBHelper.ExecuteSql("insert into t_rm_vip_specsav (card_id, acc_num, value_type, savelist_flowno, begin_date, end_date) values ('V100', 0, '0', 'CZ0', '2020-01-01', '2099-01-01')");
                var bll = new PosServiceBll();

                // Without the payment filter two of the three rows come back. With it, only the 50
                // row, which has a balance and has begun, qualifies.
                Assert.Equal(2, bll.GetSpecSavList("V100", false, "0001").Rows.Count);
                Assert.Equal(50m, Convert.ToDecimal(bll.GetSpecSavList("V100", true, "0001").Rows.Cast<DataRow>().Single()["acc_num"]));
                // Queried by flow CZ1, both of its rows are listed regardless of their start
                // dates.
                Assert.Equal(2, bll.GetSpecSavPayFlow("CZ1").Rows.Count);
                Assert.Empty(bll.GetReturnSpecSavPayFlow("CZ1").Rows.Cast<DataRow>());
                // A savelist row of oper_type 'TK' for CZ1 is what makes the return query list
                // CZ1's two rows.
                DBHelper.ExecuteSql("insert into t_rm_vip_savelist (card_id, flow_no, oper_type, ope_date) values ('V100', 'CZ1', 'TK', '2026-01-01')");
                Assert.Equal(2, bll.GetReturnSpecSavPayFlow("CZ1").Rows.Count);
            });
        }

        [Fact]
        public void DailySalesCountReturnsAgainstEveryDayOfTheRange()
        {
            _db.Run(() =>
            {
                // 10 are sold on the first day and 2 come back as sell_way 'B' on the second. Over
                // the four-day range, (10 − 2) / 4 = 2, so days without sales still count in the
                // divisor.
                DBHelper.ExecuteSql("insert into t_rm_saleflow (com_no, flow_no, flow_id, branch_no, item_no, sale_qnty, sell_way, oper_date) values (1, 'AV1', 1, '0001', 'AVG1', 10, 'A', '2026-03-01 10:00')");
                DBHelper.ExecuteSql("insert into t_rm_saleflow (com_no, flow_no, flow_id, branch_no, item_no, sale_qnty, sell_way, oper_date) values (2, 'AV2', 1, '0001', 'AVG1', 2, 'B', '2026-03-02 23:30')");
                Assert.Equal(2m, new PosServiceBll().AverageSales("0001", "AVG1", new DateTime(2026, 3, 1), new DateTime(2026, 3, 4)));
            });
        }
    }
}
