/*
 * Runs the member-marketing and stored-value jobs against eShop5 on the SqlServerStandIn.Shared
 * server, then checks the rows they queue or give out. Each test first seeds members with Member
 * and adds its plan or parameter rows. It then calls a DataOfSqlServer or SendMessageServiceImpl
 * method, sometimes twice, to show that a second run adds nothing. Results are read back with
 * SqlHelper or the same data class.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Enterprise.Tests.Shared;
using EVMETOR.AutoMess.BLL;
using EVMETOR.AutoMess.BusinessService.Brinoria;
using JalviNo.CalteNo.Common;
using Xunit;

namespace EVMETOR.AutoMess.Tests
{
    /// <summary>
    /// The member jobs of AutoSendMsg that run the store database's own procedures and functions
    /// (db/eShop5/090_automess_procedures.sql) on the SQL Server stand-in.
    /// </summary>
    [Collection("AutoMess database")]
    public class MarketingRunTests
    {
        public MarketingRunTests()
        {
            var db = SqlServerStandIn.Shared;
            GlobalVar.ServerName = "127.0.0.1," + db.Port;
            GlobalVar.DataBase = "eShop5";
            GlobalVar.DbLogin = "sa";
            GlobalVar.DbPassword = "x";
        }

        /// <summary>
        /// The card_id also fills card_no and vip_name, and the member started 10 days ago. When
        /// residualAmt is omitted, the column is set to NULL through DBNull.Value.
        /// </summary>
        private static void Member(string cardId, string mobile, string residualAmt = null)
        {
            SqlHelper.ExecuteSql("INSERT INTO t_rm_vip_info (card_id, card_no, card_type, card_status, vip_name, mobile, residual_amt, vip_start_date) "
                + "VALUES (@card_id, @card_id, '01', '0', @card_id, @mobile, @residual_amt, DATEADD(day, -10, GETDATE()))",
                new SqlParameter("@card_id", cardId), new SqlParameter("@mobile", mobile), new SqlParameter("@residual_amt", (object)residualAmt ?? DBNull.Value));
        }

        [Fact]
        public void NormalMarkRun_QueuesThePlanTextOncePerMemberForTheSmsJob()
        {
            Member("NM01", "13800000101");
            Member("NM02", "13800000102");
            // NMP1 is the only plan that is approved, has this send_type, and is dated to cover
            // now, so it is the only one whose text may be queued.
            SqlHelper.ExecuteSql("INSERT INTO t_vip_mk_plan_master (plan_no, approve_flag, send_type, send_content, send_begin_date, send_end_date) "
                + "VALUES ('NMP1', '1', '00010', '会员日全场九折', DATEADD(day, -1, GETDATE()), GETDATE())");
            // a plan that sends no text, and one not approved
            SqlHelper.ExecuteSql("INSERT INTO t_vip_mk_plan_master (plan_no, approve_flag, send_type, send_content, send_begin_date, send_end_date) "
                + "VALUES ('NMP2', '1', '01000', '不发短信', DATEADD(day, -1, GETDATE()), GETDATE())");
            SqlHelper.ExecuteSql("INSERT INTO t_vip_mk_plan_master (plan_no, approve_flag, send_type, send_content, send_begin_date, send_end_date) "
                + "VALUES ('NMP3', '0', '00010', '未审核', DATEADD(day, -1, GETDATE()), GETDATE())");
            // Every plan lists both members, so the filtering must come from the plan rows
            // themselves.
            foreach (string plan in new[] { "NMP1", "NMP2", "NMP3" })
                foreach (string card in new[] { "NM01", "NM02" })
                    SqlHelper.ExecuteSql("INSERT INTO t_vip_mk_plan_vip (plan_no, card_id) VALUES (@p, @c)", new SqlParameter("@p", plan), new SqlParameter("@c", card));

            var dal = new DataOfSqlServer();
            // Running twice and still finding one row per member shows that a repeat run queues no
            // duplicates.
            dal.ExecVipNormalMarkRun();
            dal.ExecVipNormalMarkRun();

            // Only NM cards are kept, because the shared database may hold queued rows from other
            // tests.
            var rows = dal.GetMkSendContent().Rows.Cast<DataRow>().Where(r => ((string)r["card_id"]).StartsWith("NM")).ToList();
            Assert.Equal(new[] { "NM01", "NM02" }, rows.Select(r => (string)r["card_id"]).OrderBy(c => c));
            Assert.All(rows, r => Assert.Equal("NMP1", r["plan_no"]));
            Assert.All(rows, r => Assert.Equal("会员日全场九折", r["mess"]));
            Assert.Equal("13800000101", rows.Single(r => (string)r["card_id"] == "NM01")["mobile"]);
        }

        [Fact]
        public void LsPlanMarkRun_GivesTheCertificatesToMembersWhoUsedEnough()
        {
            Member("LS01", "13800000201");
            Member("LS02", "13800000202");
            // The plan covers the last seven days, and usedcert_num 2 is the count a member must
            // reach.
            SqlHelper.ExecuteSql("INSERT INTO t_vip_ls_plan_master (plan_no, approve_flag, begin_date, end_date, usedcert_num) "
                + "VALUES ('LSP1', '1', DATEADD(day, -7, GETDATE()), GETDATE(), 2)");
            SqlHelper.ExecuteSql("INSERT INTO t_vip_ls_statistics_cert (plan_no, cert_code) VALUES ('LSP1', 'LSA')");
            SqlHelper.ExecuteSql("INSERT INTO t_vip_ls_send_cert (plan_no, cert_code, send_num) VALUES ('LSP1', 'LSB', 2)");
            // LSB is worth 20 and is valid for 30 days; the plan gives send_num 2 of it.
            SqlHelper.ExecuteSql("INSERT INTO t_rm_giftcert_baseinfo (cert_code, cert_type, cert_amt, validity_day) VALUES ('LSB', '1', 20, 30)");
            // LS01 used two counted certificates in the plan's week, LS02 one
            foreach (var used in new[] { "LS01", "LS01", "LS02" }.Select((c, i) => new { c, i }))
                SqlHelper.ExecuteSql("INSERT INTO t_rm_gift_certificate (giftcert_no, cert_code, card_id, status, pay_date) VALUES (@no, 'LSA', @c, '2', DATEADD(day, -1, GETDATE()))",
                    new SqlParameter("@no", "LSU" + used.i), new SqlParameter("@c", used.c));

            var dal = new DataOfSqlServer();
            // A second run must not give again: the count stays at the two LSB certificates for
            // LS01.
            dal.ExecVipLsMarkRun();
            dal.ExecVipLsMarkRun();

            DataTable given = SqlHelper.Query2("SELECT card_id, cert_code, gift_money, status, end_date FROM t_rm_gift_certificate WHERE plan_no = 'LSP1'");
            Assert.Equal(2, given.Rows.Count);
            Assert.All(given.Rows.Cast<DataRow>(), r =>
            {
                Assert.Equal("LS01", r["card_id"]);
                Assert.Equal("LSB", r["cert_code"]);
                Assert.Equal(20m, Convert.ToDecimal(r["gift_money"]));
                Assert.Equal("1", r["status"]);
                // Adding one day to the end date must give today plus 30, so the end date is today
                // plus 29.
                Assert.Equal(DateTime.Today.AddDays(30), Convert.ToDateTime(r["end_date"]).Date.AddDays(1));
            });
        }

        [Fact]
        public void StoredPlanExpiryReminder_SwitchedOff_QueuesNothing()
        {
            Member("SE01", "13800000401");
            SqlHelper.ExecuteSql("INSERT INTO t_rm_vip_storedinfo (server_no, server_name, stored_flag, begin_flag) VALUES ('SEP1', '洗车10次', '1', '0')");
            // The stored service expires tomorrow with 5 of 10 uses left, so it would qualify if
            // the reminder were on.
            SqlHelper.ExecuteSql("INSERT INTO t_rm_vip_stored (sheet_no, card_id, server_no, tot_num, ret_num, valid_date) VALUES ('SES1', 'SE01', 'SEP1', 10, 5, DATEADD(day, 1, GETDATE()))");
            // The first field of the parameter is "0", the switched-off setting this test checks.
            Assert.True(SIGfunc.SetMessSysParm("stored_expire_warn", "0/3/您的#stored_name即将到期"));
            string sendType = GlobalVar.SendType;
            // SendType is changed only for this call. The finally block restores it and clears the
            // parameter even if the call throws.
            GlobalVar.SendType = "1";
            try
            {
                new SendMessageServiceImpl().VipStoredExpireWarn();
            }
            finally
            {
                GlobalVar.SendType = sendType;
                SIGfunc.SetMessSysParm("stored_expire_warn", "");
            }
            // flow_no holds the stored sheet number, so no row for SES1 means nothing was queued
            // for that member.
            Assert.Equal(0, SqlHelper.Query2("SELECT flow_no FROM mess_t_vip_message WHERE flow_no = 'SES1'").Rows.Count);
        }

        [Fact]
        public void StoredBalanceNotice_ListsMembersWhoseEncodedBalanceIsAtMostTheLimit()
        {
            // Only card types with saving_flag '1' take part, so both members are moved to type
            // SV.
            SqlHelper.ExecuteSql("INSERT INTO t_rm_vip_type (type_id, type_name, saving_flag) VALUES ('SV', '储值卡', '1')");
            // residual_amt is stored encrypted by AmtDeEncrypt.Encrypt. With a limit of 50, 45.5
            // must be listed and 120 must not.
            Member("SB01", "13800000301", AmtDeEncrypt.Encrypt("45.5"));
            Member("SB02", "13800000302", AmtDeEncrypt.Encrypt("120"));
            SqlHelper.ExecuteSql("UPDATE t_rm_vip_info SET card_type = 'SV' WHERE card_id IN ('SB01', 'SB02')");

            var cards = new DataOfSqlServer().GetVipSaveScore(50).Rows.Cast<DataRow>().Select(r => (string)r["card_id"]).ToList();
            Assert.Contains("SB01", cards);
            Assert.DoesNotContain("SB02", cards);
        }
    }
}
