using System;
using System.Data;
using Enterprise.Tests.Shared;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// The tills' SOAP services through the service classes, as the SOAP handler calls them, on the
    /// CalteNo database of the stand-in.
    /// </summary>
    [Collection(SiteCollection.Name)]
    public class PosServiceTests
    {
        private readonly CalteNoSite _site;

        public PosServiceTests(CalteNoSite site)
        {
            _site = site;
        }

        /// <summary>
        /// 叫号: a number is taken, the next one waits behind it, and the store's record comes back under the
        /// table name the screen reads.
        /// </summary>
        [Fact]
        public void QueueCallServiceHandsOutNumbersAndReadsTheStore()
        {
            _site.Run(() =>
            {
                var service = new QueueCallService();
                Assert.True(service.TestConnection());
                Assert.Equal("W001", service.InsertQueue("S9", "0001", "W"));
                Assert.Equal("W002", service.InsertQueue("S10", "0001", "W"));
                Assert.Equal(1, service.GetQueueWaitNum("0001", "W", "W002"));

                DataTable branch = service.GetBranchInfo("0001");
                Assert.Equal("GetBranchInfo", branch.TableName);
                Assert.Equal("一号店", branch.Rows[0]["branch_name"].ToString());
            });
        }

        /// <summary>
        /// IC 卡接口: the card reader's login is checked against the operator's password.
        /// </summary>
        [Fact]
        public void IcServiceLoginChecksThePassword()
        {
            _site.Run(() =>
            {
                var service = new ICService();
                Assert.Equal("1", service.GetCheckInfo("1001", "1001"));
                Assert.Equal("0", service.GetCheckInfo("1001", "x"));
            });
        }
    }
}
