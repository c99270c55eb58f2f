using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>The code picker (CommonPage/UCBaseCode.aspx) opened by the 营业员, 回访主题 and 赠送礼品 boxes.</summary>
    [Collection(PageSiteCollection.Name)]
    public class PickerSourceTests
    {
        private readonly PageSite _site;

        public PickerSourceTests(PageSite site)
        {
            _site = site;
        }

        private string Picker(string type)
        {
            string page = System.Web.HttpUtility.HtmlDecode(_site.Get("CommonPage/UCBaseCode.aspx",
                "UCBaseType=" + type + "&BtnID=b&PageName=NULL&HidButtonID=&FilterCondition=&txtShow=s&txtNO=n&txtOtherID=&txtName=m"));
            Assert.True(page.StartsWith("200") && !page.Contains("ErrorPage.aspx") && !page.Contains("基础代码选择不支持"), page);
            return page;
        }

        /// <summary>Each picker lists its rows: the salesmen, the visit subjects, the goods members may take.</summary>
        [Fact]
        public void SalemanVisitSubjectAndMemberGoodsPickersListTheirRows()
        {
            _site.Sql("insert into t_rm_saleman (sale_id, sale_name, branch_no, sale_status) values ('PS01', 'SalePS', '0001', '0')");
            _site.Sql("insert into t_rm_vip_visit_master (visit_subjectno, visit_subject, visit_typeno, visit_cycle, visit_state, visit_std) values ('PS01', 'SubjPS', '01', 7, 1, 'std')");
            _site.Sql("insert into t_rm_vip_good (branch_no, item_no, vg_type, vg_vip_num, branch_flag) values ('0001', '690000000002', '0', 10, '1')");

            Assert.Contains("SalePS", Picker("Saleman"));
            Assert.Contains("SubjPS", Picker("VisitSubject"));
            Assert.Contains("牙刷", Picker("VipItemInfo"));
        }

        /// <summary>The role picker (PageName Role) of a box without a name field: a row's click still fills the code and closes.</summary>
        [Fact]
        public void RolePickerWithoutNameFieldClosesOnRowClick()
        {
            string page = System.Web.HttpUtility.HtmlDecode(_site.Get("CommonPage/UCBaseCode.aspx",
                "UCBaseType=Role&BtnID=b&PageName=Role&HidButtonID=&FilterCondition=&txtShow=s&txtNO=n&txtOtherID=&txtName="));
            Assert.Matches("onclick=\"[^\"]*getElementById\\('n'\\)\\.value='001';[^\"]*parent\\.close\\(\\);", page);
        }
    }
}
