using System;
using System.IO;
using System.Text;
using System.Web.Hosting;
using Enterprise.Tests.Shared;

namespace JalviNo.CalteNo.Infrastructure.Tests
{
    /// <summary>
    /// The SQL Server stand-in with the CalteNo database, and a web site root hosted in its own ASP.NET application
    /// domain: web.config holds the repository's connection string (issESHOP5, Base64 as the web site keeps it)
    /// pointed at the stand-in, bin/ holds these assemblies. (Under Mono, once HttpRuntime is in use the
    /// configuration is read as a web site's, so a plain application domain would lose the connection string.)
    /// </summary>
    public sealed class CalteNoDatabase : IDisposable
    {
        private readonly SqlServerStandIn _server = SqlServerStandIn.Start();
        private readonly string _site = Path.Combine(Path.GetTempPath(), "caltenodb-" + Guid.NewGuid().ToString("N"));
        private readonly DomainRunner _runner;

        /// <summary>
        /// The web site's EF settings: connection string, and the SQL Server connection factory for the context's
        /// default constructor (hosted, EF would otherwise pick LocalDB with an |DataDirectory| file).
        /// </summary>
        private const string WebConfig = @"<?xml version=""1.0""?>
<configuration>
  <configSections>
    <section name=""entityFramework"" type=""System.Data.Entity.Internal.ConfigFile.EntityFrameworkSection, EntityFramework, Version=6.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"" requirePermission=""false"" />
  </configSections>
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

        public CalteNoDatabase()
        {
            Directory.CreateDirectory(Path.Combine(_site, "bin"));
            foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
            {
                File.Copy(file, Path.Combine(_site, "bin", Path.GetFileName(file)));
            }
            var connection = Convert.ToBase64String(Encoding.ASCII.GetBytes(_server.ConnectionString("CalteNo")));
            File.WriteAllText(Path.Combine(_site, "web.config"), string.Format(WebConfig, connection));
            _runner = (DomainRunner)ApplicationHost.CreateApplicationHost(typeof(DomainRunner), "/", _site);
        }

        /// <summary>
        /// Runs a test body in the site's domain; a failure there fails the test with its full text.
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

        public sealed class DomainRunner : MarshalByRefObject
        {
            public string Run(CrossAppDomainDelegate test)
            {
                try
                {
                    test();
                    return null;
                }
                catch (Exception e)
                {
                    return e.ToString();
                }
            }
        }
    }
}
