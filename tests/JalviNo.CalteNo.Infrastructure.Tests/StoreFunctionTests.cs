/*
 * Checks that the store functions, called inside a LINQ projection, are evaluated by the database
 * for each row. The test seeds one item and one branch price, then projects four function results
 * from the single matching row. Everything runs inside the shared CalteNoSite fixture's Run
 * callback.
 */
using System.Linq;
using Enterprise.Tests.Shared;
using JalviNo.CalteNo.Infrastructure.Repositories;
using Xunit;

namespace JalviNo.CalteNo.Infrastructure.Tests
{
    /// <summary>
    /// EvmetorRepository's store functions (the [DbFunction] stubs registered by RegisterAsFunction) inside LINQ to
    /// Entities, answered by the database functions of db/CalteNo/017_procedures.sql on the stand-in.
    /// </summary>
    public class StoreFunctionTests : IClassFixture<CalteNoSite>
    {
        private readonly CalteNoSite _db;

        public StoreFunctionTests(CalteNoSite db)
        {
            _db = db;
        }

        [Fact]
        public void SalePriceAndTaxComeFromTheBranchAndItemPrices()
        {
            _db.Run(() =>
            {
                using (var rep = new EvmetorRepository())
                {
                    // Item FN01 has a base sale price of 10, a purchase tax of 13 and a sale tax
                    // of 9. Branch 0001 overrides the price with 12.5.
                    rep.Database.ExecuteSqlCommand("insert into t_bd_item_info (item_no, item_name, sale_price, purchase_tax, sale_tax) values ('FN01', 'f', 10, 13, 9)");
                    rep.Database.ExecuteSqlCommand("insert into t_pc_branch_price (branch_no, item_no, sale_price) values ('0001', 'FN01', 12.5)");

                    var row = rep.t_bd_item_info.Where(i => i.item_no == "FN01").Select(i => new
                    {
                        branch = rep.fn_get_sale_price(i.item_no, "000101"),
                        other = rep.fn_get_sale_price(i.item_no, "0002"),
                        purchaseTax = rep.fn_get_item_tax(i.item_no, "0001", "2026-12-13", "P", null, null),
                        saleTax = rep.fn_get_item_tax(i.item_no, "0001", "2026-12-13", "S", null, 6m),
                    }).Single();

                    // Branch 000101 gets the 0001 price, 0002 falls back to the item price of 10,
                    // and the sale tax is the 6 passed in, not the item's 9.
                    Assert.Equal(12.5m, row.branch);
                    Assert.Equal(10m, row.other);
                    Assert.Equal(13m, row.purchaseTax);
                    Assert.Equal(6m, row.saleTax);
                }
            });
        }
    }
}
