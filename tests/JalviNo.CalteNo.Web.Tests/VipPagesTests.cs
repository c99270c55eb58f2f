using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Web.UI.WebControls;
using Enterprise.Tests.Shared;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// The member pages through their own server-side methods, as their scripts call them, on the
    /// CalteNo database of the stand-in, logged in as store 0000's operator 1001.
    /// </summary>
    [Collection(SiteCollection.Name)]
    public class VipPagesTests
    {
        private readonly CalteNoSite _site;

        public VipPagesTests(CalteNoSite site)
        {
            _site = site;
        }

        /// <summary>
        /// 储值授权 (VipBranchSaveSet): a grant whose start is after its end is refused with the page's message; a good
        /// grant is saved, found again by the page's look-up, and a second grant for the same branch is refused.
        /// </summary>
        [Fact]
        public void BranchSavingGrantSavesOnceAndIsFoundAgain()
        {
            _site.Run(() =>
            {
                var page = new ProCode_Vip_VipBranchSaveSet();
                Assert.Equal("开始日期不能大于结束日期", page.AddRecharegBranch("500", "1", "2030-02-01", "2030-01-01", "0001"));

                Assert.Equal("0", page.AddRecharegBranch("500", "1", "2030-01-01", "2030-12-31", "0001"));
                string found = page.GetRechareg("0001");
                Assert.Contains("grant_amt:'500.00'", found);
                Assert.Contains("begin_date:'2030-01-01'", found);

                Assert.Equal("该分店已授权，可以选择修改", page.AddRecharegBranch("800", "1", "2030-01-01", "2030-12-31", "0001"));
                page.DelRechareg("0001");
                Assert.Equal("", page.GetRechareg("0001"));
            });
        }

        /// <summary>
        /// 专项储值 (VipRechargeSpec): store 0001's operator deletes its own plan; store 0002's plan is refused with the
        /// page's message and stays.
        /// </summary>
        [Fact]
        public void StoreDeletesItsOwnSpecificBalancePlanOnly()
        {
            _site.Run(() =>
            {
                // the rest of the login cookie as the login page writes it, for store 0001
                var login = System.Web.HttpContext.Current.Request.Cookies["SessionVar"];
                login.Values["RightDiscountRate"] = "1";
                login.Values["LoginBranchNo"] = "0001";
                EVMETOR.ISHOP4.DAL.DBHelper.ExecuteSql("insert into t_rm_vip_specsav_master (plan_no, plan_name, branch_no) values ('S901', 'Own', '0001'), ('S902', 'Other', '0002')");
                var page = new ProCode_Vip_VipRechargeSpec();
                Assert.Equal("分店无权限删除该充值优惠!", page.DelRechareg("S902"));
                Assert.Equal("0", page.DelRechareg("S901"));
                DataTable left = EVMETOR.ISHOP4.DAL.DBHelper.GetData("select plan_no from t_rm_vip_specsav_master where plan_no in ('S901', 'S902')");
                Assert.Equal(1, left.Rows.Count);
                Assert.Equal("S902", left.Rows[0]["plan_no"].ToString());
            });
        }

        /// <summary>
        /// 充值赠送方案 (VipRechargePresentNew): store 0001's operator changing the head office's (ALL) rule is refused with
        /// the page's message and the rule stays; its own store's rule is changed.
        /// </summary>
        [Fact]
        public void StoreChangesItsOwnRechargeRuleOnly()
        {
            _site.Run(() =>
            {
                // the rest of the login cookie as the login page writes it, for store 0001
                var login = System.Web.HttpContext.Current.Request.Cookies["SessionVar"];
                login.Values["RightDiscountRate"] = "1";
                login.Values["LoginBranchNo"] = "0001";
                EVMETOR.ISHOP4.DAL.DBHelper.ExecuteSql("insert into t_rm_vip_saveset (flow_id, branch_no, start_amt, end_amt, send_amt) values (9201, 'ALL', 100, 200, 10), (9202, '0001', 100, 200, 10)");
                var page = new ProCode_Vip_VipRechargePresentNew();
                Assert.Equal("分店无权限修改该充值优惠!", page.UpRecharegBranch("100", "200", "2030-01-01", "2030-12-31", "20", "9201", "0001", "", "", "", "", "", "", ""));
                Assert.Equal("0", page.UpRecharegBranch("100", "200", "2030-01-01", "2030-12-31", "20", "9202", "0001", "", "", "", "", "", "", ""));
                Assert.Equal(10m, Convert.ToDecimal(EVMETOR.ISHOP4.DAL.DBHelper.GetSingle("select send_amt from t_rm_vip_saveset where flow_id = 9201")));
                Assert.Equal(20m, Convert.ToDecimal(EVMETOR.ISHOP4.DAL.DBHelper.GetSingle("select send_amt from t_rm_vip_saveset where flow_id = 9202")));
            });
        }

        /// <summary>
        /// 充值赠送 (VipRechargePresent): a rule that ended yesterday is refused with the page's message; a good rule is
        /// saved for all branches and the page's look-up gives its amounts and dates back in the page's format.
        /// </summary>
        [Fact]
        public void RechargeGiftRuleSavesAndIsFoundAgain()
        {
            _site.Run(() =>
            {
                // the rest of the login cookie as the login page writes it
                var login = System.Web.HttpContext.Current.Request.Cookies["SessionVar"];
                login.Values["RightDiscountRate"] = "1";
                login.Values["IsVipOnly"] = "0";
                var page = new ProCode_Vip_VipRechargePresent();
                typeof(ProCode_Vip_VipRechargePresent).GetField("HFlowID", BindingFlags.Instance | BindingFlags.NonPublic)
                    .SetValue(page, new HiddenField());
                string yesterday = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
                Assert.Equal("结束日期不能小于当前日期", page.AddRechareg("100", "200", "2020-01-01", yesterday, "10", "0"));

                Assert.Equal("0", page.AddRechareg("1000", "1999", "2030-01-01", "2030-06-30", "50", "0"));
                DataTable rows = EVMETOR.ISHOP4.DAL.DBHelper.GetData("select flow_id from t_rm_vip_saveset where start_amt = 1000 and end_amt = 1999");
                Assert.Equal(1, rows.Rows.Count);
                string found = page.GetRechareg(rows.Rows[0]["flow_id"].ToString());
                Assert.Contains("start_amt:'1000.00'", found);
                Assert.Contains("send_amt:'50.00'", found);
                Assert.Contains("end_date:'2030-06-30'", found);
                Assert.Contains("branch_no:'ALL'", found);
            });
        }
        /// <summary>
        /// 充值赠送 (VipRechargePresent) for two branches of which the second already has the same rule: the page's
        /// message comes back and the first branch is not given the rule either.
        /// </summary>
        [Fact]
        public void RechargeGiftRuleForBranchesIsSavedForNoneWhenOneHasIt()
        {
            _site.Run(() =>
            {
                var login = System.Web.HttpContext.Current.Request.Cookies["SessionVar"];
                login.Values["RightDiscountRate"] = "1";
                login.Values["IsVipOnly"] = "0";
                var page = new ProCode_Vip_VipRechargePresent();
                Assert.Equal("0", page.AddRecharegBranch("2000", "2999", "2030-01-01", "2030-06-30", "80", "0001", "0", "1", "", "1", "1", "", "0", "", 0, 0));

                Assert.Equal(" 该充值优惠已存在，请无需再添加！", page.AddRecharegBranch("2000", "2999", "2030-01-01", "2030-06-30", "80", "000001,0001", "0", "1", "", "1", "1", "", "0", "", 0, 0));
                Assert.Equal(0, Convert.ToInt32(EVMETOR.ISHOP4.DAL.DBHelper.GetSingle("select count(*) from t_rm_vip_saveset where start_amt = 2000 and branch_no = '000001'")));
            });
        }
        /// <summary>
        /// 积分转储值 (ScoreToSave): with the rule "5 points give 1 yuan" for stored value cards, points below 5 and points
        /// that are not a multiple of 5 are refused with the page's messages, 10 points pass and are worth 2 yuan.
        /// </summary>
        [Fact]
        public void PointsToStoredValueFollowTheRule()
        {
            _site.Run(() =>
            {
                var page = new ProCode_VIP_ScoreToSave();
                var rules = new EVMETOR.ISHOP4.BLL.RMVipSaveSetBll();
                // the start rows' rule (10 points for 1) gives way to this one
                EVMETOR.ISHOP4.DAL.DBHelper.ExecuteSql("delete from t_vip_acctoamt_set");
                Assert.Equal(1, rules.InsertVipAcc2SavAmt(new EVMETOR.ISHOP4.MODEL.t_vip_acctoamt_set { card_type = "0", vip_acc = 5, vip_amt = 1, oper_id = "1001" }));
                Assert.True(page.HasVipAcc2SaveAmtSetting());

                Assert.Equal("本次使用积分值应该大于储值业务中积分转储值中的积分值。", page.SwitchByAccMultiple("3"));
                Assert.StartsWith("已经开启了积分转储值必须按照指定积分的整数倍换取功能", page.SwitchByAccMultiple("12"));
                Assert.Equal("", page.SwitchByAccMultiple("10"));
                Assert.Equal(2m, decimal.Parse(page.UpdateAcc2AmtProp("10")));
            });
        }
        /// <summary>
        /// 自动分配营销员 (VipMarkSetting): with the setting on (3 sales in the period), a member without a saleman gets the
        /// saleman who served 3 of the member's sales; one served twice is not enough, and a member who has a saleman keeps
        /// it.
        /// </summary>
        [Fact]
        public void MarketingSettingAllocatesTheSalemanOfTheMembersSales()
        {
            _site.Run(() =>
            {
                EVMETOR.ISHOP4.DAL.DBHelper.ExecuteSql("insert into t_rm_vip_info (card_id, card_no, sale_id) values ('AL01', 'AL01', '')");
                EVMETOR.ISHOP4.DAL.DBHelper.ExecuteSql("insert into t_rm_vip_info (card_id, card_no, sale_id) values ('AL02', 'AL02', '009')");
                string[] flows = { "AL01:S1:1", "AL01:S1:2", "AL01:S1:3", "AL01:S2:4", "AL01:S2:5", "AL02:S1:6", "AL02:S1:7", "AL02:S1:8" };
                foreach (string flow in flows)
                {
                    string[] f = flow.Split(':');
                    EVMETOR.ISHOP4.DAL.DBHelper.ExecuteSql("insert into t_rm_saleflow (com_no, flow_no, flow_id, card_no, sale_man, oper_date) values (1, @flow, 1, @card, @sale, '2030-03-10')",
                        new System.Data.SqlClient.SqlParameter("@flow", "ALF" + f[2]), new System.Data.SqlClient.SqlParameter("@card", f[0]),
                        new System.Data.SqlClient.SqlParameter("@sale", f[1]));
                }
                EVMETOR.ISHOP4.BLL.PubClass.SetSystemValue("auto_alloc_sale", "1/2030-03-01/2030-03-31/3/0");

                var page = new ProCode_Vip_VipMarkSetting();
                typeof(ProCode_Vip_VipMarkSetting).GetMethod("btnAutoAllocSale_Click", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(page, new object[] { page, EventArgs.Empty });

                Assert.Equal("S1", EVMETOR.ISHOP4.DAL.DBHelper.GetSingle("select sale_id from t_rm_vip_info where card_id = 'AL01'").ToString().Trim());
                Assert.Equal("009", EVMETOR.ISHOP4.DAL.DBHelper.GetSingle("select sale_id from t_rm_vip_info where card_id = 'AL02'").ToString().Trim());
            });
        }
    }

    /// <summary>The member pages requested as the browser asks for them (markup, view state, postbacks).</summary>
    [Collection(PageSiteCollection.Name)]
    public class VipPagePostbackTests
    {
        private readonly PageSite _site;

        public VipPagePostbackTests(PageSite site)
        {
            _site = site;
        }

        /// <summary>
        /// 营销赠券 (VipMarkPlanCertInfo, the marketing plan's voucher list, kept in view state): a count of 0 is refused
        /// with the page's message; a voucher type that is being given out is added with its kind and amount.
        /// </summary>
        [Fact]
        public void MarketingVoucherIsAddedToThePlansList()
        {
            _site.Sql("INSERT INTO t_rm_giftcert_baseinfo (cert_code, send_status, cert_type, cert_amt, pre_nums, validity_type) VALUES (@code, '0', '0', 5, 0, '2')",
                new SqlParameter("@code", "T31"));
            _site.Sql("INSERT INTO t_rm_giftcert_genset (cert_code, gen_type, random_num, step) VALUES (@code, '1', 6, 1)", new SqlParameter("@code", "T31"));
            const string page = "ProCode/Vip/VipMarkPlanCertInfo.aspx";

            Assert.Contains("赠券数量不能小于或等于零！", _site.PostBack(page, "menuId=V31", "ddlCertCode$txtNO=T31", "txtSendNum=0", "btnAdd=btnAdd"));
            string added = _site.PostBack(page, "menuId=V31", "ddlCertCode$txtNO=T31", "txtSendNum=2", "btnAdd=btnAdd");
            Assert.Contains("<td>T31</td><td>代金券</td><td>5</td><td><input type=\"text\" value=\"2\"", added);
        }

        /// <summary>积分转储值 (ScoreToSave): a negative number of points to convert is refused, and the card's points stay.</summary>
        [Fact]
        public void PointsToStoredValueRefusesNegativePoints()
        {
            _site.Sql("insert into t_rm_vip_info (card_id, card_no, card_type, vip_name, card_status, branch_no, acc_num, dec_num) values ('ST41', 'ST41', '01', 'Points', '0', '0000', 50, 0)");
            Assert.Contains("本次使用积分必须为大于零的数字", _site.PostBack("ProCode/Vip/ScoreToSave.aspx", "menuId=6207", "cardid=ST41", "use_accnum=-10", "btnConvert=btnConvert"));
            Assert.Equal(0m, Convert.ToDecimal(_site.Scalar("select dec_num from t_rm_vip_info where card_id = 'ST41'")));
        }

        /// <summary>
        /// 营销赠券 (VipMarkPlanCertInfo) opened for a saved plan: 确定 takes the list without an error.
        /// </summary>
        [Fact]
        public void MarketingVouchersOfASavedPlanAreTaken()
        {
            _site.Sql("insert into t_vip_mk_plan_master (plan_no, plan_name, oper_date, oper_man, branch_flag, approve_flag) values ('MK2612150085', 'Vouchers', getdate(), '1001', '0000', '0')");
            string taken = _site.PostBack("ProCode/Vip/VipMarkPlanCertInfo.aspx", "menuId=V31&hidPlanNo=MK2612150085", "__EVENTTARGET=linkCerts");
            Assert.StartsWith("200", taken);
        }
    }
}
