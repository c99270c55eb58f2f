/*
 * Checks that RMVipTypeBll.UpdateVipUpgrade writes only the threshold of the chosen mode. The test
 * saves two levels and reads every threshold back through GetUpgradeList. The threshold helper
 * rereads the list on each call and throws if the level id is missing.
 */
using System;
using System.Data;
using System.Linq;
using Enterprise.Tests.Shared;
using EVMETOR.ISHOP4.BLL;
using Xunit;

namespace EVMETOR.ISHOP4.Tests
{
    /// <summary>会员升级 (6108): a level's save writes only the threshold of the chosen upgrade mode.</summary>
    public class VipUpgradeThresholdTests : IClassFixture<CalteNoSite>
    {
        private readonly CalteNoSite _db;

        public VipUpgradeThresholdTests(CalteNoSite db)
        {
            _db = db;
        }

        [Fact]
        public void SavingALevelKeepsTheOtherLevelsAndItsOtherModesThreshold()
        {
            _db.Run(() =>
            {
                var bll = new RMVipTypeBll();
                Func<string, string, decimal> threshold = (typeId, column) =>
                    Convert.ToDecimal(bll.GetUpgradeList().Rows.Cast<DataRow>().First(r => r["type_id"].ToString() == typeId)[column]);

                // The fifth argument picks the mode: "0" writes the second argument to update_acc,
                // and "1" writes the third to update_amt.
                Assert.Equal(1, bll.UpdateVipUpgrade("01", "1000", "", "1001", "0", "0"));
                // Level 02 by points, then level 01 by spending while the points box still holds level 02's 3000.
                Assert.Equal(1, bll.UpdateVipUpgrade("02", "3000", "", "1001", "0", "0"));
                Assert.Equal(1, bll.UpdateVipUpgrade("01", "3000", "500", "1001", "1", "0"));

                // Level 01 keeps 1000 even though the later save passed "3000" in the points
                // argument.
                Assert.Equal(1000m, threshold("01", "update_acc"));
                Assert.Equal(500m, threshold("01", "update_amt"));
                Assert.Equal(3000m, threshold("02", "update_acc"));
                // Level 02's update_amt stays 0, so saving level 01 leaves other levels untouched.
                Assert.Equal(0m, threshold("02", "update_amt"));
            });
        }
    }
}
