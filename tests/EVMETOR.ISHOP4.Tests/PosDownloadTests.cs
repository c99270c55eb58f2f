/*
 * Tests the till download path. DownloadBll writes item data as a zip holding item.xml: first the
 * whole item table, then only items logged in t_sys_cm_data after a timestamp mark. The file also
 * covers customer-send orders in PosServiceBll, from insert through the gift flag to completion.
 * ReadZip is the common reader: it opens a written zip and loads its item table back.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Enterprise.Tests.Shared;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.WEBSERVICE;
using EVMETOR.ISHOP4.WEBSERVICE.Model;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace EVMETOR.ISHOP4.Tests
{
    /// <summary>
    /// The tills' item download (DownloadBll, as DownloadService calls it) and the customer-send orders
    /// (PosServiceBll), on the CalteNo stand-in with its start items 690000000001..3.
    /// </summary>
    public class PosDownloadTests : IClassFixture<CalteNoSite>
    {
        private readonly CalteNoSite _db;

        public PosDownloadTests(CalteNoSite db)
        {
            _db = db;
        }

        /// <summary>
        /// Loads the item.xml entry of the zip at dir/fileName through DataSet.ReadXml and returns
        /// its t_bd_item_info table. The table is fully read into memory before the using block
        /// disposes the zip.
        /// </summary>
        private static DataTable ReadZip(string dir, string fileName)
        {
            using (var zip = new ZipFile(Path.Combine(dir, fileName)))
            {
                var ds = new DataSet();
                ds.ReadXml(zip.GetInputStream(zip.GetEntry("item.xml")));
                return ds.Tables["t_bd_item_info"];
            }
        }

        [Fact]
        public void ItemDownloadZipsEveryItemThenOnlyTheLoggedChanges()
        {
            _db.Run(() =>
            {
                // A GUID-named temp folder keeps this run's zips apart from other runs. It is
                // deleted at the end only when every assertion before it passed.
                string dir = Path.Combine(Path.GetTempPath(), "posd-zip-" + Guid.NewGuid().ToString("N"));
                var bll = new DownloadBll();
                int items = Convert.ToInt32(DBHelper.GetSingle("select count(*) from t_bd_item_info"));
                // The mark is taken before any change is logged, so the later change entry is
                // newer than it. GetMaxTS returns the mark as a string that must parse as a long.
                long mark = long.Parse(bll.GetMaxTS("t_bd_item_info"));

                // true requests every item. The returned file name is built from the first two
                // arguments, and the zip must hold as many rows as the table has.
                string all = bll.GetItemInfo("0001", "01", true, dir, 0);
                Assert.Equal("0001_01_item.zip", all);
                Assert.Equal(items, ReadZip(dir, all).Rows.Count);

                // Logging a change for item 690000000002 is what makes IsCmData report true and
                // makes the incremental download contain exactly that one item.
                DBHelper.ExecuteSql("insert into t_sys_cm_data (com_table, key1, oper_date) values ('t_bd_item_info', '690000000002', '2026-01-01')");
                Assert.True(bll.IsCmData("0001", "01", "t_bd_item_info", mark));
                DataTable changed = ReadZip(dir, bll.GetItemInfo("0001", "01", false, dir, mark));
                Assert.Equal("690000000002", changed.Rows.Cast<DataRow>().Single()["item_no"].ToString().Trim());
                // With a fresh mark taken after the change, nothing is newer, and the call returns
                // an empty name instead of a file name.
                Assert.Equal("", bll.GetItemInfo("0001", "01", false, dir, long.Parse(bll.GetMaxTS("t_bd_item_info"))));
                Directory.Delete(dir, true);
            });
        }

        [Fact]
        public void CustomerSendOrderIsDownloadedOpenGetsItsGiftFlagAndLeavesOnceDone()
        {
            _db.Run(() =>
            {
                var bll = new PosServiceBll();
                // Two lines of order CS1 under flow F100: a paid item and a second item at price
                // 0.
                Assert.True(bll.InsertCSFlow(new t_rm_salecust_send { sheet_no = "CS1", flow_no = "F100", branch_no = "0001", cust_name = "c", item_no = "690000000001", sale_qty = 2, sale_price = 5, pay_flag = "1" }));
                Assert.True(bll.InsertCSFlow(new t_rm_salecust_send { sheet_no = "CS1", flow_no = "F100", branch_no = "0001", cust_name = "c", item_no = "690000000002", sale_qty = 1, sale_price = 0, pay_flag = "1" }));

                // Looking up by flow F100 returns both lines. The query with "0" and no flow
                // returns none.
                Assert.Equal(2, bll.GetCSOrderNewDetail("0001", "1", "F100").Rows.Count);
                Assert.Empty(bll.GetCSOrderNewDetail("0001", "0", "").Rows.Cast<DataRow>());
                // The update is keyed by sheet and item and must touch exactly one line; only that
                // line's gift_flag becomes "1".
                Assert.Equal(1, bll.CusSend_Update(new t_rm_salecust_send { sheet_no = "CS1", item_no = "690000000002", gift_flag = "1" }));
                Assert.Equal("1", bll.GetCSOrderNewDetail("0001", "", "F100").Rows.Cast<DataRow>()
                    .Single(r => r["item_no"].ToString() == "690000000002")["gift_flag"].ToString());

                // Completing CS1 removes it from the open-order query. A second completion finds
                // nothing to change and returns false.
                Assert.True(bll.UpdateCSFlow("CS1"));
                Assert.Empty(bll.GetCSOrderNewDetail("0001", "", "").Rows.Cast<DataRow>());
                Assert.False(bll.UpdateCSFlow("CS1"));
            });
        }
    }
}
