using System.Data;
using Enterprise.Tests.Shared;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// The system and base-data pages (issue 16: ProCode_Adm_*, ProCode_Bas_*) through their own server-side methods, as
    /// their scripts call them, on the CalteNo database of the stand-in, logged in as store 0000's operator 1001.
    /// </summary>
    [Collection(SiteCollection.Name)]
    public class AdmBasPagesTests
    {
        private readonly CalteNoSite _site;

        public AdmBasPagesTests(CalteNoSite site)
        {
            _site = site;
        }

        private static DataRow Grant(string roleId, string menuId)
        {
            DataTable rows = EVMETOR.ISHOP4.DAL.DBHelper.GetData(
                "select grant1, grant2, grant3 from t_sys_role_grant where role_id = '" + roleId + "' and menu_id = '" + menuId + "'");
            Assert.Equal(1, rows.Rows.Count);
            return rows.Rows[0];
        }

        /// <summary>
        /// 角色管理 (Role): the page's role look-up knows the administrators' role and no other; saving rights with no role
        /// selected is refused with the page's message; the rights ticked are granted, those unticked withdrawn, and a later
        /// save withdraws a right granted before.
        /// </summary>
        [Fact]
        public void RoleRightsAreGrantedAndWithdrawn()
        {
            _site.Run(() =>
            {
                var page = new ProCode_Adm_Role();
                Assert.Equal("1", page.IsHaveRole("001"));
                Assert.Equal("0", page.IsHaveRole("T16"));
                Assert.Equal("{success:false,msg:'角色为空!'}", page.SaveRights(" ", "A102_1", ""));

                EVMETOR.ISHOP4.DAL.DBHelper.ExecuteSql("insert into t_sys_role (role_id, role_name, branch, memo) values ('T16', '店长', '0000', '')");
                Assert.Equal("1", page.IsHaveRole("T16"));
                Assert.Equal("{success:true}", page.SaveRights("T16", "A102_1,A102_3", "A102_2"));
                DataRow grant = Grant("T16", "A102");
                Assert.Equal("1", grant["grant1"].ToString());
                Assert.Equal("0", grant["grant2"].ToString());
                Assert.Equal("1", grant["grant3"].ToString());

                Assert.Equal("{success:true}", page.SaveRights("T16", "A102_2", "A102_1"));
                grant = Grant("T16", "A102");
                Assert.Equal("0", grant["grant1"].ToString());
                Assert.Equal("1", grant["grant2"].ToString());
                Assert.Equal("1", grant["grant3"].ToString());
            });
        }
    }
}
