/*
 * Checks that system settings written through SysSettingService are seen by the next read, even
 * after an earlier read has cached them. Every call builds a new service, so the assertions see
 * state shared between instances rather than per-instance state.
 */
using Enterprise.Tests.Shared;
using JalviNo.CalteNo.Domain;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Infrastructure.Repositories;
using Xunit;

namespace JalviNo.CalteNo.Domain.Tests
{
    [Collection(SiteCollection.Name)]
    public class SysSettingTests
    {
        private readonly CalteNoSite _site;

        public SysSettingTests(CalteNoSite site)
        {
            _site = site;
        }

        [Fact]
        public void ASavedSettingIsReadBackAfterItWasCached()
        {
            _site.Run(() =>
            {
                using (var rep = new EvmetorRepository())
                {
                    rep.Database.ExecuteSqlCommand("insert into t_sys_system (sys_var_id, sys_var_value) values ('SysSetTest', '1')");
                    rep.Database.ExecuteSqlCommand("insert into t_sys_system (sys_var_id, sys_var_value) values ('DateMask', 'yyyy/MM/dd')");
                }
                Assert.Equal("1", new SysSettingService().GetSysteItemByVarId("SysSetTest").sys_var_value);
                Assert.True(new SysSettingService().SetSystemValByVarId("SysSetTest", "0"));
                Assert.Equal("0", new SysSettingService().GetSysteItemByVarId("SysSetTest").sys_var_value);

                Assert.Equal("yyyy/MM/dd", new SysSettingService().GetDateFormat());
                // The date mask is changed through the SystemKeyConstants.DateMask key.
                // GetDateFormat must then return the new mask, not the one it read before.
                new SysSettingService().UpdateSystemValByVarId(SystemKeyConstants.DateMask, "yyyy-MM-dd");
                Assert.Equal("yyyy-MM-dd", new SysSettingService().GetDateFormat());
            });
        }
    }
}
