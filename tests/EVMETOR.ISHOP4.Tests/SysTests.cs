/*
 * Runs the system-family business classes against the database that CalteNoSite provides, with
 * each test's work done inside _db.Run. The tests insert operators with a role, then list and page
 * them and read back their rights and menus. They also draw sheet numbers, write settings and an
 * operator log row, take a purchase sheet from its temporary number through saving and approval,
 * and name codes by their base type. Several results come from the fixture's rows rather than from
 * the test: operator 1001 working at store 0000, role 001's rights, and the stores, items and
 * members named later.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Enterprise.Tests.Shared;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using Xunit;

namespace EVMETOR.ISHOP4.Tests
{
    /// <summary>
    /// The system family (operators, roles and rights, settings, sheet numbers, paging) on the stand-in with
    /// db/CalteNo's start rows: operator 1001 in role 001, which opens every menu.
    /// </summary>
    public class SysTests : IClassFixture<CalteNoSite>
    {
        /// <summary>
        /// xUnit creates one CalteNoSite for the whole class through IClassFixture and hands that
        /// same instance to every test's constructor.
        /// </summary>
        private readonly CalteNoSite _db;

        public SysTests(CalteNoSite db)
        {
            _db = db;
        }

        /// <summary>
        /// Builds the one-row oper_id/role_id table that InsertOperator takes as the operator's
        /// roles. The columns have no type, so they are string columns and ids such as "001" keep
        /// their leading zeros.
        /// </summary>
        private static DataTable Roles(string operId, string roleId)
        {
            var roles = new DataTable();
            roles.Columns.Add("oper_id");
            roles.Columns.Add("role_id");
            roles.Rows.Add(operId, roleId);
            return roles;
        }

        [Fact]
        public void OperatorSavedWithARoleIsListedAndGetsTheRoleRights()
        {
            _db.Run(() =>
            {
                var bll = new SYSOperatorBll();
                var oper = new t_sys_operator { oper_id = "2001", oper_name = "收银员甲", oper_status = "1", branch_no = "0000", data_grant = "0", oper_pw = "x" };
                var dataGrants = new List<t_sys_oper_data_grant> { new t_sys_oper_data_grant { oper_id = "2001", data_type = "0", data_no = "01", data_grant = "1", other = "" } };
                // The data grant of type "0" on "01" is what GetItemClsDataGrant later returns as
                // the quoted list "'01'". An empty service grant list and a null last argument
                // still let the insert succeed.
                Assert.True(bll.InsertOperator(oper, Roles("2001", "001"), dataGrants, new List<t_sys_oper_service_grant>(), null));
                // the same id again is refused
                Assert.False(bll.InsertOperator(oper, Roles("2001", "001"), null, null, null));

                // SelectQurey fills RowCount and ResultDt on the object passed in, so the page is
                // read after the call. The search text is the start of the new operator's name,
                // and exactly one row matches it.
                var page = new PagingBase { PageSize = 10 };
                bll.SelectQurey("收银员", page, new Dictionary<string, string>(), "");
                Assert.Equal(1, page.RowCount);
                // Trim keeps the comparison independent of any padding on the stored id.
                Assert.Equal("2001", page.ResultDt.Rows[0]["oper_id"].ToString().Trim());

                Assert.Equal("'01'", bll.GetItemClsDataGrant("2001"));
                // The operator has no rights of his own, so the rights row for menu A101 reaches
                // him through role 001. A menu id that has no row, such as Z999, gives null.
                DataRow grant = CommonBLL.GetUserGrant("A101", "2001");
                Assert.Equal("1", grant["grant2"].ToString());
                Assert.Null(CommonBLL.GetUserGrant("Z999", "2001"));
                Assert.Contains("A101", new SYSMenuBll().GetModuMenu("2001", "0", "A1").Select(m => m.menu_id));
                // the operator picker finds him by his number
                PagingBase picked = UCCommonBLL.GetBaseCode(EVMETOR.Common.UCType.Oper, EVMETOR.Common.PageType.NULL, "0000", "2001", "G", "", "1001", "0", "0",
                    new PagingBase { PageSize = 10 }, new Dictionary<string, string>());
                // The picker's result holds the operator's name in its third column.
                Assert.Equal("收银员甲", picked.ResultDt.Rows[0][2].ToString());

                // Deleting the operator also ends his link to the role, which is why GetUserGrant
                // gives null for A101 afterwards.
                Assert.True(bll.DelOperator("2001"));
                Assert.False(bll.Exists("2001"));
                Assert.Null(CommonBLL.GetUserGrant("A101", "2001"));
            });
        }

        [Fact]
        public void SheetNumbersOfTheLoggedInStoreCountOnPerDay()
        {
            _db.Run(() =>
            {
                // The prefix is the sheet type, then the store of the logged-in operator (0000),
                // then today's date as yyMMdd. Whatever follows it is the counter.
                string prefix = "PS0000" + DateTime.Now.ToString("yyMMdd");
                string first = PubClass.GetSheetNo("PS");
                string second = PubClass.GetSheetNo("PS");
                Assert.StartsWith(prefix, first);
                // The counter part parses as a number, and two calls in a row differ by exactly
                // one, so each call takes the next number of the day.
                Assert.Equal(int.Parse(first.Substring(prefix.Length)) + 1, int.Parse(second.Substring(prefix.Length)));
            });
        }

        [Fact]
        public void PagingCountsAllMatchingRowsAndReturnsOnlyThePage()
        {
            _db.Run(() =>
            {
                var bll = new SYSOperatorBll();
                foreach (string id in new[] { "3001", "3002", "3003" })
                {
                    // All three names share a prefix, so the FiltrateWhere below selects exactly
                    // these operators.
                    Assert.True(bll.InsertOperator(new t_sys_operator { oper_id = id, oper_name = "导购" + id, branch_no = "0000" }, Roles(id, "001"), null, null, null));
                }
                // PageIndex counts from zero. With 3 matching rows, 2 per page and oper_id
                // descending, page 0 holds 3003 and 3002 and page 1 holds only 3001, while
                // RowCount still counts all 3.
                var page = new PagingBase { PageSize = 2, PageIndex = 1, OrderStr = "oper_id desc", FiltrateWhere = "oper_name like '导购%'" };
                bll.SelectAll(page, new Dictionary<string, string>(), "");
                Assert.Equal(3, page.RowCount);
                Assert.Single(page.ResultDt.Rows);
                Assert.Equal("3001", page.ResultDt.Rows[0]["oper_id"].ToString().Trim());

                // the stores the logged-in operator may see limit the list
                page = new PagingBase { PageSize = 10, FiltrateWhere = "oper_name like '导购%'" };
                // DataGrantBranch is a quoted store list. The three operators belong to 0000, so
                // limiting the list to '0001' leaves no rows.
                bll.SelectAll(page, new Dictionary<string, string> { { "DataGrantBranch", "'0001'" } }, "");
                Assert.Equal(0, page.RowCount);
            });
        }

        [Fact]
        public void SettingsAreWrittenReadAndLoggedForTheLoggedInOperator()
        {
            _db.Run(() =>
            {
                // A key that has no row yields the default passed in.
                Assert.Equal("def", PubClass.GetSystemValue("sys_test_value", "def"));
                Assert.True(PubClass.SetSystemValue("sys_test_value", " 7 "));
                // PubClass and CommonBLL write the same setting, so the second write of "8" is the
                // value both readers see.
                Assert.True(CommonBLL.SetSystemValue("sys_test_value", "8"));
                Assert.Equal("8", CommonBLL.GetSystemValue("sys_test_value"));
                // The list form returns one row for each named key that has a value.
                Assert.Single(CommonBLL.GetSystemValue(new List<string> { "sys_test_value" }).Rows);

                // GetOperLog takes no operator argument; the row's oper_id and branch_no come from
                // the logged-in operator (1001 at 0000). The last argument lands in memo, and the
                // query below finds the row by memo.
                PubClass.GetOperLog("系统设置", "测试参数", "U", "8", "t_sys_system", "sys_test_value");
                DataTable log = EVMETOR.ISHOP4.DAL.DBHelper.GetData("select oper_id, branch_no from t_sys_operator_log where memo = 'sys_test_value'");
                Assert.Equal("1001", log.Rows[0]["oper_id"].ToString());
                Assert.Equal("0000", log.Rows[0]["branch_no"].ToString());
            });
        }
        [Fact]
        public void SheetEnteredUnderItsTemporaryNumberIsSavedApprovedOnceAndThenKept()
        {
            _db.Run(() =>
            {
                var bll = new SheetManageBLL();
                // The sheet is entered under a temporary number from GetTempSheetNo for its type
                // and operator; it gets a real SheetNo only when it is saved.
                var sheet = new t_pm_sheet_master { TransNO = "PO", branch_no = "0000", supcust_no = "0001", oper_id = "1001", oper_date = DateTime.Now, memo = "sys test" };
                sheet.TempSheetNo = CommonBLL.GetTempSheetNo("PO", "1001");
                // a scanned barcode names the item; it is added once and its quantity grows
                Assert.Equal("690000000001", bll.GetItemNoByBar("6900000000018"));
                bll.SelectItems(sheet, "690000000001,690000000001", "0000");
                bll.ScanItemNo("PO", sheet.TempSheetNo, "690000000001", 3);
                // After the item is selected twice and then scanned, the temporary sheet still
                // holds a single line for it.
                Assert.Equal(1, bll.SheetItemExist("PO", sheet.TempSheetNo, "690000000001"));
                Assert.True(bll.CheckBeforeUpdate(sheet, EVMETOR.Common.SheetState.Default));

                // The real number is drawn just before Update, and GetItemList finds the line
                // under that number afterwards, with quantity 3.
                sheet.SheetNo = PubClass.GetSheetNo("PO");
                Assert.True(bll.Update(sheet, EVMETOR.Common.SheetState.Default));
                var page = new PagingBase { PageSize = 10 };
                bll.GetItemList("PO", sheet.SheetNo, page);
                Assert.Equal(3m, Convert.ToDecimal(page.ResultDt.Rows[0]["real_qty"]));
                Assert.Equal(3m, Convert.ToDecimal(page.ResultDt.Rows[0]["sub_amt"]));
                // ApproveFlag "0" finds the saved sheet while it is still unapproved.
                DataTable found = bll.GetMessage(new SheetWhere { TransNo = "PO", SheetNo = sheet.SheetNo, ApproveFlag = "0" }, new PagingBase { PageSize = 10 });
                Assert.Equal("sys test", found.Rows[0]["memo"].ToString());

                Assert.False(bll.IsApprove(sheet));
                Assert.True(bll.Approve(sheet, "1001"));
                // IsApprove accepts either the sheet object or the sheet type and number; both
                // forms are used here.
                Assert.True(bll.IsApprove("PO", sheet.SheetNo));
                // an approved sheet is approved once, and is neither saved again nor deleted
                Assert.False(bll.Approve(sheet, "1001"));
                // A refused call leaves its reason in AlterMessage.
                Assert.Equal("单据已审核!", bll.AlterMessage);
                Assert.False(bll.Update(sheet, EVMETOR.Common.SheetState.Saving));
                Assert.False(bll.DeleteSheetPage("PO", sheet.SheetNo, string.Empty));
                // Incrementing the print count is still allowed on an approved sheet, and the
                // first increment returns 1.
                Assert.Equal(1, bll.PrintNumInc(sheet.SheetNo, 1));
                // Removing the temporary sheet by its number also removes its lines, so the count
                // drops to 0.
                bll.DeleteTempSheet("PO", sheet.TempSheetNo);
                Assert.Equal(0, bll.SheetItemExist("PO", sheet.TempSheetNo, "690000000001"));
            });
        }

        /// <summary>
        /// The code boxes' names (UCBaseCode, UCBranchNo) by the box's type come from the table its picker lists: a store
        /// area, a warehouse, a store of a store list, a member, a visit subject and a member gift's item.
        /// </summary>
        [Fact]
        public void BoxTypesNameTheirCodesFromTheirPickersTables()
        {
            _db.Run(() =>
            {
                // The visit subject is inserted here so that VisitSubject has a row to take its
                // name from; the other five codes already have rows in the fixture.
                EVMETOR.ISHOP4.DAL.DBHelper.ExecuteSql("insert into t_rm_vip_visit_master (visit_subjectno, visit_subject) values ('S74', '回访七四')");
                Assert.Equal("华东区", PubClass.GetBaseName("01", EVMETOR.Common.BaseType.BranchArea));
                Assert.Equal("一号店仓库", PubClass.GetBaseName("000101", EVMETOR.Common.BaseType.BranchStm));
                Assert.Equal("一号店", PubClass.GetBaseName("0001", EVMETOR.Common.BaseType.BranchList));
                Assert.Equal("李四", PubClass.GetBaseName("V0001", EVMETOR.Common.BaseType.VipInfo));
                Assert.Equal("回访七四", PubClass.GetBaseName("S74", EVMETOR.Common.BaseType.VisitSubject));
                Assert.Equal("矿泉水", PubClass.GetBaseName("690000000001", EVMETOR.Common.BaseType.VipItemInfo));
            });
        }
    }
}
