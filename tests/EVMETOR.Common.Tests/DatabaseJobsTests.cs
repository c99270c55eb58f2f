/*
 * Checks DBCommon's settings lookups and sale sheet numbering, and CloudMemberService's level and
 * member downloads, against a SQL Server database. Each test first clears and seeds the tables it
 * reads. The download tests load canned JSON replies, keyed by CloudConfig endpoint names, into a
 * CloudMemberStandIn for the length of a using block. They then call the download and read the
 * written rows back through DBCommon.db. All tests share tables and the static
 * DBCommon.ConnectionString, so they rely on xUnit running the CloudMember collection one test at
 * a time.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using EVMETOR.Common.Common;
using Enterprise.Tests.Shared;
using Xunit;

namespace EVMETOR.Common.Tests
{
    /// <summary>
    /// The jobs that read and write the SQL Server database through DBCommon, on the stand-in
    /// (database CalteNo from db/), with the cloud member service played on 127.0.0.1.
    /// </summary>
    [Collection("CloudMember")]
    public class DatabaseJobsTests
    {
        /// <summary>
        /// Every download call takes the same merchant id, key and iv, so the tests differ only in
        /// the replies and the seeded rows.
        /// </summary>
        private const string MerchantId = "88";
        private const string Key = "0123456789abcdef";
        private const string Iv = "fedcba9876543210";

        /// <summary>
        /// xUnit builds a new instance for each test, so every test points the static connection
        /// string at CalteNo before it touches DBCommon.db.
        /// </summary>
        public DatabaseJobsTests()
        {
            DBCommon.ConnectionString = SqlServerStandIn.Shared.ConnectionString("CalteNo");
        }

        [Fact]
        public void Settings_AndSaleSheetNumbers()
        {
            DBCommon.db.ExecuteSql("delete from t_sys_system where sys_var_id = @id", new SqlParameter("@id", "Mt_CreateDBTime"));
            // The stored value carries a trailing space; the assert below expects it trimmed off.
            DBCommon.db.ExecuteSql("insert into t_sys_system(sys_var_id, sys_var_value) values(@id, @v)", new SqlParameter("@id", "Mt_CreateDBTime"), new SqlParameter("@v", "03:30 "));
            DBCommon.db.ExecuteSql("delete from t_vip_rebate_system_set");
            DBCommon.db.ExecuteSql("insert into t_vip_rebate_system_set(sys_var_id, branch_no, sys_var_value) values('sale_vip_rebate', '0001', '0')");
            // Two rows share sys_var_id but differ by branch; the lookup is expected to give
            // branch 0000's "1", not branch 0001's "0".
            DBCommon.db.ExecuteSql("insert into t_vip_rebate_system_set(sys_var_id, branch_no, sys_var_value) values('sale_vip_rebate', '0000', '1')");

            Assert.Equal("03:30", DBCommon.GetSystemValue_Service("Mt_CreateDBTime", "02:00"));
            // A key with no row falls back to the given default.
            Assert.Equal("02:00", DBCommon.GetSystemValue("no_such_key", "02:00"));
            Assert.Equal("1", DBCommon.GetRebateSystemValue_Service("sale_vip_rebate", "0"));
            Assert.Equal("0", DBCommon.GetRebateSystemValue_Service("rebate_time", "0"));

            // Clearing the counter table makes every branch start again at 0001.
            DBCommon.db.ExecuteSql("delete from t_sys_sheetno_flow");
            string day = DateTime.Now.ToString("yyMMdd");
            // A sheet number is "PT", the branch, the day as yyMMdd and a four-digit counter, e.g.
            // "PT0001" + day + "0001". The counter is kept per branch: branch 0002 still starts at
            // 0001.
            Assert.Equal("PT0001" + day + "0001", DBCommon.GetSaleSheetNo("0001"));
            Assert.Equal("PT0001" + day + "0002", DBCommon.GetSaleSheetNo("0001"));
            Assert.Equal("PT0002" + day + "0001", DBCommon.GetSaleSheetNo("0002"));
            // With the counter at 9999, the next number wraps to 0001 rather than growing to five
            // digits.
            DBCommon.db.ExecuteSql("update t_sys_sheetno_flow set sheet_value = 9999 where branch_no = '0001'");
            Assert.Equal("PT0001" + day + "0001", DBCommon.GetSaleSheetNo("0001"));
        }

        [Fact]
        public void VipLevelDownload_RebuildsLevelsKeepingLocalTotals()
        {
            DBCommon.db.ExecuteSql("delete from t_rm_vip_type");
            DBCommon.db.ExecuteSql("insert into t_rm_vip_type(type_id, type_name, update_acc) values('01', 'old', 5)");
            // Level 99 is absent from the reply and must be gone afterwards; level 01 carries a
            // local update_acc of 5 that must survive the rebuild.
            DBCommon.db.ExecuteSql("insert into t_rm_vip_type(type_id, type_name, update_acc) values('99', 'gone', 1)");
            using (var cloud = new CloudMemberStandIn())
            {
                // Gold's updatedTime comes from GetTimeStamp, so the same date should read back as
                // oper_date; Silver's empty updatedTime must still be accepted.
                cloud.Replies[CloudConfig.VIP_LEVEL_ALL_QUERY] = "{\"returnCode\":1000,\"dataInfo\":["
                    + "{\"levelNo\":\"01\",\"levelName\":\"Gold\",\"preferentialWay\":2,\"preferentialDiscount\":\"9500\",\"preferentialItem\":\"vip_price2\",\"updatedTime\":\"" + CloudMemberService.GetTimeStamp(new DateTime(2021, 5, 6)) + "\",\"scoredDeductionRuleList\":[{}]},"
                    + "{\"levelNo\":\"02\",\"levelName\":\"Silver\",\"financeAbility\":1,\"updatedTime\":\"\",\"scoredDeductionRuleList\":[]}]}";

                Assert.True(CloudMemberService.VipLevelDownload(MerchantId, Key, Iv));
            }

            DataTable dt = DBCommon.db.GetData("select type_id, type_name, sale_way, discount, price_type, saving_flag, multiaccamt_flag, update_acc, limit_times, oper_date from t_rm_vip_type order by type_id");
            Assert.Equal(2, dt.Rows.Count);
            DataRow gold = dt.Rows[0];
            Assert.Equal("Gold", gold["type_name"]);
            // preferentialWay 2 becomes sale_way "1".
            Assert.Equal("1", gold["sale_way"].ToString().Trim());
            // preferentialDiscount "9500" is read in hundredths: 9500 / 100 = 95.
            Assert.Equal(95m, Convert.ToDecimal(gold["discount"]));
            // preferentialItem vip_price2 maps to price_type 3.
            Assert.Equal(3, Convert.ToInt32(gold["price_type"]));
            // A non-empty scoredDeductionRuleList sets multiaccamt_flag to "1".
            Assert.Equal("1", gold["multiaccamt_flag"]);
            // Level 01 keeps its local threshold of 5 instead of taking a value from the reply.
            Assert.Equal(5m, Convert.ToDecimal(gold["update_acc"]));
            Assert.Equal(new DateTime(2021, 5, 6), Convert.ToDateTime(gold["oper_date"]));
            DataRow silver = dt.Rows[1];
            // financeAbility 1 sets saving_flag.
            Assert.Equal("1", silver["saving_flag"].ToString().Trim());
            // A level new to the table starts with update_acc 0; with no limit in the reply,
            // limit_times is 99999.
            Assert.Equal(0m, Convert.ToDecimal(silver["update_acc"]));
            Assert.Equal(99999m, Convert.ToDecimal(silver["limit_times"]));
        }

        [Fact]
        public void VipLevelDownload_KeepsTheOldLevelsWhenALevelCannotBeWritten()
        {
            DBCommon.db.ExecuteSql("delete from t_rm_vip_type");
            DBCommon.db.ExecuteSql("insert into t_rm_vip_type(type_id, type_name, update_acc) values('01', 'old', 5)");
            using (var cloud = new CloudMemberStandIn())
            {
                // The second level has no levelNo, so it cannot be written.
                cloud.Replies[CloudConfig.VIP_LEVEL_ALL_QUERY] = "{\"returnCode\":1000,\"dataInfo\":["
                    + "{\"levelNo\":\"02\",\"levelName\":\"Silver\",\"updatedTime\":\"\",\"scoredDeductionRuleList\":[]},"
                    + "{\"levelName\":\"no number\",\"updatedTime\":\"\",\"scoredDeductionRuleList\":[]}]}";

                Assert.False(CloudMemberService.VipLevelDownload(MerchantId, Key, Iv));
            }

            DataTable dt = DBCommon.db.GetData("select type_id, update_acc from t_rm_vip_type order by type_id");
            // One row with update_acc 5 means the old table is left as it was: neither level 02
            // nor the loss of level 01 is kept.
            Assert.Equal(1, dt.Rows.Count);
            Assert.Equal("01", dt.Rows[0]["type_id"]);
            Assert.Equal(5m, Convert.ToDecimal(dt.Rows[0]["update_acc"]));
        }

        [Fact]
        public void VipLevelDownload_FailsWhenServiceRefuses()
        {
            using (var cloud = new CloudMemberStandIn())
            {
                // Any returnCode other than 1000 makes the download return false.
                cloud.Replies[CloudConfig.VIP_LEVEL_ALL_QUERY] = "{\"returnCode\":1005,\"message\":\"bad sign\"}";
                Assert.False(CloudMemberService.VipLevelDownload(MerchantId, Key, Iv));
            }
        }

        [Fact]
        public void VipInfoDownload_WritesCardsAndWatermark()
        {
            DBCommon.db.ExecuteSql("delete from t_rm_vip_info");
            // The watermark row is cleared first, so the value asserted at the end can only come
            // from this download's updatedTime stamps.
            DBCommon.db.ExecuteSql("delete from t_sys_system where sys_var_id = 'UptDt4vipinfo'");
            DBCommon.db.ExecuteSql("insert into t_rm_vip_info(card_id, card_no, vip_name) values('C2', 'C2', 'to delete')");
            DBCommon.db.ExecuteSql("insert into t_rm_vip_info(card_id, card_no, vip_name, company) values('C3', 'C3', 'local name', 'local co')");
            string stamp = CloudMemberService.GetTimeStamp(new DateTime(2022, 1, 2, 3, 4, 5));
            using (var cloud = new CloudMemberStandIn())
            {
                // The count replies come before the batch replies that carry the rows.
                cloud.Replies[CloudConfig.VIP_LOCAL_BATCH_CREATE_COUNT] = "{\"returnCode\":1000,\"dataInfo\":3}";
                cloud.Replies[CloudConfig.ACCOUNT_LOCAL_BATCH_CREATE_COUNT] = "{\"returnCode\":1000,\"dataInfo\":1}";
                cloud.Replies[CloudConfig.ACCOUNT_LOCAL_BATCH_CREATE] = "{\"returnCode\":1000,\"dataInfo\":[{\"memberCardNo\":\"C1\",\"appAccount\":\"wx-openid-1\"}]}";
                // C2 is marked deleted (2) and must be removed locally; C3 exists locally and must
                // be updated, not replaced.
                cloud.Replies[CloudConfig.VIP_LOCAL_BATCH_CREATE] = "{\"returnCode\":1000,\"dataInfo\":["
                    + "{\"cardNo\":\"C1\",\"levelNo\":\"01\",\"memberName\":\"Li\",\"memberMobile\":\"13800000000\",\"status\":2,\"memberFee\":\"1000\",\"limitQuantity\":3,\"updatedTime\":\"" + stamp + "\"},"
                    + "{\"cardNo\":\"C2\",\"deleted\":2,\"status\":1,\"updatedTime\":\"" + stamp + "\"},"
                    + "{\"cardNo\":\"C3\",\"memberName\":\"cloud name\",\"status\":3,\"updatedTime\":\"" + stamp + "\"}]}";

                Assert.True(CloudMemberService.VipInfoDownload(MerchantId, Key, Iv));
            }

            DataTable dt = DBCommon.db.GetData("select card_id, vip_name, company, mobile, vip_tel, card_status, openid, vip_tax, use_num from t_rm_vip_info order by card_id");
            // Two rows remain: C1 is added, C2 is dropped and C3 is kept.
            Assert.Equal(2, dt.Rows.Count);
            DataRow c1 = dt.Rows[0];
            Assert.Equal("C1", c1["card_id"]);
            Assert.Equal("13800000000", c1["mobile"]);
            // The cloud mobile fills both mobile and vip_tel.
            Assert.Equal("13800000000", c1["vip_tel"].ToString().Trim());
            Assert.Equal("2", c1["card_status"].ToString().Trim());
            // The openid comes from the account batch, matched to the card by memberCardNo.
            Assert.Equal("wx-openid-1", c1["openid"]);
            // memberFee "1000" is in hundredths: 1000 / 100 = 10.
            Assert.Equal(10m, Convert.ToDecimal(c1["vip_tax"]));
            // limitQuantity 3 becomes use_num.
            Assert.Equal(3, Convert.ToInt32(c1["use_num"]));
            DataRow c3 = dt.Rows[1];
            // An update keeps the locally kept name and company; the cloud status 3 (scrapped) is local 4.
            Assert.Equal("local name", c3["vip_name"]);
            Assert.Equal("local co", c3["company"]);
            Assert.Equal("4", c3["card_status"].ToString().Trim());
            // After the download, GetStartTime answers the last updatedTime seen.
            Assert.Equal(stamp, CloudMemberService.GetStartTime());
        }

        [Fact]
        public void VipInfoDownload_KeepsTheStoredOpenidWhenNoChangedAccountCame()
        {
            DBCommon.db.ExecuteSql("delete from t_rm_vip_info");
            DBCommon.db.ExecuteSql("insert into t_rm_vip_info(card_id, card_no, vip_name, openid) values('C4', 'C4', 'Wang', 'wx-openid-4')");
            using (var cloud = new CloudMemberStandIn())
            {
                cloud.Replies[CloudConfig.VIP_LOCAL_BATCH_CREATE_COUNT] = "{\"returnCode\":1000,\"dataInfo\":1}";
                // With no changed accounts, nothing should overwrite the openid stored for C4.
                cloud.Replies[CloudConfig.ACCOUNT_LOCAL_BATCH_CREATE_COUNT] = "{\"returnCode\":1000,\"dataInfo\":0}";
                cloud.Replies[CloudConfig.ACCOUNT_LOCAL_BATCH_CREATE] = "{\"returnCode\":1000,\"dataInfo\":[]}";
                cloud.Replies[CloudConfig.VIP_LOCAL_BATCH_CREATE] = "{\"returnCode\":1000,\"dataInfo\":["
                    + "{\"cardNo\":\"C4\",\"memberMobile\":\"13900000000\",\"status\":2,\"updatedTime\":\"" + CloudMemberService.GetTimeStamp(new DateTime(2022, 2, 3)) + "\"}]}";

                Assert.True(CloudMemberService.VipInfoDownload(MerchantId, Key, Iv));
            }

            DataRow c4 = DBCommon.db.GetData("select mobile, openid from t_rm_vip_info where card_id = 'C4'").Rows[0];
            Assert.Equal("13900000000", c4["mobile"]);
            // The mobile is updated from the cloud while the stored openid stays.
            Assert.Equal("wx-openid-4", c4["openid"]);
        }
    }
}
