/*
 * Runs one upload pass of the transfer form against a PosApiServer on a free loopback port. The
 * test builds sale.db in a temp folder, creates FormMain, sets its private apiService, _dbPath and
 * _dbItemPath by reflection, and invokes the private DoWorkAtOnce, which must return true. It then
 * decodes the bodies the server recorded for each path, and uses ScanLocalData to see which flows
 * are still unsent.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using JalviNo.eShop.Pos.ApiServiceClient;
using Newtonsoft.Json;
using PosApiStandIn;
using Xunit;

namespace JalviNo.CalteNo.Transfer.Tests
{
    /// <summary>
    /// One upload pass of the transfer form (the 即时处理 run, DoWorkAtOnce) against the head office
    /// API stand-in (stubs/pos-api) on 127.0.0.1: each unsent sale goes up by its document type and is then marked sent.
    /// </summary>
    public class UploadTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "transfer-" + Guid.NewGuid().ToString("N"));
        private readonly PosApiServer _server;

        public UploadTests()
        {
            Directory.CreateDirectory(_dir);
            // Port 0 picks an unused port, which is released again so PosApiServer can bind it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _server = new PosApiServer(port, _dir);
        }

        public void Dispose()
        {
            _server.Dispose();
            // Pooled SQLite connections keep sale.db open, and clearing them lets the folder
            // delete succeed.
            SQLiteConnection.ClearAllPools();
            Directory.Delete(_dir, true);
        }

        private void Exec(string db, string sql)
        {
            using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(_dir, db)))
            {
                connection.Open();
                using (var cmd = new SQLiteCommand(sql, connection))
                    cmd.ExecuteNonQuery();
            }
        }

        private static DataSet Posted(string json)
        {
            // The recorded body is a JSON string holding base64 of a BinaryFormatter-serialized
            // DataSet, and decoding undoes those three layers in turn.
            using (var stream = new MemoryStream(Convert.FromBase64String(JsonConvert.DeserializeObject<string>(json))))
                return (DataSet)new BinaryFormatter().Deserialize(stream);
        }

        [Fact]
        public void UploadPass_SendsEachSaleByItsType_AndMarksItSent()
        {
            // One minute old, so the flows are past the few-seconds cutoff that holds back sales
            // still being written.
            string old = DateTime.Now.AddMinutes(-1).ToString("yyyy-MM-dd HH:mm:ss");
            Exec("sale.db", @"CREATE TABLE t_rm_payflow (flow_no varchar(30), memo varchar(100), oper_date datetime, com_flag char(1), pay_amount numeric(16,4));
                              CREATE TABLE t_rm_saleflow (flow_no varchar(30), item_no varchar(20), com_flag char(1));
                              CREATE TABLE t_wx_lottery_his (flow_no varchar(30), com_flag char(1));
                              CREATE TABLE t_rm_saleflow_noacc (flow_no varchar(30), com_flag char(1));");
            // F1 has one sale row, F2's memo ends in the delivery-payment marker after #, and F3
            // has a pay row but no sale rows.
            Exec("sale.db", "INSERT INTO t_rm_payflow VALUES ('F1', '', '" + old + "', '0', 10)");
            Exec("sale.db", "INSERT INTO t_rm_saleflow VALUES ('F1', 'I1', '0')");
            Exec("sale.db", "INSERT INTO t_rm_payflow VALUES ('F2', 'x#外送回款', '" + old + "', '0', 20)");
            Exec("sale.db", "INSERT INTO t_rm_payflow VALUES ('F3', '', '" + old + "', '0', 30)");

            var form = new FormMain();
            try
            {
                Type type = typeof(FormMain);
                BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
                // GetField returns null for a misspelled or renamed field, and SetValue on null
                // then throws NullReferenceException.
                type.GetField("apiService", flags).SetValue(form, new ApiService(_server.Url, "1", null));
                type.GetField("_dbPath", flags).SetValue(form, Path.Combine(_dir, "sale.db"));
                type.GetField("_dbItemPath", flags).SetValue(form, Path.Combine(_dir, "item.db"));

                // Invoke returns object, so the result is unboxed to bool. An exception inside the
                // pass arrives wrapped in TargetInvocationException.
                Assert.True((bool)type.GetMethod("DoWorkAtOnce", flags).Invoke(form, null));
            }
            finally
            {
                form.Dispose();
            }

            // A normal sale goes with its sale and pay rows; a delivery payment (外送回款) with its pay rows
            // only; a sale without sale rows waits.
            DataSet sale = Posted(_server.Posted["/api/UpLoad/UploadSaleData"]);
            // The assertions rely on table 0 holding sale rows and table 1 holding pay rows.
            Assert.Equal(2, sale.Tables.Count);
            Assert.Equal("I1", sale.Tables[0].Rows[0]["item_no"]);
            Assert.Equal("F1", sale.Tables[1].Rows[0]["flow_no"]);
            DataSet delivery = Posted(_server.Posted["/api/UpLoad/UploadSaleData2"]);
            // Single also asserts that the delivery upload carries exactly one table.
            Assert.Equal("F2", delivery.Tables.Cast<DataTable>().Single().Rows[0]["flow_no"]);
            Assert.Equal(new[] { "F3" }, new ScanLocalData().GetFlow(Path.Combine(_dir, "sale.db"), 0).Rows.Cast<DataRow>().Select(r => r["flow_no"].ToString()).ToArray());
        }
    }
}
