/*
 * Tests the POS flow cleanup. It seeds one sale row and one payment row on each side of a cutoff
 * day. It then asks SYSCleanDataBll how many rows the cutoff covers, deletes them and asks again.
 * Finally it checks that only the later flow is left in both tables.
 */
using System;
using System.Data.SqlClient;
using Enterprise.Tests.Shared;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.DAL;
using Xunit;

namespace EVMETOR.ISHOP4.Tests
{
    /// <summary>
    /// 数据清理 (SYSCleanDataBll, ProCode/Adm/CleanData.aspx) on the stand-in with db/CalteNo's start rows.
    /// </summary>
    public class CleanDataTests : IClassFixture<CalteNoSite>
    {
        /// <summary>
        /// The class fixture is shared by every test in this class, and each test body runs through
        /// its Run method.
        /// </summary>
        private readonly CalteNoSite _db;

        public CleanDataTests(CalteNoSite db)
        {
            _db = db;
        }

        [Fact]
        public void PosFlowCleaningDeletesTheSaleAndPayRowsBeforeTheCutoffOnly()
        {
            _db.Run(() =>
            {
                // CD1 is an hour before the cutoff day begins and CD2 is eight hours into it, so
                // only CD1's rows fall before the cutoff.
                foreach (var f in new[] { new object[] { "CD1", new DateTime(2026, 1, 9, 23, 0, 0) }, new object[] { "CD2", new DateTime(2026, 1, 10, 8, 0, 0) } })
                {
                    DBHelper.ExecuteSql("INSERT INTO t_rm_saleflow (com_no, flow_no, flow_id, branch_no, item_no, sale_qnty, sale_money, sell_way, oper_date)"
                                        + " VALUES (1, @no, 1, '0001', '690000000001', 1, 10, 'A', @date)", new SqlParameter("@no", f[0]), new SqlParameter("@date", f[1]));
                    DBHelper.ExecuteSql("INSERT INTO t_rm_payflow (flow_no, branch_no, sell_way, pay_way, pay_amount, oper_date) VALUES (@no, '0001', 'A', 'RMB', 10, @date)",
                        new SqlParameter("@no", f[0]), new SqlParameter("@date", f[1]));
                }

                var bll = new SYSCleanDataBll();
                // Two rows are expected: CD1's sale row plus its pay row. So the count spans both
                // flow tables, the start rows add nothing before the cutoff, and CD2 on the cutoff
                // day is not counted.
                Assert.Equal(2, bll.GetPostFlowInfo("2026-01-10").DeleteRow);
                bll.DeletePosFlow("2026-01-10");

                // After the delete, the same count for the same cutoff must drop to zero.
                DataSpace left = bll.GetPostFlowInfo("2026-01-10");
                Assert.Equal(0, left.DeleteRow);
                // The LIKE 'CD%' filter keeps the start rows out, so only the seeded CD2 must
                // survive in the sale table and in the pay table.
                Assert.Equal("CD2", DBHelper.GetSingle("SELECT flow_no FROM t_rm_saleflow WHERE flow_no LIKE 'CD%'"));
                Assert.Equal("CD2", DBHelper.GetSingle("SELECT flow_no FROM t_rm_payflow WHERE flow_no LIKE 'CD%'"));
            });
        }
    }
}
