using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Enterprise.Tests.Shared;
using JalviNo.CalteNo.WebApi.Phone.Wsm;
using Newtonsoft.Json.Linq;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// The phone site: the pages under PhoneWeb2 (and the ESHOP5 MDISheetQuery served beside them), their
    /// master pages, the entry /phoneweb2/Index.html and the Web API the phone sheet pages' scripts call.
    /// </summary>
    [Collection(PageSiteCollection.Name)]
    public class PhonePagesTests
    {
        private readonly PageSite _site;

        public PhonePagesTests(PageSite site)
        {
            _site = site;
        }

        private static string Failure(string page)
        {
            return Regex.Match(page, "(?s)(<h2 class=\"exceptionMessage\">|id=\"ltlStack\"|ErrorPage).{0,400}").Value;
        }

        private static string PhoneRoot()
        {
            return Path.Combine(SqlServerStandIn.RepoRoot(), "021_JalviNo", "src", "JalviNo", "CalteNo", "Web", "PhoneWeb2");
        }

        /// <summary>
        /// Every phone page (sheets, queries, reports, charts, menus, member and scale pages) opens from its URL: its
        /// markup compiles against its class and its Page_Load runs.
        /// </summary>
        [Fact]
        public void Every_phone_page_opens()
        {
            string root = Path.GetDirectoryName(PhoneRoot());
            var pages = Directory.GetFiles(PhoneRoot(), "*.aspx", SearchOption.AllDirectories)
                .Select(f => f.Substring(root.Length + 1).Replace('\\', '/')).ToList();
            Assert.True(pages.Count >= 118, pages.Count.ToString());

            var failed = pages.Select(p => new { p, page = _site.Get(p, null) })
                .Where(r => !r.page.StartsWith("200") || Failure(r.page) != "")
                .Select(r => r.p + ": " + Failure(r.page)).ToList();

            Assert.Empty(failed);
        }

        /// <summary>
        /// Each phone master page shows what a content page puts into each of the placeholders its class declares.
        /// </summary>
        [Theory]
        [InlineData("PhoneWeb2/MStandard.Master", "head,body,scripts")]
        [InlineData("PhoneWeb2/Area/MSheetPage.Master", "search,detail,scripts")]
        [InlineData("PhoneWeb2/Area/MSheetQueryPage.Master", "search,detail,scripts")]
        [InlineData("PhoneWeb2/Area/Rpt/MRpt.Master", "style,query,body,scripts")]
        [InlineData("PhoneWeb2/Area/Echart/Mechart.master", "style,query,body,scripts")]
        public void Phone_master_shows_the_content_of_its_placeholders(string master, string placeholders)
        {
            string page = "PhoneWeb2/Test_" + Path.GetFileNameWithoutExtension(master) + ".aspx";
            string[] ids = placeholders.Split(',');
            _site.Page(page, "<%@ Page Language=\"C#\" MasterPageFile=\"~/" + master + "\" Inherits=\"System.Web.UI.Page\" %>\n"
                + string.Concat(ids.Select(id => "<asp:Content ContentPlaceHolderID=\"" + id + "\" runat=\"server\">[in-" + id + "]</asp:Content>\n")));

            string opened = _site.Get(page, null);

            Assert.True(opened.StartsWith("200") && Failure(opened) == "", Failure(opened));
            foreach (string id in ids)
            {
                Assert.Contains("[in-" + id + "]", opened);
            }
        }

        /// <summary>
        /// The entry page MobileAdm2 hands out (phoneweb2/Index.html) links to phone pages that exist and open.
        /// </summary>
        [Fact]
        public void Index_links_lead_to_phone_pages_that_open()
        {
            string index = File.ReadAllText(Path.Combine(PhoneRoot(), "Index.html"));
            var links = Regex.Matches(index, "href=\"([^\"]+)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            Assert.NotEmpty(links);

            foreach (string link in links)
            {
                Assert.True(File.Exists(Path.Combine(PhoneRoot(), link)), link);
                string page = _site.Get("PhoneWeb2/" + link, null);
                Assert.True(page.StartsWith("200") && Failure(page) == "", link + ": " + Failure(page));
            }
        }

        /// <summary>
        /// 手机批发订单 (Area/Wsm/MSOSheetQuery calls api/MSO/MQueryOrders): operator 1001 finds a wholesale order entered
        /// for the test by its number while it is unapproved, and the approved=true query leaves it out.
        /// </summary>
        [Fact]
        public void Phone_wholesale_order_query_finds_the_entered_order()
        {
            _site.Sql("INSERT INTO t_wm_sheet_master (sheet_no, trans_no, branch_no, supcust_no, sheet_amt, approve_flag, order_status, oper_id, oper_date, branch_flag, memo) "
                + "VALUES (@no, 'SO', '0001', '0001', 20, '0', '0', '1001', '2026-11-20', '0001', 'phone')", new SqlParameter("@no", "SO00012611200020"));

            _site.Run(() =>
            {
                LogIn();
                var all = new MSOController().MQueryOrders(JObject.Parse("{ \"approved\": \"ALL\", \"searchVal\": \"SO00012611200020\" }"));
                Assert.True(all.success, all.message);
                Assert.Equal("SO00012611200020", Assert.Single(all.data).sheet_no);

                var approved = new MSOController().MQueryOrders(JObject.Parse("{ \"approved\": \"TRUE\", \"searchVal\": \"SO00012611200020\" }"));
                Assert.True(approved.success, approved.message);
                Assert.Empty(approved.data);
            });
        }

        /// <summary>HttpContext.Current with a session and operator 1001's login cookies (what GlobalContext.Gvar reads).</summary>
        private static void LogIn()
        {
            var context = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
            System.Web.SessionState.SessionStateUtility.AddHttpSessionStateToContext(context, new System.Web.SessionState.HttpSessionStateContainer("t",
                new System.Web.SessionState.SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies,
                System.Web.SessionState.SessionStateMode.InProc, false));
            context.Request.Cookies.Add(new HttpCookie("TimeOut", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
            var cookie = new HttpCookie("SessionVar");
            cookie.Values["OperId"] = "1001";
            cookie.Values["LoginBranchNo"] = "0000";
            cookie.Values["TradeType"] = "0";
            cookie.Values["RightDiscountRate"] = "1";
            context.Request.Cookies.Add(cookie);
            HttpContext.Current = context;
        }
    }

    /// <summary>
    /// 库存上下限 (Web.SSReport.ProCode_Bas_StockageInput at ProCode/Bas/StockageInput.aspx): the grid's rows arrive as the
    /// JSON of the edited cells in hidDetailData and are saved by the postback btnSave / SaveSheet.
    /// </summary>
    [Collection(PageSiteCollection.Name)]
    public class StockageInputPageTests
    {
        private const string Page = "ProCode/Bas/StockageInput.aspx";
        private readonly PageSite _site;

        public StockageInputPageTests(PageSite site)
        {
            _site = site;
        }

        private string Save(string itemNo, string maxQty, string minQty)
        {
            return _site.PostBack(Page, "menuId=B301", "__EVENTTARGET=btnSave", "__EVENTARGUMENT=SaveSheet", "txtBranchNo$txtNO=0001",
                "hidDetailData=[{\"rowIndex\":0,\"colName\":\"item_no\",\"value\":\"" + itemNo + "\"},{\"rowIndex\":0,\"colName\":\"max_qty\",\"value\":\""
                + maxQty + "\"},{\"rowIndex\":0,\"colName\":\"min_qty\",\"value\":\"" + minQty + "\"}]");
        }

        /// <summary>A saved upper/lower limit is shown again when the page is opened for that item and warehouse.</summary>
        [Fact]
        public void Saved_limits_are_shown_again_for_the_item()
        {
            string saved = Save("690000000001", "50", "10");
            Assert.True(saved.StartsWith("200"), saved.Substring(0, Math.Min(400, saved.Length)));
            Assert.Contains("alert('保存成功！')", saved);

            string opened = _site.Get(Page, "menuId=B301&item_no=690000000001&branch_no=0001&place_no=");
            Assert.Contains("value=\"50.0000\" name=\"gvStandard$ctl02$txtCol7\"", opened);
            Assert.Contains("value=\"10.0000\" name=\"gvStandard$ctl02$txtCol8\"", opened);
        }

        /// <summary>An unknown item and an upper limit below the lower one are refused with the page's messages.</summary>
        [Fact]
        public void Unknown_item_and_upper_below_lower_are_refused()
        {
            string unknown = Save("NOSUCH20", "50", "10");
            Assert.Contains("货号[NOSUCH20]不存在，请检查输入!", unknown);
            Assert.DoesNotContain("保存成功", unknown);

            string inverted = Save("690000000001", "5", "10");
            Assert.Contains("列表中存在库存上限应该大于库存下限，请重新输入!", inverted);
            Assert.DoesNotContain("保存成功", inverted);
        }
    }
}
