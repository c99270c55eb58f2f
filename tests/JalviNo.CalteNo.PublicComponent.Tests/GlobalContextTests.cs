/*
 * Tests GlobalContext inside a real ASP.NET application domain. The Site fixture copies the test
 * assemblies and web.config into a temp site root and creates SiteRequests there through
 * ApplicationHost, and every test call crosses into that domain. SiteRequests builds a fresh
 * HttpContext with an empty in-process session and the given cookies, then sets it as
 * HttpContext.Current before reading GlobalContext. As a result, anything that survives from one
 * request to the next travels only in cookies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;
using Xunit;

namespace JalviNo.CalteNo.PublicComponent.Tests
{
    /// <summary>
    /// A site root (web.config with the site's TimeOut and TextEncoding, bin/ with these assemblies) hosted in
    /// its own ASP.NET application domain: GlobalContext reads appSettings through the web configuration.
    /// </summary>
    public sealed class Site : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "globalcontext-" + Guid.NewGuid().ToString("N"));

        public Site()
        {
            Directory.CreateDirectory(Path.Combine(_dir, "bin"));
            // ApplicationHost loads SiteRequests and its dependencies from the site's bin folder,
            // so every dll in the test output is copied there.
            foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
            {
                File.Copy(file, Path.Combine(_dir, "bin", Path.GetFileName(file)));
            }
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "web.config"), Path.Combine(_dir, "web.config"));
            // CreateApplicationHost starts a new domain rooted at _dir and returns a proxy.
            // SiteRequests derives from MarshalByRefObject so that its methods run in that domain.
            Requests = (SiteRequests)ApplicationHost.CreateApplicationHost(typeof(SiteRequests), "/", _dir);
        }

        public SiteRequests Requests { get; }

        public void Dispose()
        {
            try
            {
                Directory.Delete(_dir, true);
            }
            catch (IOException)
            {
            }
        }
    }

    /// <summary>
    /// Runs requests inside the site's domain: each with an empty in-process session and the cookies a browser sends.
    /// </summary>
    public class SiteRequests : MarshalByRefObject
    {
        private static HttpContext NewRequest(params HttpCookie[] cookies)
        {
            // The URL is a ProCode page, one of the paths GetSessionBehivior treats as allowed to
            // write the session.
            var context = new HttpContext(new HttpRequest("", "http://localhost/ProCode/Adm/Main.aspx", ""), new HttpResponse(new StringWriter()));
            // The arguments give a 20-minute timeout, a new session, cookie mode, in-process mode
            // and a writable session. The item collection is new on every call.
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("test", new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            foreach (var cookie in cookies)
            {
                context.Request.Cookies.Add(cookie);
            }
            // GlobalContext is given no context of its own, so setting Current is what makes this
            // request the one it reads.
            HttpContext.Current = context;
            return context;
        }

        /// <summary>
        /// GlobalContext.Gvar for a request with the cookie "SessionVar" (values already URL-encoded as the site
        /// writes them; null: no cookie) and the login time cookie "TimeOut".
        /// </summary>
        public GlobalVar Gvar(Dictionary<string, string> sessionVar, double loginMinutesAgo, out bool keptInSession, out bool sameOnSecondRead)
        {
            // TimeOut carries the login time, loginMinutesAgo before now. The tests expect a Gvar
            // at 5 minutes and none at 31.
            var cookies = new List<HttpCookie> { new HttpCookie("TimeOut", DateTime.Now.AddMinutes(-loginMinutesAgo).ToString("yyyy-MM-dd HH:mm:ss")) };
            if (sessionVar != null)
            {
                var cookie = new HttpCookie("SessionVar");
                foreach (var value in sessionVar)
                {
                    // Values go in unescaped because callers pass them already URL-encoded, as the
                    // browser would send them back.
                    cookie.Values[value.Key] = value.Value;
                }
                cookies.Add(cookie);
            }
            var context = NewRequest(cookies.ToArray());
            var gvar = GlobalContext.Gvar;
            // The session key is spelled GlobarVar, as GlobalContext stores it. kept is false
            // whenever gvar is null.
            keptInSession = gvar != null && ReferenceEquals(gvar, context.Session["GlobarVar"]);
            // A second read in the same request must return the same object, not build a new one.
            sameOnSecondRead = ReferenceEquals(gvar, GlobalContext.Gvar);
            return gvar;
        }

        /// <summary>
        /// Logs in with SetContext, then reads GlobalContext.Gvar on a next request (new session) that sends back
        /// the cookies the login response set.
        /// </summary>
        public GlobalVar LoginThenNextRequest(GlobalVar login, out bool setContext)
        {
            // SetContext writes its cookies to the first response. Those cookies then become
            // request cookies on a new context with an empty session, so Gvar there must be
            // rebuilt from the cookies alone.
            var first = NewRequest();
            setContext = GlobalContext.SetContext(login);
            NewRequest(first.Response.Cookies["SessionVar"], first.Response.Cookies["TimeOut"]);
            return GlobalContext.Gvar;
        }

        public void CacheInsert(string key, string value)
        {
            // HttpRuntime.Cache belongs to the site's domain, so entries have to be inserted
            // through this proxy for GlobalContext to see them.
            HttpRuntime.Cache.Insert(key, value);
        }
    }

    public class GlobalContextTests : IClassFixture<Site>
    {
        /// <summary>
        /// OperName in the cookie is URL-encoded with GB2312, and the test checks that it decodes
        /// back to the same name.
        /// </summary>
        private static readonly Encoding Gb2312 = Encoding.GetEncoding("gb2312");
        private readonly SiteRequests _site;

        public GlobalContextTests(Site site)
        {
            _site = site.Requests;
        }

        [Fact]
        public void GvarIsBuiltFromTheSessionCookieAndKeptInTheSession()
        {
            // The key is operator 1001 followed by itemBrand, and Gvar returns its value as
            // ItemBrandDataGrant. ItemClsDataGrant has no cache entry and comes back empty.
            _site.CacheInsert("1001itemBrand", "'B1','B2'");
            var cookie = new Dictionary<string, string>
            {
                { "OperId", "1001" },
                { "OperName", HttpUtility.UrlEncode("张三", Gb2312) },
                { "LoginBranchNo", "0001" },
                { "IsBranchLeague", "1" },
                { "RightDiscountRate", "0.85" },
            };

            var gvar = _site.Gvar(cookie, 5, out bool kept, out bool same);

            Assert.Equal("1001", gvar.OperId);
            Assert.Equal("张三", gvar.OperName);
            Assert.Equal("0001", gvar.LoginBranchNo);
            Assert.True(gvar.IsBranchLeague);
            Assert.False(gvar.IsDemo);
            Assert.Equal(0.85m, gvar.RightDiscountRate);
            Assert.Equal("'B1','B2'", gvar.ItemBrandDataGrant);
            Assert.Equal(string.Empty, gvar.ItemClsDataGrant);
            Assert.True(kept);
            Assert.True(same);
        }

        [Fact]
        public void GvarIsNullWithoutTheCookieOrAfterTheTimeOut()
        {
            // No SessionVar cookie gives null, and so does a login 31 minutes old, which puts the
            // cutoff somewhere between 5 and 31 minutes.
            Assert.Null(_site.Gvar(null, 0, out _, out _));
            Assert.Null(_site.Gvar(new Dictionary<string, string> { { "OperId", "1001" } }, 31, out _, out _));
        }

        [Fact]
        public void LoginCookieIsReadBackOnTheNextRequest()
        {
            // OperName has a trailing space that comes back trimmed, and DynamicKey holds +, / and
            // =, which must survive the cookie's encoding.
            var login = new GlobalVar
            {
                OperId = "1001", OperName = "张三 ", LoginBranchNo = "0001", LoginBranchName = "总部", OperMobile = "13800000000",
                DynamicKey = "a+b/c=", IsDemo = true, ItemBrandDataGrant = "'B1'", ItemClsDataGrant = "'C1'",
            };

            var restored = _site.LoginThenNextRequest(login, out bool setContext);

            Assert.True(setContext);
            Assert.Equal("张三", restored.OperName);
            Assert.Equal("总部", restored.LoginBranchName);
            Assert.Equal("a+b/c=", restored.DynamicKey);
            Assert.True(restored.IsDemo);
            Assert.Equal("'C1'", restored.ItemClsDataGrant);
        }

        [Theory]
        [InlineData("/Login.aspx", 1)]
        [InlineData("/ProCode/Adm/Main.aspx", 1)]
        [InlineData("/api/Adm/GetNoticeTips", 2)]
        public void SessionIsWritableOnlyForLoginAndProCodePages(string url, int behaviour)
        {
            // Only the path is passed, without a host, and the behaviour is compared as an int.
            Assert.Equal(behaviour, GlobalContext.GetSessionBehivior(url));
        }
    }
}
