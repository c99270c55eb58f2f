/*
 * Runs the scanned-sheet upload end to end against a SQL Server database. It seeds two items and a
 * supplier price, then loads four scanner rows through ItemInfoBll.CreatePdjIn. CreatePdjSheet
 * turns the waiting sheet into a purchase document, whose master and detail rows are then read
 * back. It also checks that the sheet leaves the waiting list and that the unknown item is listed
 * as refused.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Enterprise.Tests.Shared;
using GarriVio.Bll;
using GarriVio.Com;
using Xunit;

namespace GarriVio.Tests
{
    /// <summary>
    /// 上传数据 (FrmUpdata) on the SQL Server stand-in: a scanned sheet in t_im_pdjin becomes a document through the
    /// database procedure pr_pda_bat_bill_sheet (db/eBeauty5/002_procedures.sql).
    /// </summary>
    public class PdaSheetTests : IDisposable
    {
        /// <summary>
        /// Closes the shared Gfunc.db connection opened in the test, so the next test connects
        /// afresh.
        /// </summary>
        public void Dispose()
        {
            Gfunc.db.Close();
        }

        [Fact]
        public void ScannedSheet_BecomesAPurchaseSheetAtTheSuppliersPrices()
        {
            Assert.True(Gfunc.db.dbConnect("127.0.0.1", SqlServerStandIn.Shared.Port.ToString(), "eBeauty5", "starishop", "x", GlobalVar.ProductID));
            Gfunc.db.ExecuteSqlTran(new List<CommandInfo> {
                new CommandInfo("insert into t_bd_item_info(item_no,item_name,price,sale_price,purchase_spec,purchase_tax) values('PD01','甲',5,10,1,13)"),
                new CommandInfo("insert into t_bd_item_info(item_no,item_name,price,sale_price,purchase_spec,purchase_tax) values('PD02','乙',3,6,1,13)"),
                new CommandInfo("insert into t_bd_supcust_item(item_no,supcust_no,appointed_price) values('PD01','S01',4.5)"),
            });
            // These globals are read by the ItemInfoBll calls below. SXpdNum becomes the suffix of
            // the stored sheet number, which is why P0901 is listed as P0901-7.
            GlobalVar.Stock_no = "000001";
            GlobalVar.SXpdNum = "7";
            GlobalVar.OperId = "1001";

            // the scanner's rows: PD01 twice, PD02 once and an item the database does not know
            var scanned = new DataTable();
            foreach (string c in new[] { "sheet_no", "sup_no", "item_no", "item_name", "check_qty", "item_inprice", "item_saleprice" })
                scanned.Columns.Add(c);
            // All columns are strings. Only item_no and check_qty vary; the in and sale prices are
            // left at 0, so the prices must come from the database.
            foreach (var r in new[] { new[] { "PD01", "2" }, new[] { "PD01", "3" }, new[] { "PD02", "1" }, new[] { "PDXX", "1" } })
                scanned.Rows.Add("P0901", "S01", r[0], r[0], r[1], "0", "0");
            Assert.True(ItemInfoBll.CreatePdjIn(GlobalVar.Stock_no, scanned));
            Assert.Contains(ItemInfoBll.ExistSheet().Rows.Cast<DataRow>(), r => (string)r["sheet_no"] == "P0901-7");

            int code = 0;
            string result = "";
            // Arguments in order: sheet type PI, stock, supplier S01, an empty value, and the
            // waiting sheet number. code and result come back by reference, with result holding
            // the new sheet number.
            new ItemInfoBll().CreatePdjSheet("PI", GlobalVar.Stock_no, "S01", "", "P0901-7", ref code, ref result);

            Assert.Equal(2, code);
            Assert.StartsWith("PI0000" + DateTime.Now.ToString("yyMMdd"), result);
            DataTable master = Gfunc.db.GetData("select supcust_no, sheet_amt, approve_flag from t_pm_sheet_master where sheet_no=@s", new SqlParameter("@s", result));
            Assert.Equal("S01", master.Rows[0]["supcust_no"]);
            // 25.5 is PD01's 2+3=5 at the supplier's 4.5 (22.5), plus PD02's 1 at its own price 3
            // rather than its sale price 6; PDXX adds nothing.
            Assert.Equal(25.5m, Convert.ToDecimal(master.Rows[0]["sheet_amt"]));
            DataTable lines = Gfunc.db.GetData("select item_no, real_qty, valid_price from t_pm_sheet_detail where sheet_no=@s order by item_no", new SqlParameter("@s", result));
            Assert.Equal(new[] { "PD01", "PD02" }, lines.Rows.Cast<DataRow>().Select(r => (string)r["item_no"]));
            Assert.Equal(5m, Convert.ToDecimal(lines.Rows[0]["real_qty"]));
            Assert.Equal(4.5m, Convert.ToDecimal(lines.Rows[0]["valid_price"]));
            Assert.Equal(3m, Convert.ToDecimal(lines.Rows[1]["valid_price"]));

            // the sheet is no longer waiting; the unknown item is shown as refused
            Assert.DoesNotContain(ItemInfoBll.ExistSheet().Rows.Cast<DataRow>(), r => (string)r["sheet_no"] == "P0901-7");
            DataRow refused = ItemInfoBll.GetPdjErr("P0901-7").Rows.Cast<DataRow>().Single();
            Assert.Equal("PDXX", refused["item_no"]);
            Assert.Equal("商品不存在", refused["memo"]);
        }
    }
}
