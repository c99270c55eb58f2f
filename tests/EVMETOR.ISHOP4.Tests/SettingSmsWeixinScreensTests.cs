/*
 * Covers the business classes behind the settings, message query, WeChat order and WeChat sign-up
 * screens on the CalteNoSite database. Tests either seed rows with DBHelper or read rows already
 * in the database, such as order WO0001 and sign-up WX0001. They then call the screen's business
 * method and check the returned tables, or counts read through the Count helper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Enterprise.Tests.Shared;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.BLL.Vip;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using Xunit;

namespace EVMETOR.ISHOP4.Tests
{
    /// <summary>
    /// The jobs of the system settings, message query, WeChat order detail and WeChat member pages through their
    /// business classes on the CalteNo stand-in.
    /// </summary>
    public class SettingSmsWeixinScreensTests : IClassFixture<CalteNoSite>
    {
        private readonly CalteNoSite _db;

        public SettingSmsWeixinScreensTests(CalteNoSite db)
        {
            _db = db;
        }

        /// <summary>
        /// Runs a scalar count query and converts the result to int.
        /// </summary>
        private static int Count(string sql)
        {
            return Convert.ToInt32(DBHelper.GetSingle(sql));
        }

        [Fact]
        public void SavingTheSettingsTwiceMakesTheServiceFeeItemAndTheBusinessTypesRemindersOnce()
        {
            _db.Run(() =>
            {
                // Both steps run twice, so the counts below show that a second run adds no rows.
                for (int i = 0; i < 2; i++)
                {
                    CommonBLL.initServiceFeeItem();
                    new RmVipMkPlanBll().HandleBussinessType("2");
                }

                Assert.Equal(1, Count("select count(*) from t_bd_item_info where item_no = 'FWF'"));
                Assert.Equal(1, Count("select count(*) from mess_t_sys_system where sys_var_id = 'vipapp_confirm'"));
                Assert.Equal(1, Count("select count(*) from mess_t_sys_system where sys_var_id = 'vipapp_cancel'"));
                // Business type '2' adds the vipapp reminders but not the vipbabybirthday one.
                Assert.Equal(0, Count("select count(*) from mess_t_sys_system where sys_var_id = 'vipbabybirthday'"));
            });
        }

        [Fact]
        public void MessageQueryListsTheMessagesOfTheStateAndSumsThemPerDay()
        {
            _db.Run(() =>
            {
                // Two messages on the same day: one with region '1' and wx_flag '1', one with
                // region '0' and no wx_flag.
                DBHelper.ExecuteSql("insert into t_ms_mess_flow (mobile, oper_id, oper_date, mess, region, card_id, wx_flag) values ('13900000011', '1001', '2026-03-01 10:00', 'sent', '1', 'C1', '1')");
                DBHelper.ExecuteSql("insert into t_ms_mess_flow (mobile, oper_id, oper_date, mess, region) values ('13900000012', '1001', '2026-03-01 11:00', 'waiting', '0')");
                var bll = new MSMessFlowBll();
                var scope = new Dictionary<string, string> { { "loginBranchNo", "0000" }, { "isVipOnly", "0" } };

                // State '0' lists only the region '0' message; the mobile is trimmed before
                // comparing.
                PagingBase waiting = bll.GetAllMess("2026-03-01", "2026-03-01", "", "0", "", new PagingBase { PageSize = 20 }, scope);
                Assert.Equal("13900000012", waiting.ResultDt.Rows.Cast<DataRow>().Single()["mobile"].ToString().Trim());

                // With state ALL and mobile filter 139 both come back: the one without wx_flag
                // first as SMS, then the WeChat one.
                PagingBase all = bll.GetAllMessNew("2026-03-01", "2026-03-01", "139", "ALL", "", new PagingBase { PageSize = 20 }, scope);
                Assert.Equal(new[] { "短信", "微信" }, all.ResultDt.Rows.Cast<DataRow>().Select(r => r["send_way"].ToString()).ToArray());

                // The per-day summary folds both into one row: 2 messages, 1 sent, 1 waiting.
                DataRow day = bll.GetAllMess1("2026-03-01", "2026-03-01", "", "ALL", "", new PagingBase { PageSize = 20 }, scope).ResultDt.Rows.Cast<DataRow>().Single();
                Assert.Equal(new[] { 2, 1, 1 }, new[] { "mess_count", "send_count", "wait_count" }.Select(c => Convert.ToInt32(day[c])).ToArray());
            });
        }

        [Fact]
        public void OrderDetailReadsTheOrderAndItsLines()
        {
            _db.Run(() =>
            {
                var bll = new t_order_bill_weixin();
                // Order WO0001 is read from rows already in the database; this test inserts
                // nothing.
                Assert.Equal("张三", bll.GetSingleOrder("WO0001").Rows[0]["orderman"].ToString());

                // GeAllData asks for every line rather than one page, and the lines must come back
                // in the asserted order.
                PagingBase lines = bll.GetOrderList(new PagingBase { GeAllData = true }, new Dictionary<string, string> { { "sheet_no", "WO0001" } });
                Assert.Equal(new[] { "矿泉水:2", "牙刷:1" }, lines.ResultDt.Rows.Cast<DataRow>().Select(r => r["item_name"] + ":" + Convert.ToDecimal(r["real_qty"]).ToString("0")).ToArray());
            });
        }

        [Fact]
        public void ApprovedSignUpBecomesAMemberOnceAndIsNotDeleted()
        {
            _db.Run(() =>
            {
                var bll = new t_rm_vip_info_weixin();
                // GetApproveModels loads sign-up WX0001 as the rows that UpdateStatus turns into
                // members.
                DataTable rows = bll.GetApproveModels(new List<string> { "WX0001" });
                // UpdateStatus creates the member with card type 02, operator 1001, 5 as use_num
                // and branch 0001, taking the mobile from the sign-up.
                Assert.True(bll.UpdateStatus("02", "1001", rows, 5, "0001"));

                DataRow member = DBHelper.GetData("select card_type, branch_no, oper_id, use_num, mobile from t_rm_vip_info where card_id = 'WX0001'").Rows[0];
                Assert.Equal("02|0001|1001|5|13900000001", string.Join("|", member.ItemArray.Select(v => Convert.ToString(v).Trim())));
                Assert.True(bll.ValidStatus("WX0001"));
                Assert.False(bll.ValidStatus("WX0002"));
                // Running it again for the same sign-up throws instead of making a second member.
                Assert.ThrowsAny<Exception>(() => bll.UpdateStatus("02", "1001", rows, 5, "0001"));

                // DeleteList takes a quoted, comma-separated id list; the approved WX0001 stays,
                // while WX0002 is removed.
                Assert.True(bll.DeleteList("'WX0001','WX0002'"));
                Assert.Equal("WX0001", DBHelper.GetSingle("select card_id from t_rm_vip_info_weixin").ToString());
            });
        }
    }
}
