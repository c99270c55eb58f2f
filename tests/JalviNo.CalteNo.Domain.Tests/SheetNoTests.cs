/*
 * Checks the numbers SheetNoService.GetSheetNo hands out: type, branch and today's yyMMdd,
 * followed by a four-digit counter. The counter is kept per type and branch, and it jumps past
 * numbers already used in t_rm_payflow.
 */
using System;
using System.Data.SqlClient;
using Enterprise.Tests.Shared;
using JalviNo.CalteNo.Domain.Common.Implement;
using JalviNo.CalteNo.Infrastructure.Repositories;
using Xunit;

namespace JalviNo.CalteNo.Domain.Tests
{
    [Collection(SiteCollection.Name)]
    public class SheetNoTests
    {
        private readonly CalteNoSite _site;

        public SheetNoTests(CalteNoSite site)
        {
            _site = site;
        }

        [Fact]
        public void SheetNumbersCountUpPerTypeAndBranchAndSkipPastNumbersAlreadyUsed()
        {
            _site.Run(() =>
            {
                // For type PT and branch 0001, the numbers read PT0001, then the date, then 0001,
                // 0002 and so on.
                string prefix = "PT0001" + DateTime.Now.ToString("yyMMdd");
                Assert.Equal(prefix + "0001", new SheetNoService().GetSheetNo("PT", "0001"));
                Assert.Equal(prefix + "0002", new SheetNoService().GetSheetNo("PT", "0001"));
                // another branch has its own counter
                Assert.Equal("PT0002" + DateTime.Now.ToString("yyMMdd") + "0001", new SheetNoService().GetSheetNo("PT", "0002"));

                // PLUS pay flows already hold the next number and a later one: numbering goes on after the highest.
                using (var rep = new EvmetorRepository())
                {
                    foreach (var no in new[] { prefix + "0003", prefix + "0007" })
                    {
                        rep.Database.ExecuteSqlCommand("insert into t_rm_payflow (flow_no, branch_no) values (@flow_no, '0001')", new SqlParameter("@flow_no", no));
                    }
                }
                // The next number is 0008, not 0003: both used numbers are passed, and the gap
                // from 0004 to 0006 is skipped as well.
                Assert.Equal(prefix + "0008", new SheetNoService().GetSheetNo("PT", "0001"));
                Assert.Equal(prefix + "0009", new SheetNoService().GetSheetNo("PT", "0001"));
            });
        }
    }
}
