/*
 * Tests two main-page figures from MainCharBll against five seeded sale rows: a month total in the
 * summary table and one day cell of the branch chart. The rows vary branch, sell_way and month so
 * that each filter has a row it must drop. An empty grant dictionary is passed to both calls. All
 * inserts share one parameterised statement.
 */
using System;
using System.Collections.Generic;
using Enterprise.Tests.Shared;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.DAL;
using Xunit;

namespace EVMETOR.ISHOP4.Tests
{
    /// <summary>
    /// The main page's figures (MainCharBll, MainPage/MainChart.aspx) on the stand-in with db/CalteNo's start rows.
    /// </summary>
    public class MainChartTests : IClassFixture<CalteNoSite>
    {
        private readonly CalteNoSite _db;

        public MainChartTests(CalteNoSite db)
        {
            _db = db;
        }

        [Fact]
        public void SalesTotalOfAMonthCountsReturnsAgainstAndKeepsToTheBranch()
        {
            _db.Run(() =>
            {
                // cost_price is fixed at 10 for every row; only flow number, branch, sale_money,
                // sell_way and time vary.
                const string insert = "INSERT INTO t_rm_saleflow (com_no, flow_no, flow_id, branch_no, item_no, sale_qnty, sale_money, cost_price, sell_way, oper_date)"
                                      + " VALUES (1, @flow_no, 1, @branch_no, '690000000001', 1, @sale_money, 10, @sell_way, @oper_date)";
                // MC1 to MC3 are branch 0001 in the tested month. MC4 falls in the following month
                // and MC5 belongs to branch 0002, so both must be left out of every figure.
                foreach (var f in new[]
                {
                    new object[] { "MC1", "0001", 30m, "A", new DateTime(2026, 3, 2, 9, 0, 0) },
                    new object[] { "MC2", "0001", 50m, "A", new DateTime(2026, 3, 5, 18, 30, 0) },
                    new object[] { "MC3", "0001", 10m, "B", new DateTime(2026, 3, 5, 19, 0, 0) },
                    new object[] { "MC4", "0001", 99m, "A", new DateTime(2026, 4, 1, 8, 0, 0) },
                    new object[] { "MC5", "0002", 77m, "A", new DateTime(2026, 3, 5, 8, 0, 0) }
                })
                {
                    DBHelper.ExecuteSql(insert, new System.Data.SqlClient.SqlParameter("@flow_no", f[0]), new System.Data.SqlClient.SqlParameter("@branch_no", f[1]),
                        new System.Data.SqlClient.SqlParameter("@sale_money", f[2]), new System.Data.SqlClient.SqlParameter("@sell_way", f[3]),
                        new System.Data.SqlClient.SqlParameter("@oper_date", f[4]));
                }

                var bll = new MainCharBll();
                var grants = new Dictionary<string, string>();
                // 总销售 (the fourth row) and the day line of the chart
                Assert.Equal(70m, Convert.ToDecimal(bll.ShowAllData("2026-03-01", "2026-03-31 23:59:59", "0001%", "1", grants).Rows[3]["should_amt"]));
                // Column "5" holds the fifth day of the month. MC2's 50 less MC3's 10 gives 40,
                // while MC5 on the same day belongs to branch 0002 and stays out. This call takes
                // plain day bounds.
                Assert.Equal(40m, Convert.ToDecimal(bll.GetBranchSaleK("2026-03-01", "2026-03-31", "0001%", "1", grants).Rows[0]["5"]));
            });
        }
    }
}
