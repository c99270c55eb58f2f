using System;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>The member pages (ProCode/Vip) requested as the browser asks for them (markup, postbacks).</summary>
    [Collection(PageSiteCollection.Name)]
    public class VipPostbackTests
    {
        private readonly PageSite _site;

        public VipPostbackTests(PageSite site)
        {
            _site = site;
        }

        /// <summary>
        /// 储值卡充值 (ValueCardRecharge): a stored value card with no use limit (use_num empty) takes a recharge and shows the
        /// new balance; a card whose use limit is spent is refused with the page's message.
        /// </summary>
        [Fact]
        public void RechargeOfACardWithoutUseLimitIsTakenAndOfASpentOneRefused()
        {
            const string page = "ProCode/Vip/ValueCardRecharge.aspx";
            _site.Sql("insert into t_rm_vip_info (card_id, card_no, card_type, vip_name, card_status, branch_no, use_num) values ('PB171', 'PB171', '01', 'Free', '0', '0001', null)");
            _site.Sql("insert into t_rm_vip_info (card_id, card_no, card_type, vip_name, card_status, branch_no, use_num) values ('PB172', 'PB172', '01', 'Spent', '0', '0001', 0)");

            string taken = _site.PostBack(page, "menuId=V17", "cardid=PB171", "card_id=PB171", "recharge_amt=40", "pay_amt=40", "btnAdd=btnAdd");
            Assert.Contains("充值成功！", taken);
            Assert.Matches("value=\"40.00\"[^>]*id=\"residual_amt\"|id=\"residual_amt\"[^>]*value=\"40.00\"", taken);

            Assert.Contains("会员卡限用次数小于或等于零，不允许充值！",
                _site.PostBack(page, "menuId=V17", "cardid=PB172", "card_id=PB172", "recharge_amt=40", "pay_amt=40", "btnAdd=btnAdd"));
        }

        /// <summary>
        /// 会员升级 (VipUpgrade): with 按消费额 chosen, a member type's spending threshold is saved and listed by the page.
        /// </summary>
        [Fact]
        public void UpgradeThresholdBySpendingIsSavedAndListed()
        {
            const string page = "ProCode/Vip/VipUpgrade.aspx";
            Assert.Contains("保存成功", _site.PostBack(page, "menuId=V17", "ctl00$MPContent$rdoUpgrade=1", "ctl00$MPContent$txtTypeID=02", "ctl00$MPContent$txtxiaofei=4321", "ctl00$MPContent$btnOK=btnOK"));
            Assert.Contains("4321", _site.Get(page, "menuId=V17"));
        }

        /// <summary>
        /// 积分规则 (ScoreRule): the rule "每次消费满X元积N分" (rd2, one radio group with the other rules) is saved with its amounts
        /// and shown chosen when the page is opened again.
        /// </summary>
        [Fact]
        public void ScoreRuleSavesTheChosenRuleAndItsAmounts()
        {
            const string page = "ProCode/Vip/ScoreRule.aspx";
            Assert.Contains("保存成功!", _site.PostBack(page, "menuId=V17", "hidRDSel=2", "rdRule=rd2", "tb6=50", "tb7=3", "rdoItem=1", "btnSave=btnSave"));
            string shown = _site.Get(page, "menuId=V17");
            Assert.Matches("<input value=\"rd2\"[^>]*checked=\"checked\"", shown);
            Assert.Matches("<input[^>]*value=\"50\"[^>]*id=\"tb6\"", shown);
        }

        /// <summary>
        /// 会员资料 (VipInfo): choosing a member type in the tree lists the members of that type only.
        /// </summary>
        [Fact]
        public void MemberTypeTreeListsTheMembersOfTheChosenType()
        {
            _site.Sql("insert into t_rm_vip_info (card_id, card_no, card_type, vip_name, card_status, branch_no) values ('PB173', 'PB173', '02', 'Gold', '0', '0001')");
            string tree = _site.Get("ProCode/Vip/VipInfo.aspx", "menuId=V17");
            string node = Regex.Match(tree, "__doPostBack\\(&#39;ctl00\\$MPContent\\$TVVipType&#39;,&#39;([^&]*)&#39;\\)\">\\[02\\]").Groups[1].Value;
            Assert.NotEqual("", node);

            string listed = _site.PostBack("ProCode/Vip/VipInfo.aspx", "menuId=V17", "__EVENTTARGET=ctl00$MPContent$TVVipType", "__EVENTARGUMENT=" + node);
            Assert.Contains("PB173", listed);
            Assert.DoesNotContain("V0001", listed);
        }
        /// <summary>
        /// 会员回访 (Visit VisitInfo, VisitDetail, VistChart): a planned visit is listed with its link to the registration, the
        /// registration saves the member's marks, and the subject's chart counts the mark given (3, 还需改进) for its question.
        /// </summary>
        [Fact]
        public void VisitIsListedRegisteredAndCountedInTheChart()
        {
            _site.Sql("insert into t_rm_vip_visit_master (visit_subjectno, visit_subject, visit_typeno, visit_cycle, visit_state, visit_std) values ('0817', 'SubjPB', '08', 3, 1, 'call')");
            _site.Sql("insert into t_rm_vip_visit_detail (visit_subjectno, visit_detailno, visit_detail) values ('0817', '01', 'ServicePB')");
            _site.Sql("insert into t_rm_vip_visit (card_id, visit_subjectno, visit_subject, visit_date, visit_status, branch_no) values ('V0001', '0817', 'SubjPB', @d, '0', '0001')",
                new SqlParameter("@d", DateTime.Today));
            var rows = new DataTable();
            using (var adapter = new SqlDataAdapter("select flow_no from t_rm_vip_visit where visit_subjectno = '0817'", _site.Server.ConnectionString("CalteNo")))
            {
                adapter.Fill(rows);
            }
            string visit = Convert.ToInt64(rows.Rows[0]["flow_no"]).ToString();

            Assert.Contains("VisitDetail.aspx?menuId=V17&amp;visitId=" + visit + "&amp;", _site.PostBack("ProCode/Visit/VisitInfo.aspx", "menuId=V17", "ctl00$MPContent$btnRefresh=btnRefresh"));
            Assert.Contains("保存成功！", _site.PostBack("ProCode/Visit/VisitDetail.aspx", "menuId=V17&visitId=" + visit + "&cardId=V0001&sub_no=0817&Refreshid=btnRefresh",
                "txtConent=CalledPB", "rdoStatus=1", "rdoAdvice1=3", "btnSave=btnSave"));
            string chart = _site.PostBack("ProCode/Visit/VistChart.aspx", "menuId=V17", "ctl00$rptQuery$ucVisitSubject$txtNO=0817", "__EVENTTARGET=ctl00$btnQuery");
            Assert.Contains("ServicePB", chart);
            Assert.Contains("还需改进", chart);
        }
        /// <summary>
        /// 储值卡反充值 (ValueCardRefund): a refund of part of a recharge is taken (its PLUS refund job queued) and comes off the
        /// card's recharge total, which keeps the recharge before it.
        /// </summary>
        [Fact]
        public void RefundIsTakenAndComesOffTheRechargeTotal()
        {
            _site.Sql("insert into t_rm_vip_info (card_id, card_no, card_type, vip_name, card_status, branch_no, use_num) values ('PB174', 'PB174', '01', 'Refund', '0', '0001', null)");
            Assert.Contains("充值成功！", _site.PostBack("ProCode/Vip/ValueCardRecharge.aspx", "menuId=V17", "cardid=PB174", "card_id=PB174", "recharge_amt=100", "pay_amt=100", "btnAdd=btnAdd"));

            Assert.Contains("反充值成功！", _site.PostBack("ProCode/Vip/ValueCardRefund.aspx", "menuId=V17", "cardid=PB174", "card_id=PB174", "recharge_amt=30", "pay_amt=30", "btnAdd=btnAdd"));
            using (var cn = new SqlConnection(_site.Server.ConnectionString("CalteNo")))
            using (var cmd = new SqlCommand("select save_amt from t_rm_vip_info where card_id = 'PB174'", cn))
            {
                cn.Open();
                Assert.Equal(70m, Convert.ToDecimal(cmd.ExecuteScalar()));
                cmd.CommandText = "select count(*) from t_sys_job where job_type = 'VipPlusRefundCommand' and arg like '%PT%'";
                Assert.NotEqual(0, Convert.ToInt32(cmd.ExecuteScalar()));
            }
        }

        /// <summary>储值卡反充值 (ValueCardRefund): 增加 with the amounts left empty is answered with the page's message.</summary>
        [Fact]
        public void RefundWithoutAmountsIsAnsweredWithTheMessage()
        {
            _site.Sql("insert into t_rm_vip_info (card_id, card_no, card_type, vip_name, card_status, branch_no, use_num) values ('PB851', 'PB851', '01', 'Empty', '0', '0001', null)");
            Assert.Contains("请输入有效的反充金额和实退金额！", _site.PostBack("ProCode/Vip/ValueCardRefund.aspx", "menuId=V17", "cardid=PB851", "card_id=PB851", "recharge_amt=", "pay_amt=", "btnAdd=btnAdd"));
        }

        /// <summary>
        /// 会员设置 (VipSetting): the birthday price (会员价3, 会员价折扣, 90) is saved with the other settings.
        /// </summary>
        [Fact]
        public void BirthdayPriceIsSavedWithTheSettings()
        {
            Assert.Contains("保存成功!", _site.PostBack("ProCode/Vip/VipSetting.aspx", "menuId=V17", "ctl00$CPHSettingDetail$ddlVipPrice=3", "ctl00$CPHSettingDetail$ddlVipType=2", "ctl00$CPHSettingDetail$txtVipZK=90", "ctl00$CPHSettingDetail$btnSave=btnSave"));
            using (var cn = new SqlConnection(_site.Server.ConnectionString("CalteNo")))
            using (var cmd = new SqlCommand("select sys_var_value from t_sys_system where upper(sys_var_id) = 'VIP_BIRTHDAY_PRICE'", cn))
            {
                cn.Open();
                Assert.Equal("3/2/90", (string)cmd.ExecuteScalar());
            }
        }

        /// <summary>会员设置 (VipSetting): with PLUS auto-upgrade stored off and auto-downgrade on, a save stores downgrade off too.</summary>
        [Fact]
        public void PlusDowngradeIsSavedOffWithUpgradeOff()
        {
            _site.Sql("delete from t_sys_system where upper(sys_var_id) = 'PLUS_AUTO_VIP_TYPE'");
            _site.Sql("insert into t_sys_system (sys_var_id, sys_var_value) values ('plus_auto_vip_type', '0/1')");
            Assert.Contains("保存成功!", _site.PostBack("ProCode/Vip/VipSetting.aspx", "menuId=V17", "ctl00$CPHSettingDetail$rdoPlusAutoUpgrade_=rdoPlusAutoUpgrade_N", "ctl00$CPHSettingDetail$btnSave=btnSave"));
            Assert.Equal("0/0", Convert.ToString(_site.Scalar("select sys_var_value from t_sys_system where upper(sys_var_id) = 'PLUS_AUTO_VIP_TYPE'")).Trim());
        }

        /// <summary>会员查询 (RptVipInfoQuery): 储值余额 is the card's balance as an amount, not its stored text.</summary>
        [Fact]
        public void VipQueryShowsTheBalanceAsAnAmount()
        {
            _site.Sql("insert into t_rm_vip_info (card_id, card_no, card_type, vip_name, card_status, branch_no, residual_amt, oper_date) values ('PB675', 'PB675', '01', 'Balance', '0', '0001', dbo.fn_set_residual_amt(75), @date)",
                new SqlParameter("@date", DateTime.Now));
            Assert.Matches("PB675</td>.*<td>75.0000</td>", _site.PostBack("ProCode/Vip/RptVipInfoQuery.aspx", "menuId=T905", "__EVENTTARGET=ctl00$btnQuery"));
        }

        /// <summary>
        /// 卡操作 (CardOperate): 查询 shows the card of a member stored without its 储值总额 (save_amt), one seeded (V0002) and one
        /// that 微信会员注册's 审核 made from WX0001, with a balance of 0.00; 挂失 and then 恢复 are taken for it.
        /// </summary>
        [Fact]
        public void CardOperateShowsMembersStoredWithoutTheirSavedTotal()
        {
            Assert.Contains("审核成功！", _site.PostBack("ProCode/Weixin/WVipInfo.aspx", "menuId=G102", "ctl00$MPContent$hidSheetNo=WX0001",
                "ctl00$MPContent$txtCardType=01", "ctl00$MPContent$btnApprove=审核"));
            const string page = "ProCode/Vip/CardOperate.aspx";
            Assert.Contains("王五", _site.PostBack(page, "menuId=6110", "txtVipInfoNO$txtNO=V0002", "btnQuery=查询"));
            string shown = _site.PostBack(page, "menuId=6110", "txtVipInfoNO$txtNO=WX0001", "btnQuery=查询");
            Assert.Contains("微信会员一", shown);
            Assert.Matches("value=\"0.00\"[^>]*id=\"residual_amt\"|id=\"residual_amt\"[^>]*value=\"0.00\"", shown);
            Assert.Contains("挂失操作成功！", _site.PostBack(page, "menuId=6110", "txtVipInfoNO$txtNO=WX0001", "btnGS=挂失"));
            Assert.Contains("恢复操作成功！", _site.PostBack(page, "menuId=6110", "txtVipInfoNO$txtNO=WX0001", "btnHF=恢复"));
        }

        /// <summary>
        /// A member that 微信会员注册's 审核 makes with the seeded type 01 takes its limit_times as its use count, so 储值充值
        /// (6201) takes 100 and 卡操作 shows a balance of 100.00.
        /// </summary>
        [Fact]
        public void MemberOfASeededTypeIsRecharged()
        {
            _site.Sql("insert into t_rm_vip_info_weixin (card_id, vip_name, mobile, openid, oper_date, deal_flag) values ('WX0801', 'Wx801', '13900000801', 'oWX0801', '2026-01-05', '0')");
            Assert.Contains("审核成功！", _site.PostBack("ProCode/Weixin/WVipInfo.aspx", "menuId=G102", "ctl00$MPContent$hidSheetNo=WX0801",
                "ctl00$MPContent$txtCardType=01", "ctl00$MPContent$btnApprove=审核"));
            Assert.Contains("充值成功！", _site.PostBack("ProCode/Vip/ValueCardRecharge.aspx", "menuId=6201", "cardid=WX0801", "card_id=WX0801", "recharge_amt=100", "pay_amt=100", "btnAdd=btnAdd"));
            Assert.Matches("value=\"100.00\"[^>]*id=\"residual_amt\"|id=\"residual_amt\"[^>]*value=\"100.00\"",
                _site.PostBack("ProCode/Vip/CardOperate.aspx", "menuId=6110", "txtVipInfoNO$txtNO=WX0801", "btnQuery=查询"));
        }

        /// <summary>微店会员设置 (eShopVipSet): the main merchant number (wx_shopid) and a store's are listed, the main one marked.</summary>
        [Fact]
        public void ShopVipSetListsTheMainAndTheStoresMerchantNumbers()
        {
            _site.Sql("insert into t_sys_system (sys_var_id, sys_var_value) values ('wx_shopid', '50011111')");
            _site.Sql("insert into t_sys_branch_shopid (branch_no, shopid, oper_date) values ('0002', '50022222', getdate())");
            try
            {
                string shown = _site.Get("ProCode/Weixin/eShopVipSet.aspx", "menuId=G105");
                Assert.Contains("50011111 【主商户】", shown);
                Assert.Contains("50022222", shown);
            }
            finally
            {
                _site.Sql("delete from t_sys_system where sys_var_id = 'wx_shopid'");
                _site.Sql("delete from t_sys_branch_shopid where shopid = '50022222'");
            }
        }

        /// <summary>
        /// 会员等级 (VipTypeInput, VipType): a type sold at member price with no price level chosen is refused with the page's
        /// message; with 会员价2 it is saved and listed.
        /// </summary>
        [Fact]
        public void MemberTypeAtMemberPriceNeedsItsPriceLevel()
        {
            const string page = "ProCode/Vip/VipTypeInput.aspx";
            Assert.Contains("请选择会员价，请输入!", _site.PostBack(page, "menuId=V17&type=0", "txtVipTypeId=17", "txtTypeName=TypePB", "ddlSaleWay=1", "ddlVipType=0", "btnSave=btnSave"));
            Assert.Contains("保存成功！", _site.PostBack(page, "menuId=V17&type=0", "txtVipTypeId=17", "txtTypeName=TypePB", "ddlSaleWay=1", "ddlVipType=2", "btnSave=btnSave"));
            Assert.Contains("TypePB", _site.PostBack("ProCode/Vip/VipType.aspx", "menuId=V17", "ctl00$MPContent$btnRefresh=btnRefresh"));
        }

        /// <summary>
        /// 回访主题 (VisitSubject): a detail whose stored 满意度标准 is 3星 opens for 修改明细 with 3星 chosen.
        /// </summary>
        [Fact]
        public void VisitDetailOpensForEditWithItsStoredStandard()
        {
            string opened = _site.PostBack("ProCode/Visit/VisitSubject.aspx", "menuId=H102", "ctl00$MPContent$hidstdt=3星", "ctl00$MPContent$ImgPageUpdate=修改明细");
            Assert.True(opened.StartsWith("200"), Regex.Match(opened, "(?s)<h2 class=\"exceptionMessage\">.{0,400}").Value);
            Assert.Contains("<option selected=\"selected\" value=\"3星\">", opened);
        }

        /// <summary>
        /// 回访登记 (VisitDetail) of a planned visit: the 奖励积分 box opens empty of the member's points, and the reward
        /// saved is added to the member's points once.
        /// </summary>
        [Fact]
        public void VisitReviewAddsItsRewardToThePoints()
        {
            _site.Sql("insert into t_rm_vip_info (card_id, card_no, card_type, vip_name, card_status, branch_no, acc_num, dec_num) values ('VD41', 'VD41', '01', 'Visited', '0', '0001', 50, 0)");
            _site.Sql("insert into t_rm_vip_visit (card_id, visit_subjectno, visit_date, visit_status) values ('VD41', '9901', getdate(), '0')");
            string query = "menuId=H101&sub_no=9901&visitId=" + _site.Scalar("select max(flow_no) from t_rm_vip_visit where card_id = 'VD41'");
            string opened = _site.Get("ProCode/Visit/VisitDetail.aspx", query);
            Assert.DoesNotContain("value=\"50", Regex.Match(opened, "<input[^>]*txt_acc[^>]*>").Value);

            Assert.Contains("保存成功！", _site.PostBackFrom(opened, "ProCode/Visit/VisitDetail.aspx", query, "Radostate=1", "txt_acc=10", "btnSave=保存"));
            Assert.Equal(60m, Convert.ToDecimal(_site.Scalar("select acc_num from t_rm_vip_info where card_id = 'VD41'")));
        }

        /// <summary>
        /// 专项储值方案 (VipRechargeSpecDetail): classes 01, 0101 and 02 chosen together are added as 01 and 02, each with its
        /// own name (0101 is within 01).
        /// </summary>
        [Fact]
        public void SpecificBalanceClassesKeepTheirOwnNames()
        {
            string added = _site.PostBack("ProCode/Vip/VipRechargeSpecDetail.aspx", "menuId=6201&type=0", "ddlSaleItems=C",
                "txtClass$txtNO=01,0101,02", "txtClass$txtName=ClsA,ClsAB,ClsB", "txtPayRate=50", "btnAddSpec=添加");
            Assert.Matches("<td>02</td><td>ClsB</td>", added);
        }
    }
}
