/*
 * Checks that a transfer-in sheet is held to the stock ceilings in t_im_stock_target under the
 * stockage_bound_in setting. Only items that have a ceiling row are tested.
 */
using System.Collections.Generic;
using Enterprise.Tests.Shared;
using JalviNo.CalteNo.Domain.DCM.Implement;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using Xunit;

namespace JalviNo.CalteNo.Domain.Tests
{
    [Collection(SiteCollection.Name)]
    public class StockTargetTests
    {
        private readonly CalteNoSite _site;

        public StockTargetTests(CalteNoSite site)
        {
            _site = site;
        }

        [Fact]
        public void TransferInIsCheckedAgainstTheCeilingOfEveryItemThatHasOne()
        {
            _site.Run(() =>
            {
                using (var rep = new EvmetorRepository())
                {
                    rep.Database.ExecuteSqlCommand("insert into t_sys_system (sys_var_id, sys_var_value) values ('stockage_bound_in', '2')");
                    // ST01 has a ceiling of 10 and no stock row; ST02 has stock and no ceiling.
                    rep.Database.ExecuteSqlCommand("insert into t_im_stock_target (branch_no, item_no, place_no, min_qty, max_qty) values ('0101', 'ST01', '', 0, 10)");
                    rep.Database.ExecuteSqlCommand("insert into t_im_branch_stock (item_no, branch_no, stock_qty) values ('ST02', '0101', 50)");
                }
                var details = new List<t_im_sheet_detail>
                {
                    new t_im_sheet_detail { item_no = "ST01", real_qty = 12 },
                    new t_im_sheet_detail { item_no = "ST02", real_qty = 5 },
                };
                string err = "";
                // ST01's 12 exceeds its ceiling of 10 even with no stock row, so it is rejected.
                // ST02's 50 + 5 is not reported because ST02 has no ceiling, so err names ST01
                // alone.
                Assert.False(new DIValidator().ValidateStockTarget(details, "0101", ref err));
                Assert.Equal("商品[ST01]超出库存上限控制，请处理！", err);
            });
        }
    }
}
