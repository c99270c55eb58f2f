using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>商品打印设置 (ItemPrintSettings), checked as the browser asks for the page.</summary>
    [Collection(PageSiteCollection.Name)]
    public class ItemPrintSettingsTests
    {
        private readonly PageSite _site;

        public ItemPrintSettingsTests(PageSite site)
        {
            _site = site;
        }

        /// <summary>
        /// 商品打印设置 (ItemPrintSettings): choosing 供应商 for the tree lists every supplier (no supplier asked for: all).
        /// </summary>
        [Fact]
        public void SupplierTreeListsTheSuppliers()
        {
            string tree = _site.PostBack("ProCode/Bas/ItemPrintSettings.aspx", "menuId=B1", "__EVENTTARGET=ctl00$MPContent$ddlTreeSelect", "ctl00$MPContent$ddlTreeSelect=2");
            Assert.Contains("[0001]默认供应商", tree);
        }

        /// <summary>商品打印设置 (ItemPrintSettings): opened with isTip=1, the root class is chosen and its items are listed.</summary>
        [Fact]
        public void OpenedWithIsTipListsTheItems()
        {
            Assert.Contains("690000000001", _site.Get("ProCode/Bas/ItemPrintSettings.aspx", "menuId=B1&isTip=1"));
        }
    }
}
