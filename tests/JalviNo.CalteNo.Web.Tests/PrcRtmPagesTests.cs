using System;
using System.Data;
using System.Reflection;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Enterprise.Tests.Shared;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// The Prc/Rtm/Rpt/Stm/Pur/Fim/Dcm/Wsm pages through their own server-side methods, as their scripts
    /// call them through AjaxPro, on the CalteNo database of the stand-in, logged in as store 0000's operator 1001.
    /// </summary>
    [Collection(SiteCollection.Name)]
    public class PrcRtmPagesTests
    {
        private readonly CalteNoSite _site;

        public PrcRtmPagesTests(CalteNoSite site)
        {
            _site = site;
        }

        /// <summary>
        /// 提成计算 (Rtm RebatePercentage): starting a deduction run numbers a DM sheet and records its condition row
        /// (period, operator, the deduction settings) under that number.
        /// </summary>
        [Fact]
        public void DeductionRunIsNumberedAndRecorded()
        {
            _site.Run(() =>
            {
                string sheetNo = new ProCode_Rtm_RebatePercentage().GetDudctSheetNo("2026-11-01", "2026-11-30");
                Assert.StartsWith("DM", sheetNo);
                DataTable rows = EVMETOR.ISHOP4.DAL.DBHelper.GetData(
                    "select oper_id, begin_date, end_date from t_bd_deduct_condrcd where deduct_no = @no",
                    new System.Data.SqlClient.SqlParameter("@no", sheetNo));
                Assert.Equal(1, rows.Rows.Count);
                Assert.Equal("1001", rows.Rows[0]["oper_id"].ToString().Trim());
                Assert.StartsWith("2026-11-01", rows.Rows[0]["begin_date"].ToString());
            });
        }

        /// <summary>
        /// 月结 (Rpt MonthBalance): a period whose month is not 01-12 is refused with the page's message; a good
        /// period is closed for store 0001 and the page's pre-check then finds it closed.
        /// </summary>
        [Fact]
        public void MonthBalanceRefusesBadPeriodAndClosesGoodOne()
        {
            _site.Run(() =>
            {
                var page = new ProCode_Rpt_MonthBalance();
                Assert.Equal("无效的期间数，请重新输入!", page.MonthSum("202613", "2026-10-01", "2026-10-31", "0001"));
                Assert.False(page.BeforeCheck("202610", "0001"));

                // one day of wholesale for store 0001 in that month
                EVMETOR.ISHOP4.DAL.DBHelper.ExecuteSql(
                    "insert into t_da_jxc_daysum (branch_no, item_no, oper_date, so_qty, so_amt) values ('0001', '690000000004', '2026-10-05', 2, 20)");
                Assert.Contains("月结成功", page.MonthSum("202610", "2026-10-01", "2026-10-31", "0001"));
                Assert.True(page.BeforeCheck("202610", "0001"));
            });
        }

        /// <summary>
        /// 配送向导 (Dcm DYGuide): the page's sheet check finds a saved purchase sheet and not an unknown number.
        /// </summary>
        [Fact]
        public void DistributionGuideFindsSavedSheet()
        {
            _site.Run(() =>
            {
                var page = new ProCode_Dcm_DYGuide();
                Assert.Equal("1", page.isExitsBllNO("PO2612010001"));
                Assert.Equal("0", page.isExitsBllNO("PO0000000000"));
            });
        }

        /// <summary>
        /// 供应商资料 (Pur SupplierInput): the mnemonic code the page fills in from a name is the first letter of each
        /// character's pinyin.
        /// </summary>
        [Fact]
        public void SupplierMnemonicIsPinyinInitials()
        {
            _site.Run(() =>
            {
                Assert.Equal("PGGS", new ProCode_Pur_SupplierInput().ChineseCap("苹果公司"));
            });
        }

        /// <summary>
        /// 促销方案 (Prc PromotionGuide): stopping from the page ends an approved plan (approve_flag 2, who and when) and
        /// leaves a plan that was never approved as it is.
        /// </summary>
        [Fact]
        public void PromotionStopEndsOnlyApprovedPlans()
        {
            _site.Run(() =>
            {
                EVMETOR.ISHOP4.DAL.DBHelper.ExecuteSql("insert into t_rm_plan_master (plan_no, rule_no, range_flag, approve_flag, begin_date, end_date) " +
                    "values ('PS2610010001', 'MD', 'A', '1', '2026-10-01', '2026-10-31')");
                EVMETOR.ISHOP4.DAL.DBHelper.ExecuteSql("insert into t_rm_plan_master (plan_no, rule_no, range_flag, approve_flag, begin_date, end_date) " +
                    "values ('PS2610010002', 'MD', 'A', '0', '2026-10-01', '2026-10-31')");
                // the rest of the login cookie as the login page writes it
                var login = System.Web.HttpContext.Current.Request.Cookies["SessionVar"];
                login.Values["RightDiscountRate"] = "1";
                login.Values["IsVipOnly"] = "0";
                var page = new ProCode_Prc_PromotionGuide();
                page.StopOriginalPlan(true, "PS2610010001");
                page.StopOriginalPlan(true, "PS2610010002");

                DataTable rows = EVMETOR.ISHOP4.DAL.DBHelper.GetData(
                    "select plan_no, approve_flag, stop_man from t_rm_plan_master where plan_no like 'PS261001000%' order by plan_no");
                Assert.Equal("2", rows.Rows[0]["approve_flag"].ToString());
                Assert.Equal("1001", rows.Rows[0]["stop_man"].ToString().Trim());
                Assert.Equal("0", rows.Rows[1]["approve_flag"].ToString());
            });
        }

        /// <summary>
        /// 促销方案 (Prc PromotionProject): store 0001's operator cannot 终止 an approved plan store 0002 made for itself;
        /// the plan stays approved.
        /// </summary>
        [Fact]
        public void StoreCannotStopAnotherStoresPlan()
        {
            _site.Run(() =>
            {
                EVMETOR.ISHOP4.DAL.DBHelper.ExecuteSql("insert into t_rm_plan_master (plan_no, rule_no, range_flag, approve_flag, oper_branch) values ('PS2610020001', 'MD', 'A', '1', '0002'); " +
                    "insert into t_rm_plan_branch (plan_no, branch_no) values ('PS2610020001', '0002')");
                // the rest of the login cookie as the login page writes it, for store 0001
                var login = System.Web.HttpContext.Current.Request.Cookies["SessionVar"];
                login.Values["RightDiscountRate"] = "1";
                login.Values["LoginBranchNo"] = "0001";
                var page = new ProCode_Prc_PromotionProject();
                typeof(ProCode_Prc_PromotionProject).GetField("ctl00_hidSheet_No", BindingFlags.Instance | BindingFlags.NonPublic)
                    .SetValue(page, new TextBox { Text = "PS2610020001" });
                // an empty date range, so a stop's list refresh ends at its date check
                var dates = new Controls_UCOperDate();
                typeof(Controls_UCOperDate).GetField("txtBeginDate", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dates, new HtmlInputText());
                typeof(ProCode_Prc_PromotionProject).GetField("txtOperDate", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(page, dates);
                typeof(ProCode_Prc_PromotionProject).GetMethod("btnStop_Click", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(page, new object[] { page, EventArgs.Empty });
                Assert.Equal("1", EVMETOR.ISHOP4.DAL.DBHelper.GetSingle("select approve_flag from t_rm_plan_master where plan_no = 'PS2610020001'").ToString());
            });
        }
    }
    /// <summary>The Rtm/Rpt/Pur/Stm pages requested as the browser asks for them (markup, postbacks).</summary>
    [Collection(PageSiteCollection.Name)]
    public class PrcRtmPagePostBackTests
    {
        private readonly PageSite _site;

        public PrcRtmPagePostBackTests(PageSite site)
        {
            _site = site;
        }

        /// <summary>
        /// 送奶员 (Rtm DeliveryStaffListInput, DeliveryStaffList): a new staff member is saved, opened again to be
        /// modified (its 正常/禁用 state read back from the row), saved under the new name and listed with it.
        /// </summary>
        [Fact]
        public void DeliveryStaffIsSavedModifiedAndListed()
        {
            const string input = "ProCode/Rtm/DeliveryStaffListInput.aspx";
            Assert.Contains("保存成功!", _site.PostBack(input, "menuId=R18&type=0&id=", "txtCodeID=D18", "txtName=MilkOne",
                "txtBranchNo$txtNO=0001", "txtRate=0.1", "btnSave=btnSave"));
            Assert.Contains("保存成功!", _site.PostBack(input, "menuId=R18&type=1&id=D18", "txtName=MilkTwo", "btnSave=btnSave"));
            Assert.Contains("<td>MilkTwo</td>", _site.Get("ProCode/Rtm/DeliveryStaffList.aspx", "menuId=R18"));
        }

        /// <summary>
        /// 盘点申请 (Stm CheckNoApply): the save button numbers a PD stock-take sheet for the store entered, kept with its memo.
        /// </summary>
        [Fact]
        public void StockTakeApplicationIsSaved()
        {
            Assert.Contains("保存成功！", _site.PostBack("ProCode/Stm/CheckNoApply.aspx", "menuId=K18", "txtBranchNo=0001", "txtRemark=TakeEighteen",
                "__EVENTTARGET=btnSave"));
            var rows = new DataTable();
            using (var adapter = new System.Data.SqlClient.SqlDataAdapter("select sheet_no, branch_no from t_im_check_init where memo = 'TakeEighteen'",
                _site.Server.ConnectionString("CalteNo")))
            {
                adapter.Fill(rows);
            }
            Assert.Equal(1, rows.Rows.Count);
            Assert.StartsWith("PD", rows.Rows[0]["sheet_no"].ToString());
            Assert.Equal("0001", rows.Rows[0]["branch_no"].ToString().Trim());
        }

        /// <summary>
        /// 税票设置 (Rpt TaxTicketSetting), a page that keeps no view state: its save posts back, and the saved payer is shown
        /// when the page is opened again.
        /// </summary>
        [Fact]
        public void TaxTicketSettingSavesAndShowsThePayer()
        {
            const string page = "ProCode/Rpt/TaxTicketSetting.aspx";
            Assert.Contains("保存成功", _site.PostBack(page, "menuId=R18", "txtTax=0.13", "txtPayer=PayerEighteen", "btnSave=btnSave"));
            Assert.Contains("value=\"PayerEighteen\"", _site.Get(page, "menuId=R18"));
        }

        /// <summary>周结 (Rpt WeekBalance): a period of last year gives that year's week as its begin and end dates.</summary>
        [Fact]
        public void WeekBalancePeriodOfLastYearGivesThatYearsWeek()
        {
            int year = System.DateTime.Now.Year - 1;
            string counted = _site.PostBack("ProCode/Rpt/WeekBalance.aspx", "menuId=C302", "txtweek=" + year + "10", "btnweekCount=btnweekCount");
            Assert.Matches("<option[^>]*value=\"" + year + "-03-", counted);
        }

        /// <summary>
        /// 采购设置 (Pur PurchaseSetting): choosing 是 of a 是/否 pair (one radio group, as the browser posts it) is saved as the
        /// setting and shown chosen when the page is opened again.
        /// </summary>
        [Fact]
        public void PurchaseSettingSavesTheChosenOption()
        {
            const string page = "ProCode/Pur/PurchaseSetting.aspx";
            Assert.Contains("保存成功！", _site.PostBack(page, "menuId=P18", "ctl00$CPHSettingDetail$txtSheetDate=30", "ctl00$CPHSettingDetail$txtPayDate=30",
                "ctl00$CPHSettingDetail$rdoMainSupper=rdoMainSupperY", "ctl00$CPHSettingDetail$btnSave=btnSave"));
            Assert.Contains("id=\"ctl00_CPHSettingDetail_rdoMainSupperY\" type=\"radio\" name=\"ctl00$CPHSettingDetail$rdoMainSupper\" value=\"rdoMainSupperY\" checked=\"checked\"",
                _site.Get(page, "menuId=P18"));
        }

        private DataTable Rows(string sql)
        {
            var rows = new DataTable();
            using (var adapter = new System.Data.SqlClient.SqlDataAdapter(sql, _site.Server.ConnectionString("CalteNo")))
            {
                adapter.Fill(rows);
            }
            return rows;
        }

        /// <summary>
        /// 品牌提成 (Rtm DuductBrandInput, DuductBrandCopy): a branch's brand commission, copied to another branch, is
        /// kept there with the copied branch's rate and memo.
        /// </summary>
        [Fact]
        public void BrandCommissionIsCopiedWithItsRate()
        {
            Assert.Contains("保存成功!", _site.PostBack("ProCode/Rtm/DuductBrandInput.aspx", "menuId=R18&type=0", "ucWarehouse$txtNO=0001",
                "txtItemBrand$txtNO=02", "txtDiscount=0.05", "txtMomo=CopyEighteen", "btnSave=btnSave"));
            Assert.Contains("复制成功!", _site.PostBack("ProCode/Rtm/DuductBrandCopy.aspx", "menuId=R18&type=2&branch_no=0001", "ucWarehouse=000001",
                "txtItemBrand$txtNO=02", "btnSave=btnSave"));
            DataTable rows = Rows("select brand_rate, memo from t_bd_duduct_brand_set where branch_no = '000001' and item_brand = '02'");
            Assert.Equal(0.05m, System.Convert.ToDecimal(rows.Rows[0]["brand_rate"]));
            Assert.Equal("CopyEighteen", rows.Rows[0]["memo"].ToString());
        }

        /// <summary>双屏广告 (Rtm DoubleScreenSetting): an advertisement added to the list is saved for the tills.</summary>
        [Fact]
        public void DoubleScreenAdvertisementIsAddedAndSaved()
        {
            const string page = "ProCode/Rtm/DoubleScreenSetting.aspx";
            string added = _site.PostBack(page, "menuId=R18", "txtGGContent=AdEighteen", "txtTo$txtNO=ALL,", "btnOK=btnOK");
            Assert.Contains("AdEighteen", added);
            Assert.Contains("保存成功", _site.PostBackFrom(added, page, "menuId=R18", "btnSave=btnSave"));
            Assert.Equal(1, Rows("select 1 from t_sys_pos_advertisement where adver_type = '2' and adver_content = 'AdEighteen'").Rows.Count);
        }

        /// <summary>门店销售排名 (Rpt RptBranchSaleRank): the month's ranking is made, and the query lists the store with its sales.</summary>
        [Fact]
        public void BranchSaleRankIsMadeAndListed()
        {
            const string page = "ProCode/Rpt/RptBranchSaleRank.aspx";
            Assert.Contains("生成成功！", _site.PostBack(page, "menuId=R18", "ctl00$rptQuery$txtDate=2026-12", "ctl00$rptQuery$btnCreate=btnCreate"));
            string listed = _site.PostBack(page, "menuId=R18", "ctl00$rptQuery$txtDate=2026-12", "__EVENTTARGET=ctl00$btnQuery");
            Assert.Contains("<td>一号店</td>", listed);
        }

        /// <summary>供应商资料 (Pur SupplierInput): a new supplier is saved, and opened again to be modified it shows its name.</summary>
        [Fact]
        public void SupplierIsSavedAndOpenedAgain()
        {
            const string page = "ProCode/Pur/SupplierInput.aspx";
            Assert.Contains("保存成功!", _site.PostBack(page, "menuId=P18&ComPage=1&item_no=&supFlag=S&type=1&Refreshid=", "txtSupcustNo=S18",
                "txtSupName=SupEighteen", "txtCheckOutDay=30", "btnSave=btnSave"));
            Assert.Contains("value=\"SupEighteen\"", _site.Get(page, "menuId=P18&ComPage=1&supFlag=S&type=3&Refreshid=&item_no=S18"));
        }

        /// <summary>采购向导 (Pur PurchaseGuide): by the stock targets, the guide proposes the items below target and orders them.</summary>
        [Fact]
        public void PurchaseGuideOrdersWhatIsBelowTarget()
        {
            const string page = "ProCode/Pur/PurchaseGuide.aspx";
            string proposed = _site.PostBack(page, "menuId=P18", "ctl00$MPContent$rdoCheck=按库存存量指标采购", "ctl00$MPContent$btnNext=btnNext");
            Assert.Contains("<td>690000000001</td>", proposed);
            Assert.Contains("自动生成订单1张", _site.PostBackFrom(proposed, page, "menuId=P18", "ctl00$MPContent$rdoCheck=按库存存量指标采购", "ctl00$MPContent$btnNextEnd=btnNextEnd"));
        }

        /// <summary>要货向导 (Dcm DYGuide): by a store's sales, the guide proposes what it sold and makes its request sheet (DY).</summary>
        [Fact]
        public void RequestGuideMakesTheStoresSheet()
        {
            const string page = "ProCode/Dcm/DYGuide.aspx";
            string proposed = _site.PostBack(page, "menuId=D18", "rdoCheck=按销量要货", "txtBranchNO$txtNO=0001",
                "txtSaleDate$txtBeginDate=2026-12-01", "txtSaleDate$txtEndDate=2026-12-31", "btnNext=btnNext");
            Assert.Contains("<td>690000000002</td>", proposed);
            Assert.Contains("自动生成分店要货申请单", _site.PostBackFrom(proposed, page, "menuId=D18", "rdoCheck=按销量要货", "btnNextEnd=btnNextEnd"));
            Assert.Equal(1, Rows("select 1 from t_im_sheet_master where trans_no = 'DY' and branch_no = '0001'").Rows.Count);
        }

        /// <summary>
        /// 礼券设置 (Prc GiftCertificateSetDetail): a code of other than four digits is refused with the page's message; a
        /// certificate valid between two dates (the 有效期 radio group as the browser posts it) is saved with that validity.
        /// </summary>
        [Fact]
        public void GiftCertificateTypeIsSavedWithItsValidity()
        {
            const string page = "ProCode/Prc/GiftCertificateSetDetail.aspx";
            const string query = "menuId=P18&action=add&CertCls=01&parCertCode=";
            string today = System.DateTime.Today.ToString("yyyy-MM-dd");
            const string m = "ctl00$MPContent$";
            string[] fields = { m + "txtCertCode=18", m + "txtDescrible=GiftEighteen", m + "ddlCertType=0", m + "txtCertVal=20", "rdoValidity=radDate", m + "txtBeginAndEnd$txtBeginDate=" + today,
                m + "txtBeginAndEnd$txtEndDate=" + System.DateTime.Today.AddDays(30).ToString("yyyy-MM-dd"), m + "chkMonday=on", "rdoCodeWay=rdoHand", "__EVENTTARGET=" + m + "btnSave" };
            Assert.Contains("编码需为四位编码！", _site.PostBack(page, query, fields));
            fields[0] = m + "txtCertCode=0018";
            Assert.Contains("保存成功！", _site.PostBack(page, query, fields));
            Assert.Equal("1", Rows("select validity_type from t_rm_giftcert_baseinfo where cert_code = '0018'").Rows[0][0].ToString());
        }

        /// <summary>促销商品分析 (Prc RptPromotionItem): switched to 方案按类别, the query sums a plan's promoted sales by class.</summary>
        [Fact]
        public void PromotionSalesAreSummedByClass()
        {
            _site.Sql("insert into t_rm_plan_master (plan_no, rule_no, range_flag, approve_flag, begin_date, end_date, plan_name) " +
                "values ('PS2612180002', 'PS', 'I', '1', '2026-12-01', '2026-12-31', 'PlanEighteen')");
            _site.Sql("insert into t_rm_saleflow (com_no, flow_no, flow_id, branch_no, item_no, sale_qnty, source_price, sale_price, sale_money, sell_way, oper_id, oper_date, plan_no) " +
                "values (1, '2618000001', 1, '0001', '690000000003', 2, 10, 8, 16, 'A', '1001', GETDATE(), 'PS2612180002')");
            const string page = "ProCode/Prc/RptPromotionItem.aspx";
            string byClass = _site.PostBack(page, "menuId=P18", "ctl00$rptQuery$rdbType=2", "__EVENTTARGET=ctl00$rptQuery$rdbType$1");
            string listed = _site.PostBackFrom(byClass, page, "menuId=P18", "ctl00$rptQuery$rdbType=2", "__EVENTTARGET=ctl00$btnQuery");
            Assert.Contains("<td>PlanEighteen</td><td>PS</td><td>01</td>", listed);
        }

        /// <summary>
        /// 促销方案 (Prc PromotionGuide): a new 商品 (I) discount plan with one item line at 0.8 is saved through the page
        /// and found again in the plan list (PromotionProject).
        /// </summary>
        [Fact]
        public void PromotionWithOneItemLineIsSavedAndListed()
        {
            const string page = "ProCode/Prc/PromotionGuide.aspx";
            const string query = "menuId=P18&operType=1";
            string item = _site.PostBack(page, query, "Range=rdoITEM", "Promote=rdoDD", "hidbtnResetDetail=hidbtnResetDetail");
            string line = _site.PostBackFrom(item, page, query, "Range=rdoITEM", "Promote=rdoDD", "hidtxtSelects=690000000001",
                "hidSelectItemOrSend=0", "hidCurrentPage=2", "hidbtnSelects=hidbtnSelects");
            string saved = _site.PostBackFrom(line, page, query, "Range=rdoITEM", "Promote=rdoDD", "gvList$ctl02$txtCol1=690000000001",
                "gvList$ctl02$txtCol7=0.8", "txtPlanName=PromoEighteen", "txtArea=0000", "hidArea=0000", "cblWeek$0=1", "btnSave=btnSave");
            Assert.Contains("value=\"1\" name=\"hidIsSave\"", saved);
            string listed = _site.PostBack("ProCode/Prc/PromotionProject.aspx", "menuId=P18", "__EVENTTARGET=btnQuery");
            Assert.Contains("<td>PromoEighteen</td>", listed);
        }

        /// <summary>送货员 新增 with an area that does not exist is refused before the staff is saved.</summary>
        [Fact]
        public void NewDeliveryStaffWithAnUnknownAreaIsNotSaved()
        {
            Assert.Contains("区域不存在", _site.PostBack("ProCode/Rtm/DeliveryStaffListInput.aspx", "menuId=4208&type=0&id=",
                "txtCodeID=D71", "txtName=StaffSeventyOne", "txtBranchNo$txtNO=0001", "txtRate=0.1", "txtBranchList=Z71", "btnSave=btnSave"));
            Assert.Equal(0, Convert.ToInt32(_site.Scalar("SELECT COUNT(*) FROM t_rm_delivery_staff WHERE id = 'D71'")));
        }

        /// <summary>品牌提成 with the rate box cleared: the save answers 保存失败 and keeps nothing.</summary>
        [Fact]
        public void BrandCommissionWithAnEmptyRateSaysTheSaveFailed()
        {
            Assert.Contains("保存失败!原因：", _site.PostBack("ProCode/Rtm/DuductBrandInput.aspx", "menuId=R18&type=0", "ucWarehouse$txtNO=0001",
                "txtItemBrand$txtNO=01", "txtDiscount=", "txtMomo=EmptyRate", "btnSave=btnSave"));
            Assert.Equal(0, Convert.ToInt32(_site.Scalar("SELECT COUNT(*) FROM t_bd_duduct_brand_set WHERE memo = 'EmptyRate'")));
        }

        /// <summary>类别扣率 with the rate box cleared: the save answers 保存失败 and keeps nothing.</summary>
        [Fact]
        public void ClassRateLeftEmptySaysTheSaveFailed()
        {
            Assert.Contains("保存失败!原因：", _site.PostBack("ProCode/Rtm/DuductClsInput.aspx", "menuId=R18&type=0", "ucWarehouse$txtNO=0001",
                "txtItemClsNo$txtNO=01", "txtDiscount=", "txtMomo=EmptyClsRate", "btnSave=btnSave"));
            Assert.Equal(0, Convert.ToInt32(_site.Scalar("SELECT COUNT(*) FROM t_bd_duduct_cls_set WHERE memo = 'EmptyClsRate'")));
        }
    }
}
