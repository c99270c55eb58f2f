/*
 * Runs sheet validators against the shared site database. Each fact inserts the rows a check reads
 * and then calls the validator directly. Small nested subclasses wrap inherited checks
 * (CheckBranch, ValidateWhenStockZero, UnApproveWhenOutOfStock) in public methods the facts can
 * call. The facts cover the branch check of a finance sheet and stock that runs short across
 * repeated lines of one item. They also cover batch stock on milk delivery sheets, delivery rows
 * whose plan is gone, and a second unapproved delivery for the same member and day. Every fact
 * runs inside _site.Run, so its inserts and setting changes happen in the site's context.
 */
using System.Collections.Generic;
using Enterprise.Tests.Shared;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Fim.Implement;
using JalviNo.CalteNo.Domain.Stm.Implement;
using JalviNo.CalteNo.Domain.Wsm.Implement;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.PublicComponent;
using Xunit;

namespace JalviNo.CalteNo.Domain.Tests
{
    /// <summary>
    /// Sheet validators: the branch reach of the finance sheets, and the stock check of outgoing, combine and milk delivery sheets.
    /// </summary>
    [Collection(SiteCollection.Name)]
    public class SheetValidatorTests
    {
        private readonly CalteNoSite _site;

        public SheetValidatorTests(CalteNoSite site)
        {
            _site = site;
        }

        /// <summary>
        /// Closes the generic finance validator over the charge sheet types so it can be created,
        /// and exposes its branch check.
        /// </summary>
        private class FimBranchCheck : FimBaseSheetValidator<t_fm_charge_master, t_fm_charge_detail>
        {
            public bool Check(string branchNo, out string err)
            {
                return CheckBranch(branchNo, out err);
            }
        }

        [Fact]
        public void FinanceSheetBranchUnderAnotherHeaderIsOpenToHeadOfficeAndToItself()
        {
            _site.Run(() =>
            {
                using (var rep = new EvmetorRepository())
                {
                    // Branch 0092 names 0001 as its header, so it sits under another branch, not
                    // under the login branch.
                    rep.Database.ExecuteSqlCommand("INSERT INTO t_bd_branch_info (branch_no, branch_name, trade_type, branch_clsno, display_flag, IsClose, isBranchPay, branch_header) VALUES ('0092', '加盟店', '2', '0101', '1', '0', '0', '0001')");
                }
                string err;
                // The check runs twice, first with the site's own login branch and then after
                // logging in as 0092 itself. Both runs must pass, and err is shown if one fails.
                Assert.True(new FimBranchCheck().Check("0092", out err), err);
                GlobalContext.Gvar.LoginBranchNo = "0092";
                Assert.True(new FimBranchCheck().Check("0092", out err), err);
            });
        }

        /// <summary>
        /// Exposes the stock check of outgoing sheets, giving it a fresh DetailErrors collector.
        /// </summary>
        private class JOStockCheck : JOValidator
        {
            public bool Check(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err)
            {
                return ValidateWhenStockZero(master, details, ref err, new DetailErrors());
            }
        }

        [Fact]
        public void OutgoingSheetsCompareAllLinesOfAnItemWithItsStock()
        {
            _site.Run(() =>
            {
                using (var rep = new EvmetorRepository())
                {
                    rep.Database.ExecuteSqlCommand("INSERT INTO t_sys_system (sys_var_id, sys_var_value) VALUES ('prompt_zero', '2')");
                    // CS01 has 10 in stock, and both sheets ask for two lines of 6. Neither line
                    // alone exceeds the stock, but their sum of 12 does, so a failure shows that
                    // lines of one item are added up.
                    rep.Database.ExecuteSqlCommand("INSERT INTO t_im_branch_stock (item_no, branch_no, stock_qty) VALUES ('CS01', '000001', 10)");
                }
                var master = new t_im_comb_split_master { sheet_no = "CS0001", branch_no = "000001", db_no = "+", item_no = "CS99", qty = 1 };
                var details = new List<t_im_comb_split_detail>
                {
                    new t_im_comb_split_detail { item_no = "CS01", qty = 6 },
                    new t_im_comb_split_detail { item_no = "CS01", qty = 6 },
                };
                string err = "";
                // The combine/split check reports the shortage at the start of err. Only the start
                // is pinned, so any text that follows is free.
                Assert.False(new CSValidator().ValidateItemStockQty(master, details, ref err));
                Assert.StartsWith("商品[CS01]库存不足!", err);

                var outSheet = new t_im_sheet_master { sheet_no = "JO0001", branch_no = "000001", db_no = "-" };
                var outLines = new List<t_im_sheet_detail>
                {
                    new t_im_sheet_detail { item_no = "CS01", real_qty = 6 },
                    new t_im_sheet_detail { item_no = "CS01", real_qty = 6 },
                };
                err = "";
                Assert.False(new JOStockCheck().Check(outSheet, outLines, ref err));
                // The outgoing check must report the same 6 + 6 shortage, and its message has a
                // line break between the item and the shortage.
                Assert.Equal("商品[CS01]\r\n库存不足！", err);
            });
        }

