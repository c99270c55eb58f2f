using System;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;

namespace Enterprise.Tests.Shared
{
    /// <summary>
    /// The SQL Server stand-in with the CalteNo database, and a web site root hosted in its own ASP.NET application
    /// domain, as the web site runs the CalteNo assemblies: web.config holds the repository's connection string
    /// (issESHOP5, Base64 as the site keeps it) pointed at the stand-in, the EF settings, the site's appSettings
    /// (TimeOut, TextEncoding) and the licence server's address pattern; bin/ holds the test's assemblies.
    /// (Under Mono, once HttpRuntime is in use the configuration is read as a web site's, so a plain application
    /// domain would lose the connection string.)
    /// </summary>
    public sealed class CalteNoSite : IDisposable
    {
        private readonly SqlServerStandIn _server = SqlServerStandIn.Start();
        private readonly string _site = Path.Combine(Path.GetTempPath(), "caltenosite-" + Guid.NewGuid().ToString("N"));
        private readonly Runner _runner;

        /// <summary>
        /// EF's SQL Server connection factory serves the contexts' default constructors (hosted, EF would otherwise
        /// pick LocalDB with an |DataDirectory| file).
        /// </summary>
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
  <system.web>
    <hostingEnvironment shadowCopyBinAssemblies=""false"" />
  </system.web>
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

        public CalteNoSite()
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
        /// Runs a test body in the site's domain, inside a request of store 0000's logged-in operator 1001 (session
        /// and login cookies as the site writes them); a failure there fails the test with its full text.
        /// </summary>
        public void Run(CrossAppDomainDelegate test)
        {
            var failure = _runner.Run(test);
            if (failure != null)
            {
                throw new Xunit.Sdk.XunitException(failure);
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
                    var context = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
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
