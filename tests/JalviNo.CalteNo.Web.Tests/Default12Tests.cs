using System.Web;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>打印模板设置 (CommonPage/Default12): the print templates of a form.</summary>
    [Collection(PageSiteCollection.Name)]
    public class Default12Tests
    {
        private readonly PageSite _site;

        public Default12Tests(PageSite site)
        {
            _site = site;
        }

        private string Delete(string name, int tableId)
        {
            // the list shows its first entry (缺省模版, 0) whichever template is open, as after its own redirect
            return _site.PostBack("CommonPage/Default12.aspx", "transNo=T41&frmId=T41&modelName=" + HttpUtility.UrlEncode(name) + "&tableId=" + tableId,
                "ddlModelName=0", "btnDeleteModel=删除");
        }

        private string Count(int tableId)
        {
            return _site.Scalar("select count(*) from t_sys_printDesign where frm_id = 'T41' and table_id = " + tableId).ToString();
        }

        /// <summary>删除 of the opened 缺省模版 (0) is refused and its saved design stays; 删除 of an opened template deletes it.</summary>
        [Fact]
        public void DeleteKeepsTheDefaultTemplateAndDeletesAnotherOne()
        {
            foreach (int id in new[] { 0, 1 })
            {
                _site.Sql("INSERT INTO t_sys_printDesign (frm_id, table_id, oper_id, oper_date, col_name, default_flag, display_head, display_pagesum) VALUES ('T41', "
                    + id + ", 'Model" + id + "', '2026-01-01', '', 0, '0', '0')");
            }
            Assert.Contains("缺省模板不能删除!", Delete("缺省模版", 0));
            Assert.Equal("1", Count(0));
            Assert.Contains("删除成功!", Delete("Model1", 1));
            Assert.Equal("0", Count(1));
        }
    }
}
