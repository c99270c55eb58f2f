/*
 * Exercises the item, branch, supplier, sale-state and branch-limit business classes against a SQL
 * Server database seeded with known items and branches. xUnit shares one CalteNoSite fixture
 * across the class, and every test runs its body through its Run. Inside, the BLL classes do the
 * work, and AddItem writes extra items straight through DBHelper. The results are read back
 * through the same BLL classes.
 */
using System.Data;
using Enterprise.Tests.Shared;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.MODEL.Bas;
using Xunit;

namespace EVMETOR.ISHOP4.Tests
{
    /// <summary>
    /// The base archives (BD*/PC*) on the stand-in with db/CalteNo's start rows: items 690000000001 (class 0101,
    /// barcode 6900000000018), 690000000002 (class 02, stopped at branch 0001) and 690000000003 (class 01, retired).
    /// </summary>
    public class BdTests : IClassFixture<CalteNoSite>
    {
        private readonly CalteNoSite _db;

        public BdTests(CalteNoSite db)
        {
            _db = db;
        }

        [Fact]
        public void ItemBarcodeSavedIsFoundAgainAndRefusedTwice()
        {
            _db.Run(() =>
            {
                var barcodes = new BDItemBarcodeBll();
                Assert.False(barcodes.Exists("6900000000025"));
                // Insert returns the number of rows written.
                Assert.Equal(1, barcodes.Insert(new t_bd_item_barcode { item_no = "690000000002", item_barcode = "6900000000025" }));

                var items = new BDItemInfoBll();
                // The barcode resolves to its item number.
                Assert.Equal("690000000002", items.GetItemNoByKey("6900000000025"));
                // The promotion lookup by barcode at branch 0001 returns the item's row.
                Assert.Equal("690000000002", items.GetItemInfoForPromote("6900000000025", "0001")["item_no"]);
                Assert.Single(barcodes.selBarcodeFlag("690000000002").Rows);
                // a code already taken, as barcode or as item number, is refused by the item page
                Assert.True(barcodes.Exists("6900000000025"));
                Assert.True(barcodes.Exists("690000000001"));
            });
        }

        [Fact]
        public void ItemStateAtBranchFollowsBranchPriceRow()
        {
            _db.Run(() =>
            {
                var items = new BDItemInfoBll();
                Assert.True(items.IsSaleflag("690000000001", "0001"));
                // This is true only at branch 0001, where the seeded rows stop 690000000002; at
                // branch 0000 it is false.
                Assert.True(items.GetItemStatusByBranch("690000000002", "0001"));
                Assert.False(items.GetItemStatusByBranch("690000000002", "0000"));
                Assert.Equal("1", items.GetItemStatus("690000000002", "0001").Rows[0]["sale_flag"].ToString());
                // This is true for the retired item 690000000003.
                Assert.True(items.GetItemStatusN("690000000003"));
                Assert.True(items.IsOrNotOutItem("0000", "690000000003"));
            });
        }

        /// <summary>Arranges items of a class of the test's own (the start rows of other parts hold more items).</summary>
        private static void AddItem(string itemNo, string clsNo, string saleFlag)
        {
            // Only the number, class and sale_flag vary; the brand, prices and stock flag are
            // fixed.
            EVMETOR.ISHOP4.DAL.DBHelper.ExecuteSql("INSERT INTO t_bd_item_info (item_no, item_name, item_clsno, item_brand, price, base_price, sale_price, sale_flag, item_stock)"
                + " VALUES (@no, @no, @cls, '01', 1, 1, 2, @flag, '1')",
                new System.Data.SqlClient.SqlParameter("@no", itemNo), new System.Data.SqlClient.SqlParameter("@cls", clsNo),
                new System.Data.SqlClient.SqlParameter("@flag", saleFlag));
        }

        [Fact]
        public void ItemPickerPagesAndCountsAllMatches()
        {
            _db.Run(() =>
            {
                // Class 0901 lies under 09, so both added items match a search for class 09.
                AddItem("990000000001", "0901", "0");
                AddItem("990000000002", "09", "2");
                // The stock is booked under 000101, which 585 shows belongs to branch 0001.
                EVMETOR.ISHOP4.DAL.DBHelper.ExecuteSql("INSERT INTO t_im_branch_stock (item_no, branch_no, stock_qty, min_qty, max_qty) VALUES ('990000000001', '000101', 48, 0, 0)");

                var items = new BDItemInfoBll();
                var page = new PagingBase { PageIndex = 0, PageSize = 1 };
                items.SelectItemInfoByClsNo("09", "", "", "0001", "", new DataGrantEntity(), page);
                // RowCount counts every match, 2, while the page of size 1 holds one row.
                Assert.Equal(2, page.RowCount);
                Assert.Single(page.ResultDt.Rows);

                // a sale sheet leaves the retired item out
                page = new PagingBase { PageIndex = 0, PageSize = 10 };
                // With sheet type "SO" the item with sale_flag 2 is left out.
                items.SelectItemInfoByClsNo("09", "", "", "0001", "SO", new DataGrantEntity(), page);
                Assert.Equal(1, page.RowCount);
                Assert.Equal("990000000001", page.ResultDt.Rows[0]["item_no"].ToString());
                // the stock of the branch's stores
                Assert.Equal(48m, System.Convert.ToDecimal(page.ResultDt.Rows[0]["stock_qty"]));

                // an operator granted class 02 only sees none of class 09
                page = new PagingBase { PageIndex = 0, PageSize = 10 };
                // The class grant limits results to class 02, so class 09 yields nothing.
                items.SelectItemInfoByClsNo("09", "", "", "0001", "", new DataGrantEntity { ItemDataGrantType = DataGrantType.ItemClsDataGrant, ItemClsDataGrant = "02" }, page);
                Assert.Equal(0, page.RowCount);
            });
        }

