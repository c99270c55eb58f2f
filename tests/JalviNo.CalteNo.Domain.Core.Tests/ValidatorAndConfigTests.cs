/*
 * Seeds the site database through EvmetorRepository inside CalteNoSite.Run. It then checks when
 * BaseBusinessValidator allows a sheet to be deleted, and how ConfigManager reads, defaults and
 * caches system settings.
 */
using Enterprise.Tests.Shared;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using Xunit;

namespace JalviNo.CalteNo.Domain.Core.Tests
{
    public class ValidatorAndConfigTests : IClassFixture<CalteNoSite>
    {
        private readonly CalteNoSite _db;

        public ValidatorAndConfigTests(CalteNoSite db)
        {
            _db = db;
        }

        /// <summary>
        /// Opens and disposes a repository for each statement.
        /// </summary>
        private static void Execute(string sql, params object[] parameters)
        {
            using (var rep = new EvmetorRepository())
            {
                rep.Database.ExecuteSqlCommand(sql, parameters);
            }
        }

        [Fact]
        public void SheetMayBeDeletedOnlyWhileItExistsAndIsNotApproved()
        {
            _db.Run(() =>
            {
                Execute("insert into t_kb_sheet_master (sheet_no, approve_flag) values ('KB0001', '1')");
                Execute("insert into t_kb_sheet_master (sheet_no, approve_flag) values ('KB0002', '0')");
                var validator = new BaseBusinessValidator<t_kb_sheet_master, t_kb_sheet_detail>();
                string err = null;

                // Only KB0002, present and with approve_flag 0, may be deleted. An approved sheet,
                // a missing sheet and an empty sheet number each fail with their own message in
                // err.
                Assert.True(validator.ValidateBeforeDelete("KB0002", ref err));
                Assert.False(validator.ValidateBeforeDelete("KB0001", ref err));
                Assert.Equal("单据已被审核，不允许删除该单据！", err);
                Assert.False(validator.ValidateBeforeDelete("KB0404", ref err));
                Assert.Equal("单据已被删除，请刷新！", err);
                Assert.False(validator.ValidateBeforeDelete("", ref err));
                Assert.Equal("单据号为空！", err);
            });
        }

        [Fact]
        public void SystemSettingsAreReadByKeyInAnyCaseAndReloadedOnClear()
        {
            _db.Run(() =>
            {
                Execute("insert into t_sys_system (sys_var_id, sys_var_value) values ('PageSize', '20')");

                // The key is matched without regard to case, so pagesize finds PageSize. A missing
                // key gives the supplied default; for string, an empty string; from GetConfig,
                // null; and when GetConfig's second argument is true, an entry with an empty
                // value.
                Assert.Equal(20, ConfigManager.GetDBConfig("pagesize", 0));
                Assert.Equal(7, ConfigManager.GetDBConfig("no_such_setting", 7));
                Assert.Equal("", ConfigManager.GetDBConfig<string>("no_such_setting"));
                Assert.Null(ConfigManager.GetConfig("no_such_setting"));
                Assert.Equal("", ConfigManager.GetConfig("no_such_setting", true).sys_var_value);

                Execute("update t_sys_system set sys_var_value = '50' where sys_var_id = 'PageSize'");
                // Still 20 after the update, because the value is served from the cache; the new
                // 50 appears only after ClearDBConfigCache.
                Assert.Equal(20, ConfigManager.GetDBConfig("PAGESIZE", 0));
                ConfigManager.ClearDBConfigCache();
                Assert.Equal("50", ConfigManager.GetConfig("PageSize").sys_var_value);
            });
        }
    }
}
