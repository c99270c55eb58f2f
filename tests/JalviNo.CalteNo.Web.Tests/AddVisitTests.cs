using System.Text.RegularExpressions;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>会员回访-会员选择 (ProCode/Visit/AddVisit): the members ticked in its three tabs (指定会员, 按销售, 按条件查询).</summary>
    [Collection(PageSiteCollection.Name)]
    public class AddVisitTests
    {
        private readonly PageSite _site;

        public AddVisitTests(PageSite site)
        {
            _site = site;
        }

        /// <summary>
        /// A search in 指定会员 with nobody ticked there, then a member ticked in 按销售: 确定 hands the pick to the calling
        /// dialog and closes, with no "请选择会员!".
        /// </summary>
        [Fact]
        public void AMemberTickedInTheSaleTabIsTakenAfterAnEmptyFirstTab()
        {
            const string page = "ProCode/Visit/AddVisit.aspx", query = "menuId=H101&Refreshid=r38";
            string first = _site.PostBack(page, query, "txtVipNo=V0001", "btnSelectVip=查询");
            string sale = _site.PostBackFrom(first, page, query, "btnSelectVip2=查询");
            string box = Regex.Match(sale, "name=\"(gvVipInfo2\\$[^\"]*\\$chkColor)\"").Groups[1].Value;
            Assert.NotEqual("", box);
            string ok = _site.PostBackFrom(sale, page, query, box + "=on", "btnSelectOK=确定");
            Assert.DoesNotContain("请选择会员!", ok);
            Assert.Contains("getElementById('hidBtn').click()", ok);
        }
    }
}
