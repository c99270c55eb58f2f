using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using Enterprise.Tests.Shared;
using EVMETOR.AutoMess.BLL;
using Xunit;
using static EVMETOR.AutoMess.Tests.AutoSendMsgJobTests;

namespace EVMETOR.AutoMess.Tests
{
    /// <summary>
    /// Timer jobs of the AutoSendMsg window (AutoSendMsg.cs, AutoSendMsg.DatabaseSettingsAndJobs.cs,
    /// AutoSendMsg.MemberMessages.cs and AutoSendMsg.ReportsAndFormEvents.cs) run with data: the window starts
    /// from its config file against the SQL Server stand-in (database eShop5), and the SMS gateway and the
    /// message-count address are an HTTP listener on this machine.
    /// </summary>
    [Collection("AutoMess database")]
    public class AutoSendMsgRunTests : IDisposable
    {
        /// <summary>
        /// A random file name per test instance, so each test has its own config file, which
        /// Dispose deletes.
        /// </summary>
        readonly string path = Path.Combine(Path.GetTempPath(), "automess-a-" + Guid.NewGuid().ToString("N") + ".cfg");
        /// <summary>
        /// Field initializers run before the constructor body, so these capture the process-wide
        /// values before the constructor changes them, and Dispose can restore them.
        /// </summary>
        readonly string oldConfigFile = GlobalVar.ConfigFile;
        readonly string oldAppCode = GlobalVar.AppCode, oldSendType = GlobalVar.SendType;
        readonly HttpListener listener = new HttpListener();
        /// <summary>
        /// Holds the path and decoded values of every request; the listener thread and the test
        /// thread share it, so each access locks it.
        /// </summary>
        readonly List<KeyValuePair<string, NameValueCollection>> requests = new List<KeyValuePair<string, NameValueCollection>>();
        readonly string url;

