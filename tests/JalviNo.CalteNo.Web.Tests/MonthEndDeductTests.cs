using System;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// 月结 (Rpt/MonthBalance), 返利提成 (Rtm/RebatePercentage) and 营业员提成 (Rtm/SaleManPercentage) in chromium: each
    /// button runs the page's own [AjaxMethod] methods through the AjaxPro proxy and shows the answer.
    /// </summary>
    public class MonthEndDeductTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        private readonly string _today = DateTime.Today.ToString("yyyy-MM-dd");

        public MonthEndDeductTests(LoggedInBrowser logged) : base(logged)
        {
        }

        /// <summary>
        /// 月结 of a store closes the month from its day sums, the first day of the period included, carries over the stock of
        /// items that did not move, and shows the period's dates from the answer; a second run for all stores (ALL) asks
        /// before redoing the closed month.
        /// </summary>
        [Fact]
        public void MonthCloseWritesTheMonthAndAsksBeforeRedoingIt()
        {
            Open(root + "ProCode/Rpt/MonthBalance.aspx?menuId=D503");
            string begin = Value("ddrbegin"), end = Value("ddrend"), month = Value("txtmonth");
            Sql("insert into t_da_jxc_daysum (branch_no, item_no, oper_date, so_qty, pos_qty, pos_ret_qty) values " +
                "('0001', '690000000003', '" + begin + "', 1, 2, 0), ('0001', '690000000003', '" + end + "', 0, 3, 1)");
            string before = DateTime.ParseExact(month + "01", "yyyyMMdd", null).AddMonths(-1).ToString("yyyyMM");
            Sql("insert into t_da_jxc_month (branch_no, item_no, oper_date, settle_qty) values ('0001', '690000000004', '" + before + "', 7)");
            browser.ExecuteScript("_el('ddrbranch_no').value = '0001';");
            Click(Field("btnMonth"));
            Assert.Equal("月结成功", Wait(() => Alert()));
            Assert.Equal("1|4|-5", Sql("select convert(varchar(10), cast(so_qty as int)) + '|' + convert(varchar(10), cast(pos_qty as int)) + '|' + " +
                                      "convert(varchar(10), cast(settle_qty as int)) from t_da_jxc_month " +
                                      "where branch_no = '0001' and item_no = '690000000003' and oper_date = '" + month + "'"));
            Assert.Equal("7.0000", Sql("select init_qty from t_da_jxc_month where item_no = '690000000004' and oper_date = '" + month + "'"));
            Assert.Equal(begin + end, Value("ddrbegin") + Value("ddrend"));

            browser.ExecuteScript("_el('ddrbranch_no').value = 'ALL';");
            Click(Field("btnMonth"));
            IAlert confirm = Wait(() => browser.SwitchTo().Alert());
            Assert.Equal("该期间已经月结，是否重新月结？", confirm.Text);
            confirm.Dismiss();
            Assert.Null(Alert());
            AssertNoScriptError();
        }

        /// <summary>
        /// 营业员提成: a goods' rate set on 商品扣率 gives the salesman of its sales in the period and store the rate's share
        /// of the sale amount, returns taken off.
        /// </summary>
        [Fact]
        public void SalesmanDeductionWritesTheRateShareOfTheSales()
        {
            Open(root + "ProCode/Rtm/DuductItemInput.aspx?menuId=4204&type=0");
            browser.ExecuteScript("_el('ucWarehouse_txtNO').value = '0001'; _el('txtItemNo_txtNO').value = '690000000003';");
            Field("txtDiscount").Clear();
            Field("txtDiscount").SendKeys("5");
            Click(Field("rdoDpfmTypeB"));
            Click(Field("btnSave"));
            Assert.Equal("保存成功!", Wait(() => Alert()));
            Sql("insert into t_rm_saleflow (com_no, flow_no, flow_id, branch_no, item_no, sale_qnty, sale_money, sell_way, sale_man, oper_date) values " +
                "(1, 'SM01', 1, '0001', '690000000003', 3, 60, 'A', '002', '" + _today + " 09:00'), (1, 'SM02', 1, '0001', '690000000003', 1, 20, 'B', '002', '" + _today + " 10:00')");

            Open(root + "ProCode/Rtm/SaleManPercentage.aspx?menuId=4203");
            Run();
            Assert.Equal("2.0000", Sql("select deduct_amt from t_bd_deduct_result where sale_id = '002' and item_no = '690000000003'"));
        }

        /// <summary>
        /// 返利提成 with 品牌优先: an approved delivery line to the store gets its brand's rate of the store's rebate plan
        /// before its class's, and only once.
        /// </summary>
        [Fact]
        public void RebateDeductionTakesTheBrandRateFirst()
        {
            Sql("insert into t_im_sheet_master (sheet_no, trans_no, branch_no, d_branch_no, sheet_amt, approve_flag, oper_date) values " +
                "('DO90000001', 'DO', '0000', '0001', 50, '1', '" + _today + " 09:00')");
            Sql("insert into t_im_sheet_detail (sheet_no, item_no, row_id, sub_amt) values ('DO90000001', '690000000005', 1, 50)");
            Sql("insert into t_fm_rebate_master (sheet_no, trans_no, branch_no, approve_flag) values ('GF90000001', 'GF', '0001', '1')");
            Sql("insert into t_fm_rebate_detail (sheet_no, row_id, type_no, item_no, rebate_rate) values ('GF90000001', 1, '2', '01', 4), ('GF90000001', 2, '3', '01', 2)");

            Open(root + "ProCode/Rtm/RebatePercentage.aspx?menuId=4202");
            Click(Field("RadioButton5"));
            Run();
            Assert.Equal("1.0000", Sql("select rebate_amt from t_fm_rebate_flow where sheet_no = 'DO90000001' and type_no = '3'"));
            Run();
            Assert.Equal("1", Sql("select count(*) from t_fm_rebate_flow where sheet_no = 'DO90000001'"));
        }

        /// <summary>保存 of a deduction page for today and store 0001, as the date and store pickers fill them.</summary>
        private void Run()
        {
            browser.ExecuteScript("_el('ucOperDateStart_txtBeginDate').value = _el('ucOperDateStart_txtEndDate').value = arguments[0]; " +
                                  "_el('ucWarehouse_txtNO').value = '0001';", _today);
            Click(Field("btnSave"));
            Assert.Equal("计算完成!", Wait(() => Alert()));
            AssertNoScriptError();
        }

        /// <summary>商品扣率 with the rate box cleared: the save answers 保存失败 and keeps nothing.</summary>
        [Fact]
        public void ItemRateLeftEmptySaysTheSaveFailed()
        {
            Open(root + "ProCode/Rtm/DuductItemInput.aspx?menuId=4204&type=0");
            browser.ExecuteScript("_el('ucWarehouse_txtNO').value = '0001'; _el('txtItemNo_txtNO').value = '690000000004';");
            Field("txtDiscount").Clear();
            Assert.StartsWith("保存失败!原因：", Press("btnSave"));
            Assert.Equal("0", Sql("select count(*) from t_bd_deduct_item_set where item_no = '690000000004'"));
        }
    }
}
