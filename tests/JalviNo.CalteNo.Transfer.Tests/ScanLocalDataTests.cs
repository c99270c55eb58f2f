/*
 * Exercises ScanLocalData against a throwaway SQLite file. The constructor creates the four
 * sale-side tables and the two cav tables. Each test inserts rows, calls ScanLocalData with the
 * file path, and checks either the rows returned or the flags left in the file. Exec and Scalar
 * open a new connection per statement, so each step sees what the previous one committed.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using JalviNo.CalteNo.Entity.Cav;
using Xunit;

namespace JalviNo.CalteNo.Transfer.Tests
{
    /// <summary>
    /// The upload loop's local side: the till's sale.db (a SQLite file made here with the columns the
    /// queries use) read and marked by ScanLocalData.
    /// </summary>
    public class ScanLocalDataTests : IDisposable
    {
        private readonly string _path = Path.Combine(Path.GetTempPath(), "transfer-" + Guid.NewGuid().ToString("N") + ".db");

        public ScanLocalDataTests()
        {
            Exec(@"CREATE TABLE t_rm_payflow (flow_no varchar(30), memo varchar(100), oper_date datetime, com_flag char(1), pay_amount numeric(16,4));
                   CREATE TABLE t_rm_saleflow (flow_no varchar(30), item_no varchar(20), com_flag char(1));
                   CREATE TABLE t_wx_lottery_his (flow_no varchar(30), com_flag char(1));
                   CREATE TABLE t_rm_saleflow_noacc (flow_no varchar(30), com_flag char(1));
                   CREATE TABLE t_temp_payflow (flow_no varchar(30), branch_no varchar(6), oper_date datetime, posid varchar(4), cashier_no varchar(6), convert_amt numeric(16,4), cav_flag char(1));
                   CREATE TABLE t_cav_payflow (flow_no varchar(30), branch_no varchar(6), oper_date datetime, posid varchar(4), cashier_no varchar(6), convert_amt numeric(16,4), cav_flag char(1));");
        }

        public void Dispose()
        {
            // Pooled connections would keep the file open and make File.Delete fail, so the pool
            // is cleared first.
            SQLiteConnection.ClearAllPools();
            File.Delete(_path);
        }

        private void Exec(string sql)
        {
            using (var connection = new SQLiteConnection("Data Source=" + _path))
            {
                connection.Open();
                using (var cmd = new SQLiteCommand(sql, connection))
                    cmd.ExecuteNonQuery();
            }
        }

        private string Scalar(string sql)
        {
            using (var connection = new SQLiteConnection("Data Source=" + _path))
            {
                connection.Open();
                using (var cmd = new SQLiteCommand(sql, connection))
                    return Convert.ToString(cmd.ExecuteScalar());
            }
        }

        /// <summary>
        /// Times are stored as local-time text in yyyy-MM-dd HH:mm:ss, so the age filters are
        /// measured against DateTime.Now.
        /// </summary>
        private static string Ago(int seconds)
        {
            return DateTime.Now.AddSeconds(-seconds).ToString("yyyy-MM-dd HH:mm:ss");
        }

        [Fact]
        public void UnsentFlows_AreListedOnce_AndMarkedSentInEveryTable()
        {
            // F1 has two pay rows, of 10 and 5, and a memo containing the # separator, yet it must
            // be listed only once.
            Exec("INSERT INTO t_rm_payflow VALUES ('F1', 'a#挂账回款', '" + Ago(60) + "', '0', 10)");
            Exec("INSERT INTO t_rm_payflow VALUES ('F1', 'a#挂账回款', '" + Ago(60) + "', '0', 5)");
            // F2 is five days old, F3 is written now, and F4 is already flagged sent with com_flag
            // 1.
            Exec("INSERT INTO t_rm_payflow VALUES ('F2', '', '" + Ago(86400 * 5) + "', '0', 3)");
            Exec("INSERT INTO t_rm_payflow VALUES ('F3', '', '" + Ago(0) + "', '0', 3)");
            Exec("INSERT INTO t_rm_payflow VALUES ('F4', '', '" + Ago(60) + "', '1', 3)");
            Exec("INSERT INTO t_rm_saleflow VALUES ('F1', 'I1', '0')");
            Exec("INSERT INTO t_wx_lottery_his VALUES ('F1', '0')");
            Exec("INSERT INTO t_rm_saleflow_noacc VALUES ('F1', '0')");
            var bll = new ScanLocalData();

            // Sales still being written (under 5 s old) and sent ones are left out; days > 0 keeps recent ones only.
            Assert.Equal(new[] { "F1", "F2" }, bll.GetFlow(_path, 0).Rows.Cast<DataRow>().Select(r => r["flow_no"].ToString()).ToArray());
            Assert.Equal(new[] { "F1" }, bll.GetFlow(_path, 3).Rows.Cast<DataRow>().Select(r => r["flow_no"].ToString()).ToArray());
            // GetPayFlow returns every pay row of the flow, so F1's duplicate rows give a count of
            // 2.
            Assert.Equal(2, bll.GetPayFlow("F1", _path).Rows.Count);

            // UpdateFlow must set com_flag to 1 in the pay table and in each of the three tables
            // checked below.
            Assert.True(bll.UpdateFlow("F1", _path));

            Assert.Equal(new[] { "F2" }, bll.GetFlow(_path, 0).Rows.Cast<DataRow>().Select(r => r["flow_no"].ToString()).ToArray());
            foreach (string table in new[] { "t_rm_saleflow", "t_wx_lottery_his", "t_rm_saleflow_noacc" })
                Assert.Equal("1", Scalar("SELECT com_flag FROM " + table + " WHERE flow_no = 'F1'"));
        }

        [Fact]
        public void CavRecords_AreSummedPerFlow_AndTaggedBySource()
        {
            // T1's two temp rows, 2 and 3, are summed into one entry of 5. C2 has cav_flag 1 and
            // is left out.
            Exec("INSERT INTO t_temp_payflow VALUES ('T1', '01', '2024-03-15 10:00:00', '1', '1001', 2, '0')");
            Exec("INSERT INTO t_temp_payflow VALUES ('T1', '01', '2024-03-15 10:00:00', '1', '1001', 3, '0')");
            Exec("INSERT INTO t_cav_payflow VALUES ('C1', '000123', '2024-03-15 11:00:00', '1', '1001', 4, '0')");
            Exec("INSERT INTO t_cav_payflow VALUES ('C2', '0001', '2024-03-15 12:00:00', '1', '1001', 4, '1')");

            var list = new ScanLocalData().GetCavWithPayFlow(_path);

            Assert.Equal(2, list.Count);
            Assert.Equal("T1", list[0].flow_no);
            Assert.Equal(5m, list[0].convert_amt);
            // Branch numbers come back four characters long: 01 is padded with two spaces and
            // 000123 is cut to 0001.
            Assert.Equal("01  ", list[0].branch_no);
            // The source table decides cav_type: rows from t_temp_payflow get CurrentNoPayFlow,
            // and rows from t_cav_payflow get CurrentHasPayFlow.
            Assert.Equal((int)CavUploadType.CurrentNoPayFlow, list[0].cav_type);
            Assert.Equal("C1", list[1].flow_no);
            Assert.Equal("0001", list[1].branch_no);
            Assert.Equal((int)CavUploadType.CurrentHasPayFlow, list[1].cav_type);
            Assert.Equal(new DateTime(2024, 3, 15, 11, 0, 0), list[1].oper_date);
        }

        [Fact]
        public void UploadLog_GoesBesideTheDatabase_NotIntoIt()
        {
            // The form passes its database path, as Application.StartupPath + "\\sale.db" (MONO_IOMAP=all maps the backslash).
            byte[] before = File.ReadAllBytes(_path);
            string log = Path.ChangeExtension(_path, ".log");
            try
            {
                // The path is joined with a backslash, the way the form builds it, rather than
                // with Path.Combine.
                new ScanLocalData().WriteUploadLog(Path.GetDirectoryName(_path) + "\\" + Path.GetFileName(_path), "获取销售流水号", "no such table");

                Assert.Equal(before, File.ReadAllBytes(_path));
                Assert.Contains("no such table", File.ReadAllText(log));
            }
            finally
            {
                // Dispose deletes only the database file, so the log is removed here.
                File.Delete(log);
            }
        }
    }
}
