/*
 * Checks over plain HTTP that the main frame and its menu page list only the pages an operator is
 * granted. It starts a private site and inserts role T28, granted only menu A102. It adds operator
 * 8028 bound to that role, copying operator 1001's other columns. It then logs in as 1001 and as
 * 8028 through the JSON login API and compares the menu script each one receives. LogIn returns
 * the cookie container that Get reuses, so every page request carries that operator's session and
 * a Referer naming the page that would have opened it.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Text;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// The main frame over HTTP, on the site as 021_JalviNo/run-site.sh starts it: after login, MainFrame holds the menu
    /// (MainIndex), whose links open each page the operator's roles grant with its menuId.
    /// </summary>
    public class MainMenuHttpTests
    {
        [Fact]
        public void TheFramesMenuLinksTheGrantedPagesWithTheirMenuId()
        {
            // Disposing the site stops it and deletes its copied root, so every assertion runs
            // inside this block.
            using (var site = new RunningSite())
            {
                string url = site.Url, database = site.Database;
                // an operator whose only role opens the role page
                using (var db = new SqlConnection(database))
                {
                    db.Open();
                    // The inserts run as one batch. The SELECT copies status, type, branch,
                    // password and grants from 1001, so 8028 differs from it only in id, name and
                    // role.
                    new SqlCommand("INSERT INTO t_sys_role (role_id, role_name, branch, memo) VALUES ('T28', '角色查看', '0000', '');"
                        + "INSERT INTO t_sys_role_grant (role_id, menu_id, grant0) VALUES ('T28', 'A102', '1');"
                        + "INSERT INTO t_sys_oper_roles (oper_id, role_id) VALUES ('8028', 'T28');"
                        + "INSERT INTO t_sys_operator (oper_id, oper_name, oper_status, oper_type, branch_no, oper_pw, data_grant, price_grant) "
                        + "SELECT '8028', '查看员', oper_status, oper_type, branch_no, oper_pw, data_grant, price_grant FROM t_sys_operator WHERE oper_id = '1001'", db).ExecuteNonQuery();
                }

                CookieContainer admin = LogIn(url, "1001");
                string frame = Get(admin, url + "MainPage/MainFrame.aspx", url + "Login.aspx");
                Assert.Contains("src=\"MainIndex.aspx\"", frame);
                Assert.Contains("id=\"mainContent\"", frame);
                string menu = Get(admin, url + "MainPage/MainIndex.aspx", url + "MainPage/MainFrame.aspx");
                // The admin's menu must carry each AddMenu call exactly as emitted, with the
                // link's menuId matching the entry's id.
                Assert.Contains("AddMenu('A102', '角色管理', '/ProCode/Adm/Role.aspx?menuId=A102', 'BROW')", menu);
                Assert.Contains("AddMenu('6101', '会员档案', '/ProCode/Vip/VipInfo.aspx?menuId=6101', 'BROW')", menu);
                Assert.Contains("AddMenu('E201', '系统参数', '/ProCode/Adm/SystemSetting.aspx?menuId=E201', 'BROW')", menu);
                // The navigation entry keeps its own id while its link carries a different menuId,
                // so both are matched as written.
                Assert.Contains("AddMenu('9999', '主导航', 'MainChart.aspx?menuId=D203', 'BROW')", menu);
                // a link opens its page when the frame sends it
                Assert.Contains("id=\"ctl00_MPContent_btnQuery\"", Get(admin, url + "ProCode/Vip/VipInfo.aspx?menuId=6101", url + "MainPage/MainFrame.aspx"));

                // The viewer's menu must include the role page but omit the operator page and
                // every member page; the absence of 会员 anywhere in the script covers every member
                // entry.
                string viewer = Get(LogIn(url, "8028"), url + "MainPage/MainIndex.aspx", url + "MainPage/MainFrame.aspx");
                Assert.Contains("/ProCode/Adm/Role.aspx?menuId=A102", viewer);
                Assert.DoesNotContain("/ProCode/Adm/Operator.aspx?menuId=A101", viewer);
                Assert.DoesNotContain("menuId=6101", viewer);
                Assert.DoesNotContain("会员", viewer);
            }
        }

        private static CookieContainer LogIn(string url, string oper)
        {
            var cookies = new CookieContainer();
            // Posts the credentials as JSON and keeps the session cookies from the response in the
            // same container that is returned.
            var request = (HttpWebRequest)WebRequest.Create(url + "api/Login/Login");
            request.CookieContainer = cookies;
            request.Method = "POST";
            request.ContentType = "application/json";
            byte[] body = Encoding.UTF8.GetBytes("{\"Loginid\":\"" + oper + "\",\"PassWord\":\"1001\"}");
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
            using (var response = (HttpWebResponse)request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                // A reply without "statu":1 fails the test here, before any page is fetched
                // without a session.
                Assert.Contains("\"statu\":1", reader.ReadToEnd());
            }
            return cookies;
        }

        private static string Get(CookieContainer cookies, string url, string referer)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.CookieContainer = cookies;
            // Every request names a referring page, matching how the frame opens its child pages.
            request.Referer = referer;
            using (var response = (HttpWebResponse)request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
