using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.UI.HtmlControls;
using Enterprise.Tests.Shared;
using JalviNo.CalteNo.Web.Controllers;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// The pages of the JalviNo.CalteNo.Web namespaces: WebPages, CommonPage, ProCode/Adm and the
    /// Excel-import base Controllers.BaseController, requested as the browser asks for them with operator 1001's login.
    /// </summary>
    [Collection(PageSiteCollection.Name)]
    public class WebPagesTests
    {
        private readonly PageSite _site;

        public WebPagesTests(PageSite site)
        {
            _site = site;
        }

        private static string Failure(string page)
        {
            return Regex.Match(page, "(?s)(<h2 class=\"exceptionMessage\">|id=\"ltlStack\"|ErrorPage).{0,400}").Value;
        }

        /// <summary>
        /// Every page under WebPages (the document, query and report pages of DCM, Fim, Bas, Adm ...) opens from its
        /// URL: its markup compiles against its class and its Page_Load runs (Do.aspx, the WeChat login, is the start's).
        /// </summary>
        [Fact]
        public void Every_WebPages_page_opens()
        {
            string root = Path.Combine(SqlServerStandIn.RepoRoot(), "021_JalviNo", "src", "JalviNo", "CalteNo", "Web");
            var pages = Directory.GetFiles(Path.Combine(root, "WebPages"), "*.aspx", SearchOption.AllDirectories)
                .Select(f => f.Substring(root.Length + 1).Replace('\\', '/'))
                .Where(p => p != "WebPages/Do.aspx").ToList();
            Assert.True(pages.Count > 150, pages.Count.ToString());

            var failed = pages.Select(p => new { p, page = _site.Get(p, null) })
                .Where(r => !r.page.StartsWith("200") || Failure(r.page) != "")
                .Select(r => r.p + ": " + Failure(r.page)).ToList();

            Assert.Empty(failed);
        }

        /// <summary>
        /// 机构选择 (CommonPage/TreeBranchSelected): the query lists the stores whose number or name holds the typed
        /// text, here a store entered for the test, under the 所有分店 row that type_no=AllBranch adds.
        /// </summary>
        [Fact]
        public void TreeBranchSelected_query_lists_the_matching_stores()
        {
            _site.Sql("INSERT INTO t_bd_branch_info (branch_no, branch_name, trade_type, branch_clsno, display_flag, IsClose, isBranchPay, branch_header) "
                + "VALUES (@no, @name, '1', '0101', '1', '0', '0', '0000')", new SqlParameter("@no", "0919"), new SqlParameter("@name", "测试十九店"));

            string page = _site.PostBack("CommonPage/TreeBranchSelected.aspx", "type_no=AllBranch", "txtQuery=十九", "hidQuery=hidQuery");

            Assert.True(page.StartsWith("200") && Failure(page) == "", Failure(page));
            Assert.Contains("<td>0919</td>", page);
            Assert.Contains("<td>所有分店</td>", page);
            Assert.DoesNotContain("一号店", page);
        }

        /// <summary>
        /// 账户选择 (CommonPage/UCAccountingCode): charge_no limits the list to the back-office accounts (pay_flag 2)
        /// whose code or name holds it, here an account entered for the test.
        /// </summary>
        [Fact]
        public void UCAccountingCode_lists_the_accounts_of_the_charge_no()
        {
            _site.Sql("INSERT INTO t_bd_payment_info (pay_way, pay_flag, pay_name, rate, default_amt, acc_flag, jf_flag, jk_flag, pay_memo) "
                + "VALUES (@no, '2', @name, 1, 0, '0', '0', '0', '')", new SqlParameter("@no", "T19"), new SqlParameter("@name", "测试账户十九"));

            string page = _site.Get("CommonPage/UCAccountingCode.aspx", "charge_no=T19");

            Assert.True(page.StartsWith("200") && Failure(page) == "", Failure(page));
            Assert.Contains("<td>T19</td>", page);
            Assert.Contains("测试账户十九", page);
            Assert.DoesNotContain("现金", page);
        }

        /// <summary>
        /// 隐私设置 (ProCode/Adm/PrivacySetting in the setting master): Save writes the choices to t_sys_system with
        /// the page's message, and the page shows them again when it is opened.
        /// </summary>
        [Fact]
        public void PrivacySetting_saves_and_shows_the_choices_again()
        {
            const string p = "ctl00$CPHSettingDetail$";
            string saved = _site.PostBack("ProCode/Adm/PrivacySetting.aspx", null, p + "grpHidden=rdoShow", p + "grpTelSix=rdotelsixHiddenY",
                p + "grpVipName=rdoVipNameHiddenN", p + "grpVipNo=rdoVipNoHiddenY", p + "grpCustNo=rdoCustNoHiddenN", p + "btnSave=save");
            Assert.True(saved.StartsWith("200") && Failure(saved) == "", Failure(saved));
            Assert.Contains("保存成功！", saved);

            string opened = _site.Get("ProCode/Adm/PrivacySetting.aspx", null);
            Assert.Matches("value=\"rdoShow\" checked", opened);
            Assert.Matches("value=\"rdotelsixHiddenY\" checked", opened);
            Assert.Matches("value=\"rdoVipNoHiddenY\" checked", opened);
            Assert.Matches("value=\"rdoCustNoHiddenN\" checked", opened);
        }

        /// <summary>An import page on BaseController, as ProCode_Sms_SendGroup is.</summary>
        private sealed class ImportPage : BaseController
        {
            public JalviNo.CalteNo.Common.ExecuteResult Check(ExcelImportData data)
            {
                return ImportExcelBefore(data);
            }
        }

        /// <summary>
        /// BaseController's Excel import refuses to start without a chosen file, with its message, before anything is
        /// saved or read.
        /// </summary>
        [Fact]
        public void Excel_import_without_a_file_is_refused_with_the_message()
        {
            _site.Run(() =>
            {
                var context = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/", ""), new System.Web.HttpResponse(new StringWriter()));
                System.Web.HttpContext.Current = context;
                var result = new ImportPage().Check(new BaseController.ExcelImportData(new HtmlInputFile()));
                Assert.False(result.Success);
                Assert.Equal("请先选择要导入的文件，然后再导入!", result.Message);
            });
        }
    }
}
