using System;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Enterprise.Tests.Shared;
using EVMETOR.AutoMess.BLL;
using Xunit;

namespace EVMETOR.AutoMess.Tests
{
    /// <summary>
    /// The member jobs of AutoSendMsg.8.cs run as the member timer runs them (SendMessageToCustomerPart with the
    /// settings rows GetMessageInfoAuto and GetMessageInfo give), against the SQL Server stand-in; the SMS gateway
    /// is an HTTP listener on this machine.
    /// </summary>
    [Collection("AutoMess database")]
    public class AutoSendMsgRunTestsB
    {
        public AutoSendMsgRunTestsB()
        {
            var db = SqlServerStandIn.Shared;
            GlobalVar.ServerName = "127.0.0.1," + db.Port;
            GlobalVar.DataBase = "eShop5";
            GlobalVar.DbLogin = "sa";
            GlobalVar.DbPassword = "x";
        }

        [Fact]
        public void VipUseDayReminder_SendsTheSmsAndRecordsTheReminder()
        {
            SqlHelper.ExecuteSql("INSERT INTO t_rm_vip_info (card_id, card_no, card_type, card_status, vip_name, mobile) VALUES ('MB01', 'MB01', '01', '0', '张敏', '13800000551')");
            SqlHelper.ExecuteSql("INSERT INTO t_bd_item_info (item_no, item_name) VALUES ('MBI1', '洗发水')");
            // Bought today; the item lasts two days, within the three days' notice.
            SqlHelper.ExecuteSql("INSERT INTO t_rm_saleflow (flow_no, branch_no, card_id, item_no, oper_date) VALUES ('MBS1', '0001', 'MB01', 'MBI1', GETDATE())");
            SqlHelper.ExecuteSql("INSERT INTO t_vip_item_useday (card_id, item_no, use_day, lastsale_date) VALUES ('MB01', 'MBI1', 2, DATEADD(day, -1, GETDATE()))");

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
            string appCode = GlobalVar.AppCode, sendType = GlobalVar.SendType;
            try
            {
                Assert.True(SIGfunc.SetSysParm("mess_supplier", "吉信通"));
                Assert.True(SIGfunc.SetSysParm("link_net_ref", "http://127.0.0.1:" + port + "/sys_port/gateway/?"));
                Assert.True(SIGfunc.SetSysParm("link_net_user", "shop01"));
                Assert.True(SIGfunc.SetSysParm("link_net_pass", "pw01"));
                // No #cust: DBHelper, which fills it, keeps the database of its first use in this test process.
                Assert.True(SIGfunc.SetMessSysParm("vip_useday", "1/3/您购买的#use_item还可用#use_day天"));
                GlobalVar.AppCode = "eshop5";
                GlobalVar.SendType = "0";

                var dal = new DataOfSqlServer();
                using (var frm = new AutoSendMsg())
                {
                    frm.SendMessageToCustomerPart(dal.GetMessageInfoAuto(), dal.GetMessageInfo());
                }

                Assert.True(gateway.Wait(5000));
                NameValueCollection sent = HttpUtility.ParseQueryString(query, Encoding.GetEncoding("gb2312"));
                Assert.Equal("13800000551", sent["to"]);
                Assert.Equal("您购买的洗发水(MBI1)还可用2天[门店]", sent["content"]);
                DataRow row = SqlHelper.Query2("SELECT oper_type, send_flag, item_no FROM mess_t_vip_message WHERE card_id = 'MB01'").Rows.Cast<DataRow>().Single();
                Assert.Equal(new object[] { "N", "1", "MBI1" }, row.ItemArray);
                Assert.Single(SqlHelper.Query2("SELECT flow_id FROM t_ms_mess_flow WHERE card_id = 'MB01' AND mobile = '13800000551'").Rows.Cast<DataRow>());
            }
            finally
            {
                GlobalVar.AppCode = appCode;
                GlobalVar.SendType = sendType;
                SIGfunc.SetMessSysParm("vip_useday", "");
                listener.Close();
            }
        }
    }
}
