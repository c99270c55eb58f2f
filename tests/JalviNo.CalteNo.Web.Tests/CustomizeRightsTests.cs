/*
 * Posts the desktop customize page back as if its save button had been pressed for role 001, with
 * 1101 and 1102 in the ticked list and 1103 in the unticked one. It then reads grant0 for each
 * menu straight from t_sys_customize_grant, expecting 1 for ticked menus and 0 for the unticked
 * one.
 */
using System.Data.SqlClient;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>自定义桌面 (ProCode/Adm/Customize.aspx): the menus ticked for a role reach its desktop grants.</summary>
    [Collection(PageSiteCollection.Name)]
    public class CustomizeRightsTests
    {
        private readonly PageSite _site;

        public CustomizeRightsTests(PageSite site)
        {
            _site = site;
        }

        [Fact]
        public void RightsSaveKeepsTheTickedMenusAndDropsTheUnticked()
        {
            const string page = "ProCode/Adm/Customize.aspx", query = "menuId=A108";
            string saved = _site.PostBack(page, query, "ctl00$MPContent$hidRolesNo=001", "ctl00$MPContent$ddlMoudle=1",
                "ctl00$MPContent$IDS=1101,1102", "ctl00$MPContent$IDSNO=1103", "ctl00$MPContent$btnSaves=权限保存");
            Assert.Contains("权限保存成功！", saved);
            Assert.Equal("1", Grant("1101"));
            Assert.Equal("1", Grant("1102"));
            Assert.Equal("0", Grant("1103"));
        }

        private string Grant(string menuId)
        {
            using (var cn = new SqlConnection(_site.Server.ConnectionString("CalteNo")))
            using (var cmd = new SqlCommand("select grant0 from t_sys_customize_grant where role_id = '001' and menu_id = @m", cn))
            {
                cmd.Parameters.AddWithValue("@m", menuId);
                cn.Open();
                // Convert.ToString gives an empty string when no row matches, so a missing grant
                // fails the comparison instead of throwing.
                return System.Convert.ToString(cmd.ExecuteScalar());
            }
        }
    }
}
