using System.Data.SqlClient;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Web;
using System.Web.Http;
using Enterprise.Tests.Shared;
using static Enterprise.Tests.Shared.WebApiRoute;
using JalviNo.CalteNo.Infrastructure.Repositories;
using Newtonsoft.Json.Linq;
using Xunit;

namespace JalviNo.CalteNo.WebApi.Tests
{
    [CollectionDefinition(Name)]
    public class SiteCollection : ICollectionFixture<CalteNoSite>
    {
        public const string Name = "CalteNo Web API";
    }

    [Collection(SiteCollection.Name)]
    public class ControllerTests
    {
        private readonly CalteNoSite _site;

        public ControllerTests(CalteNoSite site)
        {
            _site = site;
        }

        /// <summary>
        /// A loopback port nobody listens on (where the licence server is said to be).
        /// </summary>
        private static int DeadPort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// Stores (or, with null, removes) a t_sys_system setting.
        /// </summary>
        private static void SetSystemValue(string id, string value)
        {
            using (var rep = new EvmetorRepository())
            {
                rep.Database.ExecuteSqlCommand("delete from t_sys_system where sys_var_id = @id", new SqlParameter("@id", id));
                if (value != null)
                {
                    rep.Database.ExecuteSqlCommand("insert into t_sys_system (sys_var_id, sys_var_value) values (@id, @value)",
                        new SqlParameter("@id", id), new SqlParameter("@value", value));
                }
            }
        }

        [Fact]
        public void BranchInfoComesFromTheBranchTable()
        {
            _site.Run(() =>
            {
                var found = PostJson("api/Branch/GetBranchInfoById", "{\"id\":\"0000\"}");
                Assert.True(found["success"].Value<bool>(), found.ToString());
                Assert.Equal(1, found["count"].Value<int>());
                Assert.Equal("总部", found["data"]["Name"].Value<string>());

                var missing = PostJson("api/Branch/GetBranchInfoById", "{\"id\":\"9999\"}");
                Assert.True(missing["success"].Value<bool>());
                Assert.Equal(0, missing["count"].Value<int>());

                var noId = PostJson("api/Branch/GetBranchInfoById", "{}");
                Assert.False(noId["success"].Value<bool>());
            });
        }

        /// <summary>
        /// The VIP birthday-marketing list is value-added function 19: with a registration code
        /// stored, the licence server (a loopback port nobody listens on) still has to grant it,
        /// so the request is refused before the action runs.
        /// </summary>
        [Fact]
        public void VipMarketingListIsRefusedWhileTheLicenceServerDoesNotGrantFunction19()
        {
            _site.Run(() =>
            {
                SetSystemValue("AddrSoftKey", "127.0.0.1:" + DeadPort());
                SetSystemValue("vafunc_19", "REGCODE");

                var response = Post("api/VipBdMarketing/LoadData", "{\"rows\":10,\"page\":1}");
                Assert.Equal(HttpStatusCode.Unauthorized, response.StatusCode);
                Assert.Contains("19", response.Content.ReadAsStringAsync().Result);
            });
        }

        /// <summary>
        /// The POS asks whether the 客至 member function (17) is on: a stored code alone does not
        /// turn it on; without one the answer is no without asking the licence server.
        /// </summary>
        [Fact]
        public void PosKZFunctionStaysOffUnlessTheLicenceServerGrantsIt()
        {
            _site.Run(() =>
            {
                SetSystemValue("AddrSoftKey", "127.0.0.1:" + DeadPort());
                SetSystemValue("vafunc_17", null);
                var off = Post("api/POS/KZFunCheck?branchNo=0000&operId=1001", "");
                Assert.Equal("false", off.Content.ReadAsStringAsync().Result);

                SetSystemValue("vafunc_17", "REGCODE");
                var stillOff = Post("api/POS/KZFunCheck?branchNo=0000&operId=1001", "");
                Assert.Equal("false", stillOff.Content.ReadAsStringAsync().Result);
            });
        }
    }
}
