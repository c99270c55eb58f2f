using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Hosting;
using System.Web.Http;
using System.Web.SessionState;
using Enterprise.Tests.Shared;

namespace JalviNo.CalteNo.WebApi.Tests
{
    [Xunit.CollectionDefinition(Name)]
    public class SiteCollection : Xunit.ICollectionFixture<WebApiSite>
    {
        public const string Name = "CalteNo Web API";
    }

    /// <summary>
    /// The SQL Server stand-in with the CalteNo database and a site root hosted in its own ASP.NET
    /// application domain, as the web site hosts the controllers: web.config holds the repository's
    /// connection string (issESHOP5, Base64 as the site keeps it) pointed at the stand-in and the
    /// site's appSettings; bin/ holds these assemblies. Requests go through the Web API pipeline
    /// with the site's route, as store 0000's logged-in operator 1001.
    /// </summary>
    public sealed class WebApiSite : IDisposable
    {
        private readonly SqlServerStandIn _server = SqlServerStandIn.Start();
        private readonly string _site = Path.Combine(Path.GetTempPath(), "caltenowebapi-" + Guid.NewGuid().ToString("N"));
        private readonly Runner _runner;

        private const string WebConfig = @"<?xml version=""1.0""?>
<configuration>
  <configSections>
    <section name=""entityFramework"" type=""System.Data.Entity.Internal.ConfigFile.EntityFrameworkSection, EntityFramework, Version=6.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"" requirePermission=""false"" />
  </configSections>
  <appSettings>
    <add key=""TimeOut"" value=""30"" />
    <add key=""TextEncoding"" value=""gb2312"" />
    <add key=""LicenseServerUrl"" value=""http://{{0}}/license/"" />
  </appSettings>
  <connectionStrings>
    <add name=""issESHOP5"" connectionString=""{0}"" />
  </connectionStrings>
  <entityFramework>
    <defaultConnectionFactory type=""System.Data.Entity.Infrastructure.SqlConnectionFactory, EntityFramework"" />
    <providers>
      <provider invariantName=""System.Data.SqlClient"" type=""System.Data.Entity.SqlServer.SqlProviderServices, EntityFramework.SqlServer"" />
    </providers>
  </entityFramework>
</configuration>";

        public WebApiSite()
        {
            Directory.CreateDirectory(Path.Combine(_site, "bin"));
            foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
            {
                File.Copy(file, Path.Combine(_site, "bin", Path.GetFileName(file)));
            }
            var connection = Convert.ToBase64String(Encoding.ASCII.GetBytes(_server.ConnectionString("CalteNo")));
            File.WriteAllText(Path.Combine(_site, "web.config"), string.Format(WebConfig, connection));
            _runner = (Runner)ApplicationHost.CreateApplicationHost(typeof(Runner), "/", _site);
        }

        /// <summary>
        /// Runs a test body in the site's domain inside a logged-in request; a failure there fails
        /// the test with its full text.
        /// </summary>
        public void Run(CrossAppDomainDelegate test)
        {
            var failure = _runner.Run(test);
            if (failure != null)
            {
                throw new Xunit.Sdk.XunitException(failure);
            }
        }

        /// <summary>
        /// POSTs body (JSON) to url through a Web API server configured with the site's route;
        /// call inside Run.
        /// </summary>
        public static HttpResponseMessage Post(string url, string body)
        {
            // the controllers' assembly, which the default resolver finds among the loaded ones
            System.Reflection.Assembly.Load(typeof(BaseController).Assembly.GetName());
            var config = new HttpConfiguration();
            config.Routes.MapHttpRoute("DefaultApi", "api/{controller}/{action}");
            config.IncludeErrorDetailPolicy = IncludeErrorDetailPolicy.Always;
            using (var server = new HttpServer(config))
            using (var invoker = new HttpMessageInvoker(server))
            {
                var request = new HttpRequestMessage(HttpMethod.Post, "http://localhost/" + url)
                {
                    Content = new StringContent(body, Encoding.UTF8, "application/json")
                };
                // the request's session and login cookies stay the current context's for the next call
                var context = HttpContext.Current;
                var response = invoker.SendAsync(request, System.Threading.CancellationToken.None).Result;
                HttpContext.Current = context;
                return response;
            }
        }

        public void Dispose()
        {
            _server.Dispose();
            try
            {
                Directory.Delete(_site, true);
            }
            catch (IOException)
            {
            }
        }

        public sealed class Runner : MarshalByRefObject
        {
            public string Run(CrossAppDomainDelegate test)
            {
                try
                {
                    var context = new HttpContext(new HttpRequest("", "http://localhost/api/Branch/GetBranchInfoById", ""), new HttpResponse(new StringWriter()));
                    SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("test", new SessionStateItemCollection(),
                        new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
                    context.Request.Cookies.Add(new HttpCookie("TimeOut", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                    var login = new HttpCookie("SessionVar");
                    login.Values["OperId"] = "1001";
                    login.Values["OperName"] = "admin";
                    login.Values["LoginBranchNo"] = "0000";
                    login.Values["TradeType"] = "0";
                    context.Request.Cookies.Add(login);
                    HttpContext.Current = context;
                    test();
                    return null;
                }
                catch (Exception e)
                {
                    return e.ToString();
                }
                finally
                {
                    HttpContext.Current = null;
                }
            }
        }
    }
}
