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
            string listed = _site.PostBack("ProCode/Fim/FLSheetQuery.aspx", "menuId=F1&general=", "__EVENTTARGET=ctl00$btnQuery");
            Assert.DoesNotContain("ErrorPage.aspx", listed);
            Assert.Contains("FL2699010001", listed);

            string opened = _site.Get("ProCode/Fim/FLSheet.aspx", "menuId=F1&SHEET_NO=FL2699010001&general=");
            Assert.True(opened.StartsWith("200"), Regex.Match(opened, "(?s)<h2 class=\"exceptionMessage\">.{0,400}").Value);
            Assert.DoesNotContain("ErrorPage.aspx", opened);
        }
    }
}