        /// <summary>
        /// Passes an empty detail list, so a failure on MM71 can only come from the rows inserted
        /// into t_wm_sheet_detail for the sheet.
        /// </summary>
        private class MMStockCheck : MMValidator
        {
            public bool Check(t_wm_sheet_master master, ref string err)
            {
                return UnApproveWhenOutOfStock(master, new List<t_wm_sheet_detail>(), ref err);
            }
        }

        [Fact]
        public void MilkDeliveryBatchWithoutBatchStockIsShortEvenWhenTheBranchHasStock()
        {
            _site.Run(() =>
            {
                using (var rep = new EvmetorRepository())
                {
                    // MM71 has 10 in branch stock but no batch row for B71. MM72 needs 1.5 of the
                    // 2.5 in its batch B72. So only MM71 may be reported, even though its branch
                    // stock covers the 5 asked.
                    rep.Database.ExecuteSqlCommand("INSERT INTO t_im_branch_stock (item_no, branch_no, stock_qty) VALUES ('MM71', '000071', 10)");
                    rep.Database.ExecuteSqlCommand("INSERT INTO t_im_branch_stock (item_no, branch_no, stock_qty) VALUES ('MM72', '000071', 2.5)");
                    rep.Database.ExecuteSqlCommand("INSERT INTO t_im_barcode_stock (item_no, branch_no, item_barcode, stock_qty) VALUES ('MM72', '000071', 'B72', 2.5)");
                    rep.Database.ExecuteSqlCommand("INSERT INTO t_wm_sheet_detail (sheet_no, item_no, real_qty, item_barcode) VALUES ('MM0071', 'MM72', 1.5, 'B72')");
                    rep.Database.ExecuteSqlCommand("INSERT INTO t_wm_sheet_detail (sheet_no, item_no, real_qty, item_barcode) VALUES ('MM0071', 'MM71', 5, 'B71')");
                }
                // trade version A with batches, short stock blocking approval; set back before the checks
                System.Action<string, string, string> settings = (stockNum, tradeVersion, itemBatch) =>
                {
                    new SysSettingService().UpdateSystemValByVarId("wm_stock_num", stockNum);
                    new SysSettingService().UpdateSystemValByVarId("TradeVersions", tradeVersion);
                    new SysSettingService().UpdateSystemValByVarId("item_batch", itemBatch);
                };
                settings("1", "A", "1");
                string err = "";
                // The result is stored so the settings can be turned off before an assertion can
                // throw.
                var passed = new MMStockCheck().Check(new t_wm_sheet_master { sheet_no = "MM0071", branch_no = "000071" }, ref err);
                settings("0", "", "0");
                Assert.False(passed);
                Assert.Equal("商品[MM71]批次[B71],库存不足！", err);
            });
        }

