/*
 * Seeds one role with a single menu grant for a new operator. It then checks what
 * OperGrantService.GetOperationRights returns for that operator and for operator 1001.
 */
using System.Collections.Generic;
using System.Linq;
using Enterprise.Tests.Shared;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Infrastructure.Repositories;
using Xunit;

namespace JalviNo.CalteNo.Domain.Tests
{
    [Collection(SiteCollection.Name)]
    public class OperGrantTests
    {
        private readonly CalteNoSite _site;

        public OperGrantTests(CalteNoSite site)
        {
            _site = site;
        }

        [Fact]
        public void OperationRightsAreTheMenusOfTheOperatorsRolesWithTheirGrants()
        {
            _site.Run(() =>
            {
                using (var rep = new EvmetorRepository())
                {
                    rep.Database.ExecuteSqlCommand("insert into t_sys_role (role_id, role_name) values ('OG1', 'view only')");
                    rep.Database.ExecuteSqlCommand("insert into t_sys_oper_roles (oper_id, role_id) values ('OG01', 'OG1')");
                    rep.Database.ExecuteSqlCommand("insert into t_sys_role_grant (role_id, menu_id, grant0, grant1, grant2) values ('OG1', 'A102', '1', '0', '0')");
                }
                var admin = new OperGrantService().GetOperationRights(null, "1001", "0");
                // Subset only requires these menus to be among 1001's rights; more may come back.
                Assert.Subset(new HashSet<string>(admin.Select(r => r.menuId)), new HashSet<string> { "A101", "A102", "A104", "E201", "D203", "6101" });
                var role = admin.Single(r => r.menuId == "A102");
                Assert.Equal("A000", role.moduleId);
                Assert.Equal("~/ProCode/Adm/Role.aspx", role.menuUrl);
                // A102 is expected to carry its module and page and, for 1001, open, edit and stop
                // rights.
                Assert.True(role.openGrant && role.editGrant && role.stopSheet);

                // OG01's only role grants A102 with grant0 set and grant1 and grant2 cleared. So
                // exactly one right comes back, and it can be opened but neither edited nor
                // deleted.
                var viewer = new OperGrantService().GetOperationRights(null, "OG01", "0").Single();
                Assert.Equal("A102", viewer.menuId);
                Assert.True(viewer.openGrant);
                Assert.False(viewer.editGrant || viewer.deleteGrant);
            });
        }
    }
}
