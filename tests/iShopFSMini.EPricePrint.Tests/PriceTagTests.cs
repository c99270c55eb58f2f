/*
 * Drives the price-tag window end to end against a fresh eShopfs5 database per test. Each test
 * seeds rows with Exec over its own connection, opens MainForm for the price-tag print type, and
 * reaches the form's private handlers and fields through reflection. Imported or typed items land
 * in the shared PrintItems.Instance list, and the print-data step turns that list into one
 * DataTable row per copy. DbHelper.Instance, AppInfo and PrintItems.Instance are static, so the
 * assembly-wide switch keeps tests from running at once. Dispose empties the list and closes the
 * connection before the server goes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Reflection;
using Enterprise.Tests.Shared;
using GarriVio.Dal;
using iShopFSMini.EPricePrint;
using iShopFSMini.EPrincPrintBiz;
using iShopFSMini.Infrastructure;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace iShopFSMini.EPricePrint.Tests
{
    /// <summary>
    /// The price-tag window on the eShopfs5 database of db/, through the connection 007 opens at sign-in.
    /// </summary>
    public class PriceTagTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of the class for every test, so each test gets its own
        /// server and database.
        /// </summary>
        private readonly SqlServerStandIn _db = SqlServerStandIn.Start();

        public PriceTagTests()
        {
            // The form reads through DbHelper.Instance, so that connection must point at this
            // test's server before any form is created. Branch 0001 matches the promotion row that
            // the first test seeds.
            Assert.True(DbHelper.Instance.dbConnect("127.0.0.1", _db.Port.ToString(), "eShopfs5", "sa", "x", AppInfo.ProductID));
            AppInfo.BranchNo = "0001";
            AppInfo.Price_grant = "111111";
        }

        public void Dispose()
        {
            // The list is a singleton, and without clearing it the items of one test would sit at
            // index 0 in the next.
            PrintItems.Instance.CurrentPrintItemInfoList.Clear();
            DbHelper.Instance.Close();
            _db.Dispose();
        }

        private void Exec(string sql, params object[] values)
        {
            using (SqlConnection conn = new SqlConnection(_db.ConnectionString("eShopfs5")))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Looks up a non-public instance method by name. If the handler is renamed, GetMethod
        /// returns null and the call throws NullReferenceException. Exceptions thrown inside the
        /// handler arrive wrapped in TargetInvocationException.
        /// </summary>
        private static object Call(MainForm form, string method, params object[] args)
        {
            return typeof(MainForm).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
        }

        [Fact]
        public void NewItemsImportAndBecomeLabelRowsWithTheirPromotionDates()
        {
            string insert = "INSERT INTO t_bd_item_info (item_no, item_subno, item_name, unit_no, sale_price, vip_price, build_date) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)";
            // The build dates are today, yesterday and 40 days ago. With the cutoff seven days
            // back, only 10001 and 10002 qualify.
            Exec(insert, "10001", "A1", "可乐", "瓶", 3.5m, 3.2m, DateTime.Today);
            Exec(insert, "10002", "A2", "雪碧", "瓶", 1234.5m, 0m, DateTime.Today.AddDays(-1));
            Exec(insert, "10003", "A3", "旧品", "瓶", 9m, 8m, DateTime.Today.AddDays(-40));
            Exec("INSERT INTO t_rm_spec_price (item_no, branch_no, spec_price, start_date, end_date) VALUES (@p0, @p1, @p2, @p3, @p4)",
                "10001", "0001", 2.9m, DateTime.Today.AddDays(-2), DateTime.Today.AddDays(5));

            using (MainForm form = new MainForm(PrintType.价签))
            {
                form.Show();
                // 导入新品 from a week ago: the two new items, one tag each.
                form.Controls.Find("dtpNewTime", true)[0].Text = DateTime.Today.AddDays(-7).ToString("yyyy-MM-dd");
                Call(form, "pasteNewToolStripMenuItem_Click", form, EventArgs.Empty);
                PrintItemInfoList list = PrintItems.Instance.CurrentPrintItemInfoList;
                Assert.Equal(new[] { "10001", "10002" }, new[] { list[0].item_no, list[1].item_no });
                // Two copies of the first item plus one of the second give the three rows asserted
                // below. Rows 0 and 1 are 10001 and row 2 is 10002.
                list[0].print_num = 2;

                // The default template, then the print data set: one row per copy, prices as the template's
                // decimals, a zero special price masked, promotion dates of the branch's running promotion.
                typeof(MainForm).GetField("mprintRepeater", BindingFlags.Instance | BindingFlags.NonPublic)
                    .SetValue(form, iShopFsMini.PrintDesign.Store.Load(iShopFsMini.PrintDesign.Store.defaultItem, PrintType.价签));
                Call(form, "newprintdataset", false);
                DataTable rows = (DataTable)typeof(MainForm).GetField("mprintSource", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                Assert.Equal(3, rows.Rows.Count);
                Assert.Equal("可乐", rows.Rows[1]["item_name"]);
                // The expected strings use the same N2 format, so 1234.5 matches under whatever
                // culture runs the test, for example "1,234.50" in en-US.
                Assert.Equal(3.5m.ToString("N2"), rows.Rows[0]["sale_price"]);
                Assert.Equal(1234.5m.ToString("N2"), rows.Rows[2]["sale_price"]);
                Assert.Equal("**.**", rows.Rows[0]["spec_price"]);
                // The promotion for 10001 began two days ago and ends in five, so its begin date
                // is filled. 10002 has no promotion and gets an empty string.
                Assert.Equal(DateTime.Today.AddDays(-2), Convert.ToDateTime(rows.Rows[0]["sales_begin_date"]));
                Assert.Equal("", rows.Rows[2]["sales_begin_date"]);
            }
        }

        [Fact]
        public void TypedItemNumberFillsItsRow()
        {
            Exec("INSERT INTO t_bd_item_info (item_no, item_subno, item_name, unit_no, sale_price) VALUES (@p0, @p1, @p2, @p3, @p4)",
                "20001", "B1", "牙刷", "支", 6.8m);
            using (MainForm form = new MainForm(PrintType.价签))
            {
                form.Show();
                // 新增行, then the item number typed into it.
                Call(form, "tlsItemAdd_Click", form, EventArgs.Empty);
                DataGridView grid = (DataGridView)form.Controls.Find("dataGridView1", true)[0];
                // Setting the cell alone is enough for the list entry to take its name and price
                // from t_bd_item_info, with a print count of one.
                grid.Rows[0].Cells["货号"].Value = "20001";
                PrintItemInfo item = PrintItems.Instance.CurrentPrintItemInfoList[0];
                Assert.Equal("牙刷", item.item_name);
                Assert.Equal(6.8m, item.sale_price);
                Assert.Equal(1, item.print_num);
            }
        }

        /// <summary>
        /// 007's main menu finds the module "价格标签" in the plug-in folder and opens the price-tag window.
        /// </summary>
        [Fact]
        public void HostFindsThePriceTagModuleAndItOpensThePriceTagWindow()
        {
            // A GUID in N format keeps the folder name unique, so a folder left over from an
            // earlier run never collides with this one.
            string folder = Path.Combine(Path.GetTempPath(), "e006-plugins-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // The copy is saved under the module's DLL file name in the scanned folder, and it
                // is the form's own assembly, so the loader must find the price-tag module in it.
                File.Copy(typeof(MainForm).Assembly.Location, Path.Combine(folder, "iShopFSMini.EPricePrint.dll"));
                Dictionary<string, string> plugins = PluginManage.Load(folder);
                Assert.True(plugins.ContainsKey("价格标签"));

                PluginManage.Resolve(plugins["价格标签"]).LoadPlugin();
                // Single throws when no MainForm is open or when more than one is, so this line
                // also proves that exactly one window opened.
                Form form = Application.OpenForms.Cast<Form>().Single(f => f is MainForm);
                Assert.True(form.Visible);
                form.Close();
            }
            finally
            {
                // Runs even when an assertion fails, and removes the folder together with the
                // copied DLL.
                Directory.Delete(folder, true);
            }
        }
    }
}