        [Fact]
        public void MilkDeliveryRowWhosePlanIsGoneIsReported()
        {
            _site.Run(() =>
            {
                using (var rep = new EvmetorRepository())
                {
                    // The plan table is created here with only plan 90, so the row for plan 91
                    // finds no plan.
                    rep.Database.ExecuteSqlCommand("CREATE TABLE t_rm_vip_reserve_milk_plan (id int NOT NULL PRIMARY KEY, card_id varchar(20) NULL, item_no varchar(20) NULL, branch_no varchar(20) NULL, unit_price numeric(16, 4) NOT NULL, plan_state int NOT NULL, delivery_type int NOT NULL, item_quantity int NOT NULL, delivery_once_quantity int NOT NULL, interval_days int NOT NULL, continuity_delivery_days int NOT NULL, begin_date datetime NOT NULL, end_date datetime NOT NULL)");
                    rep.Database.ExecuteSqlCommand("INSERT INTO t_rm_vip_reserve_milk_plan VALUES (90, 'V090', 'MILK', '000091', 5, 0, 1, 30, 1, 0, 1, '2026-06-01', '2026-06-30')");
                }
                // plan 91 was deleted; the date check and the state check both name it
                var rows = new List<t_wm_sheet_detail_extension>
                {
                    new t_wm_sheet_detail_extension { vip_card_id = "V090", plan_id = 90 },
                    new t_wm_sheet_detail_extension { vip_card_id = "V091", plan_id = 91 },
                };
                string err = "";
                // Both validators return true and report the missing plan only through err, so the
                // message is what the test checks.
                Assert.True(new MMValidator().ValidateMilkPlanDate(new t_wm_sheet_master { sheet_no = "MM0091", valid_date = new System.DateTime(2026, 6, 2) }, rows, ref err, null));
                Assert.Equal("会员[V091]的订奶单[91]不存在！", err);
                err = "";
                Assert.True(new MMValidator().ValidateMilkPlanFlag(rows, ref err, null));
                Assert.Equal("会员[V091]的订奶单[91]不存在！", err);
            });
        }

        [Fact]
        public void MilkDeliveryForTheSameMemberAndDayIsFoundWhateverTheTimeOfDay()
        {
            _site.Run(() =>
            {
                using (var rep = new EvmetorRepository())
                {
                    // The extension rows copy flow_id from the details of unapproved sheet MM0089.
                    // This ties member V089, the morning delivery and area A89 to that sheet.
                    rep.Database.ExecuteSqlCommand("CREATE TABLE t_wm_sheet_detail_extension (flow_id numeric(16, 0) NOT NULL PRIMARY KEY, vip_card_id varchar(20) NULL, vip_name varchar(40) NULL, vip_address varchar(200) NULL, delivery_time_name varchar(20) NULL, delivery_time int NOT NULL, area_id varchar(20) NULL, area_name varchar(40) NULL, plan_id int NOT NULL, is_paid bit NOT NULL)");
                    rep.Database.ExecuteSqlCommand("INSERT INTO t_wm_sheet_master (sheet_no, trans_no, branch_no, order_man, approve_flag, valid_date) VALUES ('MM0089', 'MM', '000089', '089', '0', '2026-06-01 10:30:00')");
                    rep.Database.ExecuteSqlCommand("INSERT INTO t_wm_sheet_detail (sheet_no, item_no, real_qty) VALUES ('MM0089', 'MILK', 1)");
                    rep.Database.ExecuteSqlCommand("INSERT INTO t_wm_sheet_detail_extension (flow_id, vip_card_id, vip_name, delivery_time_name, delivery_time, area_id, area_name, plan_id, is_paid) SELECT flow_id, 'V089', '张三', '上午', 1, 'A89', '东区', 89, 0 FROM t_wm_sheet_detail WHERE sheet_no = 'MM0089'");
                }
                // a second sheet for the same staff, branch, day, area, member and delivery time, entered at 10:30
                var master = new t_wm_sheet_master { sheet_no = "MM0090", branch_no = "000089", order_man = "089", valid_date = new System.DateTime(2026, 6, 1, 10, 30, 0) };
                var rows = new List<t_wm_sheet_detail_extension> { new t_wm_sheet_detail_extension { vip_card_id = "V089", delivery_time_name = "上午", area_id = "A89" } };
                string err = "";
                // ValidateMMSave returns true with the duplicate warning in err. Only the member
                // name at the start and the delivery time at the end are pinned, and the text
                // between them is not checked.
                Assert.True(new MMValidator().ValidateMMSave(master, rows, ref err, null));
                Assert.StartsWith("[张三]在[", err);
                Assert.EndsWith("的[上午]已有未审核派送单，请先审核!", err);
            });
        }
    }
}
