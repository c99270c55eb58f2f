/*
 * Drives the internal monitor service through reflection against the CalteNo SQL Server database
 * and a local CloudMemberStandIn, one timed job per test. The static constructor points the
 * DBCommon connection string at that database before any service is built. Service() constructs an
 * instance and calls OnStop, and each test then seeds tables or t_sys_system settings, calls one
 * job method directly, and reads the rows back. Settings and the service's static fields outlive a
 * test, so tests that change them restore them in finally blocks.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Threading;
using EVMETOR.Common;
using EVMETOR.Common.Common;
using EVMETOR.Common.Tests;
using Enterprise.Tests.Shared;
using Xunit;

namespace EVMETOR.eShop.Monitor.Tests
{
    /// <summary>
    /// The monitor service as mono-service runs it: constructed (settings read, cloud component
    /// started), stopped, and its timed jobs run on the SQL Server stand-in (database CalteNo from
    /// db/), with the cloud member service played on 127.0.0.1. The service class is internal, so it
    /// is reached by reflection.
    /// </summary>
    [Collection("CloudMember")]
    public class MonitorServiceTests
    {
        /// <summary>
        /// MerchantId, Key and Iv are written into the cloud_* settings by the cloud tests. The
        /// posted-body assertion expects the merchant id to appear as the JSON number 88.
        /// </summary>
        private const string MerchantId = "88";
        private const string Key = "0123456789abcdef";
        private const string Iv = "fedcba9876543210";
        /// <summary>
        /// Passing true makes GetType throw when the assembly or type cannot be found, so the type
        /// initializer fails at once rather than leaving a null type.
        /// </summary>
        private static readonly Type ServiceType = Type.GetType("EVMETOR.eShop.Monitor.AutoCheckService, EVMETOR.eShop.Monitor", true);

        /// <summary>
        /// Runs once before the first test of this class, so every service built here connects to
        /// CalteNo.
        /// </summary>
        static MonitorServiceTests()
        {
            // The service reloads DBCommon's connection string from the config (DbConnect), so the
            // config's entry (read-only once loaded) is pointed at the stand-in.
            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["DBCommon"];
            // The ?? tries a second private field name when the first is absent. If neither
            // exists, readOnly is null and the SetValue below throws.
            FieldInfo readOnly = typeof(ConfigurationElement).GetField("readOnly", BindingFlags.Instance | BindingFlags.NonPublic)
                ?? typeof(ConfigurationElement).GetField("_bReadOnly", BindingFlags.Instance | BindingFlags.NonPublic);
            readOnly.SetValue(setting, false);
            // This has to happen before any Activator.CreateInstance call.
            setting.ConnectionString = SqlServerStandIn.Shared.ConnectionString("CalteNo");
        }

        /// <summary>
        /// A service as ServiceBase.Run would construct it, with its timers stopped again.
        /// </summary>
        private static object Service()
        {
            // Construction fills the service's static fields from t_sys_system, which is why tests
            // write their settings first and build a service afterwards.
            object service = Activator.CreateInstance(ServiceType);
            // Stopping at once keeps the service's own timers from running a job alongside the one
            // the test calls.
            Call(service, "OnStop");
            return service;
        }

        private static object Call(object service, string method, params object[] args)
        {
            // Searches public and non-public instance methods. An unknown name makes GetMethod
            // return null, so Invoke throws a NullReferenceException. Exceptions from the job
            // itself arrive wrapped in TargetInvocationException.
            return ServiceType.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(service, args);
        }

        private static object Static(string field)
        {
            // Only public static fields are found. They are read after construction, because the
            // constructor writes them.
            return ServiceType.GetField(field, BindingFlags.Static | BindingFlags.Public).GetValue(null);
        }

        private static void SetSystem(string id, string value)
        {
            // Deleting before inserting keeps one row per sys_var_id. A null value only deletes,
            // leaving the setting absent.
            DBCommon.db.ExecuteSql("delete from t_sys_system where sys_var_id = @id", new SqlParameter("@id", id));
            if (value != null)
                DBCommon.db.ExecuteSql("insert into t_sys_system(sys_var_id, sys_var_value) values(@id, @v)", new SqlParameter("@id", id), new SqlParameter("@v", value));
        }

        [Fact]
        public void Start_ReadsTheScheduleFromTheSettings()
        {
            // The assertions expect the raw text to be normalised: 1.5 becomes 90 (1.5 × 60), "1"
            // becomes true, "4" becomes "04:00". _certificateCheckTime is expected to be 6
            // although no setting for it is written here.
            SetSystem("Mt_TempSheetTime", "1.5");
            SetSystem("Mt_RPSaveData", "1");
            SetSystem("Mt_CreateDBTime", "03:30");
            SetSystem("update_daysum_time", "4");
            SetSystem("Mt_CertCheck", "0");
            try
            {
                Service();

                Assert.Equal(90, Static("_tempSheetTime"));
                Assert.Equal(true, Static("_saveCard"));
                Assert.Equal("03:30", Static("_autoDownDataTime"));
                Assert.Equal("04:00", Static("_autoJXCDaySumTime"));
                Assert.Equal(false, Static("_certificateCheck"));
                Assert.Equal(6, Static("_certificateCheckTime"));
            }
            finally
            {
                // Deleting the five settings and building one more service reloads the static
                // fields, so later tests do not inherit this schedule.
                foreach (string id in new[] { "Mt_TempSheetTime", "Mt_RPSaveData", "Mt_CreateDBTime", "update_daysum_time", "Mt_CertCheck" })
                    SetSystem(id, null);
                Service();
            }
        }

        [Fact]
        public void Tick_TurnsPromotionPlansIntoScaleTasks()
        {
            DateTime today = DateTime.Today;
            // Both tables are emptied so the four expected rows are the whole result.
            DBCommon.db.ExecuteSql("delete from t_rm_plan_master");
            DBCommon.db.ExecuteSql("delete from t_cm_scale_trans_task");
            string insert = "insert into t_rm_plan_master(plan_no, rule_no, vip_type, begin_date, end_date, approve_flag) values(@p, @r, 'ALL,01', @b, @e, '1')";
            DBCommon.db.ExecuteSql(insert, new SqlParameter("@p", "PS01"), new SqlParameter("@r", "PS"), new SqlParameter("@b", today), new SqlParameter("@e", today.AddDays(3).AddSeconds(86399)));
            // PS02 began yesterday at 08:00 and ends tomorrow at 10:00, yet its expected tasks are
            // dated today at those two times.
            DBCommon.db.ExecuteSql(insert, new SqlParameter("@p", "PS02"), new SqlParameter("@r", "PS"), new SqlParameter("@b", today.AddDays(-1).AddHours(8)), new SqlParameter("@e", today.AddDays(1).AddHours(10)));
            // PX03 has rule_no PX and yields no task in the expected result; only the PS plans do.
            DBCommon.db.ExecuteSql(insert, new SqlParameter("@p", "PX03"), new SqlParameter("@r", "PX"), new SqlParameter("@b", today), new SqlParameter("@e", today.AddDays(3)));
            // This ten-day-old task is expected to be gone after the tick.
            DBCommon.db.ExecuteSql("insert into t_cm_scale_trans_task(trans_no, sheet_no, valid_date, valid_type) values('PS', 'OLD', @d, '0')", new SqlParameter("@d", today.AddDays(-10)));
            object service = Service();

            // The job runs in the tick whose minute (mod 15) is the service's random offset.
            while (DateTime.Now.Second > 50)
                Thread.Sleep(1000);
            // Setting the offset to the current minute mod 15 makes this tick the one that runs
            // the job; at minute 37, for example, the offset is 7. The wait above keeps the minute
            // from changing before the call.
            ServiceType.GetField("_autoGenerateScaleTaskTime").SetValue(service, DateTime.Now.Minute % 15);
            // The two nulls fill the tick handler's two parameters.
            Call(service, "CheckMemberInfo", null, null);

            DataTable dt = DBCommon.db.GetData("select sheet_no, valid_date, valid_type from t_cm_scale_trans_task order by sheet_no, valid_type");
            // Each row is flattened to text, ordered by sheet_no then valid_type, so the whole
            // table can be compared in one assertion.
            var tasks = dt.Rows.Cast<DataRow>().Select(r => r["sheet_no"] + " " + Convert.ToDateTime(r["valid_date"]).ToString("yyyy-MM-dd HH:mm:ss") + " " + r["valid_type"]).ToArray();
            Assert.Equal(new[]
            {
                "PS01 " + today.ToString("yyyy-MM-dd") + " 00:00:00 0",
                "PS01 " + today.AddDays(3).ToString("yyyy-MM-dd") + " 23:59:59 1",
                "PS02 " + today.ToString("yyyy-MM-dd") + " 08:00:00 0",
                "PS02 " + today.ToString("yyyy-MM-dd") + " 10:00:00 1",
            }, tasks);

            // A second pass adds nothing.
            Call(service, "AutoGenerateScaleTask");
            // Still four rows after AutoGenerateScaleTask runs again, so existing tasks are not
            // written twice.
            Assert.Equal(4, Convert.ToInt32(DBCommon.db.GetSingle("select count(*) from t_cm_scale_trans_task")));
        }

        [Fact]
        public void BranchPrices_AreCompletedForEveryTradingBranch()
        {
            DBCommon.db.ExecuteSql("delete from t_pc_branch_price");
            DBCommon.db.ExecuteSql("delete from t_bd_item_info");
            // Branch 0000 is kept. Branch 0001 (trade_type 1) and 0002 (trade_type 5) are added,
            // and only 0001 appears in the expected prices.
            DBCommon.db.ExecuteSql("delete from t_bd_branch_info where branch_no <> '0000'");
            DBCommon.db.ExecuteSql("insert into t_bd_branch_info(branch_no, trade_type) values('0001', '1')");
            DBCommon.db.ExecuteSql("insert into t_bd_branch_info(branch_no, trade_type) values('0002', '5')");
            DBCommon.db.ExecuteSql("insert into t_bd_item_info(item_no, price, sale_price, vip_price) values('I1', 5, 8, 7)");
            DBCommon.db.ExecuteSql("insert into t_bd_item_info(item_no, price, sale_price, vip_price) values('I2', 2, 3, 3)");
            // Branch 0000 already sells I1 at 9 while the item record says 8. The expected 9 shows
            // that an existing branch price is kept.
            DBCommon.db.ExecuteSql("insert into t_pc_branch_price(branch_no, item_no, price, sale_price) values('0000', 'I1', 5, 9)");
            try
            {
                Call(Service(), "BranchPirceMoify");

                DataTable dt = DBCommon.db.GetData("select branch_no, item_no, sale_price, price_list, sale_flag from t_pc_branch_price order by branch_no, item_no");
                // I2 is added for 0000 at its item sale price of 3, and 0001 gets both items at 8
                // and 3. Branch 0002 gets nothing.
                Assert.Equal(new[] { "0000 I1 9", "0000 I2 3", "0001 I1 8", "0001 I2 3" },
                    dt.Rows.Cast<DataRow>().Select(r => r["branch_no"] + " " + r["item_no"] + " " + Convert.ToDecimal(r["sale_price"]).ToString("0")).ToArray());
                // Rows[1] is 0000/I2, a row the job added, so these are the values it writes for
                // new rows.
                Assert.Equal("111111111", dt.Rows[1]["price_list"]);
                Assert.Equal("0", dt.Rows[1]["sale_flag"]);
            }
            finally
            {
                // Only the extra branches are removed; price and item rows are cleared by the next
                // run's deletes.
                DBCommon.db.ExecuteSql("delete from t_bd_branch_info where branch_no <> '0000'");
            }
        }

        [Fact]
        public void CloudTick_PushesLevelChangesAndKeepsTheBreakpoint()
        {
            SetSystem("cloud_MerchantId", MerchantId);
            SetSystem("cloud_PrivateSecretKey", Key);
            SetSystem("cloud_PrivateSecretOffset", Iv);
            SetSystem("UploadVipLevelBreak", null);
            SetSystem("Cloud_VipLevelUploadTime", "1");
            DBCommon.db.ExecuteSql("delete from t_rm_vip_updown_record");
            DBCommon.db.ExecuteSql("delete from t_rm_yunvip_operrecord");
            DBCommon.db.ExecuteSql("insert into t_rm_vip_updown_record(card_id, card_no, branch_no, old_level, new_level) values('C1', '1', '0000', '02', '01')");
            DBCommon.db.ExecuteSql("insert into t_rm_vip_updown_record(card_id, card_no, branch_no, old_level, new_level) values('C2', '2', '0000', '03', '02')");
            // The highest record id is what the breakpoint must hold once both records are pushed.
            int lastId = Convert.ToInt32(DBCommon.db.GetSingle("select max(id) from t_rm_vip_updown_record"));
            try
            {
                using (var cloud = new CloudMemberStandIn())
                {
                    // A returnCode of 1000 answers each call, and one request is expected per
                    // level-change record.
                    cloud.Replies["/basic-program/user-service/app/memberinfo/updateCardLevel"] = "{\"returnCode\":1000}";
                    object service = Service();
                    // The two nulls fill the cloud tick handler's parameters.
                    Call(service, "CloudMemberInfo", null, null);

                    Assert.Equal(2, cloud.Requested.Count(p => p.EndsWith("updateCardLevel")));
                    Assert.Contains("\"merchantId\":88", cloud.Posted.First());
                    Assert.Equal(lastId.ToString(), DBCommon.GetSystemValue_Service("UploadVipLevelBreak", "0"));

                    // A refused upload stops the pass and leaves the breakpoint where it was.
                    DBCommon.db.ExecuteSql("insert into t_rm_vip_updown_record(card_id, card_no, branch_no, old_level, new_level) values('C3', '3', '0000', '02', '01')");
                    // The 1001 reply is the refusal. Record C3, inserted above, is meant to stay
                    // unsent, so the breakpoint keeps its value.
                    cloud.Replies["/basic-program/user-service/app/memberinfo/updateCardLevel"] = "{\"returnCode\":1001,\"message\":\"no\"}";
                    Call(service, "UploadVipLevel");
                    Assert.Equal(lastId.ToString(), DBCommon.GetSystemValue_Service("UploadVipLevelBreak", "0"));
                }
            }
            finally
            {
                foreach (string id in new[] { "cloud_MerchantId", "cloud_PrivateSecretKey", "cloud_PrivateSecretOffset", "UploadVipLevelBreak", "Cloud_VipLevelUploadTime" })
                    SetSystem(id, null);
                // cloud_MerchantId is a public static field on the service, so deleting the
                // setting does not reset it.
                ServiceType.GetField("cloud_MerchantId").SetValue(null, string.Empty);
            }
        }

        [Fact]
        public void FailedPointOrders_AreRetriedByType()
        {
            SetSystem("cloud_MerchantId", MerchantId);
            SetSystem("cloud_PrivateSecretKey", Key);
            SetSystem("cloud_PrivateSecretOffset", Iv);
            DBCommon.db.ExecuteSql("delete from t_rm_yunvip_operrecord");
            // Both orders share card C1, value 10 and amount 100, and both start with oper_status
            // 0; only flow_no and oper_type differ.
            string insert = "insert into t_rm_yunvip_operrecord(card_id, flow_no, oper_type, oper_status, oper_value, pay_amount, branch_no, oper_id) values('C1', @f, @t, '0', 10, 100, '0000', '1001')";
            DBCommon.db.ExecuteSql(insert, new SqlParameter("@f", "F0"), new SqlParameter("@t", "0"));
            DBCommon.db.ExecuteSql(insert, new SqlParameter("@f", "F3"), new SqlParameter("@t", "3"));
            try
            {
                using (var cloud = new CloudMemberStandIn())
                {
                    // Saved but not confirmed: the order moves to type 2 (confirm only) and stays open.
                    cloud.Replies[CloudConfig.VIP_SAVE_CONSUME_ORDER] = "{\"returnCode\":1000,\"dataInfo\":{}}";
                    // With the save accepted and the confirm refused, F0 is expected at type 2
                    // with status still 0, while F3 ends with status 3.
                    cloud.Replies[CloudConfig.VIP_CONFIRM_CONSUME_ORDER] = "{\"returnCode\":1001,\"message\":\"busy\"}";
                    Call(Service(), "VipSettleErrorOrder");

                    DataTable dt = DBCommon.db.GetData("select flow_no, oper_type, oper_status from t_rm_yunvip_operrecord order by flow_no");
                    Assert.Equal(new[] { "F0 2 0", "F3 3 3" }, dt.Rows.Cast<DataRow>().Select(r => r["flow_no"] + " " + r["oper_type"] + " " + r["oper_status"]).ToArray());

                    // The next pass only confirms it.
                    cloud.Replies[CloudConfig.VIP_CONFIRM_CONSUME_ORDER] = "{\"returnCode\":1000,\"dataInfo\":{}}";
                    // A fresh service runs the second pass. F0 reaches status 1 while the save
                    // endpoint still shows a single call overall, so a type 2 order is only
                    // confirmed.
                    Call(Service(), "VipSettleErrorOrder");
                    Assert.Equal("1", DBCommon.db.GetSingle("select oper_status from t_rm_yunvip_operrecord where flow_no = 'F0'").ToString());
                    Assert.Equal(1, cloud.Requested.Count(p => p == CloudConfig.VIP_SAVE_CONSUME_ORDER));
                }
            }
            finally
            {
                foreach (string id in new[] { "cloud_MerchantId", "cloud_PrivateSecretKey", "cloud_PrivateSecretOffset" })
                    SetSystem(id, null);
                ServiceType.GetField("cloud_MerchantId").SetValue(null, string.Empty);
            }
        }
    }
}
