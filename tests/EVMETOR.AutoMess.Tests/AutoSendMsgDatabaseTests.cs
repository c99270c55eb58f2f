/*
 * Each test points GlobalVar's connection settings at the shared SQL Server instance, seeds rows
 * with SqlHelper and runs a job of the AutoSendMsg program or of its DataOfSqlServer layer. Tests
 * that send an SMS start a local HttpListener and save its address and an account as system
 * settings, so the program's own HTTP request arrives in the test. The listener's task returns the
 * query string it received, which is decoded and checked field by field. GlobalVar is static, so
 * any value a test changes is put back in a finally block. Field, Call and CloseMessages come from
 * AutoSendMsgJobTests through using static.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using Enterprise.Tests.Shared;
using EVMETOR.AutoMess.BLL;
using Xunit;
using static EVMETOR.AutoMess.Tests.AutoSendMsgJobTests;

namespace EVMETOR.AutoMess.Tests
{
    /// <summary>
    /// Jobs of the AutoSendMsg window against the SQL Server stand-in (database eShop5, db/eShop5/*.sql).
    /// The SMS gateway is an HTTP listener on this machine, named in the gateway address setting.
    /// </summary>
    [Collection("AutoMess database")]
    public class AutoSendMsgDatabaseTests
    {
        public AutoSendMsgDatabaseTests()
        {
            var db = SqlServerStandIn.Shared;
            GlobalVar.ServerName = "127.0.0.1," + db.Port;
            GlobalVar.DataBase = "eShop5";
            GlobalVar.DbLogin = "sa";
            GlobalVar.DbPassword = "x";
        }

        /// <summary>
        /// Starts listener as an SMS gateway on this machine that answers one SMS (the task's result is its query)
        /// and stores it as the shop's 吉信通 account, as the settings screen stores it.
        /// </summary>
        private static Task<string> Gateway(HttpListener listener)
        {
            // Random.Next's upper bound is exclusive, so the port is between 20000 and 39999.
            int port = new Random().Next(20000, 40000);
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            // GetContext blocks on a pool thread until the first request arrives; only that one
            // request is answered.
            Task<string> gateway = Task.Run(() =>
            {
                var ctx = listener.GetContext();
                // The query is returned raw, without its leading '?', so the test can decode it
                // with the matching code page.
                string query = ctx.Request.Url.Query.TrimStart('?');
                // The fixed reply the program is expected to read as a successful send.
                byte[] body = Encoding.ASCII.GetBytes("000/Send:1/Consumption:.1/Tmoney:9.9/sid:1");
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
                return query;
            });
            // The settings are written after the listener has started; the address ends in '?' so
            // that the program can append its query to it.
            Assert.True(SIGfunc.SetSysParm("mess_supplier", "吉信通"));
            Assert.True(SIGfunc.SetSysParm("link_net_ref", "http://127.0.0.1:" + port + "/sys_port/gateway/?"));
            Assert.True(SIGfunc.SetSysParm("link_net_user", "shop01"));
            Assert.True(SIGfunc.SetSysParm("link_net_pass", "pw01"));
            return gateway;
        }

        [Fact]
        public void TestSms_GoesToTheConfiguredGatewayWithSignature()
        {
            var listener = new HttpListener();
            try
            {
                Task<string> gateway = Gateway(listener);

                using (var frm = new AutoSendMsg())
                {
                    Field<TextBox>(frm, "txtNoteTitle").Text = "测试";
                    Field<TextBox>(frm, "txtNotePhone").Text = "13800000001";
                    Field<TextBox>(frm, "txtNoteContent").Text = "测试短信";
                    // btnSend_Click is run by reflection; CloseMessages closes the result message
                    // and returns its text.
                    var shown = CloseMessages(frm, () => Call(frm, "btnSend_Click", frm, EventArgs.Empty));
                    Assert.Single(shown);
                    Assert.Contains("短信发送成功！", shown[0]);
                }
                // Waits up to five seconds for the listener to receive the request; after that,
                // Result holds the raw query.
                Assert.True(gateway.Wait(5000));
                // The program sends the Chinese text URL-encoded as GB2312, so the query is
                // decoded with that same code page.
                NameValueCollection sent = HttpUtility.ParseQueryString(gateway.Result, Encoding.GetEncoding("gb2312"));
                Assert.Equal("shop01", sent["id"]);
                Assert.Equal("13800000001", sent["to"]);
                // The content comes back with the shop signature "[门店]" appended to the typed
                // text.
                Assert.Equal("测试短信[门店]", sent["content"]);
            }
            finally
            {
                // Closing the listener releases the port and ends a GetContext that is still
                // waiting if no request arrived.
                listener.Close();
            }
        }

        [Fact]
        public void TemplatePicker_NewPhraseIsListedAndPickedIntoTheRule()
        {
            using (var picker = new frmSelectMsg())
            {
                string picked = null;
                // DataArrivalEvent hands back the text of the phrase chosen with OK.
                picker.DataArrivalEvent += msg => picked = msg;
                // The list is loaded before the new phrase is added; the asserts expect the saved
                // phrase to appear in the grid without another load.
                picker.GetMsgList();

                using (var edit = new frmEditMsg { EditMode = "New", Owner = picker })
                {
                    Field<TextBox>(edit, "txtTitle").Text = "到店提醒";
                    Field<TextBox>(edit, "txtType").Text = "智慧门店";
                    Field<TextBox>(edit, "txtContent").Text = "#cust，欢迎光临！";
                    Call(edit, "btnSave_Click", edit, EventArgs.Empty);
                }

                var grid = Field<DataGridView>(picker, "dgvDetail");
                var rows = ((DataTable)grid.DataSource).Rows.Cast<DataRow>().ToList();
                // A phrase that already exists in the database is listed alongside the new one.
                Assert.Contains(rows, r => (string)r["mess_title"] == "生日祝福");
                DataRow added = rows.Single(r => (string)r["mess_title"] == "到店提醒");
                Assert.Equal("智慧门店", added["mess_type"]);

                // The picker is shown so the grid has rows to select; the OK handler reads the
                // content of the current row.
                picker.Show();
                grid.CurrentCell = grid.Rows[rows.IndexOf(added)].Cells["mess_content"];
                Call(picker, "btnOK_Click", picker, EventArgs.Empty);
                Assert.Equal("#cust，欢迎光临！", picked);
            }
        }

        [Fact]
        public void PrecisionMarketingTexts_AreReadOnceThePlanColumnIsFound()
        {
            // GetMkSendContent first looks the plan_no column up in sys.all_columns.
            SqlHelper.ExecuteSql("INSERT INTO t_rm_vip_info (card_id, card_no, vip_name, mobile) VALUES (@card_id, @card_id, @name, @mobile)",
                new SqlParameter("@card_id", "MK001"), new SqlParameter("@name", "营销会员"), new SqlParameter("@mobile", "13800000009"));
            // A pending message of type 'M' with a plan number, the kind GetMkSendContent returns
            // with the member's mobile joined in.
            SqlHelper.ExecuteSql("INSERT INTO mess_t_vip_message (mess_type, oper_type, send_flag, branch_no, card_id, mess, plan_no) VALUES ('2', 'M', '0', '0000', @card_id, @mess, @plan_no)",
                new SqlParameter("@card_id", "MK001"), new SqlParameter("@mess", "周末会员日"), new SqlParameter("@plan_no", "PL01"));

            // Filters to MK001, because pending rows from other tests may be present in the shared
            // database.
            DataRow row = new DataOfSqlServer().GetMkSendContent().Rows.Cast<DataRow>().Single(r => (string)r["card_id"] == "MK001");
            Assert.Equal("13800000009", row["mobile"]);
            Assert.Equal("周末会员日", row["mess"]);
            Assert.Equal("PL01", row["plan_no"]);
        }

        [Fact]
        public void OwnerDailyReport_DaySummaryTotalsOnlyToday()
        {
            // eBeauty5 reads the day summary table; yesterday's sales stay out of today's report.
            string appCode = GlobalVar.AppCode;
            // With this app code the report reads from the day summary table.
            GlobalVar.AppCode = "eBeauty5";
            try
            {
                // Yesterday's row (100, 60, 40) and today's row (30, 20, 10): a report from today
                // to today must return 30, 20 and 10, not the sums 130, 80 and 50.
                SqlHelper.ExecuteSql("INSERT INTO t_da_jxc_daysum (branch_no, item_no, oper_date, so_amt, pos_qty, pos_amt, pos_ret_amt, avg_cost_amt, avg_profit_amt) VALUES ('000101', 'DS01', DATEADD(day, -1, GETDATE()), 0, 1, 100, 0, 60, 40)");
                SqlHelper.ExecuteSql("INSERT INTO t_da_jxc_daysum (branch_no, item_no, oper_date, so_amt, pos_qty, pos_amt, pos_ret_amt, avg_cost_amt, avg_profit_amt) VALUES ('000101', 'DS01', GETDATE(), 0, 2, 30, 0, 20, 10)");
                string today = DateTime.Now.ToString("yyyy-MM-dd");

                // The query for branch 0000 must include the rows stored under branch 000101.
                DataRow row = new DataOfSqlServer().GetBranchSaleData(today, today, "0000", "0").Rows[0];
                Assert.Equal(new[] { 30m, 20m, 10m }, new[] { row["so_amt"], row["avg_cost_amt"], row["avg_profit_amt"] }.Select(Convert.ToDecimal));
            }
            finally
            {
                GlobalVar.AppCode = appCode;
            }
        }

        /// <summary>
        /// The use-day reminder of AutoSendMsg.OtherSendSettings.cs, run as the member timer runs it (SendMessageToCustomerPart with the
        /// settings rows GetMessageInfoAuto and GetMessageInfo give).
        /// </summary>
        [Fact]
        public void VipUseDayReminder_SendsTheSmsAndRecordsTheReminder()
        {
            // An active member (card_status '0') whose mobile is the number the reminder goes to.
            SqlHelper.ExecuteSql("INSERT INTO t_rm_vip_info (card_id, card_no, card_type, card_status, vip_name, mobile) VALUES ('MB01', 'MB01', '01', '0', '张敏', '13800000551')");
            SqlHelper.ExecuteSql("INSERT INTO t_bd_item_info (item_no, item_name) VALUES ('MBI1', '洗发水')");
            // Bought today; the item lasts two days, within the three days' notice.
            SqlHelper.ExecuteSql("INSERT INTO t_rm_saleflow (flow_no, branch_no, card_id, item_no, oper_date) VALUES ('MBS1', '0001', 'MB01', 'MBI1', GETDATE())");
            // The use-day row records an item lasting 2 days with a last sale yesterday, while the
            // sale flow above is dated today.
            SqlHelper.ExecuteSql("INSERT INTO t_vip_item_useday (card_id, item_no, use_day, lastsale_date) VALUES ('MB01', 'MBI1', 2, DATEADD(day, -1, GETDATE()))");

            var listener = new HttpListener();
            string appCode = GlobalVar.AppCode, sendType = GlobalVar.SendType;
            try
            {
                Task<string> gateway = Gateway(listener);
                // No #cust: DBHelper, which fills it, keeps the database of its first use in this test process.
                Assert.True(SIGfunc.SetMessSysParm("vip_useday", "1/3/您购买的#use_item还可用#use_day天"));
                GlobalVar.AppCode = "eshop5";
                GlobalVar.SendType = "0";

                var dal = new DataOfSqlServer();
                using (var frm = new AutoSendMsg())
                {
                    // The two settings tables are passed the same way the member timer passes
                    // them.
                    frm.SendMessageToCustomerPart(dal.GetMessageInfoAuto(), dal.GetMessageInfo());
                }

                Assert.True(gateway.Wait(5000));
                NameValueCollection sent = HttpUtility.ParseQueryString(gateway.Result, Encoding.GetEncoding("gb2312"));
                Assert.Equal("13800000551", sent["to"]);
                // #use_item becomes the item's name followed by its code in parentheses, #use_day
                // becomes the use_day of 2, and the signature is appended.
                Assert.Equal("您购买的洗发水(MBI1)还可用2天[门店]", sent["content"]);
                DataRow row = SqlHelper.Query2("SELECT oper_type, send_flag, item_no FROM mess_t_vip_message WHERE card_id = 'MB01'").Rows.Cast<DataRow>().Single();
                // Exactly one message row for the member, with oper_type 'N', sent ('1') and tied
                // to the item.
                Assert.Equal(new object[] { "N", "1", "MBI1" }, row.ItemArray);
                // The send also writes one row to the SMS flow table for this card and mobile.
                Assert.Single(SqlHelper.Query2("SELECT flow_id FROM t_ms_mess_flow WHERE card_id = 'MB01' AND mobile = '13800000551'").Rows.Cast<DataRow>());
            }
            finally
            {
                GlobalVar.AppCode = appCode;
                GlobalVar.SendType = sendType;
                // Clears the setting so the reminder is off for the other tests in the collection.
                SIGfunc.SetMessSysParm("vip_useday", "");
                listener.Close();
            }
        }
    }
}
