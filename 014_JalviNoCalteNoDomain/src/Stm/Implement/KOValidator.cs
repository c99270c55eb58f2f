/*
 * Validates stock-out sheets (a t_im_sheet_master with its t_im_sheet_detail lines) before new
 * save, update save, approval and batch detail input. Each save or approve path runs the same
 * chain, stopping at the first step that fails before it reaches the base validator. The chain is
 * branch and handler checks, a check for items flagged "2" in the branch price table, component
 * checks for combination items, and a stock check that runs only when db_no is "-". Messages come
 * back through the ref err string. The stock check also records per-line errors in the
 * DetailErrors it is given, and all checks share the service and repository fields created with
 * the validator.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Core.Contract;
using JalviNo.CalteNo.Domain.Stm.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Bas.Implement;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Domain.Pur.Implement;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.PublicComponent;

namespace JalviNo.CalteNo.Domain.Stm.Implement
{
    /// <summary>
    /// The generic arguments tie the base validator's checks to the sheet master and detail
    /// entities, so the base calls at the end of each path work on the same objects.
    /// </summary>
    public class KOValidator : BaseBusinessValidator<t_im_sheet_master, t_im_sheet_detail>, IKOValidator
    {
        #region 构造函数
        /// <summary>
        /// Each service is created per validator instance and nothing here replaces them, so they
        /// live as long as the validator does.
        /// </summary>
        ISupplyService _supSrv = new SupplyService();
        IOperService _operSrv = new OperService();
        IBranchService _branchSrv = new BranchService();
        /// <summary>
        /// Supplies the settings that steer the checks: the zero-stock prompt mode, batch tracking,
        /// the head-office-only limit and the main-supplier rule.
        /// </summary>
        IPOSetting _poSetSrv = new POSetting();
        /// <summary>
        /// The repository is queried directly for item info, branch and barcode stock, branch
        /// prices and combination splits; queries built on its tables run when they are enumerated.
        /// </summary>
        EvmetorRepository _rep = new EvmetorRepository();

        #endregion

        /// <summary>
        /// Overloads without a DetailErrors forward to the full overload with a fresh collection,
        /// so per-line stock errors are gathered but dropped when the call returns.
        /// </summary>
        public override bool ValidateBeforeNewSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus)
        {
            return ValidateBeforeNewSave(master, details, ref err, focus, new DetailErrors());
        }

        public override bool ValidateBeforeUpdateSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, IList<t_im_sheet_detail> addedDetails, IList<t_im_sheet_detail> updatedDetails, IList<t_im_sheet_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            return ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus, new DetailErrors());
        }

        public override bool ValidateBeforeApprove(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus)
        {
            return ValidateBeforeApprove(master, details, ref err, focus, new DetailErrors());
        }

        /// <summary>
        /// Master checks run first, so branch_no is known to be non-empty and to name an existing
        /// branch before later steps cut its first four characters.
        /// </summary>
        public override bool ValidateBeforeNewSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus, DetailErrors detailErrors)
        {
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            //判断是否存在淘汰商品
            if (!ValidateIsOrNotOutItems(master, details, ref err))
            {
                return false;
            }

            //判断是否存在有捆绑商品
            if (!ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }

            //验证库存商品库存是否存在
            if (master.db_no == "-" && !ValidateWhenStockZero(master, details, ref err, detailErrors))
            {
                // Only a db_no of exactly "-" runs the stock check; any other value skips it and
                // goes straight to the base validator.
                return false;
            }

            // The base check runs last and only after every local check has passed, and its result
            // becomes the overall answer.
            var bRet = base.ValidateBeforeNewSave(master, details, ref err, focus);

            return bRet;
        }

        /// <summary>
        /// Same chain as the new-save path. The added, updated and deleted line lists are used only
        /// by the base check, while the local checks look at the full details list.
        /// </summary>
        public override bool ValidateBeforeUpdateSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, IList<t_im_sheet_detail> addedDetails, IList<t_im_sheet_detail> updatedDetails, IList<t_im_sheet_detail> deletedDetails, ref string err, FocusHelper focus, DetailErrors detailErrors)
        {
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            //判断是否存在淘汰商品
            if (!ValidateIsOrNotOutItems(master, details, ref err))
            {
                return false;
            }

            //判断是否存在有捆绑商品
            if (!ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }

            //验证库存商品库存是否存在
            if (master.db_no == "-" && !ValidateWhenStockZero(master, details, ref err, detailErrors))
            {
                return false;
            }

            var bRet = base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);

            return bRet;
        }

        /// <summary>
        /// Approval repeats the same chain, so a sheet saved earlier is checked again against
        /// current stock, prices and item settings.
        /// </summary>
        public override bool ValidateBeforeApprove(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus, DetailErrors detailErrors)
        {
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            //判断是否存在淘汰商品
            if (!ValidateIsOrNotOutItems(master, details, ref err))
            {
                return false;
            }

            //判断是否存在有捆绑商品
            if (!ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }

            //验证库存商品库存是否存在
            if (master.db_no == "-" && !ValidateWhenStockZero(master, details, ref err, detailErrors))
            {
                return false;
            }

            var bRet = base.ValidateBeforeApprove(master, details, ref err, focus);

            return bRet;
        }

        #region Protected Methods

        /// <summary>
        /// Returns false to block the sheet and true to let it through, possibly with a warning
        /// left in err. PromptZero "0" turns the check off; otherwise shortfalls are found first,
        /// then the prompt mode decides whether they block.
        /// </summary>
        protected virtual bool ValidateWhenStockZero(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, DetailErrors detailErrors)
        {
            var prompt = _poSetSrv.PromptZero();
				if (prompt.Equals("0"))
				{
					return true;
				}
				
            // Lines of the same item (and batch) are added up, so together they are compared
            // with the stock.
            details = details.GroupBy(d => new { d.item_no, d.item_barcode }).Select(g => new t_im_sheet_detail { item_no = g.Key.item_no, item_barcode = g.Key.item_barcode, real_qty = g.Sum(d => d.real_qty) }).ToList();
				// With batch tracking on, each grouped line is compared both with its item's
				// branch stock and with the barcode stock of its item and barcode; otherwise it is
				// compared with branch stock only.
				var isPc = _poSetSrv.ItemBatch();
            var strbErr = new StringBuilder();
            var strbReport = new StringBuilder(); //为了报表考虑的
            var isZero = false;

            // Example: two lines of item A with barcode B and real_qty 3 and 4 are merged into one
            // line of 7. Against a stock_qty of 5 it is reported, whereas each line alone would
            // pass.
            if (isPc)
            {

                // Items whose stock_type is "P" are dropped by this join, so they never count as
                // short; lines whose item is not in item info drop out too.
                var combineQuery = from d in details
                                   from i in _rep.t_bd_item_info.Where(k => k.item_no == d.item_no && k.stock_type != "P")
                                   select new { d, i };
                // Only stock rows of the sheet's own branch take part.
                var branchstocks = _rep.t_im_branch_stock.Where(t => t.branch_no == master.branch_no);
                // The left join keeps lines with no stock row and gives them a stock of 0, as does
                // a null stock_qty. Rows from here carry an empty barcode and isPc false, marking
                // them as item-level results.
                var query = combineQuery.GroupJoin(branchstocks, a => a.d.item_no, s => s.item_no, (a, tempS) => new { a, tempS }).SelectMany(a => a.tempS.DefaultIfEmpty(), (a, s1) => new { a, s1 })
                    .Where(a => a.a.a.d.real_qty > (a.s1 != null ? (a.s1.stock_qty ?? 0) : 0))
                    .Select(a => new { item_no = a.a.a.d.item_no, item_barcode = "", isPc = false, real_qty = a.a.a.d.real_qty ?? 0, stock_qty = a.s1 != null ? (a.s1.stock_qty ?? 0) : 0 });

                // This is the same comparison at batch level. Barcode stock is matched on trimmed
                // item_no plus item_barcode, so trailing spaces in item numbers do not stop a
                // match.
                var contain = details
                    .Join(_rep.t_bd_item_info.Where(k => k.stock_type != "P"), d => d.item_no, i => i.item_no, (d, i) => new { d, i })
                    .GroupJoin(_rep.t_im_barcode_stock.Where(t => t.branch_no == master.branch_no), a => new { item_no = a.d.item_no.Trim(), item_barcode = a.d.item_barcode }, s => new { item_no = s.item_no.Trim(), item_barcode = s.item_barcode }, (a, tempS) => new { a, tempS }).SelectMany(a => a.tempS.DefaultIfEmpty(), (a, s1) => new { a, s1 })
                    .Where(a => a.a.a.d.real_qty > (a.s1 != null ? (a.s1.stock_qty ?? 0) : 0))
                    .Select(a => new { item_no = a.a.a.d.item_no, item_barcode = a.a.a.d.item_barcode, isPc = true, real_qty = a.a.a.d.real_qty ?? 0, stock_qty = a.s1 != null ? (a.s1.stock_qty ?? 0) : 0 });

                // Union removes exact duplicate rows only. A line short at both item and batch
                // level appears twice, once with isPc false and once with isPc true.
                foreach (var r in query.Union(contain))
                {
                    // When stock is zero or negative, a zero or negative grouped quantity can pass
                    // the comparison above, but this filter keeps it out of the result.
                    if (r.real_qty > 0)
                    {
                        strbErr.Append("商品[" + r.item_no + "]");
                        if (r.isPc)
                        {
                            strbErr.Append("批次[" + r.item_barcode + "]");
                            strbReport.Append("商品[" + r.item_no + "]批次[" + r.item_barcode + "]\r\n");
                        }
                        strbErr.Append("\r\n");
                        // Item-level rows carry an empty barcode, so their detail error is keyed
                        // by item number with an empty batch.
                        detailErrors.AddDetailError(r.item_no, r.item_barcode, "库存不足！");
                        isZero = true;
                    }
                }
            }
            else
            {
                // Without batch tracking the barcode plays no part in stock, yet the grouping
                // above kept different barcodes of one item as separate lines. Each of those lines
                // is compared alone with the item's branch stock.
                var combineQuery = details
                    .Join(_rep.t_bd_item_info.Where(k => k.stock_type != "P"), d => d.item_no, i => i.item_no, (d, i) => new { d, i });
                var query = combineQuery
                    .GroupJoin(_rep.t_im_branch_stock.Where(t => t.branch_no == master.branch_no), d => d.d.item_no, s => s.item_no, (d, tempS) => new { d, tempS }).SelectMany(a => a.tempS.DefaultIfEmpty(), (a, s1) => new { a, s1 })
                    .Where(a => a.a.d.d.real_qty > (a.s1 != null ? (a.s1.stock_qty ?? 0) : 0))
                    .Select(a => new { item_no = a.a.d.d.item_no, real_qty = a.a.d.d.real_qty });

                // Non-batch shortfalls are recorded by item number only and never fill the report
                // text.
                foreach (var r in query)
                {
                    if( r.real_qty > 0)
                    {
                        strbErr.Append("商品[" + r.item_no + "]");
                        strbErr.Append("\r\n");
                        detailErrors.AddDetailError(r.item_no, "库存不足！");
                        isZero = true;
                    }
                }
            }

            // Only batch-level shortfalls fill the report text, and they block the sheet whatever
            // the prompt mode; err then gets the report text rather than the item list.
            if (strbReport.Length > 0)
            {
                strbReport.Insert(0, "【系统设置】-【单据设置】开启负库存不允许出库,");
                strbReport.Append("不存在,不允许出库！");
                err = strbReport.ToString();
                return false; // 封杀条码库存为0的
            }

            // Prompt "1" only warns: err holds the list, yet true is returned. Prompt "2" blocks,
            // but when the head-office-only setting is "1" it blocks only branches whose number
            // begins "0000". Any other prompt value lets the sheet through with the message still
            // in err.
            if ( isZero)
            {
                strbErr.Append("库存不足！");
                err = strbErr.ToString();
                if (prompt.Equals("1"))
                {
                    return true;
                }
                else if (prompt.Equals("2"))
                {
                    //是否限制分公司发生负库存（zero_only_hq ==1 限制0000开头的分公司不能发生负库存）
                    if (_poSetSrv.PromptZeroOnlyHQ().Equals("1"))
                    {
                        //前4位为0000则为0000总店，则返回false
                        if (master.branch_no.Substring(0, 4) == "0000")
                        {
                            // Example: with prompt "2" and PromptZeroOnlyHQ "1", a branch "0000…"
                            // is refused. A branch "0102…" falls through and is accepted with the
                            // warning in err.
                            return false;
                        }
                    }
                    else
                    {
                        //不用限制 则返回false
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Both checks run even when the first fails, so msg can hold two messages, one per line.
        /// </summary>
        public override bool ValidateMaster(t_im_sheet_master model, ref string msg)
        {
            var strb = new StringBuilder();
            var strErr = "";

            // strErr is shared, but each failing check overwrites it before its text is appended,
            // so earlier messages are kept in the builder.
            if (!CheckStock(model, ref strErr))
            {
                strb.AppendLine(strErr);
            }
            if (!CheckOrderMan(model.order_man, ref strErr))
            {
                strb.AppendLine(strErr);
            }
            if (strb.Length > 0)
            {
                msg = strb.ToString();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only the branch is checked here before the base check; the handler and item checks of
        /// the save paths do not run.
        /// </summary>
        public override bool ValidateBeforeBatchInputDetails(Dictionary<String, Object> param, ref string err)
        {
            // 第一步：检查传进来的仓库是否有效
            string branchNo = (dynamic)(param.ContainsKey("branchNo") ? param["branchNo"] : "");
            // A missing "branchNo" key becomes an empty string. The value is converted to string
            // at runtime, so a value that cannot convert throws.
            if (!checkBranchStock(branchNo, ref err))
            {
                return false;
            }

            // 通知基类先检查是否能够修改商品
            if (!base.ValidateBeforeBatchInputDetails(param, ref err))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks run in a fixed order, and the first failure sets msg and returns false. The
        /// branch must exist, be open, not be a sample branch, have trade_type "5" and lie within
        /// the operator's reach.
        /// </summary>
        private bool checkBranchStock(string branchNo, ref string msg)
        {
            t_bd_branch_info model = _branchSrv.GetBranch(branchNo.Trim());
            if (model == null)
            {
                msg = string.Format("仓库【{0}】不存在!", branchNo.Trim());
                return false;
            }
            if (_branchSrv.CheckIsClose(model))
            {
                msg = string.Format("仓库【{0}】已关闭，禁止发生业务!", model.branch_no);
                return false;
            }
            if (_branchSrv.CheckIsSampleBranch(model))
            {
                msg = string.Format("仓库【{0}】是试用品仓库，禁止发生业务!", model.branch_no);
                return false;
            }
            // Which reach rule applies depends on whether the logged-in operator is an area
            // operator with an area number set.
            var loginBranchNo = GlobalContext.Gvar.LoginBranchNo;
            var isAearOper = GlobalContext.Gvar.IsAreaOper;
            var areaNo = GlobalContext.Gvar.CBranchAearNo;

            if (model.trade_type != "5")
            {
                msg = string.Format("仓库【{0}】不存在或没有权限！", branchNo);
                return false;
            }
            // Area operators are limited by prefix: the branch_clsno must start with their area
            // number. A branch_clsno shorter than the area number is refused.
            if (isAearOper && !string.IsNullOrEmpty(areaNo))
            {
                // Example: area number "01" accepts a branch_clsno of "0103" and refuses "0201" or
                // "0".
                if (model.branch_clsno.Trim().Length < areaNo.Trim().Length || model.branch_clsno.Trim().Substring(0, areaNo.Trim().Length) != areaNo.Trim())
                {
                    msg = string.Format("仓库【{0}】不存在或没有权限！", branchNo);
                    return false;
                }
            }
            else
            {
                // Outside area mode, a login branch starting "0000" may use any branch; otherwise
                // the first four characters must match. For example, login "0102" accepts "010201"
                // and refuses "020101". This needs a login branch number of at least four
                // characters.
                if (loginBranchNo.Substring(0, 4) != "0000")
                {
                    if (!branchNo.StartsWith(loginBranchNo.Substring(0, 4)))
                    {
                        msg = string.Format("仓库【{0}】不存在或没有权限！", branchNo);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// An empty branch number fails here before any lookup, while a whitespace-only one goes on
        /// to the lookup, which trims it.
        /// </summary>
        private bool CheckStock(t_im_sheet_master master, ref string msg)
        {
            string branchNo = master.branch_no;
            if (string.IsNullOrEmpty(branchNo))
            {
                msg = "仓库编码为空!";
                return false;
            }
            if (!checkBranchStock(branchNo, ref msg))
            {
                return false;
            }

            return true;
        }

        private bool CheckOrderMan(string manNo, ref string msg)
        {
            // A null, empty or blank handler is allowed.
            if (string.IsNullOrEmpty(manNo?.Trim()))
            {
                return true;
            }
            // The handler must exist and not be blocked, and the lookup uses the trimmed number.
            t_sys_operator model = _operSrv.GetOperator(manNo.Trim());
            if (model == null)
            {
                msg = string.Format("经手人【{0}】不存在!", manNo.Trim());
                return false;
            }
            if (_operSrv.CheckIsBlockUp(model))
            {
                msg = string.Format("经手人【{0}】已停用！", manNo.Trim());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only the calendar date counts: a pay date of today passes and yesterday fails, whatever
        /// the time of day.
        /// </summary>
        private bool CheckPayDate(DateTime date, ref string msg)
        {
            DateTime dt = date.Date;
            if (dt.CompareTo(DateTime.Now.Date) < 0)
            {
                msg = "付款日期不能早于当前日期！";
                return false;
            }

            return true;
        }
        /// <summary>
        /// Only detail items whose combine_sta is "1" are checked, and the first failing component
        /// ends the check with its message.
        /// </summary>
        private bool ValidateForCombineSta(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err)
        {
            var itemNos = details.Select(c => c.item_no).ToList();

            // Items are read from item info through a contains filter, so duplicate item numbers
            // in the details do not cause duplicate checks.
            var results = _rep.t_bd_item_info.Where(r => itemNos.Contains(r.item_no)).Where(i => i.combine_sta == "1");

            var combs = results.ToList();

            if (combs != null && combs.Count() > 0)
            {
                // The setting is read once before the loop, so every component is judged by the
                // same value.
                bool useMainSupply = _poSetSrv.UseMainSupply();

                foreach (t_bd_item_info item in combs)
                {
                    // Each component row pairs its item info with the split quantity, reading a
                    // null quantity as 0. It also takes the sale_flag of the branch price row for
                    // the first four characters of the sheet's branch, or null when there is none.
                    var datas = from c in _rep.t_bd_item_combsplit
                                join i in _rep.t_bd_item_info
                                   on c.item_no equals i.item_no
                                where c.comb_item_no == item.item_no
                                    select new PODetailInfo()
                                {
                                    combsplit = i,
                                    item_qty = c.item_qty == null ? 0 : (decimal)c.item_qty,
                                    sale_flag = _rep.t_pc_branch_price
                                       .Where(b => b.item_no == i.item_no && b.branch_no == master.branch_no.Substring(0, 4))
                                       .Select(b => b.sale_flag)
                                       .FirstOrDefault()
                                };
                    var result = datas.ToList();
                    if (result != null && result.Count > 0)
                    {
                        for (int i = 0; i < result.Count; i++)
                        {
                            // Component checks run in this order: non-zero quantity, status "1",
                            // item_stock "1", and, with the main-supplier setting on, a
                            // main_supcust equal to the sheet's trimmed supcust_no.
                            if (result[i].item_qty == 0)
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]数量不能为0!", item.item_no, result[i].combsplit.item_no);
                                return false;
                            }
                            if (!result[i].combsplit.status.Equals("1"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]不允许采购!", item.item_no, result[i].combsplit.item_no);
                                return false;
                            }
                            if (!result[i].combsplit.item_stock.Equals("1"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]不管理库存!", item.item_no, result[i].combsplit.item_no);
                                return false;
                            }
                            if (useMainSupply && !string.Equals(result[i].combsplit.main_supcust, master.supcust_no.Trim()))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]的主供应商与选择的供应商不一致!", item.item_no, result[i].combsplit.item_no);
                                return false;
                            }

                            var saleFlag = "0";
                            // Branches starting "0000" take the flag from the item's own record,
                            // while others use the branch price flag and treat a missing one as
                            // "0". Flags "3" and "2" both refuse the sheet, with different
                            // messages.
                            if (master.branch_no.Substring(0, 4) == "0000")
                            {
                                saleFlag = result[i].combsplit.sale_flag;
                            }
                            else
                            {
                                    saleFlag = result[i].sale_flag == null ? "0" : result[i].sale_flag;
                            }
                            if (saleFlag.Equals("3"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]是停购商品!", item.item_no, result[i].combsplit.item_no);
                                return false;
                            }
                            if (saleFlag.Equals("2"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]是淘汰商品!", item.item_no, result[i].combsplit.item_no);
                                return false;
                            }
                        }
                    }
                    else
                    {
                        // A combination item with no split rows is refused outright.
                        err = string.Format("商品[{0}]是捆绑商品,需要定义成分商品!", item.item_no);
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Holds one component row of a combination item: its item record, the branch sale_flag and
        /// the split quantity.
        /// </summary>
        private class PODetailInfo
        {
            public t_bd_item_info combsplit;
            public string sale_flag;
            public decimal item_qty;
        }
        #endregion

        /// <summary>
        /// 判断是否存在淘汰商品
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        private bool ValidateIsOrNotOutItems(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err)
        {
                var itemNos = details.Select(c => c.item_no).ToList();

                // A price row counts when its sale_flag is "2", its branch shares the first four
                // characters of the sheet's branch, and its item appears in the details. An item
                // priced at several matching branches is listed once per row.
                var saleFlagInfo = _rep.t_pc_branch_price.Where(c => c.sale_flag == "2" && c.branch_no.Substring(0,4) == master.branch_no.Substring(0,4) && itemNos.Contains(c.item_no));

                // Count and the loop below each run the query against the repository.
                if (saleFlagInfo.Count() > 0)
                {
                    var itemStrs = "";

                    foreach (var item in saleFlagInfo)
                    {
                        itemStrs = itemStrs + item.item_no + ",";
                    }

                    // The message is appended to any text already in err rather than replacing it,
                    // and the trailing comma is trimmed, so "A,B," becomes "A,B".
                    err = err + "存在淘汰商品（货号：" + itemStrs.TrimEnd(',') + "），不能保存";
                    return false;
                }

            return true;
        }
    }
}
