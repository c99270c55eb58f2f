/*
 * Finishes a WeChat scan login. An external service checks the code query value and names an
 * operator. This site's own api/Login/Login endpoint is then called with that operator's stored
 * password. One HttpClientHandler with cookies switched on is shared by both calls, so cookies set
 * by the internal login land in its container and can be copied onto the browser response. Any
 * rejected step redirects to Login.aspx with an error, and a missing code redirects there with
 * none.
 */
using JalviNo.CalteNo.Application.WeiXin;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Entity;
using Newtonsoft.Json;
using JalviNo.CalteNo.WebApi;
using JalviNo.eShop.FrameWorkLib;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;


namespace JalviNo.CalteNo.Web.WebPages
{
    public partial class Do : System.Web.UI.Page
    {       
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                var httpUrl = Request.Url.AbsoluteUri;
                var page = Request.Url.Segments.LastOrDefault();
                // Keeps the request address up to the page name, ending with its '/', so the login
                // API address is built next to this page.
                httpUrl = httpUrl.Substring(0, httpUrl.IndexOf(page));
                // UseCookies gathers the internal login's response cookies in
                // handler.CookieContainer, which PostLoginRequest reads after a successful login.
                var handler = new HttpClientHandler { UseCookies = true };
                HttpClient client = new HttpClient(handler);
                client.Timeout = TimeSpan.FromMinutes(2);

                var code = Request.Params["code"];
                if (!string.IsNullOrEmpty(code))
                {
                    // Response.Redirect ends the request by throwing ThreadAbortException, which
                    // the catch below cannot stop, so redirects inside still happen while other
                    // exceptions are dropped.
                    try
                    {
                        if (client != null)
                        {
                            var http = string.Format("http://shop-portal.example/wx/api/ShopReg/check?code={0}", code);
                            HttpResponseMessage response = client.GetAsync(http).Result;
                            if (response.StatusCode == HttpStatusCode.OK)
                            {
                                string json = response.Content.ReadAsStringAsync().Result;
                                var info = JsonConvert.DeserializeObject<WeiXinResultDTO>(json);
                                if (info != null && info.State == true)
                                {
                                    // info.Data is the operator id; its text is used both for this
                                    // lookup and as Loginid in the login post.
                                    var user = new WeiXinService().GetOperatorById(info.Data.ToString());
                                    if (user != null)
                                    {
                                        // Only a flag of exactly "1" allows scan login.
                                        if (user.wxlongin_flag != "1")
                                        {
                                            Response.Redirect(string.Format("~/Login.aspx?error={0}", "操作员不允许微信扫码登录!"));
                                        }
                                        else
                                        {
                                            // The stored oper_pw goes through SIConverter.Decrypt
                                            // so the login endpoint gets the same password a typed
                                            // login would send.
                                            var pwd = SIConverter.Decrypt(user.oper_pw.Trim());
                                            PostLoginRequest(client, httpUrl, handler, info.Data.ToString(), pwd);
                                        }
                                    }
                                    else
                                    {
                                        Response.Redirect(string.Format("~/Login.aspx?error={0}", "操作员不存在!"));
                                    }
                                }
                            }
                        }
                    }
                    catch { }
                }
                else
                {
                    Response.Redirect("~/Login.aspx");
                }
            }
        }

        /// <summary>
        /// Replays a normal login through the same client so that the handler's container receives
        /// the login cookies. The browser then receives only those cookies and a redirect.
        /// </summary>
        private void PostLoginRequest(HttpClient client, string url,HttpClientHandler handler, string id, string pwd)
        {
            url += "api/Login/Login";
            var value = JsonConvert.SerializeObject(new
            {
                Loginid = id,
                PassWord = pwd              
            });            
            var content = new StringContent(value, Encoding.UTF8, "application/json");
            var response = client.PostAsync(url, content).Result;
            if (response != null && response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                var result = response.Content.ReadAsStringAsync().Result;
                QueryOneResponseDTO<JalviNo.CalteNo.Application.Adm.ValidRetDTO> loginResult = JsonConvert.DeserializeObject<QueryOneResponseDTO<JalviNo.CalteNo.Application.Adm.ValidRetDTO>>(result);
                if(loginResult != null && loginResult.success && loginResult.data != null)
                {
                    // A statu of 0 carries a refusal message, which is URL-encoded because it
                    // travels in the Login.aspx query string.
                    if (loginResult.data.statu == 0)
                    {
                        var ret = loginResult.data.message;
                        ret = HttpUtility.UrlEncode(ret);
                        Response.Redirect(string.Format("~/Login.aspx?error={0}", ret));
                        return;
                    }
                    var cookies = handler.CookieContainer;                   
                    var ck = cookies.GetCookies(new Uri(url)).OfType<System.Net.Cookie>().ToList();
                    // The test is case-insensitive, so a cookie such as ASP.NET_SessionId is
                    // dropped and all others are copied.
                    ck.ForEach(cookie => 
                    {
                            //登陆用的我们系统生成的cookie数据，微软生成的的cookie在我们系统上无效，不能要
                            if (cookie.Name.ToUpper().IndexOf("ASP.NET_") == -1)
                            {
                                // Only the name and value are carried over; path, expiry and other
                                // cookie settings take HttpCookie defaults.
                                Response.Cookies.Add(new System.Web.HttpCookie(cookie.Name, cookie.Value));
                            } 
                    });
                    
                    // The cookies were added first so that they go out with this redirect
                    // response.
                    Response.Redirect("~/MainPage/MainFrame.aspx");
                }
                else if(loginResult != null && !loginResult.success)
                {
                    var ret = HttpUtility.UrlEncode(loginResult.message);
                    Response.Redirect(string.Format("~/Login.aspx?error={0}", ret));
                }
            }
        }
    }
}
