/*
 * Seeds a November sales target and two day-summary sales rows for branch 0093, then calls
 * TipMessageService's private GetSaleTarget for November with a null last argument. It checks that
 * the percentage counts only the sales dated inside the requested range.
 */
using System;
using System.Reflection;
using Enterprise.Tests.Shared;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Infrastructure.Repositories;
using Xunit;

namespace JalviNo.CalteNo.Domain.Tests
{
    /// <summary>
    /// The home page figures of TipMessageService: the month's sales against the branch's sales target.
    /// </summary>
    [Collection(SiteCollection.Name)]
    public class TipMessageServiceTests
    {
        private readonly CalteNoSite _site;

        public TipMessageServiceTests(CalteNoSite site)
        {
            _site = site;
        }

        [Fact]
        public void SaleTargetWithoutASalesAmountCountsOnlyTheDaysOfTheRange()
        {
            _site.Run(() =>
            {
                using (var rep = new EvmetorRepository())
                {
                    // db/ does not ship the target table; its columns as the entity t_da_sell_aim has them.
                    rep.Database.ExecuteSqlCommand("CREATE TABLE t_da_sell_aim (year_month varchar(6) NOT NULL, branch_no varchar(20) NOT NULL, month_aim numeric(16, 4) NULL, month_sell numeric(16, 4) NULL, flag varchar(1) NULL, PRIMARY KEY (year_month, branch_no))");
                    // The target for 202611 is 1000, and month_sell is left null.
                    rep.Database.ExecuteSqlCommand("INSERT INTO t_da_sell_aim (year_month, branch_no, month_aim, flag) VALUES ('202611', '0093', 1000, '0')");
                    rep.Database.ExecuteSqlCommand("INSERT INTO t_da_jxc_daysum (branch_no, item_no, oper_date, so_amt, pos_amt, pos_ret_amt) VALUES ('0093', 'ST01', '2026-11-05', 0, 500, 0)");
                    // This 9000 falls outside the November range, so counting it would give
                    // 950.00% instead of 50.00%.
                    rep.Database.ExecuteSqlCommand("INSERT INTO t_da_jxc_daysum (branch_no, item_no, oper_date, so_amt, pos_amt, pos_ret_amt) VALUES ('0093', 'ST01', '2025-03-05', 0, 9000, 0)");
                }
                // GetSaleTarget is a non-public instance method, so it is reached through
                // reflection, and Invoke returns an object.
                MethodInfo getSaleTarget = typeof(TipMessageService).GetMethod("GetSaleTarget", BindingFlags.NonPublic | BindingFlags.Instance);
                object percent = getSaleTarget.Invoke(new TipMessageService(), new object[] { new DateTime(2026, 11, 1), new DateTime(2026, 11, 30), "0093", null });
                // Only the 500 sold on 2026-11-05 counts: 500 / 1000 gives 50.00%.
                Assert.Equal("50.00%", percent);
            });
        }
    }
}
