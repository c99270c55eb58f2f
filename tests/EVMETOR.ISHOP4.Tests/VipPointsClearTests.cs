/*
 * Inserts member cards straight into t_rm_vip_info with SQL, each holding 80 points and an end
 * date. It then runs RMVipInfoBll.Clear for a cut-off date with level and store lists, and reads
 * each card's points back to see which cards were cleared.
 */
using System;
using System.Data.SqlClient;
using Enterprise.Tests.Shared;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.DAL;
using Xunit;

namespace EVMETOR.ISHOP4.Tests
{
    /// <summary>积分清零 (6212) through RMVipInfoBll.Clear, with the lists its page gives (ALL, or "'01','02'").</summary>
    public class VipPointsClearTests : IClassFixture<CalteNoSite>
    {
        private readonly CalteNoSite _db;

        public VipPointsClearTests(CalteNoSite db)
        {
            _db = db;
        }

        /// <summary>
        /// The card gets card_no equal to its card_id, level '01', status '0' and acc_num 80 with
        /// dec_num 0. That is the 80 points a card keeps when it is not cleared.
        /// </summary>
        private static void Card(string cardId, string branchNo, string endDate)
        {
            DBHelper.ExecuteSql("insert into t_rm_vip_info (card_id, card_no, card_type, vip_name, card_status, branch_no, acc_num, dec_num, vip_end_date) values (@id, @id, '01', 'tester', '0', @branch, 80, 0, @end)",
                new SqlParameter("@id", cardId), new SqlParameter("@branch", branchNo), new SqlParameter("@end", endDate));
        }

        private static decimal Points(string cardId)
        {
            // A null now_acc_num reads as -1, so a missing value never passes for a cleared 0.
            return new RMVipInfoBll().GetVipInfoByCardID(cardId).now_acc_num ?? -1;
        }

        /// <summary>全部 levels and stores (ALL) clear every card whose membership ends by the date, with its points flow.</summary>
        [Fact]
        public void AllLevelsAndStoresClearTheCardsEndingByTheDate()
        {
            _db.Run(() =>
            {
                Card("Q100", "0000", "2026-06-30");
                Card("Q101", "0001", "2026-06-30");
                Card("Q102", "0000", "2099-12-31");
                // Q100 and Q101 end before the cut-off, so they are cleared at either store. Q102
                // ends after the cut-off and keeps its 80 points.
                Assert.True(new RMVipInfoBll().Clear("0000", "ALL", "ALL", "PC", "1001", new DateTime(2026, 12, 31), null));
                Assert.Equal(0m, Points("Q100"));
                Assert.Equal(0m, Points("Q101"));
                Assert.Equal(80m, Points("Q102"));
                // Clearing writes a flow row of type QL that records the 80 points removed; the
                // text form shows the column's four decimals.
                Assert.Equal("80.0000", DBHelper.GetData("select acc_num from t_rm_vip_acclist where card_id = 'Q101' and oper_type = 'QL'").Rows[0][0].ToString());
            });
        }

        /// <summary>Named stores and the operator's granted stores both limit the cards cleared.</summary>
        [Fact]
        public void NamedAndGrantedStoresLimitTheCardsCleared()
        {
            _db.Run(() =>
            {
                Card("Q200", "0000", "2026-06-30");
                Card("Q201", "0001", "2026-06-30");
                var bll = new RMVipInfoBll();
                // The named stores include 0000, but the granted list in the last argument holds
                // only 0001. So Q200 at 0000 keeps its points and only Q201 is cleared.
                Assert.True(bll.Clear("0001", "'0000','0001'", "'01'", "PC", "1001", new DateTime(2026, 12, 31), "'0001'"));
                Assert.Equal(80m, Points("Q200"));
                Assert.Equal(0m, Points("Q201"));
            });
        }
    }
}
