using System;
using System.Data;
using System.Linq;
using Enterprise.Tests.Shared;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using Xunit;

namespace EVMETOR.ISHOP4.Tests
{
    /// <summary>
    /// The data classes 累计满赠 (VipCumalativeFullGiftSet) and 计次类型 (JCType) call, on the CalteNo stand-in.
    /// </summary>
    public class FullGiftCountPlanDataTests : IClassFixture<CalteNoSite>
    {
        private readonly CalteNoSite _db;

        public FullGiftCountPlanDataTests(CalteNoSite db)
        {
            _db = db;
        }

        /// <summary>
        /// A sheet by goods, saved as the page builds its rows (buy rows var_value 0, gift rows 2, the same goods in both):
        /// its buy rows come back with the goods' columns only (the page's save takes the first of brand_no, cls_no,
        /// item_no it finds), its gift rows as gift rows; the list's dashed number approves it.
        /// </summary>
        [Fact]
        public void GoodsSheetGivesBackItsOwnRowsAndIsApprovedByItsShownNumber()
        {
            _db.Run(() =>
            {
                var bll = new RmVipCumalativeFullGiftBll();
                var sheet = new t_rm_vipcumalativefullgift_master { sheet_no = "LJ00002612140009", begin_date = DateTime.Today, end_date = DateTime.Today.AddDays(30), buy_qty = 10, gift_qty = 1, range_flag = "I", branch_list = "0001", vip_type = "Y", oper_man = "1001", oper_date = DateTime.Now };
                DataTable rows = bll.GetDetail(string.Empty);
                rows.Rows.Add(null, "690000000001", "0");
                rows.Rows.Add(null, "690000000001", "2");
                string msg = "";
                Assert.True(bll.SavaData(sheet, rows, ref msg), msg);

                DataTable buy = bll.GetDetail(sheet.sheet_no, "I", false);
                Assert.False(buy.Columns.Contains("brand_no") || buy.Columns.Contains("cls_no"));
                Assert.Equal(new[] { "690000000001" }, buy.Rows.Cast<DataRow>().Select(r => r["item_no"].ToString()).ToArray());
                DataTable gift = bll.GetDetail(sheet.sheet_no, "I", true);
                Assert.Equal(new[] { "690000000001" }, gift.Rows.Cast<DataRow>().Select(r => r["item_no"].ToString()).ToArray());

                Assert.True(bll.ApproveSheet("LJ0000-261214-0009", "1001"));
                Assert.Equal("1", bll.GetApproveFlag(sheet.sheet_no));
            });
        }

        /// <summary>
        /// 计次类型's tree is the count types' code type (JC, as its name and number), so a type saved under it is one of
        /// the types 计次方案 lists.
        /// </summary>
        [Fact]
        public void CountTypeTreeIsTheCountTypesCodeType()
        {
            _db.Run(() =>
            {
                var bll = new BDBaseCodeBll();
                DataTable tree = bll.GetJCCode();
                Assert.Equal("JC", tree.Rows.Cast<DataRow>().Single()[1].ToString());

                bll.Insert(new t_bd_base_code { type_no = tree.Rows[0][1].ToString(), code_id = "07", code_name = "足疗计次" });
                Assert.Contains("足疗计次", bll.SelectJCTypeByOper("JC", "1001").Rows.Cast<DataRow>().Select(r => r["code_name"].ToString()));
            });
        }
    }
}
