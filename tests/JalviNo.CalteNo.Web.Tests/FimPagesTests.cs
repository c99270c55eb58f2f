/*
 * Requests the Fim sheet pages through the shared PageSite. Each test inserts its own master and
 * detail rows with Sql, then drives a page with Get, PostBack or PostBackFrom and inspects the
 * returned text, which starts with the status code. Sheet numbers differ per test so that rows do
 * not collide in the shared database, and PostBackFrom takes a previous response as its starting
 * point.
 */
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>The Fim sheet pages requested as the browser asks for them (markup on the sheet masters, postbacks).</summary>
    [Collection(PageSiteCollection.Name)]
    public class FimPagesTests
    {
        private readonly PageSite _site;

        public FimPagesTests(PageSite site)
        {
            _site = site;
        }

        /// <summary>
        /// 返利单查询 (FLSheetQuery): the query button lists an approved FL sheet, and the sheet page opens it.
        /// </summary>
        [Fact]
        public void RebateSheetQueryListsAndOpensAnApprovedSheet()
        {
            _site.Sql("INSERT INTO t_fm_recpay_fl_master (sheet_no, trans_no, branch_no, customer_no, approve_flag, order_status, oper_id, oper_date, work_date) " +
                      "VALUES ('FL2699010001', 'FL', '0001', '0001', '1', '1', '1001', GETDATE(), GETDATE())");
            // The query button is fired through __EVENTTARGET. An ErrorPage.aspx link in the
            // result means the page failed.
            string listed = _site.PostBack("ProCode/Fim/FLSheetQuery.aspx", "menuId=F1&general=", "__EVENTTARGET=ctl00$btnQuery");
            Assert.DoesNotContain("ErrorPage.aspx", listed);
            Assert.Contains("FL2699010001", listed);

            string opened = _site.Get("ProCode/Fim/FLSheet.aspx", "menuId=F1&SHEET_NO=FL2699010001&general=");
            // On failure, the message shows up to 400 characters from the ASP.NET exception
            // heading.
            Assert.True(opened.StartsWith("200"), Regex.Match(opened, "(?s)<h2 class=\"exceptionMessage\">.{0,400}").Value);
            Assert.DoesNotContain("ErrorPage.aspx", opened);
        }

        /// <summary>
        /// 返利单 (FLSheet): its export gives each line's tier (行号, 超过金额, 返利金额), and its column settings open the
        /// settings page on those columns.
        /// </summary>
        [Fact]
        public void RebateSheetExportsItsTiersAndSetsItsColumns()
        {
            // This menu row gives F901, used in the query string below, FLSheet as its page and
            // TransNo=FL as its parameter.
            _site.Sql("INSERT INTO t_sys_menu (menu_id, menu_name, menu_code, menu_type, open_parameter) VALUES ('F901', 'RebatePB', '~/ProCode/Fim/FLSheet.aspx', 'MENU', 'TransNo=FL')");
            _site.Sql("INSERT INTO t_fm_recpay_fl_master (sheet_no, trans_no, branch_no, customer_no, approve_flag, order_status, oper_id, oper_date, work_date, begin_date, end_date) " +
                      "VALUES ('FL2697010001', 'FL', '0000', '0001', '0', '0', '1001', GETDATE(), GETDATE(), '2032-01-01', '2032-01-31')");
            _site.Sql("INSERT INTO t_fm_recpay_fl_detail (sheet_no, branch_no, total_amt, return_amt) VALUES ('FL2697010001', '0001', 2000, 90)");
            const string page = "ProCode/Fim/FLSheet.aspx";
            const string query = "menuId=F901&SHEET_NO=FL2697010001&general=";
            Assert.Contains("1\t2000.0000\t90.0000\t", _site.PostBack(page, query, "__EVENTTARGET=ctl00_btnSet", "__EVENTARGUMENT=ExportDetail"));

            // The settings postback returns script that opens ColumnSet.aspx, and the captured
            // query string is reused for a direct Get.
            string set = Regex.Match(_site.PostBack(page, query, "__EVENTTARGET=ctl00_btnSet", "__EVENTARGUMENT=SheetSetting"), "ColumnSet\\.aspx\\?([^']*)").Groups[1].Value;
            Assert.Contains("sheetflg=1", set);
            string columns = _site.Get("CommonPage/ColumnSet.aspx", set);
            Assert.Contains("超过金额", columns);
            Assert.Contains("返利金额", columns);
        }

        /// <summary>
        /// 返利生成 (FlSheetCreat): a store's approved rebate plan, whose tier its deliveries reached, lists the tier's rebate;
        /// saving books it once as the store's payable (负的应付), and saving again books nothing more.
        /// </summary>
        [Fact]
        public void RebateIsBookedOnceForTheTierReached()
        {
            _site.Sql("INSERT INTO t_fm_recpay_fl_master (sheet_no, trans_no, branch_no, customer_no, approve_flag, order_status, oper_id, oper_date, work_date, begin_date, end_date) " +
                      "VALUES ('FL2698010001', 'FL', '0000', '000101', '1', '1', '1001', '2026-11-01', '2026-11-01', '2026-11-01', '2026-11-30')");
            // There are two tiers: over 100 returns 5, and over 1000 returns 80. The delivery
            // below totals 150, which reaches only the first tier, so 5.00 is listed.
            _site.Sql("INSERT INTO t_fm_recpay_fl_detail (sheet_no, branch_no, total_amt, return_amt) VALUES ('FL2698010001', '000101', 100, 5), ('FL2698010001', '000101', 1000, 80)");
            _site.Sql("INSERT INTO t_im_sheet_master (sheet_no, trans_no, branch_no, d_branch_no, approve_flag, sheet_amt, oper_date) " +
                      "VALUES ('DO2698010001', 'DO', '0000', '000101', '1', 150, '2026-11-05')");
            const string page = "ProCode/Fim/FlSheetCreat.aspx";
            string listed = _site.PostBack(page, "menuId=F1", "txtBranchNo$txtNO=000101", "btnCreate=btnCreate");
            Assert.Contains("<td>5.00</td>", listed);
            string saved = _site.PostBackFrom(listed, page, "menuId=F1", "btnSave=btnSave");
            // The second save still reports success, and the count below proves it booked nothing
            // more.
            Assert.Contains("保存成功！", _site.PostBackFrom(saved, page, "menuId=F1", "btnSave=btnSave"));
            using (var cn = new SqlConnection(_site.Server.ConnectionString("CalteNo")))
            using (var cmd = new SqlCommand("SELECT COUNT(*), SUM(should_amt) FROM t_fm_internal_flow WHERE trans_no = 'FL' AND other1 = 'FL2698010001'", cn))
            {
                cn.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    reader.Read();
                    Assert.Equal(1, System.Convert.ToInt32(reader[0]));
                    // A single flow row with should_amt -5 holds the tier's rebate of 5, booked as
                    // a negative payable.
                    Assert.Equal(-5m, System.Convert.ToDecimal(reader[1]));
                }
            }
        }
    }
}
