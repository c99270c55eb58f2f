using System;
using System.Collections.Generic;
using System.Data;
using Enterprise.Tests.Shared;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using Xunit;

namespace EVMETOR.ISHOP4.Tests
{
    /// <summary>储值卡充值's data (RMTendVipInfoBll) on the CalteNo stand-in.</summary>
    public class StoredValueTests : IClassFixture<CalteNoSite>
    {
        private readonly CalteNoSite _db;

        public StoredValueTests(CalteNoSite db)
        {
            _db = db;
        }

        /// <summary>
        /// The card's goods load with the columns 储值卡充值's grid binds (what is left, old_qty = limit - used), and an
        /// approved fill sheet of 3 adds to them; the sheet reads back its quantity as num2.
        /// </summary>
        [Fact]
        public void CardGoodsLoadAsFillRowsAndAnApprovedSheetAddsToThem()
        {
            _db.Run(() =>
            {
                var bll = new RMTendVipInfoBll();
                bll.InTendVipInfo("V0001", "V0001", new List<t_rm_tend_vip_info>
                {
                    new t_rm_tend_vip_info { item_no = "690000000001", limit_qty = 5, real_qty = 1, sale_price = 2, limit_amt = 10, begin_date = DateTime.Today, end_date = DateTime.Today.AddYears(1) }
                });

                DataRow row = bll.GetFillTendVipInfo("V0001", "V0001").Rows[0];
                Assert.Equal(4m, Convert.ToDecimal(row["old_qty"]));
                Assert.Equal(10m, Convert.ToDecimal(row["old_amt"]));
                Assert.Equal(0m, Convert.ToDecimal(row["num1"]) + Convert.ToDecimal(row["num2"]));

                string sheetNo = bll.InFillTendInfo("CF", new t_rm_tend_vip_conver_master { card_id = "V0001", card_no = "V0001", branch_no = "0000", oper_id = "1001", work_date = DateTime.Now, sale_man_id = "9999", pay_way = "RMB" },
                    new List<t_rm_tend_vip_conver_detail> { new t_rm_tend_vip_conver_detail { item_no = "690000000001", real_qty = 3, num1 = 6, sale_price = 2, old_qty = 4, old_amt = 10 } });
                Assert.Equal(3m, Convert.ToDecimal(bll.GetFillTendDetailInfo(sheetNo).Rows[0]["num2"]));
                Assert.True(bll.AppTendSheet("CF", sheetNo, "1001"));
                Assert.Equal(7m, Convert.ToDecimal(bll.GetFillTendVipInfo("V0001", "V0001").Rows[0]["old_qty"]));
            });
        }
    }
}
