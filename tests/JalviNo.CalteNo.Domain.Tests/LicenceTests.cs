using System.Data.SqlClient;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Hosting;
using Enterprise.Tests.Shared;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Vip.Implement;
using JalviNo.CalteNo.Infrastructure.Repositories;
using Xunit;

namespace JalviNo.CalteNo.Domain.Tests
{
    /// <summary>
    /// The tests that need the site share one (its stand-in database and its ASP.NET domain).
    /// </summary>
    [CollectionDefinition(Name)]
    public class SiteCollection : ICollectionFixture<CalteNoSite>
    {
        public const string Name = "CalteNo site";
    }

    /// <summary>
    /// Value-added function 19 (VIP marketing) is asked of the licence server, which this machine has not got:
    /// a stored registration code does not open the feature.
    /// </summary>
    [Collection(SiteCollection.Name)]
    public class LicenceTests
    {
        private readonly CalteNoSite _site;

        public LicenceTests(CalteNoSite site)
        {
            _site = site;
        }

        [Fact]
        public void VipMarketingApiAnswers401WhileTheLicenceServerDoesNotGrantFunction19()
        {
            _site.Run(() =>
            {
                // The licence server's address is the setting AddrSoftKey; here a loopback port nobody listens on.
                var l = new TcpListener(IPAddress.Loopback, 0);
                l.Start();
                int port = ((IPEndPoint)l.LocalEndpoint).Port;
                l.Stop();
                using (var rep = new EvmetorRepository())
                {
                    rep.Database.ExecuteSqlCommand("insert into t_sys_system (sys_var_id, sys_var_value) values (@id, @value)",
                        new SqlParameter("@id", "AddrSoftKey"), new SqlParameter("@value", "127.0.0.1:" + port));
                    rep.Database.ExecuteSqlCommand("insert into t_sys_system (sys_var_id, sys_var_value) values (@id, @value)",
                        new SqlParameter("@id", "vafunc_19"), new SqlParameter("@value", "REGCODE"));
                }

                // the code is there to be checked: it is the licence server's answer that refuses
                Assert.Equal("REGCODE", new SysSettingService().GetSystemValByVarId("vafunc_19", "", true));
                Assert.False(new AccessAuthorization().IsAccessible());

                var request = new HttpRequestMessage(HttpMethod.Get, "http://localhost/api/VipMarketing/List");
                request.Properties[HttpPropertyKeys.HttpConfigurationKey] = new HttpConfiguration();
                var action = new HttpActionContext { ControllerContext = new HttpControllerContext { Request = request } };
                new VipMarketingAccessFilter().OnAuthorization(action);
                Assert.NotNull(action.Response);
                Assert.Equal(HttpStatusCode.Unauthorized, action.Response.StatusCode);
            });
        }
    }
}