        [Fact]
        public void BranchSavedIsFoundAndOnlyItsOwnBranchMayUseIt()
        {
            _db.Run(() =>
            {
                var branches = new BDBranchInfoBll();
                Assert.Equal(1, branches.Insert(new t_bd_branch_info { branch_no = "0009", branch_name = "九号店", trade_type = "1", branch_clsno = "0101" }));
                Assert.Equal("九号店", branches.GetBranchName("0009"));
                Assert.Single(branches.SelectBranch("九号", "'1','2'").Rows);
                // The new branch, of class 0101, counts as in area 01.
                Assert.True(branches.ExistBranchArear("01", "0009"));

                // With 0000 as the second argument the new branch passes; with 0001 and "1", only
                // 000101 passes and 0009 does not.
                Assert.True(branches.Exists("0009", "0000", "0", false, "1001"));
                Assert.False(branches.Exists("0009", "0001", "1", false, "1001"));
                Assert.True(branches.Exists("000101", "0001", "1", false, "1001"));
            });
        }

        [Fact]
        public void SupplierSavedIsFoundAndItsNameIsNotTakenTwice()
        {
            _db.Run(() =>
            {
                var suppliers = new BDSupcustInfoBll();
                // The number is the prefix 09 followed by a four-digit counter, so the first is
                // 090001 and the next after the insert is 090002.
                string no = suppliers.AutoSupNo("1", "09", "S");
                Assert.Equal("090001", no);
                Assert.Equal(1, suppliers.Insert(new t_bd_supcust_info { supcust_no = no, supcust_flag = "S", sup_name = "九号供应商", discount = 1 }));
                Assert.Equal("九号供应商", suppliers.GetSupName(no));
                Assert.True(suppliers.Exists(no, "S"));
                Assert.False(suppliers.Exists(no, "C"));
                Assert.Equal("090002", suppliers.AutoSupNo("1", "09", "S"));
                // The result is true when a different number, 090003, already has the name taken,
                // and false when the only holder is the number itself, as when a supplier is
                // edited.
                Assert.True(suppliers.SelectSupName("九号供应商", "090003", "S"));
                Assert.False(suppliers.SelectSupName("九号供应商", no, "S"));
            });
        }

        [Fact]
        public void BatchSaleStateChangesOnlyTheChosenBranchUnlessAll()
        {
            _db.Run(() =>
            {
                AddItem("980000000001", "08", "0");
                var update = new ItemUpDateBll();
                var items = new BDItemInfoBll();
                new BDBranchInfoBll().CreateBranchPriceAsync("0001");

                // class 08 holds 980000000001 only; stopping it at branch 0001 leaves the archive's state alone
                Assert.Equal(1, update.UpdateItemSaleFlag(new Itemupdate { item_clsno = "08", branch_no = "0001", sale_flag = 1 }));
                // After sale_flag 1 at 0001 the item no longer sells there, yet GetItemStatusN
                // shows its archive state unchanged.
                Assert.False(items.IsSaleflag("980000000001", "0001"));
                Assert.False(items.GetItemStatusN("980000000001"));

                // "ALL" changes the archive itself, so the item reads sale_flag 2 and counts as
                // out at 0001.
                update.UpdateItemSaleFlag(new Itemupdate { item_clsno = "08", branch_no = "ALL", sale_flag = 2 });
                Assert.True(items.IsOrNotOutItem("0001", "980000000001"));
                Assert.Equal("2", items.GetItemStatus("980000000001").Rows[0]["sale_flag"].ToString());
            });
        }

        [Fact]
        public void BranchLimitsShareOneRowAndPageByKind()
        {
            _db.Run(() =>
            {
                var limits = new BDBranchExtendBll();
                // The price limits and the quantity limits are written into the same row, keyed by
                // branch and item.
                limits.AddPriceSet(new t_pc_branch_price_extend { branch_no = "0001", item_no = "690000000002", sale_min_price = 5, sale_max_price = 8 });
                limits.AddDMSet(new t_pc_branch_price_extend { branch_no = "0001", item_no = "690000000002", dm_min_vol = 1, dm_max_vol = 10 });
                Assert.Equal(8m, limits.GetExtendSet("0001", "690000000002").sale_max_price);

                var page = new PagingBase { PageIndex = 0, PageSize = 10 };
                limits.SelectExtendAll(page, "", "2", "0001", "0", "0000");
                Assert.Equal(1, page.RowCount);

                // clearing the price limits keeps the quantity limits; clearing both removes the row
                limits.DelPriceSet("0001", "690000000002");
                // Once the price limits are cleared, sale_max_price is null while the row still
                // exists.
                Assert.Null(limits.GetExtendSet("0001", "690000000002").sale_max_price);
                page = new PagingBase { PageIndex = 0, PageSize = 10 };
                // With kind "1" the row no longer counts once its price limits are gone, although
                // its quantity limits remain.
                limits.SelectExtendAll(page, "", "1", "0001", "0", "0000");
                Assert.Equal(0, page.RowCount);
                limits.DelDMSet("0001", "690000000002");
                // With both kinds cleared the row is removed and GetExtendSet returns null.
                Assert.Null(limits.GetExtendSet("0001", "690000000002"));
            });
        }
    }
}
