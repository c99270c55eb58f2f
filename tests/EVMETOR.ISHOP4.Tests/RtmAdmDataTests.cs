/*
 * Checks the month close (MonthBanlace) and how the deduct_type system value steers the commission
 * run, against the CalteNoSite database. Each test seeds sheets, sales or rate settings with
 * direct SQL, runs the business step, and reads values back through the Value helper. Several
 * assertions flatten a row's columns into one '|'-joined string, so one comparison covers them
 * all. The month test approves its sheets through SheetManageBLL and PosServiceBll before closing
 * the month. The commission test runs RunDuduct twice, under different deduct_type values and
 * result numbers.
 */
using System;
using System.Data.SqlClient;
using Enterprise.Tests.Shared;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.DAL;
using Xunit;

namespace EVMETOR.ISHOP4.Tests
{
    /// <summary>月结 with the sheets approved in the month and 营业员提成 by 提成设置's 业务方式, on the CalteNo stand-in.</summary>
    public class RtmAdmDataTests : IClassFixture<CalteNoSite>
    {
        private readonly CalteNoSite _db;

        public RtmAdmDataTests(CalteNoSite db)
        {
            _db = db;
        }

        /// <summary>
        /// Runs a scalar query and returns its result through Convert.ToString.
        /// </summary>
        private static string Value(string sql)
        {
            return Convert.ToString(DBHelper.GetSingle(sql));
        }

        /// <summary>
        /// A store that received an approved delivery (DI 10) and a purchase (PI 4), lost 1 (JO) and sold 3 closes the month
        /// at its stock (10): the sheets fill mi/pi/oo and the settle quantity takes them.
        /// </summary>
        [Fact]
        public void MonthWithATransferInClosesAtTheStoresStock()
        {
            _db.Run(() =>
            {
                // The month runs from its first day to its last; month is its yyyyMM key in
                // t_da_jxc_month.
                DateTime begin = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1), end = begin.AddMonths(1).AddDays(-1);
                string month = begin.ToString("yyyyMM");
                // The DI and JO sheets go into the IM tables and the PI sheet into the PM tables,
                // all unapproved, for branch 0009 and item 690000000003.
                DBHelper.ExecuteSql("insert into t_im_sheet_master (sheet_no, trans_no, branch_no, approve_flag, oper_date) values ('DI90000001', 'DI', '0009', '0', @now), ('JO90000001', 'JO', '0009', '0', @now)",
                    new SqlParameter("@now", DateTime.Now));
                DBHelper.ExecuteSql("insert into t_im_sheet_detail (sheet_no, item_no, real_qty, sub_amt) values ('DI90000001', '690000000003', 10, 100), ('JO90000001', '690000000003', 1, 10)");
                DBHelper.ExecuteSql("insert into t_pm_sheet_master (sheet_no, trans_no, branch_no, approve_flag, oper_date) values ('PI90000001', 'PI', '0009', '0', @now)", new SqlParameter("@now", DateTime.Now));
                DBHelper.ExecuteSql("insert into t_pm_sheet_detail (sheet_no, item_no, real_qty, sub_amt) values ('PI90000001', '690000000003', 4, 40)");
                var sheets = new SheetManageBLL();
                Assert.True(sheets.Approve(new MODEL.t_im_sheet_master { TransNO = "DI", SheetNo = "DI90000001" }, "1001"));
                Assert.True(sheets.Approve(new MODEL.t_pm_sheet_master { TransNO = "PI", SheetNo = "PI90000001" }, "1001"));
                string message;
                // The JO sheet is approved through the POS service call; message holds the reason
                // on failure.
                Assert.True(new WEBSERVICE.PosServiceBll().ApproveJoSheet("JO90000001", "1001", "0009", "", out message), message);
                // Three units are sold: the stock is lowered directly and the day summary gets
                // pos_qty 3.
                DBHelper.ExecuteSql("update t_im_branch_stock set stock_qty = stock_qty - 3 where branch_no = '0009' and item_no = '690000000003'");
                DBHelper.ExecuteSql("insert into t_da_jxc_daysum (branch_no, item_no, oper_date, so_qty, pos_qty, pos_ret_qty) values ('0009', '690000000003', @day, 0, 3, 0)",
                    new SqlParameter("@day", DateTime.Today.ToString("yyyy-MM-dd")));

                string failed = "";
                // The branch list is passed with a trailing comma; failed gets the reason when the
                // close returns false.
                Assert.True(new JxcMonthBLL().MonthBanlace(begin, end, "0009,", month, ref failed), failed);
                // Worked numbers in the order pi|mi|mo|oo|pos|settle: 4 bought, 10 delivered in, 0
                // out, 1 lost and 3 sold give a close of 10, consistent with 4 + 10 - 1 - 3.
                Assert.Equal("4|10|0|1|3|10", Value("select convert(varchar(10), cast(pi_qty as int)) + '|' + convert(varchar(10), cast(mi_qty as int)) + '|' + " +
                    "convert(varchar(10), cast(mo_qty as int)) + '|' + convert(varchar(10), cast(oo_qty as int)) + '|' + convert(varchar(10), cast(pos_qty as int)) + '|' + " +
                    "convert(varchar(10), cast(settle_qty as int)) from t_da_jxc_month where branch_no = '0009' and oper_date = '" + month + "'"));
                // The closing quantity must match the stock row the sheets and the sale left
                // behind.
                Assert.Equal(Value("select cast(stock_qty as int) from t_im_branch_stock where branch_no = '0009' and item_no = '690000000003'"),
                    Value("select cast(settle_qty as int) from t_da_jxc_month where branch_no = '0009' and oper_date = '" + month + "'"));

            });
        }

