using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>The CL pages (issue 17) requested as the browser asks for them (markup, postbacks).</summary>
    [Collection(PageSiteCollection.Name)]
    public class LeftoverPagesTests
    {
        private readonly PageSite _site;

        public LeftoverPagesTests(PageSite site)
        {
            _site = site;
        }

        /// <summary>
        /// 美容师类型 (CL BeauticianType): a type without a name is refused with the message shown in the panel; a good type
        /// is saved, a second one of the same number is refused, and the page's query finds the saved type by its name.
        /// </summary>
        [Fact]
        public void BeauticianTypeIsSavedAndFound()
        {
            const string page = "ProCode/CL/BeauticianType.aspx";
            Assert.Contains("类型名称不能为空！", _site.PostBack(page, "menuId=CL01", "txtTypeNO=71", "btnSave=btnSave"));

            Assert.Contains("保存成功！", _site.PostBack(page, "menuId=CL01", "txtTypeNO=71", "txtTypeName=LeftoverNails", "btnSave=btnSave"));
            Assert.Contains("类型编号[71]已存在！", _site.PostBack(page, "menuId=CL01", "txtTypeNO=71", "txtTypeName=Again", "btnSave=btnSave"));

            string found = _site.PostBack(page, "menuId=CL01", "txtQuery=LeftoverNails", "btnQuery=btnQuery");
            Assert.Contains("<td>71</td><td>LeftoverNails</td>", found);
        }

        /// <summary>
        /// 美容师档案 (CL BeauticianInfoEdit, BeauticianInfo): a beautician saved with its type is listed under that type's
        /// node with its status as text (启用), and the list's delete removes it.
        /// </summary>
        [Fact]
        public void BeauticianIsSavedListedAndDeleted()
        {
            _site.Sql("insert into t_cl_beautician_type (type_no, type_name, memo) values ('72', 'LeftoverHair', '')");
            Assert.Contains("保存成功！", _site.PostBack("ProCode/CL/BeauticianInfoEdit.aspx", "menuId=CL02&typeNo=72",
                "txtBeauticianNo=B72", "txtBeauticianName=LeftoverWang", "ddlType=72", "chkStatus=on", "btnSave=btnSave"));

            string listed = _site.PostBack("ProCode/CL/BeauticianInfo.aspx", "menuId=CL02", "txtQuery=LeftoverWang", "btnQuery=btnQuery");
            Assert.Contains("<td>B72</td><td>LeftoverWang</td><td>72</td><td>0000</td><td>启用</td>", listed);

            Assert.Contains("删除成功！", _site.PostBack("ProCode/CL/BeauticianInfo.aspx", "menuId=CL02", "hfSelectedNo=B72", "btnDelete=btnDelete"));
            Assert.DoesNotContain("<td>B72</td>", _site.PostBack("ProCode/CL/BeauticianInfo.aspx", "menuId=CL02", "txtQuery=LeftoverWang", "btnQuery=btnQuery"));
        }
    }
}
