using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>商品档案录入 (ProCode_Bas_BasItemImput, issue 16) requested as the browser asks for it.</summary>
    [Collection(PageSiteCollection.Name)]
    public class ItemEditorTests
    {
        private readonly PageSite _site;

        public ItemEditorTests(PageSite site)
        {
            _site = site;
        }

        /// <summary>The selected option of each list of the page (a browser posts them with the form).</summary>
        private string[] Selects(string page, string query)
        {
            return Regex.Matches(_site.Get(page, query), "(?s)<select name=\"([^\"]+)\".*?</select>").Cast<Match>().Select(m =>
            {
                Match option = Regex.Match(m.Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
                if (!option.Success) option = Regex.Match(m.Value, "<option value=\"([^\"]*)\"");
                return m.Groups[1].Value + "=" + option.Groups[1].Value;
            }).ToArray();
        }

        private string Save(string itemNo, string name)
        {
            const string page = "ProCode/Bas/BasItemImput.aspx", query = "menuId=B1&type=1";
            return _site.PostBack(page, query, Selects(page, query).Concat(new[] { "txtItemNo=" + itemNo, "txtItemName=" + name,
                "txtSubNo=S" + itemNo, "txtBranch$txtNO=01", "txtItemCls$txtNO=0101", "txtSupNo$txtNO=0001", "txtPurchaseSpec=1",
                "txtPrice=2", "txtSalePrice=3", "btnSave=btnSave" }).ToArray());
        }

        /// <summary>
        /// An item without a number, or with the number of an item on file, is refused with the page's message; a new
        /// item is saved ("保存成功!") and found by the item list's keyword query.
        /// </summary>
        [Fact]
        public void ANewItemIsSavedAndListed()
        {
            Assert.Contains("货号不能为空，请输入！", Save("", "TestItemSixteen"));
            string dup = Save("690000000004", "TestItemSixteen");
            Assert.True(dup.Contains("该货号在商品档案中已经存在"), Regex.Match(dup, "alert\\([^)]*\\)").Value);

            string saved = Save("T160001", "TestItemSixteen");
            Assert.True(saved.StartsWith("200"), Regex.Match(saved, "(?s)<h2 class=\"exceptionMessage\">.{0,400}").Value);
            Assert.Contains("alert('保存成功!')", saved);

            string listed = _site.PostBack("ProCode/Bas/UpdateItemList.aspx", "menuId=B1", "txtItemNo=TestItemSixteen", "btnQuery=btnQuery");
            Assert.Contains("T160001", listed);
        }
    }
}