        /// <summary>营业员提成 by 按类别 pays the class's rate though the item has its own; 综合 takes the item's first.</summary>
        [Fact]
        public void ByClassTakesOnlyTheClassRate()
        {
            _db.Run(() =>
            {
                // Item 690000000003 at branch 0008 gets its own rate of 5 with dpfm_type '1', and
                // its class gets a rate of 10.
                DBHelper.ExecuteSql("insert into t_bd_deduct_item_set (branch_no, item_no, item_rate, dpfm_type) values ('0008', '690000000003', 5, '1')");
                DBHelper.ExecuteSql("insert into t_bd_duduct_cls_set (branch_no, item_clsno, cls_rate) select '0008', item_clsno, 10 from t_bd_item_info where item_no = '690000000003'");
                // One flow row by sale_man 007 today: 2 units for 60.
                DBHelper.ExecuteSql("insert into t_rm_saleflow (com_no, flow_no, flow_id, branch_no, item_no, sale_qnty, sale_money, sell_way, sale_man, oper_date) values " +
                    "(1, 'CL01', 1, '0008', '690000000003', 2, 60, 'A', '007', @now)", new SqlParameter("@now", DateTime.Now));
                string today = DateTime.Today.ToString("yyyy-MM-dd");

                // With deduct_type '2' the class rate 10 on the 60 sold gives 6, even though the
                // item has a rate of its own.
                PubClass.SetSystemValue("deduct_type", "2");
                new RMCondrcdBll().RunDuduct(today, today, "0008%", "DM90000001", "1001", today, today);
                Assert.Equal("10|6", Value("select convert(varchar(20), cast(deduct_rate as int)) + '|' + convert(varchar(20), cast(deduct_amt as int)) from t_bd_deduct_result where deduct_no = 'DM90000001'"));

                // With deduct_type '0' the item's rate of 5 comes first; the expected amount 10 is
                // 5 on each of the 2 units, not 5% of 60.
                PubClass.SetSystemValue("deduct_type", "0");
                new RMCondrcdBll().RunDuduct(today, today, "0008%", "DM90000002", "1001", today, today);
                Assert.Equal("5|10", Value("select convert(varchar(20), cast(deduct_rate as int)) + '|' + convert(varchar(20), cast(deduct_amt as int)) from t_bd_deduct_result where deduct_no = 'DM90000002'"));
            });
        }
    }
}
