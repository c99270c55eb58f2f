using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Text.RegularExpressions;
using Enterprise.Tests.Shared;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>Faults found driving the site's pages (member types, operators, purchase guide, promotions, stored value).</summary>
    [Collection(PageSiteCollection.Name)]
    public class PageFaultTests
    {
        private readonly PageSite _site;

        public PageFaultTests(PageSite site)
        {
            _site = site;
        }

        /// <summary>
        /// 会员等级: VipType's 新增 opens VipTypeInput with the state it passes for a new type, and the page saves the type as
        /// new (an insert), not as an update of nothing.
        /// </summary>
        [Fact]
        public void NewMemberTypeOpenedAsVipTypeOpensItIsInserted()
        {
            string opener = _site.PostBack("ProCode/Vip/VipType.aspx", "menuId=V17", "__EVENTTARGET=ctl00$MPContent$btnInsert");
            string query = Regex.Match(opener, "VipTypeInput\\.aspx\\?(menuId=[^&]*&type_id=&type=\\d+)").Groups[1].Value;
            Assert.NotEqual("", query);

            Assert.Contains("保存成功！", _site.PostBack("ProCode/Vip/VipTypeInput.aspx", query, "txtVipTypeId=32", "txtTypeName=TypeThirtyTwo", "btnSave=btnSave"));
            Assert.Equal("TypeThirtyTwo", Convert.ToString(_site.Scalar("select type_name from t_rm_vip_type where type_id = '32'")).Trim());
        }

        /// <summary>操作员: an operator given the two roles "002,003" is saved with both roles.</summary>
        [Fact]
        public void OperatorWithTwoRolesIsSavedWithBoth()
        {
            _site.Sql("insert into t_sys_role (role_id, role_name, branch, memo) values ('032', 'RoleA', '1', ''), ('033', 'RoleB', '1', '')");
            string saved = _site.PostBack("ProCode/Adm/OperatorDetail.aspx", "menuId=A01&OperatorId=&setMess=&type=1&Refreshid=btnRefresh",
                "txtOperatorID=3201", "txtOperatorName=TwoRoles", "txtOperatorPwd=abc123", "txtRole$txtNO=032,033", "txtBranchNo$txtNO=0000", "btnSave=btnSave");

            Assert.Contains("保存成功！", saved);
            Assert.Equal(2, Convert.ToInt32(_site.Scalar("select count(*) from t_sys_oper_roles where oper_id = '3201' and role_id in ('032', '033')")));
        }

        /// <summary>
        /// 采购向导 (PurchaseGuide), 手工输入: a row added by btnInsert takes an item number, which fills in the item's name, and
        /// with its quantity the guide makes a purchase order.
        /// </summary>
        [Fact]
        public void ManualPurchaseGuideRowTakesAnItemAndMakesAnOrder()
        {
            const string page = "ProCode/Pur/PurchaseGuide.aspx";
            const string query = "menuId=P11";
            string manual = _site.PostBack(page, query, "ctl00$MPContent$rdoCheck=手工输入", "__EVENTTARGET=ctl00$MPContent$rdoCheck");
            string next = _site.PostBackFrom(manual, page, query, "ctl00$MPContent$rdoCheck=手工输入", "ctl00$MPContent$txtBranchNo$txtNO=0000", "ctl00$MPContent$btnNext=btnNext");
            string row = _site.PostBackFrom(next, page, query, "ctl00$MPContent$rdoCheck=手工输入", "__EVENTTARGET=ctl00$MPContent$btnInsert");
            Assert.Contains("name=\"ctl00$MPContent$gvDetail$ctl02$txtCol2\"", row);

            string typed = _site.PostBackFrom(row, page, query, "ctl00$MPContent$rdoCheck=手工输入", "ctl00$MPContent$gvDetail$ctl02$txtCol2=690000000002");
            Assert.Contains("<td>牙刷</td>", typed);
            string qty = _site.PostBackFrom(typed, page, query, "ctl00$MPContent$rdoCheck=手工输入", "ctl00$MPContent$gvDetail$ctl02$txtCol16=5");
            Assert.Contains("自动生成订单1张", _site.PostBackFrom(qty, page, query, "ctl00$MPContent$rdoCheck=手工输入", "ctl00$MPContent$btnNextEnd=btnNextEnd"));
        }

        /// <summary>
        /// 促销方案 (PromotionGuide): items picked through hidbtnSelects become one line each, a retired item (690000000003)
        /// left out, later picks add lines after them, and the plan saves all of them.
        /// </summary>
        [Fact]
        public void PromotionPicksAddALineEachAndAreSaved()
        {
            const string page = "ProCode/Prc/PromotionGuide.aspx";
            const string query = "menuId=P18&operType=1";
            string detail = _site.PostBack(page, query, "Range=rdoITEM", "Promote=rdoDD", "hidbtnResetDetail=hidbtnResetDetail");
            foreach (string pick in new[] { "690000000002,690000000003", "690000000004", "690000000005" })
            {
                detail = _site.PostBackFrom(detail, page, query, "Range=rdoITEM", "Promote=rdoDD", "hidtxtSelects=" + pick,
                    "hidSelectItemOrSend=0", "hidCurrentPage=2", "hidbtnSelects=hidbtnSelects");
            }
            Assert.Contains("value=\"690000000002\" name=\"gvList$ctl02$txtCol1\"", detail);
            Assert.Contains("value=\"690000000004\" name=\"gvList$ctl03$txtCol1\"", detail);
            Assert.Contains("value=\"690000000005\" name=\"gvList$ctl04$txtCol1\"", detail);
            Assert.DoesNotContain("690000000003", detail);

            string saved = _site.PostBackFrom(detail, page, query, "Range=rdoITEM", "Promote=rdoDD", "gvList$ctl02$txtCol7=0.8", "gvList$ctl03$txtCol7=0.9",
                "gvList$ctl04$txtCol7=0.7", "txtPlanName=PromoThirtyTwo", "txtArea=0000", "hidArea=0000", "cblWeek$0=1", "btnSave=btnSave");
            Assert.Contains("value=\"1\" name=\"hidIsSave\"", saved);
            Assert.Equal(3, Convert.ToInt32(_site.Scalar("select count(*) from t_rm_plan_detail where rule_para = 'ITEM1' and plan_no = (select max(plan_no) from t_rm_plan_detail where rule_val = '690000000005')")));
        }

        /// <summary>
        /// 储值卡充值 / 反充值: 100 recharged and paid with 90 is a flow of 100 with 90 received, the card's consumption total
        /// stays, and once the recharge is refunded the refund page no longer lists it.
        /// </summary>
        [Fact]
        public void RechargePaidWithLessKeepsBothAmountsAndARefundedOneIsNotListed()
        {
            _site.Sql("insert into t_rm_vip_info (card_id, card_no, card_type, vip_name, card_status, branch_no, use_num, consum_amt) values ('PB321', 'PB321', '01', 'Paid', '0', '0001', null, 250)");
            const string recharge = "ProCode/Vip/ValueCardRecharge.aspx";
            string amount = _site.PostBack(recharge, "menuId=V17", "cardid=PB321", "card_id=PB321", "recharge_amt=100", "__EVENTTARGET=recharge_amt");
            Assert.Contains("充值成功！", _site.PostBackFrom(amount, recharge, "menuId=V17", "pay_amt=90", "btnAdd=btnAdd"));
            Assert.Equal(100m, Convert.ToDecimal(_site.Scalar("select consum_amt from t_rm_vip_savelist where card_id = 'PB321' and oper_type = 'CZ'")));
            Assert.Equal(90m, Convert.ToDecimal(_site.Scalar("select real_amt from t_rm_vip_savelist where card_id = 'PB321' and oper_type = 'CZ'")));
            Assert.Equal(250m, Convert.ToDecimal(_site.Scalar("select consum_amt from t_rm_vip_info where card_id = 'PB321'")));

            const string refund = "ProCode/Vip/ValueCardRefund.aspx";
            string flow = Convert.ToString(_site.Scalar("select flow_no from t_rm_vip_savelist where card_id = 'PB321' and oper_type = 'CZ'"));
            Assert.Contains(flow, _site.PostBack(refund, "menuId=V17", "cardid=PB321", "btnQ=btnQ"));
            Assert.Contains("反充值成功！", _site.PostBack(refund, "menuId=V17", "cardid=PB321", "card_id=PB321", "recharge_amt=100", "pay_amt=90", "btnAdd=btnAdd"));
            Assert.DoesNotContain(flow, _site.PostBack(refund, "menuId=V17", "cardid=PB321", "btnQ=btnQ"));
        }
    }

    /// <summary>The purchase guide's import, run in the site's application domain (logged in as store 0000's 1001).</summary>
    [Collection(SiteCollection.Name)]
    public class PurchaseGuideImportTests
    {
        private readonly CalteNoSite _site;

        public PurchaseGuideImportTests(CalteNoSite site)
        {
            _site = site;
        }

        /// <summary>
        /// 采购向导's Excel import: the rows read from the file (item, quantity) become guide lines with the item's
        /// name, prices and purchase spec; a retired item (690000000003) is left out.
        /// </summary>
        [Fact]
        public void PurchaseGuideImportMakesLinesOfTheItemsOnFile()
        {
            _site.Run(() =>
            {
                // the rest of the login cookie as the login page writes it, and the page's branch box with store 0000 chosen
                var login = System.Web.HttpContext.Current.Request.Cookies["SessionVar"];
                login.Values["RightDiscountRate"] = "1";
                login.Values["IsVipOnly"] = "0";
                var page = new ProCode_Pur_PurchaseGuide();
                var branch = new Controls_UCBranchNo { objNo = new System.Web.UI.WebControls.TextBox() };
                branch.objNo.Text = "0000";
                typeof(ProCode_Pur_PurchaseGuide).GetField("txtBranchNo", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(page, branch);
                page.UseMainSupply = "0"; // as the page's load sets it (supitem_ctrl off)
                var file = new DataTable();
                file.Columns.Add("c0");
                file.Columns.Add("c1");
                file.Rows.Add("690000000002", "6");
                file.Rows.Add("690000000003", "4");
                var lines = (DataTable)typeof(ProCode_Pur_PurchaseGuide).GetMethod("AdjustImportData", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { file });

                Assert.Equal(1, lines.Rows.Count);
                Assert.Equal("牙刷", lines.Rows[0]["item_name"].ToString());
                Assert.Equal(6m, Convert.ToDecimal(lines.Rows[0]["qty"]));
                Assert.Equal(3m, Convert.ToDecimal(lines.Rows[0]["valid_price"]));
            });
        }
    }
}
