using System;
using System.Globalization;
using System.Linq;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// 返利单生成's empty list after a rebate not reached, and 手机管理(新)'s list refreshed by the picture
    /// editor's save after 修改, in chromium on the running site.
    /// </summary>
    public class RebateCreateRefreshTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public RebateCreateRefreshTests(LoggedInBrowser logged) : base(logged)
        {
        }

        /// <summary>
        /// 返利单生成 (4210), store 0001 with two approved 返利单 (1000/10, 2000/25, 3000/40) in January and February: with
        /// 500 taken in each, 生成 answers that the rebate is not reached and 保存 that there is nothing to save; with 2000
        /// more in January, 生成 lists January's 25.00 alone under the grid's captions and 保存 books it alone; once
        /// February reaches 1000, 生成 lists its 10.00 and 保存 books it.
        /// </summary>
        [Fact]
        public void RebateIsSavedOnlyOnceReached()
        {
            Sql("INSERT INTO t_fm_recpay_fl_master (sheet_no, trans_no, branch_no, customer_no, approve_flag, order_status, oper_id, oper_date, work_date, begin_date, end_date) "
                + "VALUES ('FL2660010001', 'FL', '0000', '0001', '1', '1', '1001', GETDATE(), GETDATE(), '2033-01-01', '2033-01-31'), "
                + "('FL2660010002', 'FL', '0000', '0001', '1', '1', '1001', GETDATE(), GETDATE(), '2033-02-01', '2033-02-28')");
            foreach (string sheet in new[] { "FL2660010001", "FL2660010002" })
            {
                Sql("INSERT INTO t_fm_recpay_fl_detail (sheet_no, branch_no, total_amt, return_amt) VALUES ('" + sheet + "', '0001', 1000, 10), ('" + sheet + "', '0001', 2000, 25), ('" + sheet + "', '0001', 3000, 40)");
            }
            Sql("INSERT INTO t_im_sheet_master (sheet_no, trans_no, branch_no, d_branch_no, approve_flag, sheet_amt, oper_date) VALUES ('DO2660010001', 'DO', '0000', '0001', '1', 500, '2033-01-05'), "
                + "('DO2660010003', 'DO', '0000', '0001', '1', 500, '2033-02-05')");
            Open(root + "ProCode/Fim/FlSheetCreat.aspx?menuId=4210");
            PickCode("txtBranchNo", "0001");
            Assert.Equal("该加盟店消费金额未达到返利要求！", Press("btnCreate"));
            Assert.Equal("该加盟店无有效数据，无法保存！", Press("btnSave"));
            Sql("INSERT INTO t_im_sheet_master (sheet_no, trans_no, branch_no, d_branch_no, approve_flag, sheet_amt, oper_date) VALUES ('DO2660010002', 'DO', '0000', '0001', '1', 2000, '2033-01-06')");
            Reloads(() => Click(Field("btnCreate")));
            string listed = Rows("gvStandard", "FL2660010001");
            Assert.Contains("返利单号 返利金额 加盟店", listed);
            Assert.Contains("FL2660010001 25.00 0001", listed);
            Assert.DoesNotContain("FL2660010002", listed);
            Assert.Equal("保存成功！", Press("btnSave"));
            Func<string, string> booked = sheet => Sql("SELECT group_concat(should_amt) FROM t_fm_internal_flow WHERE trans_no = 'FL' AND other1 = '" + sheet + "'");
            Assert.Equal(-25m, decimal.Parse(booked("FL2660010001"), CultureInfo.InvariantCulture));
            Assert.Equal("", booked("FL2660010002"));

            Sql("INSERT INTO t_im_sheet_master (sheet_no, trans_no, branch_no, d_branch_no, approve_flag, sheet_amt, oper_date) VALUES ('DO2660010004', 'DO', '0000', '0001', '1', 600, '2033-02-06')");
            Reloads(() => Click(Field("btnCreate")));
            Assert.Contains("FL2660010002 10.00 0001", Rows("gvStandard", "FL2660010002"));
            Assert.Equal("保存成功！", Press("btnSave"));
            Assert.Equal(-10m, decimal.Parse(booked("FL2660010002"), CultureInfo.InvariantCulture));
            AssertNoScriptError();
        }

        /// <summary>
        /// 手机管理(新) (A308), on a site where no 新增 has opened the editor: a picture's 修改, saved, shows its new name on
        /// the list, with no script error.
        /// </summary>
        [Fact]
        public void PictureModifyRefreshesTheList()
        {
            Sql("INSERT INTO t_bd_phone_pitures (Id, name, position, sort, pitures_path, oper_id, oper_date) VALUES ('h9pic0001', 'Pic9A', '1', 1, '', '1001', GETDATE())");
            Open(root + "ProCode/Adm/MobileAdm2.aspx?menuId=A308");
            Click(Field("tabSet"));
            ChooseRow("gvOrderList", "Pic9A");
            Click(Field("btnModify"));
            IntoLayer();
            Assert.Equal("Pic9A", Wait(() => Field("txtName").GetAttribute("value")));
            Type("txtName", "Pic9B");
            Click(Field("btnSave"));
            browser.SwitchTo().DefaultContent();
            Assert.Contains("h9pic0001 Pic9B", Rows("gvOrderList", "Pic9B"));
            AssertNoScriptError();
        }
    }
}
