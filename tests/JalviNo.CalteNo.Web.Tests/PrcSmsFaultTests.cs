using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Enterprise.Tests.Shared;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>Faults found using the promotion and SMS pages in a browser.</summary>
    [Collection(PageSiteCollection.Name)]
    public class PrcSmsFaultTests
    {
        private readonly PageSite _site;

        public PrcSmsFaultTests(PageSite site)
        {
            _site = site;
        }

        /// <summary>自动短信 (8604): 保存 keeps the interval shown, 5 minutes on a new database as the message program's default.</summary>
        [Fact]
        public void AutoMessageIntervalIsSaved()
        {
            Assert.Contains("保存成功！", _site.PostBack("ProCode/Sms/AutoSendMessage.aspx", "menuId=8604", "btnSave=保存"));
            Assert.Equal("5", _site.Scalar("SELECT sys_var_value FROM mess_t_sys_system WHERE sys_var_id = 'auto_time'"));
        }

        /// <summary>
        /// 促销方案 → 新增: range 商品 and rule FF posted with hidbtnResetDetail and hidBtnPubCLSBrand (as the page's script
        /// presses them) give the FF lines; two goods from the goods picker, a rule line and a gift are saved as a PS plan,
        /// which reopens with 商品 ticked and is approved from the list's chosen row.
        /// </summary>
        [Fact]
        public void BuyFullPlanGetsGoodsAndAGiftAndIsApprovedFromTheList()
        {
            const string page = "ProCode/Prc/PromotionGuide.aspx";
            const string query = "menuId=3102&operType=1";
            string[] rule = { "Range=rdoITEM", "Promote=rdoFF" };
            Func<string, string[], string> post = (from, fields) =>
            {
                var all = new List<string>(rule);
                all.AddRange(fields);
                return _site.PostBackFrom(from, page, query, all.ToArray());
            };
            string reset = post(_site.Get(page, query), new[] { "hidbtnResetDetail=hidbtnResetDetail" });
            string pub = post(reset, new[] { "hidBtnPubCLSBrand=hidBtnPubCLSBrand" });
            string goods = post(pub, new[] { "hidtxtSelects=690000000001,690000000002", "hidbtnSelectsNew=hidbtnSelectsNew" });
            string line = post(goods, new[] { "ImgGridInsert=ImgGridInsert" });
            string filled = post(line, new[] { "gvList$ctl02$txtCol1=2", "gvList$ctl02$txtCol3=1", "gvList$ctl02$txtCol4=0" });
            string gift = post(filled, new[] { "hidtxtSelects=690000000004", "hidSelectItemOrSend=1", "hidCurrentPage=2", "hidtxtSelectsGvlistRowID=1", "hidbtnSelects=hidbtnSelects" });
            Assert.Contains("<td>690000000004</td>", gift);
            string saved = post(gift, new[] { "txtPlanName=BuyFullFF", "txtArea=01", "hidArea=01", "cblWeek$0=1", "btnSave=btnSave" });
            Assert.Contains("value=\"1\" name=\"hidIsSave\"", saved);
            string planNo = Convert.ToString(_site.Scalar("select plan_no from t_rm_plan_master where plan_name = 'BuyFullFF'")).Trim();
            Assert.StartsWith("PS", planNo);
            Assert.Equal("FF I", Convert.ToString(_site.Scalar("select rule_no + ' ' + range_flag from t_rm_plan_master where plan_no = '" + planNo + "'")));
            Assert.Equal(2, Convert.ToInt32(_site.Scalar("select count(distinct rule_val) from t_rm_plan_detail where plan_no = '" + planNo + "' and rule_para like 'ITEM%'")));

            string reopened = _site.Get(page, "menuId=3102&operType=3&plan_no=" + planNo);
            Assert.Matches("value=\"rdoITEM\"[^>]*checked", reopened);
            Assert.Contains("690000000002", reopened);

            const string list = "ProCode/Prc/PromotionProject.aspx";
            string listed = _site.PostBack(list, "menuId=3102", "__EVENTTARGET=btnQuery");
            Assert.Contains("getElementById('ctl00_hidSheet_No').value='" + planNo + "'", System.Net.WebUtility.HtmlDecode(listed));
            Assert.Contains("审核成功！", _site.PostBackFrom(listed, list, "menuId=3102", "ctl00_hidSheet_No=" + planNo, "__EVENTTARGET=btnApprove"));
            Assert.Equal("1", Convert.ToString(_site.Scalar("select approve_flag from t_rm_plan_master where plan_no = '" + planNo + "'")).Trim());
        }

        /// <summary>
        /// 群发短信: the contact picker lists members for all levels with its range boxes empty; the two members ticked (as
        /// its check boxes write hidStoreCheckedCards) become SendGroup's contacts; a list of mobile numbers imports as
        /// those members.
        /// </summary>
        [Fact]
        public void ContactPickerListsMembersAndTheTickedOnesAndImportedMobilesBecomeContacts()
        {
            _site.Sql("insert into t_rm_vip_info (card_id, card_no, card_type, vip_name, mobile, card_status, branch_no, acc_num) values ('SG391', 'SG391', '01', 'Wang', '13900039001', '0', '0001', 50)");
            const string picker = "ProCode/Sms/SelectVipNum.aspx";
            const string query = "isAllvip=1&Refreshid=ctl00_MPContent_hidBtn&menuId=8602";
            string listed = _site.Get(picker, query);
            Assert.Contains("<td>V0001</td>", listed);
            Assert.Contains("<td>SG391</td>", listed);
            Assert.Contains("$13900039001$SG391", listed);

            string picked = _site.PostBackFrom(listed, picker, query,
                "ctl00$MPContent$hidStoreCheckedCards=李四$13800000000$V0001,Wang$13900039001$SG391", "ctl00$MPContent$btnYes=btnYes");
            Assert.Contains("getElementById('ctl00_MPContent_hidBtn').click()", picked);
            string contacts = _site.PostBack("ProCode/Sms/SendGroup.aspx", "menuId=8602", "ctl00$MPContent$hidBtn=刷新");
            Assert.Contains("<td>13800000000</td>", contacts);
            Assert.Contains("<td>13900039001</td>", contacts);

            _site.Run(() =>
            {
                DataTable imported = new EVMETOR.ISHOP4.BLL.RMVipInfoBll().GetVipInfoInBatchSendSMS(new List<string> { "13900039001", "13700000000" });
                Assert.Equal(1, imported.Rows.Count);
                Assert.Equal("SG391", imported.Rows[0]["cardId"].ToString().Trim());
                Assert.Equal("13900039001", imported.Rows[0]["mobelNmu"].ToString().Trim());
                Assert.Equal("Wang", imported.Rows[0]["name"].ToString().Trim());
            });
        }
    }
}
