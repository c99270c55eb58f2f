/*
 * Drives Main against a SQL Server database and a CloudMemberStandIn, which answers each endpoint
 * from its Replies table and collects the endpoints asked for in Requested. InitMain writes the
 * merchant settings into t_sys_system between two Init calls, so every test starts from a Main
 * that has read them. Each test then fills Replies before calling a Main method, and checks both
 * the parsed result and which endpoints were hit.
 */
using System;
using System.Data.SqlClient;
using EVMETOR.Common;
using EVMETOR.Common.Common;
using EVMETOR.Common.Tests;
using Enterprise.Tests.Shared;
using Xunit;

namespace JalviNo.eShop.CloudVIpService.Tests
{
    /// <summary>
    /// The cloud member component as the message service (023) and the monitor service (004) start
    /// it: database from Init's config, merchant from t_sys_system, cloud service on 127.0.0.1.
    /// </summary>
    public class MainTests
    {
        /// <summary>
        /// Stored by InitMain as the private secret key and offset, next to the merchant id.
        /// </summary>
        private const string Key = "0123456789abcdef";
        private const string Iv = "fedcba9876543210";

        private static Main InitMain(string merchantId)
        {
            // 023's form of the config: instance;port;database;account;password.
            var main = new Main();
            // The first Init connects to CalteNo on the shared SQL Server's port, and the
            // SetSystem calls below write through that connection.
            main.Init("1", "127.0.0.1;" + SqlServerStandIn.Shared.Port + ";CalteNo;sa;x");
            SetSystem("cloud_MerchantId", merchantId);
            SetSystem("cloud_PrivateSecretKey", Key);
            SetSystem("cloud_PrivateSecretOffset", Iv);
            // Init reads the merchant settings, so it runs again once they are in the database.
            main.Init("1", "127.0.0.1;" + SqlServerStandIn.Shared.Port + ";CalteNo;sa;x");
            return main;
        }

        /// <summary>
        /// Replaces any row for the key with one new row, so repeated runs and tests with different
        /// merchant ids leave exactly one value per key.
        /// </summary>
        private static void SetSystem(string key, string value)
        {
            DBCommon.db.ExecuteSql("delete from t_sys_system where sys_var_id = @id", new SqlParameter("@id", key));
            DBCommon.db.ExecuteSql("insert into t_sys_system(sys_var_id, sys_var_value) values(@id, @v)", new SqlParameter("@id", key), new SqlParameter("@v", value));
        }

        [Fact]
        public void BalanceQueries_ReadTheCloudCard()
        {
            Main main = InitMain("88");
            using (var cloud = new CloudMemberStandIn())
            {
                // Replies are keyed by Main's endpoint constants. returnCode 1000 is the accepted
                // reply here, and 1003 further down is a refusal.
                cloud.Replies[Main.FINANCE_ORDER_QUERY] = "{\"returnCode\":1000,\"dataInfo\":{\"operateOrderNo\":\"F1\",\"cardNo\":\"C9\",\"balance\":\"12345\"}}";
                cloud.Replies[Main.SCORE_SAV_INFO_QUERY] = "{\"returnCode\":1000,\"dataInfo\":{\"cardNo\":\"C9\",\"rechargeBalance\":\"88.00\"}}";

                string cardNo = string.Empty;
                // cardNo is passed by ref and comes back filled from the reply's dataInfo.cardNo.
                var order = main.QueryFinanceOrder("F1", ref cardNo);
                Assert.Equal(1000, order.returnCode);
                Assert.Equal("C9", cardNo);
                // The balance arrives as the text 12345 and Tools.Amount2Decimal turns it into
                // 123.45, so the cloud figure is in hundredths.
                Assert.Equal(123.45m, Tools.Amount2Decimal(order.dataInfo.balance));

                Assert.Equal("88.00", main.GetScoreSavInfoByCardNo("C9").rechargeBalance);

                // A refusal still gives a card result the template can use (no balance text).
                cloud.Replies[Main.SCORE_SAV_INFO_QUERY] = "{\"returnCode\":1003,\"message\":\"no card\"}";
                // The refusal reply has no dataInfo, so the card number C0 in the result can only
                // come from the request.
                var none = main.GetScoreSavInfoByCardNo("C0");
                Assert.Equal("C0", none.cardNo);
                Assert.Null(none.rechargeBalance);
            }
        }

        [Fact]
        public void WithoutMerchant_NothingIsAsked()
        {
            // With no merchant id, QueryFinanceOrder returns null and leaves the ref argument
            // untouched, and RunCmJobs sends nothing. The cloud is started only so that an empty
            // Requested can show this.
            Main main = InitMain("");
            using (var cloud = new CloudMemberStandIn())
            {
                string cardNo = "keep";
                Assert.Null(main.QueryFinanceOrder("F1", ref cardNo));
                Assert.Equal("keep", cardNo);
                main.RunCmJobs();
                Assert.Empty(cloud.Requested);
            }
        }

        [Fact]
        public void TimerTick_DownloadsLevelsAndCards()
        {
            Main main = InitMain("88");
            // Emptying the level table means the final lookup of type 07 can only succeed if this
            // run wrote the row.
            DBCommon.db.ExecuteSql("delete from t_rm_vip_type");
            using (var cloud = new CloudMemberStandIn())
            {
                // Every endpoint the job calls gets a reply: a level list holding one level,
                // counts of zero, and empty batch replies.
                cloud.Replies[CloudConfig.VIP_LEVEL_ALL_QUERY] = "{\"returnCode\":1000,\"dataInfo\":[{\"levelNo\":\"07\",\"levelName\":\"Plus\",\"updatedTime\":\"\",\"scoredDeductionRuleList\":[]}]}";
                cloud.Replies[CloudConfig.VIP_LOCAL_BATCH_CREATE_COUNT] = "{\"returnCode\":1000,\"dataInfo\":0}";
                cloud.Replies[CloudConfig.ACCOUNT_LOCAL_BATCH_CREATE_COUNT] = "{\"returnCode\":1000,\"dataInfo\":0}";
                cloud.Replies[CloudConfig.ACCOUNT_LOCAL_BATCH_CREATE] = "{\"returnCode\":1000,\"dataInfo\":[]}";
                cloud.Replies[CloudConfig.VIP_LOCAL_BATCH_CREATE] = "{\"returnCode\":1000,\"dataInfo\":[]}";

                // Even with both counts at zero, RunCmJobs queries the levels and posts a member
                // batch, as the Requested checks show.
                main.RunCmJobs();

                Assert.Contains(CloudConfig.VIP_LEVEL_ALL_QUERY, cloud.Requested);
                Assert.Contains(CloudConfig.VIP_LOCAL_BATCH_CREATE, cloud.Requested);
            }
            // Level 07 named Plus from the reply is stored as type_id and type_name. The check
            // runs after the cloud is disposed because the row is already in the database.
            Assert.Equal("Plus", DBCommon.db.GetSingle("select type_name from t_rm_vip_type where type_id = '07'"));
        }
    }
}
