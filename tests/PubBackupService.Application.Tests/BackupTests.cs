/*
 * Exercises BackupAppService, which inserts sale-side records into tables of the CalteNo database,
 * and BackupServiceClient, which posts the same request objects as JSON to a backup API. The
 * constructor points DBHelper at the shared SQL Server before every test. Each insert test reads
 * its row back through Query by its own flow number. The client test plays the API with an
 * HttpListener on a free loopback port and inspects the request it receives.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Enterprise.Tests.Shared;
using Newtonsoft.Json.Linq;
using PubBackupService.Application;
using Xunit;

namespace PubBackupService.Application.Tests
{
    /// <summary>
    /// The backup service's inserts on the SQL Server stand-in (database CalteNo from db/), and the
    /// client's forwarding to a backup API played on 127.0.0.1.
    /// </summary>
    public class BackupTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the static connection string is set again
        /// before every one.
        /// </summary>
        public BackupTests()
        {
            DBHelper.ConnectionString = SqlServerStandIn.Shared.ConnectionString("CalteNo");
        }

        /// <summary>
        /// Fills a DataTable from a parameterized select on a fresh connection. The adapter opens
        /// and closes the connection itself, and the using blocks dispose both.
        /// </summary>
        private static DataTable Query(string sql, params SqlParameter[] parameters)
        {
            using (var connection = new SqlConnection(DBHelper.ConnectionString))
            using (var adapter = new SqlDataAdapter(sql, connection))
            {
                adapter.SelectCommand.Parameters.AddRange(parameters);
                var dt = new DataTable();
                adapter.Fill(dt);
                return dt;
            }
        }

        [Fact]
        public void VipSavCard_InsertsTheCardFlow_OptionalValuesAsNull()
        {
            // Only some columns are given. real_amt and memo are left unset and must arrive as
            // NULL, not as zero or empty text.
            var response = new BackupAppService().VipSavCard(new VipSavCardRequest
            {
                card_id = "C8001", card_no = "8001", branch_no = "0001", flow_no = "BK0001", oper_type = "5", oper_id = "1001",
                oper_date = new DateTime(2024, 3, 15, 10, 20, 30), consum_amt = 12.5m, remain_amt = 87.5m, db_flag = 1, oper_des = "储值卡消费",
            });

            Assert.True(response.success);
            // Each test uses its own flow number, so rows written by the other tests never match
            // the filter.
            DataRow row = Query("select * from t_rm_vip_savelist where flow_no = @f", new SqlParameter("@f", "BK0001")).Rows[0];
            Assert.Equal("C8001", row["card_id"]);
            Assert.Equal(12.5m, Convert.ToDecimal(row["consum_amt"]));
            Assert.Equal(87.5m, Convert.ToDecimal(row["remain_amt"]));
            // The request's oper_date is stored in the ope_date column, to the second.
            Assert.Equal(new DateTime(2024, 3, 15, 10, 20, 30), Convert.ToDateTime(row["ope_date"]));
            Assert.Equal(DBNull.Value, row["real_amt"]);
            Assert.Equal(DBNull.Value, row["memo"]);
        }

        [Fact]
        public void VipSavCardSpec_KeepsTheDayOfBeginAndRunsEndToItsLastSecond()
        {
            // begin_date carries a time of 09:30 and end_date 08:00. The service stores the begin
            // at midnight of its day and the end at 23:59:59, so both days count in full.
            var response = new BackupAppService().VipSavCardSpec(new VipSavCardSpecRequest
            {
                card_id = "C8002", acc_num = 100m, real_num = 80m, check_flag = "0", savelist_flowno = "BK0002", oper_date = DateTime.Now,
                value_type = "1", spec_name = "spec", begin_date = new DateTime(2024, 3, 1, 9, 30, 0), end_date = new DateTime(2024, 3, 31, 8, 0, 0),
            });

            Assert.True(response.success);
            DataRow row = Query("select begin_date, end_date from t_rm_vip_specsav where savelist_flowno = @f", new SqlParameter("@f", "BK0002")).Rows[0];
            Assert.Equal(new DateTime(2024, 3, 1), Convert.ToDateTime(row["begin_date"]));
            Assert.Equal(new DateTime(2024, 3, 31, 23, 59, 59), Convert.ToDateTime(row["end_date"]));
        }

        [Fact]
        public void TendLuggage_InsertsTheDeposit()
        {
            // sell_way is a char, and real_qty is left unset.
            var response = new BackupAppService().TendLuggage(new TendLuggageRequest
            {
                flow_no = "BK0003", card_no = "8003", card_id = "C8003", flow_id = 3, branch_no = "0001", item_no = "I01", limit_qty = 2m,
                oper_date = new DateTime(2024, 3, 15), sell_way = 'A', oper_id = "1001", sale_man = "S1", sale_price = 9.9m,
            });

            Assert.True(response.success);
            DataRow row = Query("select sell_way, limit_qty, real_qty from t_rm_tend_luggage_info where flow_no = @f", new SqlParameter("@f", "BK0003")).Rows[0];
            // Trim allows for a fixed-width column padding the single character.
            Assert.Equal("A", row["sell_way"].ToString().Trim());
            Assert.Equal(2m, Convert.ToDecimal(row["limit_qty"]));
            // An unset real_qty is stored as NULL, not zero.
            Assert.Equal(DBNull.Value, row["real_qty"]);
        }

        [Fact]
        public async Task Client_ForwardsTheRecordAsJson_AndReportsSuccessAtOnce()
        {
            // Binding to port 0 lets the system pick a free port, which is released at once so
            // HttpListener can take it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            using (var http = new HttpListener())
            {
                http.Prefixes.Add("http://127.0.0.1:" + port + "/");
                http.Start();
                // GetContextAsync starts before the client call, and the response is written only
                // after the client has returned. The client therefore has to report success
                // without waiting for the server's reply.
                var pending = http.GetContextAsync();

                var response = new BackupServiceClient("pos", "http://127.0.0.1:" + port + "/").VipSavCard(new VipSavCardRequest { card_id = "C8004", flow_no = "BK0004" });

                Assert.True(response.success);
                // The request must reach the listener within 20 seconds. WhenAny returns pending
                // only if pending finished first.
                Assert.Same(pending, await Task.WhenAny(pending, Task.Delay(TimeSpan.FromSeconds(20))));
                HttpListenerContext context = await pending;
                // The body is the request serialized as JSON and is read before the response is
                // closed. Its flow_no is checked below.
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                context.Response.StatusCode = 200;
                context.Response.Close();
                Assert.Equal("POST", context.Request.HttpMethod);
                // The path is api/backup/ followed by the method name, appended to the base URL
                // given to the client.
                Assert.Equal("/api/backup/VipSavCard", context.Request.Url.AbsolutePath);
                Assert.Equal("BK0004", (string)JObject.Parse(body)["flow_no"]);
            }
        }
    }
}
