/*
 * Builds a branch SQLite file with breakpoint rows, packs a file into a password-protected zip,
 * and drives the per-branch retry counter. Each test instance gets a fresh temporary directory
 * from its constructor, and Dispose removes it, so no file leaks from one test into another. The
 * SQLite tests write through a SqlLiteHelper opened on a connection string from
 * AutoDoBranchDownDataDal and close it. They then read the file back over a separate
 * SQLiteConnection, so the asserts see what was persisted rather than what the helper holds.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using EVMETOR.Common;
using EVMETOR.Common.ComFun;
using EVMETOR.Common.DB;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace EVMETOR.Common.Tests
{
    /// <summary>
    /// The pieces of the offline branch database build (AutoDoBranchDownDataBll.DoBranchDownDataZip)
    /// that run without SQL Server: the SQLite file, its breakpoint rows, the zip, the retry count.
    /// </summary>
    public class BranchDatabaseTests : IDisposable
    {
        /// <summary>
        /// The Guid in "N" format is 32 hex digits without hyphens, so every instance and every run
        /// gets a directory of its own.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "evmetor-common-" + Guid.NewGuid().ToString("N"));

        public BranchDatabaseTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            // Only an IOException is swallowed, for example when a file handle is still held at
            // cleanup; any other exception still fails the test.
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        [Fact]
        public void SqlLiteHelper_WritesBreakpointFileThatReadsBack()
        {
            string dbFile = Path.Combine(_dir, "0001_item.db");
            var dal = new AutoDoBranchDownDataDal();
            var sqlite = new SqlLiteHelper();
            // The connection string must be set before OpenLite, and the breakpoint table must be
            // created before the insert statements from GetPointSql can run.
            sqlite.ConnectionString = dal.GetSQLiteConnect(dbFile);
            sqlite.OpenLite();
            dal.CreateSqlForBreakpoint(sqlite);
            // A null last-modify time leaves bk_datetime NULL, which the read-back below turns
            // into "null".
            sqlite.ExecuteSql(dal.GetPointSql("0001", "01", "t_sys_operator", 42, null));
            // Only the price table records its last-modify time.
            sqlite.ExecuteSql(dal.GetPointSql("0001", "01", "t_pc_branch_price", 7, "2020-01-31T08:05:00"));
            // A parameterised insert through ExecuteSqlTran adds the pos 02 row, so a successful
            // batch is committed and visible after close.
            sqlite.ExecuteSqlTran(new List<SqlLiteTranParam>
            {
                new SqlLiteTranParam("insert into t_sys_cm_breakpoint (branch_no,pos_id,com_table,bk_flow) values (@b,@p,@t,@f)",
                    new[] { new SQLiteParameter("@b", "0001"), new SQLiteParameter("@p", "02"), new SQLiteParameter("@t", "t_sys_operator"), new SQLiteParameter("@f", 43) })
            });
            sqlite.CloseLite();
            // The second CloseLite checks that closing an already closed helper does not throw.
            sqlite.CloseLite();

            Assert.True(File.Exists(dbFile));
            using (var conn = new SQLiteConnection("Data Source=" + dbFile))
            {
                conn.Open();
                // Rows are ordered by com_table and then pos_id, so "t_pc_branch_price" comes
                // first, followed by operator rows 01 and 02.
                var cmd = new SQLiteCommand("select pos_id, com_table, bk_flow, bk_datetime from t_sys_cm_breakpoint order by com_table, pos_id", conn);
                var rows = new List<string>();
                using (var reader = cmd.ExecuteReader())
                    while (reader.Read())
                        rows.Add(string.Format("{0}|{1}|{2}|{3}", reader[0], reader[1], reader[2], reader.IsDBNull(3) ? "null" : "date"));
                Assert.Equal(new[] { "01|t_pc_branch_price|7|date", "01|t_sys_operator|42|null", "02|t_sys_operator|43|null" }, rows);
            }
        }

        [Fact]
        public void SqlLiteHelper_TranWritesNothingWhenOneRowFails()
        {
            var sqlite = new SqlLiteHelper { ConnectionString = new AutoDoBranchDownDataDal().GetSQLiteConnect(Path.Combine(_dir, "tran.db")) };
            sqlite.OpenLite();
            sqlite.ExecuteSql("create table t (id integer primary key)");
            var batch = new List<SqlLiteTranParam>
            {
                new SqlLiteTranParam("insert into t (id) values (@id)", new[] { new SQLiteParameter("@id", 1) }),
                new SqlLiteTranParam("insert into t (id) values (@id)", new[] { new SQLiteParameter("@id", 1) })
            };
            // The second insert repeats primary key 1 and fails, and the whole batch rolls back,
            // so the first insert is gone too.
            Assert.ThrowsAny<SQLiteException>(() => sqlite.ExecuteSqlTran(batch));
            // A separate connection on the same string counts the rows, so the result reflects
            // committed data and nothing the helper still holds.
            using (var cmd = new SQLiteCommand("select count(*) from t", new SQLiteConnection(sqlite.ConnectionString).OpenAndReturn()))
                Assert.Equal(0L, (long)cmd.ExecuteScalar());
            sqlite.CloseLite();
            // A helper that is not open refuses work instead of writing somewhere else.
            Assert.ThrowsAny<Exception>(() => sqlite.ExecuteSql("select 1"));
        }

        [Fact]
        public void ZipFile_PacksDatabaseUnderPassword()
        {
            string dbFile = Path.Combine(_dir, "0002_item.db");
            File.WriteAllText(dbFile, "branch data");
            string zipFile = Path.Combine(_dir, "0002_item.zip");

            // ZipFile reports success with true.
            Assert.True(ZipClass.ZipFile(dbFile, zipFile, "secret"));

            using (var zip = new ZipFile(zipFile))
            {
                // The entry is named after the file alone, without its directory.
                ZipEntry entry = zip.GetEntry("0002_item.db");
                Assert.True(entry.IsCrypted);
                zip.Password = "wrong";
                // Any exception is accepted, because the library decides how a wrong password
                // fails while the stream is read.
                Assert.ThrowsAny<Exception>(() => new StreamReader(zip.GetInputStream(entry)).ReadToEnd());
                zip.Password = "secret";
                Assert.Equal("branch data", new StreamReader(zip.GetInputStream(entry)).ReadToEnd());
            }
            // A missing source gives false (the branch is then queued for retry), not an exception.
            Assert.False(ZipClass.ZipFile(Path.Combine(_dir, "missing.db"), Path.Combine(_dir, "missing.zip"), "secret"));
        }

        [Fact]
        public void DictErrorManager_RetriesFailedBranchThreeTimes()
        {
            // OnValidate returns false when it first queues a branch and again when its retries
            // are used up; it returns true while retries remain, so the count goes 3, 2, 1 and
            // then the branch is dropped.
            var err = new DictErrorManager();
            Assert.False(err.OnValidate("0001"));   // first failure: queued with 3
            Assert.Equal(new[] { "0001" }, err.ErrBranchs);
            Assert.True(err.OnValidate("0001"));    // 2 left
            Assert.True(err.OnValidate("0001"));    // 1 left
            Assert.False(err.OnValidate("0001"));   // used up: dropped
            // The dropped branch leaves nothing queued.
            Assert.Equal(0, err.ErrBranchCount);

            // The return value is ignored here; the call only queues 0002 so that Remove has
            // something to clear.
            err.OnValidate("0002");
            err.Remove("0002");                      // success clears it
            err.Remove("0003");                      // unknown branch is ignored
            Assert.Equal(0, err.ErrBranchCount);
        }
    }
}
