/*
 * Runs EvmetorRepository's own helpers against the site database: adds, full and partial updates,
 * removal, paged and sorted queries, read-uncommitted SQL, rowversion changes on sheets,
 * store-function translation and how Save reports failures. Each step opens its own repository,
 * and results are read back through a new untracked one, so assertions see what reached the
 * database rather than the change tracker. Setting fills the name and branch so that only the
 * column under test varies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data.Entity.Validation;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using Enterprise.Tests.Shared;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using Xunit;

namespace JalviNo.CalteNo.Infrastructure.Tests
{
    public class RepositoryTests : IClassFixture<CalteNoSite>
    {
        private readonly CalteNoSite _db;

        public RepositoryTests(CalteNoSite db)
        {
            _db = db;
        }

        private static t_sys_system Setting(string id, string value) =>
            new t_sys_system { sys_var_id = id, sys_var_name = id + " name", sys_var_value = value, branch_no = "0001" };

        private static t_sys_system Read(string id)
        {
            using (var rep = new EvmetorRepository())
            {
                // AsNoTracking in a fresh context forces a database read. It returns null when the
                // id is absent, which the removal check relies on.
                return rep.t_sys_system.AsNoTracking().SingleOrDefault(s => s.sys_var_id == id);
            }
        }

        [Fact]
        public void SettingIsSavedUpdatedAndRemovedThroughTheRepository()
        {
            _db.Run(() =>
            {
                using (var rep = new EvmetorRepository())
                {
                    rep.Add(Setting("crud", "1"));
                    Assert.Equal(1, rep.Save());
                }
                Assert.Equal("1", Read("crud").sys_var_value);

                using (var rep = new EvmetorRepository())
                {
                    var changed = Setting("crud", "2");
                    changed.memo = "changed";
                    // The updated entity is built from scratch and detached, and its memo is
                    // written along with the new value.
                    rep.Update(changed);
                    rep.Save();
                }
                var read = Read("crud");
                Assert.Equal("2", read.sys_var_value);
                Assert.Equal("changed", read.memo);

                using (var rep = new EvmetorRepository())
                {
                    // A stub that carries only the key is enough to delete the row.
                    rep.Remove(new t_sys_system { sys_var_id = "crud" });
                    rep.Save();
                }
                Assert.Null(Read("crud"));
            });
        }

        [Fact]
        public void UpdatePropertiesWritesOnlyTheListedColumns()
        {
            _db.Run(() =>
            {
                using (var rep = new EvmetorRepository())
                {
                    rep.Add(Setting("partial", "1"));
                    rep.Save();
                }
                using (var rep = new EvmetorRepository())
                {
                    var detached = new t_sys_system { sys_var_id = "partial", sys_var_value = "9" };
                    // The detached object has a null name and branch, yet those columns keep their
                    // saved values because only sys_var_value is written.
                    rep.UpdateProperties(detached, new List<Expression<Func<t_sys_system, object>>> { s => s.sys_var_value });
                    rep.Save();
                }
                var read = Read("partial");
                Assert.Equal("9", read.sys_var_value);
                Assert.Equal("partial name", read.sys_var_name);
                Assert.Equal("0001", read.branch_no);
            });
        }

        [Fact]
        public void QueryCountsBeforePagingAndPagesFromOne()
        {
            _db.Run(() =>
            {
                using (var rep = new EvmetorRepository())
                {
                    rep.Add(Enumerable.Range(1, 5).Select(i => Setting("page" + i, i.ToString())).ToList());
                    rep.Save();

                    // The null entry in the filter list is accepted alongside the real filter.
                    var filters = new List<Expression<Func<t_sys_system, bool>>> { s => s.sys_var_id.StartsWith("page"), null };
                    // Descending by id, the five rows fall into pages page5, page4 | page3, page2
                    // | page1, so page 2 of size 2 is page3, page2. total still counts all five
                    // matches, because it is taken before paging.
                    var page2 = rep.Query(filters, s => s.sys_var_id, false, 2, 2, out int total).Select(s => s.sys_var_id).ToList();
                    Assert.Equal(5, total);
                    Assert.Equal(new[] { "page3", "page2" }, page2);

                    // The sort column is matched regardless of case. Ascending by value 1 to 5,
                    // page 3 of size 2 holds only the fifth row, which also shows that the page
                    // index comes before the page size.
                    var sorted = rep.Query(filters, new SortExpression { orderBy = "SYS_VAR_VALUE", asc = true }, 3, 2, out total).Select(s => s.sys_var_id).ToList();
                    Assert.Equal(new[] { "page5" }, sorted);

                    // With no page index or size, the rows come back unpaged and total stays 0
                    // instead of being counted.
                    rep.Query(filters, s => s.sys_var_id, true, null, null, out total).ToList();
                    Assert.Equal(0, total);

                    // An unknown sort column raises a plain Exception, which Assert.Throws matches
                    // by exact type, and its message names the column.
                    var unknown = Assert.Throws<Exception>(() => rep.Query(filters, new SortExpression { orderBy = "no_such_column", asc = true }, 1, 2, out total));
                    Assert.Contains("no_such_column", unknown.Message);
                }
            });
        }

        [Fact]
        public void QueryReadUncommittedMapsRowsToTheModel()
        {
            _db.Run(() =>
            {
                using (var rep = new EvmetorRepository())
                {
                    rep.Add(Setting("dirty", "7"));
                    rep.Save();
                    // The raw query takes a named parameter, and its columns are mapped onto the
                    // entity's properties.
                    var rows = rep.QueryReadUncommitted<t_sys_system>("select * from t_sys_system where sys_var_id = @id", new SqlParameter("@id", "dirty"));
                    Assert.Equal("7", rows.Single().sys_var_value);
                }
            });
        }

        [Fact]
        public void SheetIsAddedAndApprovedWithItsTimestampAsConcurrencyToken()
        {
            _db.Run(() =>
            {
                using (var rep = new EvmetorRepository())
                {
                    rep.Add(new t_kb_sheet_master { sheet_no = "KBTS01", approve_flag = "0" });
                    rep.Save();
                }
                using (var rep = new EvmetorRepository())
                {
                    var sheet = rep.t_kb_sheet_master.Single(s => s.sheet_no == "KBTS01");
                    var before = sheet.time_stamp;
                    sheet.approve_flag = "1";
                    rep.Save();
                    // time_stamp is an 8-byte rowversion. After Save, the tracked entity holds the
                    // new value the database generated, ready to be compared on the next save.
                    Assert.Equal(8, before.Length);
                    Assert.NotEqual(before, sheet.time_stamp);
                }
                using (var rep = new EvmetorRepository())
                {
                    Assert.Equal("1", rep.t_kb_sheet_master.AsNoTracking().Single(s => s.sheet_no == "KBTS01").approve_flag);
                }
            });
        }

        [Fact]
        public void StoreFunctionsTranslateToTheDatabaseFunctions()
        {
            _db.Run(() =>
            {
                using (var rep = new EvmetorRepository())
                {
                    // ToString yields the query's SQL without running it, so the test only checks
                    // that the mapped function becomes a call to dbo.fn_get_sale_price.
                    var sql = rep.t_sys_system.Select(s => rep.fn_get_sale_price(s.sys_var_id, s.branch_no)).ToString();
                    Assert.Contains("[dbo].[fn_get_sale_price]([Extent1].[sys_var_id], [Extent1].[branch_no])", sql);
                }
            });
        }

        [Fact]
        public void SaveFlattensValidationErrorsAndRethrowsTheDatabaseError()
        {
            _db.Run(() =>
            {
                using (var rep = new EvmetorRepository())
                {
                    // A row without its key fails validation before any SQL is sent. The message
                    // starts with the formatted DbEntityValidationError naming the entity and its
                    // Added state, and each failing property appears in 【】 brackets.
                    rep.Add(new t_sys_system { sys_var_name = "no key" });
                    var invalid = Assert.Throws<DbEntityValidationException>(() => rep.Save());
                    Assert.StartsWith(string.Format(Message.DbEntityValidationError, "t_sys_system", "Added"), invalid.Message);
                    Assert.Contains("【sys_var_id】", invalid.Message);
                }
                using (var rep = new EvmetorRepository())
                {
                    rep.Add(Setting("twice", "1"));
                    rep.Save();
                }
                // A second insert of the same key passes validation but is refused by the
                // database, and Save lets the SqlException through unwrapped. Using fresh
                // repositories keeps the earlier invalid entity from being saved again.
                using (var rep = new EvmetorRepository())
                {
                    rep.Add(Setting("twice", "2"));
                    Assert.Throws<SqlException>(() => rep.Save());
                }
            });
        }
    }
}
