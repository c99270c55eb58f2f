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

        [Fact]
        public void TestSms_GoesToTheConfiguredGatewayWithSignature()
        {
            var listener = new HttpListener();
            int port = new Random().Next(20000, 40000);
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            string query = null;
            Task gateway = Task.Run(() =>
            {
                var ctx = listener.GetContext();
                query = ctx.Request.Url.Query.TrimStart('?');
                byte[] body = Encoding.ASCII.GetBytes("000/Send:1/Consumption:.1/Tmoney:9.9/sid:1");
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            });
            try
            {
                // The supplier settings as the settings screen stores them.
                Assert.True(SIGfunc.SetSysParm("mess_supplier", "吉信通"));
                Assert.True(SIGfunc.SetSysParm("link_net_ref", "http://127.0.0.1:" + port + "/sys_port/gateway/?"));
                Assert.True(SIGfunc.SetSysParm("link_net_user", "shop01"));
                Assert.True(SIGfunc.SetSysParm("link_net_pass", "pw01"));

                using (var frm = new AutoSendMsg())
                {
                    Field<TextBox>(frm, "txtNoteTitle").Text = "测试";
                    Field<TextBox>(frm, "txtNotePhone").Text = "13800000001";
                    Field<TextBox>(frm, "txtNoteContent").Text = "测试短信";
                    var shown = CloseMessages(frm, () => Call(frm, "btnSend_Click", frm, EventArgs.Empty));
                    Assert.Single(shown);
                    Assert.Contains("短信发送成功！", shown[0]);
                }
                Assert.True(gateway.Wait(5000));
                NameValueCollection sent = HttpUtility.ParseQueryString(query, Encoding.GetEncoding("gb2312"));
                Assert.Equal("shop01", sent["id"]);
                Assert.Equal("13800000001", sent["to"]);
                Assert.Equal("测试短信[门店]", sent["content"]);
            }
            finally
            {
                listener.Close();
            }
        }

        [Fact]
        public void TemplatePicker_NewPhraseIsListedAndPickedIntoTheRule()
        {
            using (var picker = new frmSelectMsg())
            {
                string picked = null;
                picker.DataArrivalEvent += msg => picked = msg;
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
                Assert.Contains(rows, r => (string)r["mess_title"] == "生日祝福");
                DataRow added = rows.Single(r => (string)r["mess_title"] == "到店提醒");
                Assert.Equal("智慧门店", added["mess_type"]);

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
            SqlHelper.ExecuteSql("INSERT INTO mess_t_vip_message (mess_type, oper_type, send_flag, branch_no, card_id, mess, plan_no) VALUES ('2', 'M', '0', '0000', @card_id, @mess, @plan_no)",
                new SqlParameter("@card_id", "MK001"), new SqlParameter("@mess", "周末会员日"), new SqlParameter("@plan_no", "PL01"));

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
            GlobalVar.AppCode = "eBeauty5";
            try
            {
                SqlHelper.ExecuteSql("INSERT INTO t_da_jxc_daysum (branch_no, item_no, oper_date, so_amt, pos_qty, pos_amt, pos_ret_amt, avg_cost_amt, avg_profit_amt) VALUES ('000101', 'DS01', DATEADD(day, -1, GETDATE()), 0, 1, 100, 0, 60, 40)");
                SqlHelper.ExecuteSql("INSERT INTO t_da_jxc_daysum (branch_no, item_no, oper_date, so_amt, pos_qty, pos_amt, pos_ret_amt, avg_cost_amt, avg_profit_amt) VALUES ('000101', 'DS01', GETDATE(), 0, 2, 30, 0, 20, 10)");
                string today = DateTime.Now.ToString("yyyy-MM-dd");

                DataRow row = new DataOfSqlServer().GetBranchSaleData(today, today, "0000", "0").Rows[0];
                Assert.Equal(new[] { 30m, 20m, 10m }, new[] { row["so_amt"], row["avg_cost_amt"], row["avg_profit_amt"] }.Select(Convert.ToDecimal));
            }
            finally
            {
                GlobalVar.AppCode = appCode;
            }
        }
    }
}
