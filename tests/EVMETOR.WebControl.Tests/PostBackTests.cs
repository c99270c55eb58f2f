/*
 * Serves a page built from Markup through WebHost and drives it with real requests: a first load,
 * a post with a changed qty box, then a post of the pager link. The page's handlers write to the
 * static Log, which the test then reads, since page and test run in the same domain. Form rebuilds
 * each post from the HTML just returned, so the view state carrying rows, page and edits goes back
 * with it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace EVMETOR.WebControl.Tests
{
    /// <summary>
    /// A grid page through real requests, declared in markup as the site's pages declare it (the Register line of
    /// VipCumalativeFullGift.aspx, handlers wired by name as SheetDetailPage's): the rows, the page and the edits
    /// travel in the page's view state.
    /// </summary>
    public class PostBackTests : IClassFixture<WebHost>
    {
        /// <summary>What the page's handlers saw (the page runs in the site's domain, as do the assertions).</summary>
        public static readonly List<string> Log = new List<string>();

        /// <summary>
        /// Bind fills the three rows only while DtSource is null, so on posts the rows come from
        /// view state. Page_Load binds only on the first request. With PageSize 2, I03 sits on the
        /// second page.
        /// </summary>
        private const string Markup = @"<%@ Page Language=""C#"" %>
<%@ Register Assembly=""EVMETOR.WebControl"" Namespace=""EVMETOR.WebControl"" TagPrefix=""tc3"" %>
<script runat=""server"">
    protected void gvSheet_Bind()
    {
        EVMETOR.WebControl.Tests.PostBackTests.Log.Add(""Bind page "" + gvSheet.CurrentPageIndex);
        if (gvSheet.DtSource == null)
            gvSheet.DtSource = EVMETOR.WebControl.Tests.GridHost.Items(3);
    }
    public bool gvSheet_PageDataUpdate(System.Data.DataTable pageData)
    {
        EVMETOR.WebControl.Tests.PostBackTests.Log.Add(""PageDataUpdate "" + pageData.Rows.Count + "" changed "" + gvSheet.IsChange);
        return true;
    }
    protected void gvSheet_CellEdit(object sender, GridViewCellEventArgs e)
    {
        EVMETOR.WebControl.Tests.PostBackTests.Log.Add(""CellEdit "" + e.ColumnName + "" col "" + e.ColumnIndex + "" row "" + e.RowIndex + "" "" + e.OldValue + ""->"" + e.CurrentRow[e.ColumnName]);
    }
    protected void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
            gvSheet.DataTableBing();
    }
</script>
<html><body><form id=""form1"" runat=""server"">
<tc3:GridViewEx ID=""gvSheet"" runat=""server"" AutoGenerateColumns=""False"" PageSize=""2""
    OnBind=""gvSheet_Bind"" OnPageDataUpdate=""gvSheet_PageDataUpdate"" OnCellEdit=""gvSheet_CellEdit"">
    <Columns>
        <tc3:BoundFieldEx ColName=""item_no"" DataField=""item_no"" HeaderText=""货号"" />
        <tc3:EditCellField ColName=""qty"" DataField=""qty"" HeaderText=""数量"" IsSum=""True"" />
    </Columns>
</tc3:GridViewEx>
</form></body></html>";

        private readonly WebHost _host;

        public PostBackTests(WebHost host)
        {
            _host = host;
            // Registers the markup as Grid.aspx when xUnit creates the test class.
            _host.Page("Grid.aspx", Markup);
        }

        /// <summary>The form fields a browser posts back from the page's HTML, with the changes given.</summary>
        private static string Form(string html, params string[] changes)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            // Hidden fields such as the view state are input tags too, so they are carried into
            // the post.
            foreach (Match input in Regex.Matches(html, "<input[^>]*>"))
            {
                Match name = Regex.Match(input.Value, "name=\"([^\"]*)\"");
                Match value = Regex.Match(input.Value, "value=\"([^\"]*)\"");
                // Names and values are HTML-decoded, and an input with no value posts as an empty
                // string.
                if (name.Success)
                    fields[HttpUtility.HtmlDecode(name.Groups[1].Value)] = value.Success ? HttpUtility.HtmlDecode(value.Groups[1].Value) : string.Empty;
            }
            // The changes come as name/value pairs that replace or add fields.
            for (int i = 0; i < changes.Length; i += 2)
                fields[changes[i]] = changes[i + 1];
            return string.Join("&", fields.Select(f => HttpUtility.UrlEncode(f.Key) + "=" + HttpUtility.UrlEncode(f.Value)));
        }

        [Fact]
        public void EditedCell_AndPagerClick_ComeBackAsTheGridsEvents()
        {
            _host.Run(delegate
            {
                // Log is static and outlives a single run, so it is cleared before the requests.
                Log.Clear();
                string first = WebHost.Request("Grid.aspx", null);
                Assert.True(first.Contains(">I01<"), first);
                Assert.DoesNotContain(">I03<", first);
                // The qty box is the one whose posted name ends in txtCol1, matching the editable
                // column at index 1.
                string qtyBox = Regex.Match(first, "name=\"([^\"]*txtCol1)\"").Groups[1].Value;
                Assert.True(qtyBox.Length > 0, first);

                string edited = WebHost.Request("Grid.aspx", Form(first, qtyBox, "5"));
                // The edit arrives as CellEdit on column 1, row 0, with old value 1.5 and new
                // value 5.
                Assert.Contains("CellEdit qty col 1 row 0 1.5->5", Log);

                // The pager link appears as a __doPostBack call with HTML-encoded quotes; the
                // match captures its target and its "Page$2" argument.
                Match next = Regex.Match(edited, "__doPostBack\\(&#39;([^&]*)&#39;,&#39;(Page\\$2)&#39;\\)");
                Assert.True(next.Success, edited);
                string paged = WebHost.Request("Grid.aspx", Form(edited, "__EVENTTARGET", next.Groups[1].Value, "__EVENTARGUMENT", next.Groups[2].Value));

                // Before moving, PageDataUpdate receives all 3 rows and sees IsChange true from
                // the earlier edit. Bind then runs with page index 1.
                Assert.Contains("PageDataUpdate 3 changed True", Log);
                Assert.Contains("Bind page 1", Log);
                Assert.Contains(">I03<", paged);
                Assert.DoesNotContain(">I01<", paged);
                // 12.5 is the footer sum 5 + 3 + 4.5, so the edit made on the earlier post
                // survived the page change.
                Assert.Contains(">12.5<", paged);
            });
        }
    }
}
