/*
 * For each registration page, posts back the insert button to open the popup form, then posts the
 * close button from that response, expecting a 200 page without the close button.
 */
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>The forms that POS注册 and 店铺注册 open in their ModalPopupExtender, closed by the form's 关闭.</summary>
    [Collection(PageSiteCollection.Name)]
    public class PopupCloseTests
    {
        private readonly PageSite _site;

        public PopupCloseTests(PageSite site)
        {
            _site = site;
        }

        [Theory]
        [InlineData("ProCode/Rtm/RegistePOSNo.aspx", "menuId=4104")]
        [InlineData("ProCode/Rtm/RegisteKLKLShop.aspx", "menuId=4105")]
        public void CloseHidesTheFormThatInsertOpened(string page, string query)
        {
            string opened = _site.PostBack(page, query, "__EVENTTARGET=ctl00$MPContent$btnInsert", "__EVENTARGUMENT=");
            Assert.Contains("id=\"ctl00_MPContent_btnClose\"", opened);
            // The opened response is passed along so that the close is sent from the page where
            // the form is showing.
            string closed = _site.PostBackFrom(opened, page, query, "__EVENTTARGET=", "ctl00$MPContent$btnClose=关闭");
            Assert.True(closed.StartsWith("200"), closed);
            Assert.DoesNotContain("id=\"ctl00_MPContent_btnClose\"", closed);
        }
    }
}
