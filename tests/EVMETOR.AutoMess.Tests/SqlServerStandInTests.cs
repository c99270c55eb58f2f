/*
 * Calls DBHelper and SqlHelper directly against the SqlServerStandIn.Shared server with database
 * StandInTest, creating each test's own tables. The tests check parameter binding, row counts,
 * transaction rollback and how SQL errors come out. The collection definition here is the one
 * every "AutoMess database" class joins.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Enterprise.Tests.Shared;
using Xunit;

namespace EVMETOR.AutoMess.Tests
{
    /// <summary>
    /// 001's own data code (DBHelper, SqlHelper) against the SQL Server stand-in. DBHelper keeps its
    /// connection string in a static field from its first use, so these tests take the process-wide
    /// stand-in and run alone (GlobalVar is shared by every test of the process).
    /// </summary>
    [CollectionDefinition("AutoMess database", DisableParallelization = true)]
    public class AutoMessDatabaseCollection
    {
    }

    [Collection("AutoMess database")]
    public class SqlServerStandInTests
    {
        public SqlServerStandInTests()
        {
            var db = SqlServerStandIn.Shared;
            GlobalVar.ServerName = "127.0.0.1," + db.Port;
            GlobalVar.DataBase = "StandInTest";
            GlobalVar.DbLogin = "sa";
            GlobalVar.DbPassword = "x";
        }

        [Fact]
        public void DBHelper_InsertsAndSelectsWithParameters()
        {
            DBHelper.ExecuteCommand("CREATE TABLE t_standin_msg (id int IDENTITY(1,1) PRIMARY KEY, card_id varchar(20) NOT NULL, "
                + "mess nvarchar(200) NULL, amount decimal(18, 2) NULL, oper_date datetime NOT NULL DEFAULT (getdate()))");

            // ExecuteCommand returns the number of affected rows, which is 1 for this single
            // insert.
            int inserted = DBHelper.ExecuteCommand("INSERT INTO t_standin_msg (card_id, mess, amount, oper_date) VALUES (@card_id, @mess, @amount, @oper_date)",
                new SqlParameter("@card_id", "C001"), new SqlParameter("@mess", "生日快乐"),
                new SqlParameter("@amount", 12.5m), new SqlParameter("@oper_date", new DateTime(2024, 3, 1, 9, 30, 0)));
            // This row has no amount and takes the default oper_date. It exists only to be counted
            // and to be excluded by the C001 filter.
            DBHelper.ExecuteCommand("INSERT INTO t_standin_msg (card_id, mess) VALUES (@card_id, @mess)",
                new SqlParameter("@card_id", "C002"), new SqlParameter("@mess", "other"));

            DataTable tb = DBHelper.GetDataSet("SELECT TOP 1 id, mess, amount, oper_date FROM dbo.t_standin_msg WITH (NOLOCK) WHERE card_id = @card_id",
                new SqlParameter("@card_id", "C001"));

            Assert.Equal(1, inserted);
            Assert.Equal(1, tb.Rows.Count);
            Assert.Equal("生日快乐", tb.Rows[0]["mess"]);
            // Decimal equality ignores scale, so the stored 12.5 in decimal(18,2) equals 12.50m.
            Assert.Equal(12.50m, tb.Rows[0]["amount"]);
            Assert.Equal(new DateTime(2024, 3, 1, 9, 30, 0), tb.Rows[0]["oper_date"]);
            // ISNULL turns a missing mess into '', so only rows with non-empty text are counted;
            // both rows have text, which gives 2.
            Assert.Equal(2, (int)DBHelper.GetScalar("SELECT COUNT(*) FROM t_standin_msg WHERE ISNULL(mess, '') <> @none", new SqlParameter("@none", "")));
        }

        [Fact]
        public void SqlHelper_TransactionRollsBackWhenAStatementFails()
        {
            SqlHelper.ExecuteSql("CREATE TABLE t_standin_tran (card_id varchar(20) PRIMARY KEY, points int NOT NULL)");
            SqlHelper.ExecuteSql("INSERT INTO t_standin_tran (card_id, points) VALUES (@card_id, 10)", new SqlParameter("@card_id", "C001"));

            // The second statement names a missing column. The batch returns -1 and the first
            // update is rolled back, so points stays at 10.
            int failed = SqlHelper.ExecuteSqlTran(new List<SqlTranParm>
            {
                new SqlTranParm { strSql = "UPDATE t_standin_tran SET points = points + @add WHERE card_id = @card_id",
                    Parm = new[] { new SqlParameter("@add", 5), new SqlParameter("@card_id", "C001") } },
                new SqlTranParm { strSql = "UPDATE t_standin_tran SET no_such_column = 1", Parm = new SqlParameter[0] },
            }, 0);
            object afterRollback = SqlHelper.GetSingle("SELECT points FROM t_standin_tran WHERE card_id = @card_id", new SqlParameter("@card_id", "C001"));

            int committed = SqlHelper.ExecuteSqlTran(new List<SqlTranParm>
            {
                new SqlTranParm { strSql = "UPDATE t_standin_tran SET points = points + @add WHERE card_id = @card_id",
                    Parm = new[] { new SqlParameter("@add", 5), new SqlParameter("@card_id", "C001") } },
            }, 0);

            Assert.Equal(-1, failed);
            Assert.Equal(10, afterRollback);
            Assert.Equal(1, committed);
            // Only the committed batch changed the row: 10 + 5 = 15.
            Assert.Equal(15, SqlHelper.GetSingle("SELECT points FROM t_standin_tran WHERE card_id = 'C001'"));
        }

        [Fact]
        public void UnknownProcedureAndBadStatement_ReachTheCallerAsSqlException()
        {
            var noProc = Assert.Throws<SqlException>(() => DBHelper.spUpdateData("sp_standin_missing", "1", "A", "B"));
            var badSql = Assert.Throws<SqlException>(() => DBHelper.UpdateData("UPDATE FROM WHERE"));

            // 2812 is SQL Server's error for a stored procedure it cannot find, and 102 is its
            // error for incorrect syntax.
            Assert.Equal(2812, noProc.Number);
            Assert.Contains("sp_standin_missing", noProc.Message);
            Assert.Equal(102, badSql.Number);
        }
    }
}