        public AutoSendMsgRunTests()
        {
            var db = SqlServerStandIn.Shared;
            GlobalVar.ServerName = "127.0.0.1," + db.Port;
            GlobalVar.DataBase = "eShop5";
            GlobalVar.DbLogin = "sa";
            GlobalVar.DbPassword = "x";
            // Counts the '/'-separated segments of the startup path and climbs that many levels
            // with "../" before appending the temp path. For example, a startup path /a/b/c gives
            // depth 3 and "../../../tmp/automess-a-….cfg".
            int depth = Application.StartupPath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Length;
            GlobalVar.ConfigFile = string.Concat(Enumerable.Repeat("../", depth)) + path.TrimStart('/');

            // Random.Next excludes its upper bound, so the port is between 20000 and 39999.
            url = "http://127.0.0.1:" + new Random().Next(20000, 40000) + "/";
            listener.Prefixes.Add(url);
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    // The loop ends only when GetContext throws, which happens once Dispose closes
                    // the listener; the empty catch lets the background thread end quietly.
                    while (true)
                    {
                        var ctx = listener.GetContext();
                        string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                        // The gateway takes GB2312 in the query; the count report posts a UTF-8 form.
                        var values = ctx.Request.HttpMethod == "POST" ? HttpUtility.ParseQueryString(body, Encoding.UTF8)
                            : HttpUtility.ParseQueryString(ctx.Request.Url.Query.TrimStart('?'), Encoding.GetEncoding("gb2312"));
                        // The key is the request path, for example "/online/sendMsgNum.aspx" for
                        // the count report.
                        lock (requests) requests.Add(new KeyValuePair<string, NameValueCollection>(ctx.Request.Url.AbsolutePath, values));
                        // Every request, whether to the gateway or the count report, gets this
                        // same fixed reply.
                        byte[] answer = Encoding.ASCII.GetBytes("000/Send:1/Consumption:.1/Tmoney:9.9/sid:1");
                        ctx.Response.OutputStream.Write(answer, 0, answer.Length);
                        ctx.Response.Close();
                    }
                }
                catch (Exception)
                {
                }
            }) { IsBackground = true }.Start();

            // Each write must succeed before a test runs. The gateway address points at this
            // listener under /sys_port/gateway/ and ends with "?".
            Assert.True(SIGfunc.SetSysParm("mess_supplier", "吉信通"));
            Assert.True(SIGfunc.SetSysParm("link_net_ref", url + "sys_port/gateway/?"));
            Assert.True(SIGfunc.SetSysParm("link_net_user", "MAuser"));
            Assert.True(SIGfunc.SetSysParm("link_net_pass", "MApass"));
            Assert.True(SIGfunc.SetSysParm("send_type", "0"));
        }

        public void Dispose()
        {
            listener.Close();
            GlobalVar.ConfigFile = oldConfigFile;
            GlobalVar.AppCode = oldAppCode;
            GlobalVar.SendType = oldSendType;
            if (File.Exists(path)) File.Delete(path);
        }

        /// <summary>
        /// Starts the window for the product as the program does (config file, Load); the jobs' timers are
        /// stopped when the window is disposed.
        /// </summary>
        AutoSendMsg Start(string product)
        {
            // GlobalVar.ConfigFile is relative to the startup folder and is joined to it with a
            // backslash.
            string cfg = Application.StartupPath + @"\" + GlobalVar.ConfigFile;
            SIXmlEditor.SetXmlNode(cfg, "MMSSETTINGS", "Product", product);
            SIXmlEditor.SetXmlNode(cfg, "MMSSETTINGS", "ServerName", GlobalVar.ServerName);
            SIXmlEditor.SetXmlNode(cfg, "MMSSETTINGS", "DBName", "eShop5");
            SIXmlEditor.SetXmlNode(cfg, "MMSSETTINGS", "SendMsgNumUrl", url + "online/sendMsgNum.aspx");
            var frm = new AutoSendMsg();
            // Closed by the test, not by a user: no confirmation.
            typeof(AutoSendMsg).GetField("_noTip", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(frm, true);
            // Stops the four job timers when the window is disposed, so no job keeps ticking into
            // later tests in the same process.
            frm.Disposed += (s, e) =>
            {
                foreach (string timer in new[] { "_myTimer", "_myJugleTimer", "_myCompanyTimer", "_lsMarkTimer" })
                    Field<System.Timers.Timer>(frm, timer).Stop();
            };
            // DBHelper builds its connection string once, on first use; in the program that is during this
            // start. An earlier test in this process may have built it for another database: build it anew.
            typeof(DBHelper).GetField("CONN_STRING", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                .SetValue(null, "Data Source=" + GlobalVar.ServerName + ";Initial Catalog=eShop5;User ID=sa;Password=x;Connect Timeout=5");
            frm.Show();
            // Processes pending window messages, so the work started by Show, including Load,
            // finishes before the window is returned.
            Application.DoEvents();
            return frm;
        }

        List<NameValueCollection> Sent(string to)
        {
            // Keeps only requests whose decoded "to" value equals the number, each as its full set
            // of values.
            lock (requests) return requests.Where(r => r.Value["to"] == to).Select(r => r.Value).ToList();
        }

        NameValueCollection WaitForCountReport()
        {
            // Polls up to 400 times at 50 ms, about 20 seconds, and returns null if no report
            // arrives.
            for (int i = 0; i < 400; i++)
            {
                lock (requests)
                {
                    var report = requests.FirstOrDefault(r => r.Key == "/online/sendMsgNum.aspx");
                    // When nothing matches, FirstOrDefault returns a default pair whose Value is
                    // null, so Value is checked instead of the pair.
                    if (report.Value != null) return report.Value;
                }
                Thread.Sleep(50);
            }
            return null;
        }

        /// <summary>
        /// The two-hourly message-count report: after the start, the messages sent since are reported with
        /// the store's company name.
        /// </summary>
        void CountReportRuns(string product)
        {
            // Adds the company name only when the table is empty, so repeated runs against the
            // same database leave a single row.
            SqlHelper.ExecuteSql("INSERT INTO t_sys_customer (name) SELECT 'MA Trading' WHERE NOT EXISTS (SELECT 1 FROM t_sys_customer)");
            // Not the first start: the messages already sent count as reported.
            Assert.True(SIGfunc.SetSysParm("is_first", "0"));
            using (var frm = Start(product))
            {
                // Inserted after the start, so this row is the one message sent since then, and
                // the report's num is expected to be "1".
                SqlHelper.ExecuteSql("INSERT INTO t_ms_mess_flow (mobile, mess, region, card_id) VALUES ('13866600001', 'MA已发送', '1', 'MA01')");
                // Shortens the company timer so the report fires well inside WaitForCountReport's
                // wait.
                Field<System.Timers.Timer>(frm, "_myCompanyTimer").Interval = 100;

                NameValueCollection report = WaitForCountReport();
                // Closing first stops the timers before any assertion can throw.
                frm.Close();
                Assert.NotNull(report);
                Assert.Equal("1", report["num"]);
                Assert.Equal("MA Trading", report["username"]);
                Assert.Equal("吉信通", report["supply"]);
                Assert.Equal("MAuser", report["user_id"]);
            }
        }

        [Fact]
        public void MessageCountReport_eShop5_ReportsTheNewMessagesWithTheCompanyName()
        {
            CountReportRuns("eShop5");
        }

        [Fact]
        public void MessageCountReport_CalteNo_IsStartedAndReports()
        {
            CountReportRuns("CalteNo");
        }

        [Fact]
        public void DecisionMakerJob_eShop5_SendsTheMobilePayNoticeToTheOperatorAndMarksIt()
        {
            SqlHelper.ExecuteSql("INSERT INTO t_sys_operator (oper_id, oper_name, mobile) VALUES ('MAO1', '店长', '13866600101')");
            // A waiting row (send_flag '0') of type 'P' whose card_id is the operator id MAO1.
            SqlHelper.ExecuteSql("INSERT INTO mess_t_vip_message (mess_type, oper_type, send_flag, branch_no, card_id, mess, oper_date) VALUES ('2', 'P', '0', '0000', 'MAO1', 'MA移动支付设置已变更', GETDATE())");
            using (var frm = Start("eShop5"))
            {
                // Invokes the timer's handler with the timer as sender and null arguments, so the
                // job runs once on the test thread.
                Call(frm, "SendMessageToDecisionMakerForEshop5", Field<System.Timers.Timer>(frm, "_myJugleTimer"), null);
                frm.Close();
            }

            // Assert.Single requires exactly one message to that mobile. Only the prefix up to "["
            // is checked, because the job appends text after the message.
            Assert.StartsWith("MA移动支付设置已变更[", Assert.Single(Sent("13866600101"))["content"]);
            // After sending, the job sets the row's send_flag from '0' to '1'.
            Assert.Equal("1", SqlHelper.Query2("SELECT send_flag FROM mess_t_vip_message WHERE card_id = 'MAO1'").Rows[0][0].ToString());
        }

        [Fact]
        public void CustomerJob_iShopFS_SendsTheWaitingSmsThroughTheSanSanDeJiuGateway()
        {
            // The constructor writes 吉信通 back for the next test, so this supplier change stays
            // local to this test.
            Assert.True(SIGfunc.SetSysParm("mess_supplier", "三三得玖"));
            Assert.True(SIGfunc.SetSysParm("link_net_id", "001"));
            SqlHelper.ExecuteSql("INSERT INTO t_ms_mess_flow (mobile, mess, region, memo, oper_date) VALUES ('13866600120', 'MA待发短信', '0', '', GETDATE())");
            using (var frm = Start("iShopFS"))
            {
                Call(frm, "SendMessageToCustomer", Field<System.Timers.Timer>(frm, "_myTimer"), null);
                frm.Close();
            }

            Assert.Equal("MA待发短信", Assert.Single(Sent("13866600120"))["content"]);
        }

        [Fact]
        public void DecisionMakerJob_eShop4_SendsTodaysSalesTotalsToTheHeadOfficeDecisionMaker()
        {
            SqlHelper.ExecuteSql("INSERT INTO t_sys_operator (oper_id, mobile, decision_flag) VALUES ('MAO2', '13866600102', '1')");
            SqlHelper.ExecuteSql("INSERT INTO t_sys_role (role_id, branch) VALUES ('MAR2', '1')");
            SqlHelper.ExecuteSql("INSERT INTO t_sys_oper_roles (oper_id, role_id) VALUES ('MAO2', 'MAR2')");
            // One sale: amount 100 and quantity 2 at a cost price of 30 give a cost of 60 and a
            // profit of 40, the totals expected below.
            SqlHelper.ExecuteSql("INSERT INTO t_im_flow (oper_date, item_no, branch_no, trans_no, sale_way, real_qty, cost_price, sheet_amt, profit_amt) VALUES (GETDATE(), 'MAI1', '000101', 'PT', 'A', 2, 30, 100, 40)");
            // The report goes out in the minute set in daysum.
            if (DateTime.Now.Second > 55)
                Thread.Sleep(6000);
            // The current minute goes into daysum; the wait above keeps the job's run inside that
            // same minute.
            Assert.True(SIGfunc.SetMessSysParm("daysum", "1/" + DateTime.Now.ToString("HH:mm") + "//1"));
            try
            {
                using (var frm = Start("eShop4"))
                {
                    Call(frm, "SendMessageToDecisionMakerForEshop4", Field<System.Timers.Timer>(frm, "_myJugleTimer"), null);
                    frm.Close();
                    }
            }
            finally
            {
                // Runs even if the job throws, so later tests do not find this minute in daysum.
                SIGfunc.SetMessSysParm("daysum", "/23:59:59/");
            }

            // The expected totals follow from the sale above: 100.00 amount, 2 × 30 = 60.00 cost,
            // and 40.00 profit.
            Assert.StartsWith("总销售金额为：100.00，总销售成本为：60.00，总销售毛利为：40.00[", Assert.Single(Sent("13866600102"))["content"]);
        }
    }
}
