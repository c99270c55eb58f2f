using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.Http;
using System.Web.Http.ExceptionHandling;
using Enterprise.Tests.Shared;
using static Enterprise.Tests.Shared.WebApiRoute;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Common.Contract;
using JalviNo.CalteNo.Domain.Pur.Implement;
using JalviNo.CalteNo.Domain.Wsm.Contract;
using JalviNo.CalteNo.Domain.Wsm.Implement;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.Web;
using JalviNo.CalteNo.WebApi.Adm;
using JalviNo.eShop.FrameWorkLib.Components;
using JalviNo.eShop.FrameWorkLib.Logging;
using Newtonsoft.Json.Linq;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    [CollectionDefinition(Name)]
    public class SiteCollection : ICollectionFixture<CalteNoSite>
    {
        public const string Name = "CalteNo web site";
    }

    [Collection(SiteCollection.Name)]
    public class SiteTests
    {
        private readonly CalteNoSite _site;

        public SiteTests(CalteNoSite site)
        {
            _site = site;
        }

        /// <summary>
        /// The first operator of db/ (1001, password 1001) logs in: the answer says so, the session
        /// holds the operator's GlobalVar and the SessionVar cookie carries it for the next requests.
        /// </summary>
        [Fact]
        public void FirstOperatorLogsIn()
        {
            _site.Run(() =>
            {
                HttpContext.Current.Session.Clear();
                var answer = PostJson("api/Login/Login", "{\"Loginid\":\"1001\",\"PassWord\":\"1001\"}");
                Assert.True(answer["success"].Value<bool>(), answer.ToString());
                Assert.Equal(1, answer["data"]["statu"].Value<int>());

                var gvar = (JalviNo.CalteNo.PublicComponent.GlobalVar)HttpContext.Current.Session["GlobarVar"];
                Assert.Equal("1001", gvar.OperId);
                Assert.Equal("0000", gvar.LoginBranchNo);
                Assert.Equal("总部", gvar.LoginBranchName);
                HttpCookie cookie = HttpContext.Current.Response.Cookies["SessionVar"];
                Assert.Equal("1001", cookie.Values["OperId"]);
                Assert.Equal("0000", cookie.Values["LoginBranchNo"]);
            });
        }

        /// <summary>
        /// A wrong password is refused with the code's message, and nothing of a login is stored.
        /// </summary>
        [Fact]
        public void WrongPasswordIsRefused()
        {
            _site.Run(() =>
            {
                HttpContext.Current.Session.Clear();
                var answer = PostJson("api/Login/Login", "{\"Loginid\":\"1001\",\"PassWord\":\"1002\"}");
                Assert.Equal(0, answer["data"]["statu"].Value<int>());
                Assert.Equal("密码错误！", answer["data"]["message"].Value<string>());
                Assert.Null(HttpContext.Current.Session["GlobarVar"]);
                Assert.DoesNotContain("SessionVar", HttpContext.Current.Response.Cookies.AllKeys);

                var unknown = PostJson("api/Login/Login", "{\"Loginid\":\"9999\",\"PassWord\":\"1001\"}");
                Assert.Equal(0, unknown["data"]["statu"].Value<int>());
                Assert.Equal("用户不存在！", unknown["data"]["message"].Value<string>());
            });
        }

        /// <summary>
        /// Global's Application_Start runs whole: its container serves the domain services it
        /// registers and the logger factory MyExceptionHandler takes from it, and Web API gets the
        /// route and the exception handler.
        /// </summary>
        [Fact]
        public void StartRegistersTheServicesItsCallersResolve()
        {
            _site.Run(() =>
            {
                // the application's context, whose Server.MapPath Global uses, on a request of the site
                var global = new Global();
                var start = new HttpContext(new System.Web.Hosting.SimpleWorkerRequest("", "", new System.IO.StringWriter()));
                typeof(HttpApplication).GetField("context", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(global, start);
                typeof(Global).GetMethod("Application_Start", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(global, new object[] { global, EventArgs.Empty });

                Assert.IsType<POItemService>(ObjectContainer.Resolve<IItemService>());
                Assert.IsType<CustomerService>(ObjectContainer.Resolve<ICustomerService>());
                Assert.IsType<LoginService>(ObjectContainer.Resolve<ILogInService>());
                Assert.IsType<SysSettingService>(ObjectContainer.Resolve<ISysSettingService>());
                Assert.Same(ObjectContainer.Resolve<EvmetorRepository>(), ObjectContainer.Resolve<EvmetorRepository>());
                Assert.NotNull(ObjectContainer.Resolve<ILoggerFactory>().Create("errorAppender"));

                var config = GlobalConfiguration.Configuration;
                Assert.IsType<MyExceptionHandler>(config.Services.GetService(typeof(IExceptionHandler)));
                Assert.Equal("api/{controller}/{action}", config.Routes["DefaultApi"].RouteTemplate);
            });
        }
    }

    public class SessionStateBehaviorModuleTests
    {
        private class PlainHandler : IHttpHandler
        {
            public bool IsReusable { get { return false; } }

            public void ProcessRequest(HttpContext context)
            {
                context.Response.Write("done");
            }
        }

        /// <summary>
        /// A plain handler (a script, style or ajaxpro proxy) given a session by the module ends its request within
        /// BeginProcessRequest, on the pipeline's thread: Mono lost a callback from another thread that came just after
        /// Begin returned, and the page waited for that request until nginx gave up.
        /// </summary>
        [Fact]
        public void PlainHandlerEndsItsRequestBeforeBeginReturns()
        {
            var output = new System.IO.StringWriter();
            var context = new HttpContext(new HttpRequest("a.js", "http://127.0.0.1/a.js", ""), new HttpResponse(output));
            var handler = (IHttpAsyncHandler)Activator.CreateInstance(
                typeof(SessionStateBehaviorModule).GetNestedType("ReadOnlySessionHandler", BindingFlags.NonPublic), new PlainHandler());
            int? endedOn = null;

            handler.BeginProcessRequest(context, ended =>
            {
                endedOn = System.Threading.Thread.CurrentThread.ManagedThreadId;
                handler.EndProcessRequest(ended);
            }, handler);

            Assert.Equal(System.Threading.Thread.CurrentThread.ManagedThreadId, endedOn);
            context.Response.Flush();
            Assert.Equal("done", output.ToString());
        }
    }
}
