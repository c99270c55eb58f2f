using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;
using Enterprise.Tests.Shared;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// The site's markup (021's site root) with the test's assemblies in bin/ and web.config's connection string
    /// at a SQL Server stand-in, hosted in its own ASP.NET application domain; pages are requested as the browser
    /// asks for them, with operator 1001's login cookies and a Referer (BasePage sends requests without one to the
    /// login page).
    /// </summary>
    public sealed class PageSite : IDisposable
    {
        public readonly SqlServerStandIn Server = SqlServerStandIn.Start();
        private readonly string _site = Path.Combine(Path.GetTempPath(), "caltenopages-" + Guid.NewGuid().ToString("N"));
        private readonly PageRunner _runner;

        public PageSite()
        {
            string root = Path.Combine(SqlServerStandIn.RepoRoot(), "021_JalviNo", "src", "JalviNo", "CalteNo", "Web");
            foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
            {
                string rel = file.Substring(root.Length + 1);
                string ext = Path.GetExtension(file).ToLowerInvariant();
                if (rel.StartsWith("bin") || rel.StartsWith("obj") || !(ext == ".aspx" || ext == ".ascx" || ext == ".master" || ext == ".xml" || ext == ".rdlc"))
                {
                    continue;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(_site, rel)));
                File.Copy(file, Path.Combine(_site, rel));
            }
            Directory.CreateDirectory(Path.Combine(_site, "bin"));
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
            {
                File.Copy(file, Path.Combine(_site, "bin", Path.GetFileName(file)));
            }
            string config = File.ReadAllText(Path.Combine(root, "web.config"));
            string connection = Convert.ToBase64String(Encoding.ASCII.GetBytes(Server.ConnectionString("CalteNo")));
            config = Regex.Replace(config, "(<add name=\"issESHOP5\" connectionString=\")[^\"]*", "${1}" + connection);
            // the site's Global and session module are left out; the pages need neither
            config = Regex.Replace(config, "<httpModules>.*?</httpModules>", "", RegexOptions.Singleline);
            File.WriteAllText(Path.Combine(_site, "web.config"), config);
            _runner = (PageRunner)ApplicationHost.CreateApplicationHost(typeof(PageRunner), "/", _site);
        }

        /// <summary>GETs page?query; answers the status code, a line break and the page.</summary>
        public string Get(string page, string query)
        {
            return _runner.Process(page, query ?? "", null);
        }

        /// <summary>
        /// GETs page?query, then posts the form back as the browser does: its hidden and text inputs (the view
        /// state among them) with the given fields set (name=value pairs, e.g. the clicked button's name).
        /// </summary>
        public string PostBack(string page, string query, params string[] fields)
        {
            return PostBackFrom(Get(page, query), page, query, fields);
        }

        /// <summary>Posts back the form of a page already answered (first), as PostBack does.</summary>
        public string PostBackFrom(string first, string page, string query, params string[] fields)
        {
            var form = new System.Collections.Specialized.NameValueCollection();
            foreach (Match input in Regex.Matches(first, "<input[^>]*>"))
            {
                Match name = Regex.Match(input.Value, "name=\"([^\"]+)\"");
                Match value = Regex.Match(input.Value, "value=\"([^\"]*)\"");
                if (name.Success && (input.Value.Contains("type=\"hidden\"") || input.Value.Contains("type=\"text\"")))
                {
                    form[name.Groups[1].Value] = value.Success ? HttpUtility.HtmlDecode(value.Groups[1].Value) : "";
                }
            }
            foreach (string field in fields)
            {
                int eq = field.IndexOf('=');
                form[field.Substring(0, eq)] = field.Substring(eq + 1);
            }
            var body = new StringBuilder();
            foreach (string key in form.AllKeys)
            {
                body.Append(body.Length == 0 ? "" : "&").Append(HttpUtility.UrlEncode(key)).Append('=').Append(HttpUtility.UrlEncode(form[key]));
            }
            return _runner.Process(page, query ?? "", body.ToString());
        }

        /// <summary>Runs test in the site's application domain (static code that reads HttpContext sets its own).</summary>
        public void Run(CrossAppDomainDelegate test)
        {
            string failure = _runner.Run(test);
            if (failure != null)
            {
                throw new Xunit.Sdk.XunitException(failure);
            }
        }

        /// <summary>Writes a page's markup into the site (a page of the test's own, on the site's masters).</summary>
        public void Page(string path, string markup)
        {
            File.WriteAllText(Path.Combine(_site, path), markup);
        }

        /// <summary>Runs SQL on the stand-in's CalteNo database (rows a test enters through other screens).</summary>
        public void Sql(string sql, params SqlParameter[] ps)
        {
            using (var cn = new SqlConnection(Server.ConnectionString("CalteNo")))
            using (var cmd = new SqlCommand(sql, cn))
            {
                cmd.Parameters.AddRange(ps);
                cn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>The first value a query on the stand-in's CalteNo database answers.</summary>
        public object Scalar(string sql)
        {
            using (var cn = new SqlConnection(Server.ConnectionString("CalteNo")))
            using (var cmd = new SqlCommand(sql, cn))
            {
                cn.Open();
                return cmd.ExecuteScalar();
            }
        }

        public void Dispose()
        {
            Server.Dispose();
            try
            {
                Directory.Delete(_site, true);
            }
            catch (IOException)
            {
            }
        }

        public sealed class PageRunner : MarshalByRefObject
        {
            // the session cookie the site gave (pages hand data to the next page through the session)
            internal static string SessionCookie;

            public string Process(string page, string query, string form)
            {
                var output = new StringWriter();
                var request = new Request(page, query, output, form);
                HttpRuntime.ProcessRequest(request);
                request.Done.WaitOne(TimeSpan.FromMinutes(2));
                return request.Status + "\n" + output;
            }

            public string Run(CrossAppDomainDelegate test)
            {
                try
                {
                    test();
                    return null;
                }
                catch (Exception e)
                {
                    return e.ToString();
                }
            }

            public override object InitializeLifetimeService()
            {
                return null;
            }
        }

        private sealed class Request : SimpleWorkerRequest
        {
            private readonly byte[] _body;
            private readonly string _page;
            public int Status;
            public readonly System.Threading.ManualResetEvent Done = new System.Threading.ManualResetEvent(false);

            public Request(string page, string query, TextWriter output, string form)
                : base(page, query, output)
            {
                _body = form == null ? null : Encoding.UTF8.GetBytes(form);
                _page = page;
            }

            public override void EndOfRequest()
            {
                base.EndOfRequest();
                Done.Set();
            }

            // pages in the site's folders (SimpleWorkerRequest maps only the application's root)
            public override string GetUriPath()
            {
                return "/" + _page;
            }

            public override string GetFilePath()
            {
                return "/" + _page;
            }

            public override string GetFilePathTranslated()
            {
                return Path.Combine(GetAppPathTranslated(), _page);
            }

            public override int GetPreloadedEntityBodyLength()
            {
                return _body == null ? 0 : _body.Length;
            }

            public override string GetHttpVerbName()
            {
                return _body == null ? "GET" : "POST";
            }

            public override void SendStatus(int statusCode, string statusDescription)
            {
                Status = statusCode;
                base.SendStatus(statusCode, statusDescription);
            }

            public override string GetKnownRequestHeader(int index)
            {
                switch (index)
                {
                    case HeaderCookie:
                        return "TimeOut=" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                            + "; SessionVar=OperId=1001&OperName=admin&LoginBranchNo=0000&LoginBranchName=HQ&TradeType=0&RightDiscountRate=1"
                            + (PageRunner.SessionCookie == null ? "" : "; " + PageRunner.SessionCookie);
                    case HeaderReferer:
                        return "http://localhost/MainPage/MainFrame.aspx";
                    case HeaderContentType:
                        return _body == null ? null : "application/x-www-form-urlencoded";
                    case HeaderContentLength:
                        return _body == null ? null : _body.Length.ToString();
                }
                return base.GetKnownRequestHeader(index);
            }

            public override void SendUnknownResponseHeader(string name, string value)
            {
                if (name.Equals("Set-Cookie", StringComparison.OrdinalIgnoreCase) && value.StartsWith("ASP.NET_SessionId="))
                {
                    PageRunner.SessionCookie = value.Split(';')[0];
                }
                base.SendUnknownResponseHeader(name, value);
            }

            public override void SendKnownResponseHeader(int index, string value)
            {
                if (index == HeaderSetCookie && value.StartsWith("ASP.NET_SessionId="))
                {
                    PageRunner.SessionCookie = value.Split(';')[0];
                }
                base.SendKnownResponseHeader(index, value);
            }

            public override byte[] GetPreloadedEntityBody()
            {
                return _body;
            }

            public override bool IsEntireEntityBodyIsPreloaded()
            {
                return true;
            }
        }
    }

    [CollectionDefinition(Name)]
    public class PageSiteCollection : ICollectionFixture<PageSite>
    {
        public const string Name = "CalteNo pages";
    }

    [Collection(PageSiteCollection.Name)]
    public class BasePagesTests
    {
        private readonly PageSite _site;

        public BasePagesTests(PageSite site)
        {
            _site = site;
        }

        /// <summary>
        /// The brand popup (CommonPage/BrandSelect on BasePage: login from the cookies, view state through BasePage's
        /// own hidden fields) opens after login, and its query button lists the brands whose name matches the box,
        /// read from the database, here a brand entered for the test.
        /// </summary>
        [Fact]
        public void BrandSelect_query_lists_the_matching_brands()
        {
            _site.Sql("INSERT INTO t_bd_item_brand (item_brand, item_brandname) VALUES (@no, @name)",
                new SqlParameter("@no", "T9"), new SqlParameter("@name", "TestBrandNine"));
            string opened = _site.Get("CommonPage/BrandSelect.aspx", "type_no=Brand");
            Assert.True(opened.StartsWith("200"), Regex.Match(opened, "(?s)<h2 class=\"exceptionMessage\">.{0,400}").Value);

            string page = _site.PostBack("CommonPage/BrandSelect.aspx", "type_no=Brand", "txtQuery=TestBrand", "hidQuery=hidQuery");

            Assert.StartsWith("200", page);
            Assert.Contains("TestBrandNine", page);
            Assert.DoesNotContain("自有品牌", page);
        }

        /// <summary>
        /// The import popup (CommonPage/UploadFile) answers a missing sheet number and a missing file with its own
        /// messages instead of importing.
        /// </summary>
        [Fact]
        public void UploadFile_refuses_an_import_without_sheet_or_file()
        {
            Assert.Contains("没有单号!", _site.PostBack("CommonPage/UploadFile.aspx", "", "btnUpload=btnUpload"));
            Assert.Contains("请先选择要导入的文件，然后再导入!", _site.PostBack("CommonPage/UploadFile.aspx", "sheet_no=PO000001", "btnUpload=btnUpload"));
        }

        /// <summary>
        /// Every user control of the site (Controls/*.ascx: the code selectors, date and time pickers, colour/size,
        /// item place, delivery zone, picture upload, promotion project) compiles with its code-behind and renders
        /// on a page after login.
        /// </summary>
        [Fact]
        public void User_controls_render_on_a_page()
        {
            string[] names = { "UCBaseCode", "UCBranchNo", "UCCalendar", "UCColorSize", "UCDeliveryZone", "UCItemPlace", "UCOperDate",
                "UCOperDateWithHMS", "UCOperDateWithTime", "UCPictureUpload", "UCPromotionProject", "UCTime", "PictureUpload" };
            var markup = new StringBuilder("<%@ Page Language=\"C#\" Inherits=\"BasePage\" %>");
            foreach (string name in names)
            {
                markup.Append("<%@ Register Src=\"~/Controls/" + name + ".ascx\" TagName=\"" + name + "\" TagPrefix=\"uc\" %>");
            }
            markup.Append("<html><body><form id=\"form1\" runat=\"server\"><asp:ScriptManager ID=\"sm\" runat=\"server\" />");
            foreach (string name in names)
            {
                markup.Append("<uc:" + name + " ID=\"x" + name + "\" runat=\"server\" />");
            }
            _site.Page("ControlsProbe.aspx", markup.Append("</form></body></html>").ToString());

            string page = _site.Get("ControlsProbe.aspx", "");

            Assert.True(page.StartsWith("200") && !page.Contains("ErrorPage.aspx"), page);
            Assert.Contains("xUCOperDate", page);
        }

        /// <summary>
        /// The date range control (Controls/UCOperDate, here on the rebate sheet FLSheet): choosing a preset (上月) posts back
        /// and fills the range with the first and last day of last month.
        /// </summary>
        [Fact]
        public void UCOperDate_preset_fills_the_range()
        {
            DateTime first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(-1);

            string page = _site.PostBack("ProCode/Fim/FLSheet.aspx", "menuId=F1&SHEET_NO=&general=", "ctl00$CPHSheetMaster$txtBeginWithEnd$dpTotalDate=上月",
                "__EVENTTARGET=ctl00$CPHSheetMaster$txtBeginWithEnd$dpTotalDate$5");

            Func<string, string> box = name => Regex.Match(page, "name=\"ctl00\\$CPHSheetMaster\\$txtBeginWithEnd\\$" + name + "\"[^>]*value=\"([^\"]*)\"").Groups[1].Value;
            Assert.Equal(first.ToString("yyyy-MM-dd"), box("txtBeginDate"));
            Assert.Equal(first.AddMonths(1).AddDays(-1).ToString("yyyy-MM-dd"), box("txtEndDate"));
        }

        /// <summary>
        /// The sheet query master (ProCode/SheetQueryPage.master) lists the sheets of the content page's sheet type
        /// whose memo matches its memo box, when its query button is clicked.
        /// </summary>
        [Fact]
        public void SheetQueryPage_query_lists_the_matching_sheets()
        {
            _site.Sql("INSERT INTO t_pm_sheet_master (sheet_no, trans_no, branch_no, oper_id, memo, oper_date, approve_flag) VALUES (@no, 'PO', '0000', '1001', @memo, @date, '0')",
                new SqlParameter("@no", "PO9000000901"), new SqlParameter("@memo", "ProbeMemoPO"), new SqlParameter("@date", DateTime.Now));
            _site.Sql("INSERT INTO t_pm_sheet_master (sheet_no, trans_no, branch_no, oper_id, memo, oper_date, approve_flag) VALUES (@no, 'PO', '0000', '1001', @memo, @date, '0')",
                new SqlParameter("@no", "PO9000000902"), new SqlParameter("@memo", "OtherMemo"), new SqlParameter("@date", DateTime.Now));
            _site.Page("ProCode/SheetQueryProbe.aspx", "<%@ Page Language=\"C#\" Inherits=\"BasePage\" MasterPageFile=\"~/ProCode/SheetQueryPage.master\" %>"
                + "<%@ MasterType VirtualPath=\"~/ProCode/SheetQueryPage.master\" %>"
                + "<%@ Register Assembly=\"EVMETOR.WebControl\" Namespace=\"EVMETOR.WebControl\" TagPrefix=\"tc3\" %>"
                + "<script runat=\"server\">void Page_Load(object sender, EventArgs e) { Master.WhereObject.TransNo = \"PO\"; }</script>"
                + "<asp:Content ContentPlaceHolderID=\"CPHWhere\" runat=\"server\"></asp:Content>"
                + "<asp:Content ContentPlaceHolderID=\"CPHMessage\" runat=\"server\"><tc3:GridViewEx ID=\"gvSheetQuery\" runat=\"server\" AutoGenerateColumns=\"False\"><Columns>"
                + "<tc3:BoundFieldEx ColName=\"sheet_no\" DataField=\"sheet_no\" HeaderText=\"No\" /><tc3:BoundFieldEx ColName=\"memo\" DataField=\"memo\" HeaderText=\"Memo\" />"
                + "</Columns></tc3:GridViewEx></asp:Content>");
            string opened = _site.Get("ProCode/SheetQueryProbe.aspx", "menuId=T902");
            Assert.True(opened.StartsWith("200") && !opened.Contains("ErrorPage.aspx"), opened);

            string page = _site.PostBack("ProCode/SheetQueryProbe.aspx", "menuId=T902", "ctl00$txtMBZ=ProbeMemo", "__EVENTTARGET=ctl00$btnQuery");

            Assert.True(page.Contains("PO9000000901"), page);
            Assert.DoesNotContain("PO9000000902", page);
        }

        /// <summary>
        /// The settings master (ProCode/SettingPage.master) shows its tabs around a settings page, and a tab's
        /// button posts back and sends the browser to that settings page with the tab's menu and page type.
        /// </summary>
        [Fact]
        public void SettingPage_tab_opens_its_settings_page()
        {
            _site.Page("ProCode/TabProbe.aspx", "<%@ Page Language=\"C#\" Inherits=\"System.Web.UI.Page\" MasterPageFile=\"~/ProCode/SettingPage.master\" %>"
                + "<asp:Content ContentPlaceHolderID=\"CPHSettingDetail\" runat=\"server\">probe</asp:Content>");
            string page = _site.Get("ProCode/TabProbe.aspx", "menuId=E201");
            Assert.StartsWith("200", page);
            Assert.Contains("probe", page);

            string moved = _site.PostBack("ProCode/TabProbe.aspx", "menuId=E201", "ctl00$btnCompany=btnCompany");

            Assert.StartsWith("302", moved);
            Assert.Contains("Adm/CompanyInfo.aspx?menuId=E201", moved);
        }

        /// <summary>
        /// The report master (ProCode/RptPage.master) queries through its own query button: it binds the content
        /// page's grid (gvRpt in rptDetail), whose Bind handler fills one page of the result through ColumnsSetting's
        /// paging model, and shows the time the query took; its settings button keeps the grid's columns for the
        /// column settings popup.
        /// </summary>
        [Fact]
        public void RptPage_query_button_binds_the_report_grid()
        {
            _site.Page("ProCode/RptProbe.aspx", "<%@ Page Language=\"C#\" Inherits=\"BasePage\" MasterPageFile=\"~/ProCode/RptPage.master\" %>"
                + "<%@ Register Assembly=\"EVMETOR.WebControl\" Namespace=\"EVMETOR.WebControl\" TagPrefix=\"tc3\" %>"
                + "<script runat=\"server\">protected void gvRpt_Bind() { EVMETOR.ISHOP4.MODEL.PagingBase page = ColumnsSetting.GetPagingModel(gvRpt);"
                + " System.Data.DataTable dt = new System.Data.DataTable(); dt.Columns.Add(\"branch_no\"); dt.Columns.Add(\"branch_name\");"
                + " dt.Rows.Add(\"0001\", \"ProbeBranchOne\"); page.ResultDt = dt; page.RowCount = 1; ColumnsSetting.SetPagingModel(page, gvRpt); }</script>"
                + "<asp:Content ContentPlaceHolderID=\"rptQuery\" runat=\"server\"></asp:Content>"
                + "<asp:Content ContentPlaceHolderID=\"rptDetail\" runat=\"server\"><tc3:GridViewEx ID=\"gvRpt\" runat=\"server\" OnBind=\"gvRpt_Bind\" AutoGenerateColumns=\"False\"><Columns>"
                + "<tc3:BoundFieldEx ColName=\"branch_no\" DataField=\"branch_no\" HeaderText=\"No\" /><tc3:BoundFieldEx ColName=\"branch_name\" DataField=\"branch_name\" HeaderText=\"Name\" />"
                + "</Columns></tc3:GridViewEx></asp:Content>");
            string opened = _site.Get("ProCode/RptProbe.aspx", "menuId=T901");
            Assert.True(opened.StartsWith("200") && !opened.Contains("ErrorPage.aspx"), opened);
            Assert.DoesNotContain("ProbeBranchOne", opened);

            string page = _site.PostBack("ProCode/RptProbe.aspx", "menuId=T901", "__EVENTTARGET=ctl00$btnQuery");

            Assert.Contains("ProbeBranchOne", page);
            Assert.Contains("本次查询耗时", page);

            // the settings button stores the grid's columns for the menu and opens the column settings popup
            // (CommonPage/ColumnSet), which lists them
            Assert.Contains("CommonPage/ColumnSet.aspx", _site.PostBack("ProCode/RptProbe.aspx", "menuId=T901", "__EVENTTARGET=ctl00$btnSetting"));
            string columns = _site.Get("CommonPage/ColumnSet.aspx", "t=1&frm_id=T901&table_id=1&oper_id=1001");
            Assert.True(columns.StartsWith("200") && !columns.Contains("ErrorPage.aspx"), columns);
            Assert.Contains("branch_name", columns);
            Assert.Contains("设置成功!", _site.PostBack("CommonPage/ColumnSet.aspx", "t=1&frm_id=T901&table_id=1&oper_id=1001", "btnSave=btnSave"));
        }

        /// <summary>
        /// The sheet master (ProCode/SheetDetailPage.master, here under the rebate sheet FLSheet): its save answers a
        /// store that is no franchise with its message; a sheet with a line is saved under a sheet number, and opened
        /// again it is approved once, a second approve being refused, and printed.
        /// </summary>
        [Fact]
        public void SheetDetailPage_saves_approves_and_prints_a_sheet()
        {
            const string page = "ProCode/Fim/FLSheet.aspx";
            const string query = "menuId=F1&SHEET_NO=&general=";
            const string prefix = "ctl00$CPHSheetMaster$";
            Func<string, string[]> save = store => new[] { prefix + "txtBranchNo$txtNO=" + store, prefix + "txtBeginWithEnd$txtBeginDate=2031-03-01",
                prefix + "txtBeginWithEnd$txtEndDate=2031-03-10", prefix + "txtMemo=ProbeSheetFL", "__EVENTTARGET=ctl00_btnSet", "__EVENTARGUMENT=SaveSheet" };
            Assert.Contains("分店[0000]不是加盟店!", _site.PostBack(page, query, save("0000")));

            // the line is entered under the page's temporary sheet number, where the grid keeps the lines being edited
            string opened = _site.Get(page, query);
            _site.Sql("INSERT INTO t_fm_recpay_fl_detail (sheet_no, branch_no, total_amt, return_amt) VALUES (@no, '0001', 1000, 50)",
                new SqlParameter("@no", Regex.Match(opened, "value=\"([^\"]+)\" name=\"ctl00\\$hidTempSheetNo\"").Groups[1].Value));
            Assert.Contains("保存成功!", _site.PostBackFrom(opened, page, query, save("0001")));
            string sheetNo;
            using (var cn = new SqlConnection(_site.Server.ConnectionString("CalteNo")))
            using (var cmd = new SqlCommand("SELECT sheet_no FROM t_fm_recpay_fl_master WHERE memo = 'ProbeSheetFL'", cn))
            {
                cn.Open();
                sheetNo = (string)cmd.ExecuteScalar();
            }

            string approve = "menuId=F1&SHEET_NO=" + sheetNo + "&general=";
            Assert.Contains("审核成功!", _site.PostBack(page, approve, "__EVENTTARGET=ctl00_btnSet", "__EVENTARGUMENT=ApproveSheet"));
            Assert.Contains("单据必须为保存状态才可审核！", _site.PostBack(page, approve, "__EVENTTARGET=ctl00_btnSet", "__EVENTARGUMENT=ApproveSheet"));

            // its print hands the sheet and its lines to the report page (RdlcDoc/ReportShow)
            Assert.Contains("RdlcDoc/ReportShow.aspx?sheetflg=1&tableId=2&ReportName=FLSheet&menuId=F1",
                _site.PostBack(page, approve, "__EVENTTARGET=ctl00_btnSet", "__EVENTARGUMENT=Print"));
            Assert.Contains("<td>" + sheetNo + "</td><td>0001</td><td>1000.0000</td><td>50.0000</td>",
                _site.Get("RdlcDoc/ReportShow.aspx", "sheetflg=1&tableId=2&ReportName=FLSheet&menuId=F1"));
        }

        /// <summary>
        /// The sheet master's 终止 (ProCode/SheetDetailPage.master, under FLSheet): an approved sheet still open is stopped.
        /// </summary>
        [Fact]
        public void SheetDetailPage_stops_an_approved_sheet()
        {
            _site.Sql("INSERT INTO t_fm_recpay_fl_master (sheet_no, trans_no, branch_no, begin_date, end_date, approve_flag, order_status, oper_id, oper_date) "
                + "VALUES ('FL31030001', 'FL', '0001', '2031-03-01', '2031-03-10', '1', '0', '1001', '2031-03-01')");

            Assert.Contains("终止成功!", _site.PostBack("ProCode/Fim/FLSheet.aspx", "menuId=F1&SHEET_NO=FL31030001&general=",
                "__EVENTTARGET=ctl00_btnSet", "__EVENTARGUMENT=StopSheet"));
            Assert.Equal("3", _site.Scalar("SELECT order_status FROM t_fm_recpay_fl_master WHERE sheet_no = 'FL31030001'"));
        }

        /// <summary>
        /// The sheet master's 删除 (ProCode/SheetDetailPage.master, under FLSheet) on a draft approved meanwhile in another
        /// window: the sheet refuses the delete, and the page shows why and stays on the sheet, not opening a new one.
        /// </summary>
        [Fact]
        public void SheetDetailPage_delete_refused_by_the_sheet_stays_on_it()
        {
            const string page = "ProCode/Fim/FLSheet.aspx";
            const string query = "menuId=F1&SHEET_NO=FL31040001&general=";
            _site.Sql("INSERT INTO t_fm_recpay_fl_master (sheet_no, trans_no, branch_no, begin_date, end_date, approve_flag, order_status, oper_id, oper_date) "
                + "VALUES ('FL31040001', 'FL', '0001', '2031-04-01', '2031-04-10', '0', '0', '1001', '2031-04-01')");
            string opened = _site.Get(page, query);
            _site.Sql("UPDATE t_fm_recpay_fl_master SET approve_flag = '1' WHERE sheet_no = 'FL31040001'");

            string deleted = _site.PostBackFrom(opened, page, query, "__EVENTTARGET=ctl00_btnSet", "__EVENTARGUMENT=DeleteSheet");
            Assert.Contains("alert('单据已审核，不能删除!')", deleted);
            Assert.DoesNotContain("GoToNewSheet('", deleted);
            Assert.Equal(1, Convert.ToInt32(_site.Scalar("SELECT COUNT(*) FROM t_fm_recpay_fl_master WHERE sheet_no = 'FL31040001'")));
        }

        /// <summary>
        /// A report's print (ProCode/RptPage.master's print button, here under the member report RptVipInfoQuery) hands
        /// the queried rows to the report page (RdlcDoc/ReportShow, on the report templates of RdlcDoc), which shows them
        /// with the report's title.
        /// </summary>
        [Fact]
        public void RptPage_print_shows_the_queried_rows_on_the_report_page()
        {
            _site.Sql("INSERT INTO t_rm_vip_info (card_id, card_no, vip_name, card_type, card_status, branch_no, oper_date) VALUES ('V7702', 'V7702', 'ProbeVipPrint', '01', '0', '0001', @date)",
                new SqlParameter("@date", DateTime.Now));
            const string page = "ProCode/Vip/RptVipInfoQuery.aspx";
            string queried = _site.PostBack(page, "menuId=T903", "__EVENTTARGET=ctl00$btnQuery");
            Assert.Contains("ProbeVipPrint", queried);

            string printed = _site.PostBackFrom(queried, page, "menuId=T903", "ctl00$btnPrint=btnPrint");
            Assert.Contains("RdlcDoc/ReportShow.aspx?tableId=1&ReportName=Rpt&menuId=T903", printed);

            string report = _site.Get("RdlcDoc/ReportShow.aspx", "tableId=1&ReportName=Rpt&menuId=T903");
            Assert.True(report.StartsWith("200") && !report.Contains("ErrorPage.aspx"), report);
            Assert.Contains("<td>ProbeVipPrint</td>", report);
            Assert.Contains("print_title", report);
        }

        /// <summary>
        /// A report's 设置 stores its grid's columns (RptPage.master, here under 会员查询, whose member attribute kinds add
        /// their columns): the report opens again with them, where a column without its ColName made it answer the error page.
        /// </summary>
        [Fact]
        public void RptPage_opens_again_after_its_columns_are_set()
        {
            const string page = "ProCode/Vip/RptVipInfoQuery.aspx";
            Assert.Contains("CommonPage/ColumnSet.aspx", _site.PostBack(page, "menuId=T904", "__EVENTTARGET=ctl00$btnSetting"));
            string opened = _site.Get(page, "menuId=T904");
            Assert.True(opened.StartsWith("200") && !opened.Contains("ErrorPage.aspx"), opened);
        }

        /// <summary>
        /// A report's filter (BasePage.CreateFiltrateWhere, from the filter JSON the report pages post) keeps a plain
        /// name 含有 filter and a numeric = filter as before, and leaves out a column that is not a plain name, an
        /// operator the filter does not offer, a join other than AND/OR and a numeric value that is not a number.
        /// </summary>
        [Fact]
        public void CreateFiltrateWhere_leaves_out_items_that_are_not_plain()
        {
            _site.Run(() =>
            {
                string json = "[{Text:'vip_name',Expression:'含有',Value:'Li',Format:'1'},{Text:'len(vip_name)',Expression:'=',Value:'2',Format:'5'},"
                    + "{Text:'card_no',Expression:'like',Value:'V1',Format:'1'},{Text:'card_no',Expression:'=',Value:'V1',Format:'1',Condition:'XOR'},"
                    + "{Text:'acc_num',Expression:'>',Value:'five',Format:'5'},{Text:'acc_num',Expression:'=',Value:'5',Format:'5'}]";
                string where = (string)typeof(BasePage).GetMethod("CreateFiltrateWhere", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(new BasePage(), new object[] { json });
                Assert.Equal(" vip_name like '%Li%' AND  acc_num = 5 ", where);
            });
        }

        /// <summary>
        /// A report's filter whose last row is left out (no value) ends with the row before it, without that row's join
        /// (OR here), which would end the query's condition.
        /// </summary>
        [Fact]
        public void CreateFiltrateWhere_drops_the_join_before_a_last_row_left_out()
        {
            _site.Run(() =>
            {
                string json = "[{Text:'vip_name',Expression:'含有',Value:'Li',Format:'1',Condition:'OR'},{Text:'card_no',Expression:'=',Value:'',Format:'1'}]";
                string where = (string)typeof(BasePage).GetMethod("CreateFiltrateWhere", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(new BasePage(), new object[] { json });
                Assert.Equal(" vip_name like '%Li%' ", where);
            });
        }

        /// <summary>
        /// BasePage.GVar rebuilds the login from the SessionVar cookie while the TimeOut cookie (the login time)
        /// is within the appSetting TimeOut (30 minutes), and answers no login after that (70 minutes on: the whole span counts, not its minutes part).
        /// </summary>
        [Fact]
        public void GVar_is_the_cookies_login_until_the_timeout()
        {
            _site.Run(() =>
            {
                Assert.Equal("1001", LoggedInAt(DateTime.Now.AddMinutes(-5)).OperId);
                Assert.Null(LoggedInAt(DateTime.Now.AddMinutes(-70)));
            });
        }

        private static JalviNo.CalteNo.PublicComponent.GlobalVar LoggedInAt(DateTime login)
        {
            var context = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
            System.Web.SessionState.SessionStateUtility.AddHttpSessionStateToContext(context, new System.Web.SessionState.HttpSessionStateContainer("t",
                new System.Web.SessionState.SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies,
                System.Web.SessionState.SessionStateMode.InProc, false));
            context.Request.Cookies.Add(new HttpCookie("TimeOut", login.ToString("yyyy-MM-dd HH:mm:ss")));
            var cookie = new HttpCookie("SessionVar");
            cookie.Values["OperId"] = "1001";
            cookie.Values["LoginBranchNo"] = "0000";
            cookie.Values["RightDiscountRate"] = "1";
            context.Request.Cookies.Add(cookie);
            HttpContext.Current = context;
            try
            {
                return BasePage.GVar;
            }
            finally
            {
                HttpContext.Current = null;
            }
        }

        /// <summary>
        /// An Excel file that the export writes is read back by the import (ReportExcel.GetDataTable, the
        /// upload path of the sheet and setting pages): header row as the columns, one row per data row.
        /// </summary>
        [Fact]
        public void ReportExcel_reads_back_what_it_exports()
        {
            var data = new DataTable();
            data.Columns.Add("item_no");
            data.Columns.Add("qty", typeof(decimal));
            data.Rows.Add("6901", 3m);
            data.Rows.Add("6902", 4.5m);

            DataTable read = ReportExcel.GetDataTable(new MemoryStream(ReportExcel.GenerateExcel(data)), "application/vnd.ms-excel", null);

            Assert.Equal(new[] { "item_no", "qty" }, read.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(2, read.Rows.Count);
            Assert.Equal("6902", read.Rows[1]["item_no"]);
            Assert.Equal(4.5m, Convert.ToDecimal(read.Rows[1]["qty"]));
        }

        /// <summary>
        /// The delivery zone and colour/size controls (Controls/UCDeliveryZone, UCColorSize): 选中 after a colour query adds the
        /// queried colour (hidColorQueryNO) to the colours chosen.
        /// </summary>
        [Fact]
        public void Colour_controls_choose_adds_the_queried_colour()
        {
            _site.Sql("INSERT INTO t_bd_base_code (type_no, code_id, code_name, code_type) VALUES ('S5', 'C49', 'Colour49', 'G49')");
            foreach (string name in new[] { "UCDeliveryZone", "UCColorSize" })
            {
                _site.Page(name + "Probe.aspx", "<%@ Page Language=\"C#\" Inherits=\"BasePage\" %><%@ Register Src=\"~/Controls/" + name + ".ascx\" TagName=\"" + name
                    + "\" TagPrefix=\"uc\" %><html><body><form id=\"form1\" runat=\"server\"><asp:ScriptManager ID=\"sm\" runat=\"server\" /><uc:" + name
                    + " ID=\"uc\" runat=\"server\" /></form></body></html>");

                string page = _site.PostBack(name + "Probe.aspx", "", "uc$hidColorQueryNO='C49'", "uc$btnColorChk=选中");

                Assert.True(page.StartsWith("200"), Regex.Match(page, "(?s)<h2 class=\"exceptionMessage\">.{0,400}").Value);
                string box = Regex.Match(page, "<input[^>]*name=\"uc\\$hidColorNO\"[^>]*>").Value;
                Assert.Equal("'C49'", HttpUtility.HtmlDecode(Regex.Match(box, "value=\"([^\"]*)\"").Groups[1].Value));
            }
        }
    }
}
