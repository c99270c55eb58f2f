/*
 * Runs the monitor jobs that call the database's stored procedures. Each test seeds members, sales
 * and settings through small SQL helpers, then builds a stopped service and sets the instance time
 * fields the job compares against. It then calls the public job method and reads the written rows
 * back. Exec and Query bind their arguments by position as @p0, @p1 and so on, so the SQL text
 * must use those names. Both test classes share the database and the service's static fields, and
 * both sit in one xUnit collection, so they never run in parallel. Most tests add rows under their
 * own card and item prefixes instead of clearing tables.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using EVMETOR.Common;
using Enterprise.Tests.Shared;
using Xunit;

namespace EVMETOR.eShop.Monitor.Tests
{
    /// <summary>
    /// The monitor's timed jobs that run the database's own procedures (db/CalteNo/004_procedures.sql) on the SQL
    /// Server stand-in: each job is run as the tick runs it, with its setting and time matched, and the rows the
    /// procedure writes are read back.
    /// </summary>
    [Collection("CloudMember")]
    public class ProcedureJobTests
    {
        private static readonly Type ServiceType = Type.GetType("EVMETOR.eShop.Monitor.AutoCheckService, EVMETOR.eShop.Monitor", true);

        /// <summary>
        /// Both classes point DBCommon at the CalteNo database, so it makes no difference which of
        /// them initializes first.
        /// </summary>
        static ProcedureJobTests()
        {
            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["DBCommon"];
            FieldInfo readOnly = typeof(ConfigurationElement).GetField("readOnly", BindingFlags.Instance | BindingFlags.NonPublic)
                ?? typeof(ConfigurationElement).GetField("_bReadOnly", BindingFlags.Instance | BindingFlags.NonPublic);
            readOnly.SetValue(setting, false);
            setting.ConnectionString = SqlServerStandIn.Shared.ConnectionString("CalteNo");
        }

        /// <summary>
        /// fieldValues is read as name/value pairs set on the new instance after OnStop; for
        /// example, Service("_saleManCoputTime", "04/00") sets one field. An odd count throws
        /// IndexOutOfRangeException on the missing value.
        /// </summary>
        private static object Service(params string[] fieldValues)
        {
            object service = Activator.CreateInstance(ServiceType);
            ServiceType.GetMethod("OnStop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, null);
            for (int i = 0; i < fieldValues.Length; i += 2)
                ServiceType.GetField(fieldValues[i]).SetValue(service, fieldValues[i + 1]);
            return service;
        }

        private static void Call(object service, string method, params object[] args)
        {
            // GetMethod(name) finds public methods only, so every job called here must be public.
            ServiceType.GetMethod(method).Invoke(service, args);
        }

        private static void Exec(string sql, params object[] args)
        {
            // A value can be used twice in the SQL, as Member does with @p0 for both card_id and
            // card_no.
            DBCommon.db.ExecuteSql(sql, args.Select((a, i) => new SqlParameter("@p" + i, a)).ToArray());
        }

        private static DataTable Query(string sql, params object[] args)
        {
            return DBCommon.db.GetData(sql, args.Select((a, i) => new SqlParameter("@p" + i, a)).ToArray());
        }

        /// <summary>
        /// Unlike the helper in MonitorServiceTests, this one always inserts a row after the
        /// delete.
        /// </summary>
        private static void SetSystem(string id, string value)
        {
            Exec("delete from t_sys_system where sys_var_id = @p0", id);
            Exec("insert into t_sys_system(sys_var_id, sys_var_value) values(@p0, @p1)", id, value);
        }

        private static void SetRebate(string id, string value)
        {
            // Rebate settings are kept per branch. Here they are all written for branch 0000,
            // dated 30 days back.
            Exec("delete from t_vip_rebate_system_set where sys_var_id = @p0 and branch_no = '0000'", id);
            Exec("insert into t_vip_rebate_system_set(sys_var_id, branch_no, sys_var_value, oper_date) values(@p0, '0000', @p1, @p2)", id, value, DateTime.Today.AddDays(-30));
        }

        private static void Member(string cardId, string cardType, decimal acc, string fatherCard = null)
        {
            // Every member starts with status 0 at branch 0000 and a residual_amt of
            // SIString.SaveEncrypt("100"). A null father card is sent as DBNull.Value, because
            // ADO.NET does not send a parameter whose Value is null.
            Exec("insert into t_rm_vip_info(card_id, card_no, card_type, card_status, branch_no, acc_num, residual_amt, father_card) values(@p0, @p0, @p1, '0', '0000', @p2, @p3, @p4)",
                cardId, cardType, acc, SIString.SaveEncrypt("100"), (object)fatherCard ?? DBNull.Value);
        }

        private static void Sale(string flowNo, string cardId, string itemNo, decimal qty, decimal money, DateTime when, string saleMan = "", string sellWay = "A")
        {
            // All sales go to branch 0000 with com_no and flow_id 1. sell_way defaults to A; B
            // marks a sale that the commission and day-sum results subtract or count as returned.
            Exec("insert into t_rm_saleflow(com_no, flow_no, flow_id, branch_no, item_no, sale_qnty, sale_money, sell_way, card_id, sale_man, oper_date) values(1, @p0, 1, '0000', @p1, @p2, @p3, @p4, @p5, @p6, @p7)",
                flowNo, itemNo, qty, money, sellWay, cardId, saleMan, when);
        }

        [Fact]
        public void SaleRebates_AreComputedPerSaleAndPutOnTheCard()
        {
            // The current hour goes into the settings and the service field alike, so the job's
            // time check matches whenever the test runs.
            string hour = DateTime.Now.Hour.ToString();
            SetRebate("sale_vip_rebate", "1");
            SetRebate("compute_time", hour);
            SetRebate("rebate_time", "1");
            SetRebate("compute_date", hour);
            Exec("delete from t_vip_rebate_plan_master");
            // Plan RB1 gives reward_ratio 5 with max_rebate 6. A sale of 80 gives 4, and 300 gives
            // 15, capped to 6, which matches the expected rows.
            Exec("insert into t_vip_rebate_plan_master(plan_no, approve_flag, reward_ratio, max_rebate, vip_type, begin_date, end_date, confirm_date) values('RB1', '1', 5, 6, '01,02', @p0, @p1, @p0)",
                DateTime.Today.AddDays(-1), DateTime.Today.AddDays(2));
            Member("RB01", "01", 0);
            Sale("RBS1", "RB01", "RBI1", 1, 80, DateTime.Now);
            Sale("RBS2", "RB01", "RBI1", 2, 300, DateTime.Now);
            foreach (string flowNo in new[] { "RBS1", "RBS2" })
                Exec("insert into t_rm_vip_acclist(card_id, branch_no, flow_no, db_flag, acc_num, oper_des, oper_type, ope_date) values('RB01', '0000', @p0, 1, 10, '会员消费积分', '2', @p1)", flowNo, DateTime.Now);
            object service = Service("_vipSaleRebateComputTime", hour);

            // The computation is expected to write one row per sale, each waiting with status 0.
            Call(service, "VipReateComput");

            DataTable computed = Query("select flow_no, rebate_amt, rebate_status from t_vip_rebate_sale_compute where card_id = 'RB01' order by flow_no");
            Assert.Equal(new[] { "RBS1 4 0", "RBS2 6 0" },
                computed.Rows.Cast<DataRow>().Select(r => r["flow_no"] + " " + Convert.ToDecimal(r["rebate_amt"]).ToString("0.##") + " " + r["rebate_status"]).ToArray());

            // The save credits the waiting rebates: 4 + 6 = 10 as consum_amt, and the stored
            // balance of 100 becomes 110.
            Call(service, "VipReateSave");

            DataTable flow = Query("select consum_amt, remain_amt, oper_type from t_rm_vip_savelist where card_id = 'RB01'");
            Assert.Equal(10m, Convert.ToDecimal(flow.Rows[0]["consum_amt"]));
            Assert.Equal(110m, Convert.ToDecimal(flow.Rows[0]["remain_amt"]));
            string stored = Convert.ToString(DBCommon.db.GetSingle("select residual_amt from t_rm_vip_info where card_id = 'RB01'"));
            Assert.Equal(SIString.SaveEncrypt("110"), stored);
            Assert.Equal(0, Convert.ToInt32(DBCommon.db.GetSingle("select count(*) from t_vip_rebate_sale_compute where card_id = 'RB01' and rebate_status = '0'")));
        }

        [Fact]
        public void SaleRebates_ArePutOnTheCardsOfEveryWaitingMember()
        {
            string hour = DateTime.Now.Hour.ToString();
            SetRebate("rebate_time", "1");
            SetRebate("compute_date", hour);
            // Waiting rows left by other tests are removed so the save sees only these two cards.
            Exec("delete from t_vip_rebate_sale_compute where rebate_status = '0'");
            foreach (string card in new[] { "RV01", "RV02" })
            {
                Member(card, "01", 0);
                Exec("insert into t_vip_rebate_sale_compute(flow_no, branch_no, card_id, rebate_amt, rebate_status, oper_date) values(@p0, '0000', @p0, 5, '0', @p1)", card, DateTime.Now);
            }

            // A single save call must clear the waiting rows of both members.
            Call(Service("_vipSaleRebateComputTime", hour), "VipReateSave");

            Assert.Equal(0, Convert.ToInt32(DBCommon.db.GetSingle("select count(*) from t_vip_rebate_sale_compute where card_id in ('RV01', 'RV02') and rebate_status = '0'")));
        }

        [Fact]
        public void SalesmenCommission_IsComputedOnYesterdaysSales()
        {
            // Item DDI1 has item_rate 3 at branch 0000.
            Exec("insert into t_bd_deduct_item_set(branch_no, item_no, item_rate) values('0000', 'DDI1', 3)");
            Sale("DDS1", "", "DDI1", 2, 200, DateTime.Today.AddDays(-1).AddHours(10), "D01");
            Sale("DDS2", "", "DDI1", 1, 50, DateTime.Today.AddDays(-1).AddHours(11), "D01", "B");
            // DDS3 is dated today and is not counted. DDS1 (200) minus the B sale DDS2 (50) gives
            // 150, and 150 × 3% = 4.5.
            Sale("DDS3", "", "DDI1", 1, 70, DateTime.Today.AddHours(1), "D01");
            SetSystem("SaleManComputTime", "1/04/00");

            // The field value matches the time part of the setting written above.
            Call(Service("_saleManCoputTime", "04/00"), "SaleManDeductComput");

            DataTable result = Query("select deduct_no, sale_amt, deduct_rate, deduct_amt from t_bd_deduct_result where sale_id = 'D01' and item_no = 'DDI1'");
            Assert.Equal(1, result.Rows.Count);
            // The deduction number is AUTO followed by yesterday as yyyyMMdd.
            Assert.Equal("AUTO" + DateTime.Today.AddDays(-1).ToString("yyyyMMdd"), result.Rows[0]["deduct_no"]);
            Assert.Equal(150m, Convert.ToDecimal(result.Rows[0]["sale_amt"]));
            Assert.Equal(4.5m, Convert.ToDecimal(result.Rows[0]["deduct_amt"]));
        }

        [Fact]
        public void ReferralCommission_GoesToTheMembersReferrers()
        {
            // The CalteNo edition computes yesterday's sales.
            Exec("delete from t_vip_fa_plan_master");
            // Plan FA1 has deduct_rate1 10 and deduct_rate2 2, with an empty vip_type.
            Exec("insert into t_vip_fa_plan_master(plan_no, approve_flag, deduct_rate1, deduct_rate2, vip_type, begin_date, end_date) values('FA1', '1', 10, 2, '', @p0, @p1)",
                DateTime.Today.AddDays(-5), DateTime.Today.AddDays(5));
            Member("FA00", "01", 0);
            Member("FA01", "01", 0, "FA00");
            // FA02's father card is FA01, whose father card is FA00, giving two referrers above
            // the buyer.
            Member("FA02", "01", 0, "FA01");
            Sale("FAS1", "FA02", "FAI1", 1, 120, DateTime.Today.AddDays(-1).AddHours(9));
            SetSystem("FXComputTime", "1/00/00");

            object service = Service("_vipFxRotaltyComputTime", "00/00");
            // The job runs twice, yet one row per referrer is expected, so a second run adds no
            // duplicates.
            Call(service, "VipRoyaltyComput");
            Call(service, "VipRoyaltyComput");

            DataTable result = Query("select referer_id, deduct_amt, fa_status from t_vip_fa_plan_result where flow_no = 'FAS1' order by referer_id");
            // FA01 gets 120 × 10% = 12 and FA00 gets 120 × 2% = 2.4.
            Assert.Equal(new[] { "FA00 2.4 0", "FA01 12 0" },
                result.Rows.Cast<DataRow>().Select(r => r["referer_id"] + " " + Convert.ToDecimal(r["deduct_amt"]).ToString("0.##") + " " + r["fa_status"]).ToArray());
        }

        [Fact]
        public void ExpiredPoints_AreClearedBeyondThoseEarnedInTheMonthsSet()
        {
            Member("AC01", "01", 500);
            // AC01 holds 500 points: 120 earned two months ago and 380 earned fourteen months ago.
            Exec("insert into t_rm_vip_acclist(card_id, flow_no, db_flag, acc_num, ope_date) values('AC01', 'ACF1', 1, 120, @p0)", DateTime.Now.AddMonths(-2));
            Exec("insert into t_rm_vip_acclist(card_id, flow_no, db_flag, acc_num, ope_date) values('AC01', 'ACF0', 1, 380, @p0)", DateTime.Now.AddMonths(-14));
            // With 12 months set, only the fourteen-month-old 380 is cleared: 500 − 380 = 120
            // remain, and a db_flag -1 row records 380 cleared with 120 left.
            SetSystem("auto_clear_acc", "1_12");

            Call(Service(), "AutoAccClear");

            Assert.Equal(120m, Convert.ToDecimal(DBCommon.db.GetSingle("select acc_num from t_rm_vip_info where card_id = 'AC01'")));
            DataTable cleared = Query("select acc_num, remain_acc from t_rm_vip_acclist where card_id = 'AC01' and db_flag = -1");
            Assert.Equal(380m, Convert.ToDecimal(cleared.Rows[0]["acc_num"]));
            Assert.Equal(120m, Convert.ToDecimal(cleared.Rows[0]["remain_acc"]));
        }

        [Fact]
        public void ExpiredPlusMembership_StopsAndTheCardGoesBackToItsType()
        {
            Member("PD01", "05", 0);
            // PD01 was raised from 01 to 05 forty days ago, and its plus period ended yesterday.
            Exec("insert into t_rm_vip_updown_record(card_id, old_level, new_level, oper_date) values('PD01', '01', '05', @p0)", DateTime.Now.AddDays(-40));
            Exec("insert into t_rm_vip_plusinfo(plus_no, card_id, start_date, end_date, stop_flag) values('PL1', 'PD01', @p0, @p1, '0')", DateTime.Now.AddDays(-40), DateTime.Now.AddDays(-1));
            Member("PD02", "05", 0);
            Exec("insert into t_rm_vip_updown_record(card_id, old_level, new_level, oper_date) values('PD02', '01', '05', @p0)", DateTime.Now.AddDays(-5));
            // PD02's plus period runs 25 more days, so it is expected to stay at 05.
            Exec("insert into t_rm_vip_plusinfo(plus_no, card_id, start_date, end_date, stop_flag) values('PL1', 'PD02', @p0, @p1, '0')", DateTime.Now.AddDays(-5), DateTime.Now.AddDays(25));
            SetSystem("plus_auto_vip_type", "1/1");
            // The static field is reset so a value left by an earlier run does not carry into this
            // one.
            ServiceType.GetField("_plusDowngradeCount").SetValue(null, 0);

            Call(Service(), "PlusVipAutoDowngrade");

            Assert.Equal("01", DBCommon.db.GetSingle("select card_type from t_rm_vip_info where card_id = 'PD01'"));
            Assert.Equal("05", DBCommon.db.GetSingle("select card_type from t_rm_vip_info where card_id = 'PD02'"));
            Assert.Equal("1", DBCommon.db.GetSingle("select stop_flag from t_rm_vip_plusinfo where card_id = 'PD01'"));
            // Newest record first: the job is expected to log the 05-to-01 change it made.
            DataTable pushed = Query("select old_level, new_level from t_rm_vip_updown_record where card_id = 'PD01' order by id desc");
            Assert.Equal("05", pushed.Rows[0]["old_level"]);
            Assert.Equal("01", pushed.Rows[0]["new_level"]);
        }

        [Fact]
        public void LateTillUploads_AreSummedAgainIntoTheDaySums()
        {
            string yesterday = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
            // Yesterday's day sum starts with so_qty 4, pos_qty 1 and pos_amt 10.
            Exec("insert into t_da_jxc_daysum(branch_no, item_no, oper_date, so_qty, pos_qty, pos_amt) values('0000', 'JXI1', @p0, 4, 1, 10)", yesterday);
            Sale("JXS1", "", "JXI1", 1, 10, DateTime.Today.AddDays(-1).AddHours(9));
            // Yesterday's two sales total 3 units and 30. These replace the stored 1 and 10 rather
            // than adding to them, while so_qty stays 4.
            Sale("JXS2", "", "JXI1", 2, 20, DateTime.Today.AddDays(-1).AddHours(20));
            // Today's B sale is expected as a separate row for today with pos_ret_qty 1.
            Sale("JXS3", "", "JXI1", 1, 10, DateTime.Today.AddHours(1), "", "B");
            // This queue row is expected to have runflag 1 after the job.
            Exec("insert into t_sys_modifydaysum(branch_no, item_no, oper_date, runflag) values('0000', 'JXI1', @p0, '0')", yesterday);
            // The switch is read from the settings when the service is made; the job runs when it is on.
            object service = Service();
            // The field is static and shared with other tests, so it is turned off again in
            // finally.
            ServiceType.GetField("_autoJXCDaySum").SetValue(null, true);
            try
            {
                Call(service, "JXCDaySumMoify");
            }
            finally
            {
                ServiceType.GetField("_autoJXCDaySum").SetValue(null, false);
            }

            DataTable sums = Query("select oper_date, so_qty, pos_qty, pos_amt, pos_ret_qty from t_da_jxc_daysum where item_no = 'JXI1' order by oper_date");
            Assert.Equal(new[] { yesterday + " 4 3 30 0", DateTime.Today.ToString("yyyy-MM-dd") + " 0 0 0 1" },
                sums.Rows.Cast<DataRow>().Select(r => r["oper_date"] + " " + Convert.ToDecimal(r["so_qty"]).ToString("0") + " " + Convert.ToDecimal(r["pos_qty"]).ToString("0")
                    + " " + Convert.ToDecimal(r["pos_amt"]).ToString("0") + " " + Convert.ToDecimal(r["pos_ret_qty"]).ToString("0")).ToArray());
            Assert.Equal("1", DBCommon.db.GetSingle("select runflag from t_sys_modifydaysum where item_no = 'JXI1'"));
        }

        [Fact]
        public void MemberGroupsSalesmenAndTheirResults_AreComputedAtTheirTimes()
        {
            Exec("insert into t_vip_marketing_group_master(group_name) values('MG')");
            // The new group's number is read back as the highest flow_id.
            decimal group = Convert.ToDecimal(DBCommon.db.GetSingle("select max(flow_id) from t_vip_marketing_group_master"));
            Exec("insert into t_vip_marketing_group_detail(group_no, filter_no, value_list) values(@p0, 'card_type', 'G7')", group);
            // The group takes card type G7 with at least 100 points: MG01 (G7, 150) qualifies,
            // MG02 has too few points and MG03 has the wrong type.
            Exec("insert into t_vip_marketing_group_detail(group_no, filter_no, value_num_from) values(@p0, 'acc_num', 100)", group);
            Member("MG01", "G7", 150);
            Member("MG02", "G7", 50);
            Member("MG03", "01", 150);
            Sale("MGS1", "MG01", "MGI1", 1, 10, DateTime.Now.AddDays(-3), "M01");
            // MG01's latest sale is by M02, so M02 is expected to become its salesman and to
            // appear in the allocation flow.
            Sale("MGS2", "MG01", "MGI1", 1, 10, DateTime.Now.AddDays(-1), "M02");
            SetSystem("group_compute_task", "1/03/30");
            object service = Service();

            // Each time argument matches its setting, so both tasks run on this call.
            Call(service, "VipGroupComputeTask", "03/30");
            Call(service, "VipSaleManAssignTask", "00/00");

            Assert.Equal(1, Convert.ToInt32(DBCommon.db.GetSingle("select vip_count from t_vip_marketing_group_vip where group_no = @p0", new SqlParameter("@p0", group))));
            Assert.Equal("M02", DBCommon.db.GetSingle("select sale_id from t_rm_vip_info where card_id = 'MG01'"));
            Assert.Equal("M02", DBCommon.db.GetSingle("select new_oper_id from t_vip_allocation_flow where card_id = 'MG01'"));

            // The salesmen's month results then count the sales of the members they now hold.
            Exec("insert into t_rm_saleman(sale_id, sale_name, branch_no) values('M02', 'M02', '0000')");
            SetSystem("reward_compute_task", "1/02/00");
            Call(service, "VipRewardComputeTask", "02/00");

            DateTime monthStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            // Only sales on or after the first of the month count, so the expected total is 0, 1
            // or 2. On the 2nd, for example, only the sale one day back counts, giving 1 sale and
            // 10.
            int sales = new[] { DateTime.Now.AddDays(-3), DateTime.Now.AddDays(-1) }.Count(d => d >= monthStart);
            DataTable result = Query("select plan_year, plan_month, sale_qty_r, sale_amt_r from t_vip_saleman_plan_result where sale_id = 'M02'");
            Assert.Equal(DateTime.Today.ToString("yyyy"), result.Rows[0]["plan_year"]);
            Assert.Equal(DateTime.Today.ToString("MM"), result.Rows[0]["plan_month"]);
            Assert.Equal(sales, Convert.ToInt32(result.Rows[0]["sale_qty_r"]));
            Assert.Equal(10m * sales, Convert.ToDecimal(result.Rows[0]["sale_amt_r"]));
        }

        [Fact]
        public void PointsRebate_TurnsPointsIntoAStoredValueInstalment()
        {
            // Card type R9 has rebate_rate 5 and rebate_values 100.
            Exec("insert into t_rm_vip_rebateset(card_type, rebate_rate, rebate_values) values('R9', 5, 100)");
            Member("PR01", "R9", 250);
            Member("PR02", "R9", 80);
            SetSystem("vipacc_rebate_auto", "1/04/00");

            Call(Service("_vipAccRebateComputeTime", "04/00"), "VipAccRebateCompute");

            DataTable due = Query("select card_id, send_amt, send_flag from t_rm_vip_rebate where card_id in ('PR01', 'PR02')");
            Assert.Equal(1, due.Rows.Count);
            Assert.Equal("PR01", due.Rows[0]["card_id"]);
            Assert.Equal(10m, Convert.ToDecimal(due.Rows[0]["send_amt"]));
            Assert.Equal("0", due.Rows[0]["send_flag"]);
            // PR01's 250 points drop to 50, so 200 were used, and 10 is due with send_flag 0.
            // PR02's 80 points produce no row and stay unchanged.
            Assert.Equal(50m, Convert.ToDecimal(DBCommon.db.GetSingle("select acc_num from t_rm_vip_info where card_id = 'PR01'")));
            Assert.Equal(80m, Convert.ToDecimal(DBCommon.db.GetSingle("select acc_num from t_rm_vip_info where card_id = 'PR02'")));
        }
    }
}
