/*
 * Checks which promotion plans go into a branch's SQLite file: a plan ending today is copied and a
 * plan that ended yesterday is not. The test writes two approved plans for branch 0091 into SQL
 * Server, creates t_rm_plan_master in a fresh SQLite file, and runs Down_t_rm_plan_master. It then
 * reads the plan numbers back over a separate connection. The SQLite file lives in a per-instance
 * temporary directory that Dispose removes.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.IO;
using EVMETOR.Common.ComFun;
using EVMETOR.Common.DB;
using Enterprise.Tests.Shared;
using Xunit;

namespace EVMETOR.Common.Tests
{
    /// <summary>
    /// The branch database's promotion plans (AutoDoBranchDownDataDal.Down_t_rm_plan_master) from the head office on
    /// the stand-in: a plan runs to the end of its end day, as the database function dbo.fn_get_time(end_date, 1)
    /// (db/CalteNo/017_procedures.sql) gives it.
    /// </summary>
    [Collection("CloudMember")]
    public class PlanDownloadTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "evmetor-plans-" + Guid.NewGuid().ToString("N"));

        public PlanDownloadTests()
        {
            Directory.CreateDirectory(_dir);
            // Down_t_rm_plan_master reads the head-office tables through DBCommon, so the static
            // connection string must be set first.
            DBCommon.ConnectionString = SqlServerStandIn.Shared.ConnectionString("CalteNo");
        }

        public void Dispose()
        {
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        [Fact]
        public void PlansEndingTodayAreDownloadedAndThoseEndedYesterdayAreNot()
        {
            // end is a day offset from today: DLP1 ended yesterday and DLP2 ends today; both began
            // ten days ago.
            foreach (var plan in new[] { new { no = "DLP1", end = -1 }, new { no = "DLP2", end = 0 } })
            {
                // The plan number also serves as the name, and approve_flag '1' marks the plan
                // approved.
                DBCommon.db.ExecuteSql("insert into t_rm_plan_master (plan_no, plan_name, approve_flag, begin_date, end_date, oper_date) values (@p, @p, '1', @b, @e, @b)",
                    new SqlParameter("@p", plan.no), new SqlParameter("@b", DateTime.Today.AddDays(-10)), new SqlParameter("@e", DateTime.Today.AddDays(plan.end)));
                // Plans are chosen by branch, so each plan is tied to 0091.
                DBCommon.db.ExecuteSql("insert into t_rm_plan_branch (plan_no, branch_no) values (@p, '0091')", new SqlParameter("@p", plan.no));
            }
            var dal = new AutoDoBranchDownDataDal();
            var sqlite = new SqlLiteHelper { ConnectionString = dal.GetSQLiteConnect(Path.Combine(_dir, "0091.db")) };
            sqlite.OpenLite();
            // The SQLite table must exist before Down_t_rm_plan_master inserts into it.
            dal.Create_t_rm_plan_master(sqlite);
            dal.Down_t_rm_plan_master(sqlite, "0091");
            sqlite.CloseLite();

            var plans = new List<string>();
            using (var conn = new SQLiteConnection("Data Source=" + Path.Combine(_dir, "0091.db")))
            {
                conn.Open();
                using (var reader = new SQLiteCommand("select plan_no from t_rm_plan_master order by plan_no", conn).ExecuteReader())
                    while (reader.Read())
                        plans.Add(reader.GetString(0));
            }
            // Only DLP2 arrives; DLP1's end day is already over.
            Assert.Equal(new[] { "DLP2" }, plans);
        }
    }
}
