/*
 * Validates a sheet master and its detail lines before a new save, an update save or an approval,
 * and also before batch detail input. The three save and approve entry points run the same chain:
 * the master's warehouse and order_man, the eliminated-item check, the bundle-component check and,
 * only when db_no is "-", a shortage check against branch or barcode stock. The first failure
 * writes err and stops the chain, and the base validator runs only after all of these pass.
 * Per-line shortage messages go into a DetailErrors object supplied by the caller.
 */
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Stm.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Text;

namespace JalviNo.CalteNo.Domain.Stm.Implement
{
    /// <summary>
    /// Sheet validator that adds warehouse, order_man, eliminated-item, bundle and stock rules in
    /// front of the base validator's own checks.
    /// </summary>
    public class JiCiProductUseValidator
        : BaseBusinessValidator<t_im_sheet_master, t_im_sheet_detail>, IJiCiProductUseValidator
    {
        /// <summary>
        /// One component of a bundle item, as loaded in ValidateForCombineSta for the checks run on
        /// each component.
        /// </summary>
        private class PODetailInfo
        {
            /// <summary>
            /// The component's own t_bd_item_info row, not the combsplit link row; its status,
            /// item_stock, main_supcust and sale_flag are the fields checked.
            /// </summary>
            public t_bd_item_info combsplit;
            /// <summary>
            /// sale_flag from t_pc_branch_price for the branch whose number is the first four
            /// characters of the master's branch_no; null when no such price row exists.
            /// </summary>
            public string sale_flag;
            /// <summary>
            /// Quantity of this component per bundle, with a null quantity read as 0 so the
            /// zero-quantity check catches it.
            /// </summary>
            public decimal item_qty;
        }

        /// <summary>
        /// Each validator instance creates its own service objects and repository when it is
        /// constructed, and the methods below call them directly.
        /// </summary>
        private JalviNo.CalteNo.Domain.Pur.Contract.ISupplyService _supSrv =
            new JalviNo.CalteNo.Domain.Pur.Implement.SupplyService();
        private JalviNo.CalteNo.Domain.Admin.Contract.IOperService _operSrv =
            new JalviNo.CalteNo.Domain.Admin.Implement.OperService();
        private JalviNo.CalteNo.Domain.Bas.Contract.IBranchService _branchSrv =
            new JalviNo.CalteNo.Domain.Bas.Implement.BranchService();
        private JalviNo.CalteNo.Domain.Pur.Contract.IPOSetting _poSetSrv =
            new JalviNo.CalteNo.Domain.Pur.Implement.POSetting();
        /// <summary>
        /// Repository that every query in this class reads from.
        /// </summary>
        private EvmetorRepository _rep = new EvmetorRepository();

        public override bool ValidateBeforeNewSave(
            t_im_sheet_master master,
            IList<t_im_sheet_detail> details,
            ref string err,
            FocusHelper focus)
        {
            // Passes a new DetailErrors, so per-line shortage errors gathered on this path are not
            // handed back to the caller; only err and the return value are.
            return ValidateBeforeNewSave(master, details, ref err, focus, new DetailErrors());
        }

        public override bool ValidateBeforeUpdateSave(
            t_im_sheet_master master,
            IList<t_im_sheet_detail> details,
            IList<t_im_sheet_detail> addedDetails,
            IList<t_im_sheet_detail> updatedDetails,
            IList<t_im_sheet_detail> deletedDetails,
            ref string err,
            FocusHelper focus)
        {
            // Same delegation as the new-save overload: a new DetailErrors is created here and
            // dropped once validation ends.
            return ValidateBeforeUpdateSave(
                master, details,
                addedDetails, updatedDetails, deletedDetails,
                ref err, focus, new DetailErrors());
        }

        public override bool ValidateBeforeApprove(
            t_im_sheet_master master,
            IList<t_im_sheet_detail> details,
            ref string err,
            FocusHelper focus)
        {
            // Same delegation again, for approval.
            return ValidateBeforeApprove(master, details, ref err, focus, new DetailErrors());
        }

        public override bool ValidateBeforeNewSave(
            t_im_sheet_master master,
            IList<t_im_sheet_detail> details,
            ref string err,
            FocusHelper focus,
            DetailErrors detailErrors)
        {
            // 检验Master数据。
            if (!ValidateMaster(master, ref err))
            {
                // Every step returns on its first failure, so err holds the message from one rule
                // only.
                return false;
            }

            // Eliminated items are refused before the bundle and stock checks run.
            if (!ValidateIsOrNotOutItems(master, details, ref err))
            {
                return false;
            }


            // 判断具有拆分关系的商品是否可以用于采购
            if (!ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }

            // The stock shortage rule is applied only when db_no is exactly "-"; any other value,
            // including null, skips it.
            if (master.db_no == "-")
            {
                // 当库存为0体验单据设置
                if (!ValidateWhenStockZero(master, details, ref err, detailErrors))
                {
                    return false;
                }
            }

            // The base validation runs only when all of the rules above have passed.
            bool result = base.ValidateBeforeNewSave(master, details, ref err, focus);

            return result;
        }

        public override bool ValidateBeforeUpdateSave(
            t_im_sheet_master master,
            IList<t_im_sheet_detail> details,
            IList<t_im_sheet_detail> addedDetails,
            IList<t_im_sheet_detail> updatedDetails,
            IList<t_im_sheet_detail> deletedDetails,
            ref string err,
            FocusHelper focus,
            DetailErrors detailErrors)
        {
            // 检验Master数据。
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            if (!ValidateIsOrNotOutItems(master, details, ref err))
            {
                return false;
            }


            // 判断具有拆分关系的商品是否可以用于采购
            if (!ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }

            // Same db_no gate as in the new-save path.
            if (master.db_no == "-")
            {
                // 当库存为0体验单据设置
                if (!ValidateWhenStockZero(master, details, ref err, detailErrors))
                {
                    return false;
                }
            }

            bool result = base.ValidateBeforeUpdateSave(
                master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);

            return result;
        }

        public override bool ValidateBeforeApprove(
            t_im_sheet_master master,
            IList<t_im_sheet_detail> details,
            ref string err,
            FocusHelper focus,
            DetailErrors detailErrors)
        {
            // 检验Master数据。
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            if (!ValidateIsOrNotOutItems(master, details, ref err))
            {
                return false;
            }

            // 判断具有拆分关系的商品是否可以用于采购
            if (!ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }

            // Same db_no gate as in the new-save path; approval applies the full set of checks
            // again.
            if (master.db_no == "-")
            {
                // 当库存为0体验单据设置
                if (!ValidateWhenStockZero(master, details, ref err, detailErrors))
                {
                    return false;
                }
            }

            bool result = base.ValidateBeforeApprove(
                master, details, ref err, focus);

            return result;
        }

        /// <summary>
        /// 当库存为0采购设置
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <param name="detailErrors"></param>
        /// <returns></returns>
        protected virtual bool ValidateWhenStockZero(
            t_im_sheet_master master, IList<t_im_sheet_detail> details,
            ref string err, DetailErrors detailErrors)
        {
            // branch_no is copied into a local so the query lambdas below capture the string
            // itself.
            string branch_no = master.branch_no;
            // The prompt setting decides what a shortage means: "0" turns the check off, "1"
            // reports it but lets the save through, and "2" blocks it, or blocks only headquarters
            // branches when PromptZeroOnlyHQ returns "1".
            string prompt = _poSetSrv.PromptZero();
            if (prompt != "0")
            {
                // Lines of the same item (and batch) are added up, so together they are compared
                // with the stock.
                details = details.GroupBy(d => new { d.item_no, d.item_barcode }).Select(g => new t_im_sheet_detail { item_no = g.Key.item_no, item_barcode = g.Key.item_barcode, real_qty = g.Sum(d => d.real_qty) }).ToList();
                // With batch management on, items whose stock_type is "P" are checked against
                // per-barcode stock and all other items against branch stock; with it off, every
                // line is checked against branch stock.
                bool itemBatch = _poSetSrv.ItemBatch();
                StringBuilder itemNams = new StringBuilder();
                StringBuilder batchItemNams = new StringBuilder();
                bool isZero = false;
                if (itemBatch)
                {
                    // details is an in-memory list at this point, so these queries start as LINQ
                    // to Objects over it. A left join leaves a line with no stock row at 0 stock,
                    // and only lines whose total real_qty exceeds stock are kept.
                    var stockData =
                        from d in details
                        from i in _rep.t_bd_item_info.Where(k => k.stock_type != "P" && k.item_no == d.item_no)
                        join s in _rep.t_im_branch_stock.Where(t => t.branch_no == branch_no)
                            on d.item_no equals s.item_no into tempS
                        from s1 in tempS.DefaultIfEmpty()
                        where (d.real_qty ?? 0) > (s1 == null ? 0 : (s1.stock_qty ?? 0))
                        select new
                        {
                            // Non-batch rows carry an empty barcode, so the detail errors below
                            // are keyed by item number alone.
                            item_no = d.item_no,
                            item_barcode = "",
                            isPc = false,
                            real_qty = d.real_qty ?? 0,
                            stock = (s1 == null) ? 0 : (s1.stock_qty ?? 0)
                        };
                    // Barcode stock is matched on the trimmed item number plus the barcode. For
                    // example, batch b1 of item A with lines of 3 and 4 is grouped to 7; against a
                    // stock of 5 it is kept, with real_qty 7 and stock 5.
                    var barcodeData =
                        from d in details
                        from i in _rep.t_bd_item_info.Where(k => k.stock_type == "P" && k.item_no == d.item_no)
                        join s in _rep.t_im_barcode_stock.Where(t => t.branch_no == branch_no)
                            on new { item_no = d.item_no.Trim(), item_barcode = d.item_barcode }
                            equals new { item_no = s.item_no.Trim(), item_barcode = s.item_barcode } into tempS
                        from s1 in tempS.DefaultIfEmpty()
                        where (d.real_qty ?? 0) > (s1 == null ? 0 : (s1.stock_qty ?? 0))
                        select new
                        {
                            item_no = d.item_no,
                            item_barcode = d.item_barcode,
                            isPc = true,
                            real_qty = d.real_qty ?? 0,
                            stock = (s1 == null) ? 0 : (s1.stock_qty ?? 0)
                        };
                    // Union compares the anonymous rows on all of their fields, so identical rows
                    // are reported once.
                    var viewData = stockData.Union(barcodeData);
                    foreach (var i in viewData)
                    {
                        // 当现存量大于0
                        if (i.real_qty > 0)
                        {
                            // Rows with a zero or negative total are skipped even when they exceed
                            // stock; for example, a total of -2 against a stock of 0 gives no
                            // error.
                            itemNams.Append("商品[" + i.item_no + "]");
                            if (i.isPc)
                            {
                                itemNams.Append("批次[" + i.item_barcode + "]");
                                batchItemNams.Append("商品[" + i.item_no + "]"
                                            + "批次[" + i.item_barcode + "]" + "\r\n");
                            }
                            itemNams.Append("\r\n");
                            // The error is recorded for each line key, whatever the prompt setting
                            // decides afterwards.
                            detailErrors.AddDetailError(i.item_no, i.item_barcode, "库存不足！");
                            isZero = true;
                        }
                    }
                }
                else
                {
                    // Grouping was done on item_no and item_barcode, so in this branch each
                    // barcode group of an item is compared with the item's whole branch stock on
                    // its own. For example, A/b1 with 3 and A/b2 with 4 against a stock of 5 both
                    // pass.
                    var viewData =
                        from d in details
                        join s in _rep.t_im_branch_stock.Where(t => t.branch_no == branch_no)
                            on d.item_no equals s.item_no into tempS
                        from s1 in tempS.DefaultIfEmpty()
                        where (d.real_qty ?? 0) > (s1 == null ? 0 : (s1.stock_qty ?? 0))
                        select new
                        {
                            item_no = d.item_no,
                            real_qty = d.real_qty
                        };
                    foreach (var i in viewData)
                    {
                        // 当现存量大于0
                        if (i.real_qty > 0)
                        {
                            itemNams.Append("商品[" + i.item_no + "]");
                            itemNams.Append("\r\n");
                            // This overload takes only the item number, matching the rows that
                            // have no barcode.
                            detailErrors.AddDetailError(i.item_no, "库存不足！");
                            isZero = true;
                        }
                    }
                }

                // A batch shortage returns false for every prompt setting other than "0", before
                // the prompt "1" or "2" rules are reached.
                if (batchItemNams.Length > 0)
                {
                    batchItemNams.Insert(0,
                        "【系统设置】-【单据设置】开启负库存不允许出库,");
                    batchItemNams.Append("不存在,不允许出库！");
                    err = batchItemNams.ToString();
                    return false;
                }
                // At this point err is set even when the method then returns true, so callers can
                // show it as a warning.
                if (isZero)
                {
                    itemNams.Append("库存不足！");
                    err = itemNams.ToString();
                    // Prompt "1" only reports the shortage.
                    if (prompt == "1")
                    {
                        return true;
                    }
                    else if (prompt == "2")
                    {
                        // With the headquarters-only option, a shortage blocks only a branch_no
                        // starting with "0000"; other branches fall through to true with err still
                        // set.
                        if (_poSetSrv.PromptZeroOnlyHQ() == "1")
                        {
                            if (master.branch_no.Substring(0, 4) == "0000")
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }

                    }
                }
            }
            // Reached when prompt is "0", when there is no shortage, or when prompt is a value
            // other than "1" or "2", in which case err keeps the shortage text.
            return true;
        }

        /// <summary>
        /// Unlike the other checks, this one runs both of its parts and joins their messages line
        /// by line, so a bad warehouse and a bad order_man are reported together.
        /// </summary>
        public override bool ValidateMaster(t_im_sheet_master model, ref string msg)
        {
            StringBuilder error = new StringBuilder();
            string result = "";
            // result is shared by both checks, but it is appended only right after the check that
            // wrote it failed.
            if (!CheckStock(model, ref result))
            {
                error.AppendLine(result);
            }
            if (!CheckOrderMan(model.order_man, ref result))
            {
                error.AppendLine(result);
            }
            if (error.Length > 0)
            {
                msg = error.ToString();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Used before detail lines are added in bulk; a missing "branchNo" key becomes an empty
        /// string and goes through the same warehouse checks.
        /// </summary>
        public override bool ValidateBeforeBatchInputDetails(Dictionary<string, dynamic> param, ref string err)
        {
            string branchNo = param.ContainsKey("branchNo") ? param["branchNo"] : "";
            if (!checkBranchStock(branchNo, ref err))
            {
                return false;
            }

            if (!base.ValidateBeforeBatchInputDetails(param, ref err))
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// 核对仓库
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool checkBranchStock(string branchNo, ref string msg)
        {
            //　判断仓库是否有效
            var branchInfo = _branchSrv.GetBranch(branchNo.Trim());

            // The checks run in this order: existence, closed, sample warehouse, trade_type, then
            // operator rights. The first one that fails sets msg.
            if (branchInfo == null)
            {
                msg = string.Format("仓库【{0}】不存在!", branchNo.Trim());
                return false;
            }
            if (_branchSrv.CheckIsClose(branchInfo))
            {
                msg = string.Format("仓库【{0}】已关闭，禁止发生业务!", branchInfo.branch_no);
                return false;
            }
            if (_branchSrv.CheckIsSampleBranch(branchInfo))
            {
                msg = string.Format("仓库【{0}】是试用品仓库，禁止发生业务!", branchInfo.branch_no);
                return false;
            }

            // The operator's login branch and area come from global context, not from the sheet.
            string oper_branch_no = JalviNo.CalteNo.PublicComponent.GlobalContext.Gvar.LoginBranchNo;

            bool isAreaOper = JalviNo.CalteNo.PublicComponent.GlobalContext.Gvar.IsAreaOper;
            string cBarnchAearNo = JalviNo.CalteNo.PublicComponent.GlobalContext.Gvar.CBranchAearNo;

            // Only warehouses with trade_type "5" are accepted. The message is the same as for a
            // rights failure, so the two cases look alike to the user.
            if (branchInfo.trade_type != "5")
            {
                msg = string.Format("仓库【{0}】不存在或没有权限！", branchNo);
                return false;
            }

            // Area rights apply only when the operator is an area operator and the area code is
            // non-empty; otherwise the login-branch prefix rule below is used.
            if (isAreaOper && !string.IsNullOrEmpty(cBarnchAearNo))
            {
                // An area operator may use only warehouses whose branch_clsno starts with the
                // operator's area code. A branch_clsno shorter than the code is refused.
                if (branchInfo.branch_clsno.Trim().Length < cBarnchAearNo.Trim().Length || branchInfo.branch_clsno.Trim().Substring(0, cBarnchAearNo.Trim().Length) != cBarnchAearNo.Trim())
                {
                    msg = string.Format("仓库【{0}】不存在或没有权限！", branchNo);
                    return false;
                }
            }
            else
            {
                // Rule used when area rights do not apply: login branches starting with "0000" may
                // use any warehouse, and others only warehouses whose number starts with the same
                // first four characters. For example, login 010201 allows 010305 but not 020101.
                // The login branch number needs at least four characters.
                if (!(oper_branch_no.Substring(0, 4) == "0000" || branchNo.StartsWith(oper_branch_no.Substring(0, 4))))
                {
                    msg = string.Format("仓库【{0}】不存在或没有权限！", branchNo);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 核对入库仓库
        /// </summary>
        /// <param name="master"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckStock(t_im_sheet_master master, ref string msg)
        {
            // Null and empty branch numbers get their own message before any lookup runs.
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

        /// <summary>
        /// 核对经手人
        /// </summary>
        /// <param name="manNo"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckOrderMan(string manNo, ref string msg)
        {
            // order_man is optional: null, empty or whitespace passes without a lookup.
            if (string.IsNullOrWhiteSpace(manNo))
            {
                return true;
            }
            // The trimmed number is used for both the lookup and the messages.
            var operInfo = _operSrv.GetOperator(manNo.Trim());
            if (operInfo == null)
            {
                msg = string.Format("经手人【{0}】不存在!", manNo.Trim());
                return false;
            }
            if (_operSrv.CheckIsBlockUp(operInfo))
            {
                msg = string.Format("经手人【{0}】已停用！", manNo.Trim());
                return false;
            }
            return true;
        }

        /// <summary>
        /// 核对付款日期
        /// </summary>
        /// <param name="date">付款日期</param>
        /// <param name="msg">错误提示消息</param>
        /// <returns>true 表示成功; false 表示失败</returns>
        private bool CheckPayDate(DateTime date, ref string msg)
        {
            // Only the calendar day is compared, so a pay date of today passes whatever its time
            // of day, and any earlier day fails.
            DateTime nowDate = date.Date;
            if (nowDate.CompareTo(DateTime.Now.Date) < 0)
            {
                msg = "付款日期不能早于当前日期！";
                return false;
            }
            return true;
        }

        /// <summary>
        /// 判断具有拆分关系的商品是否可以用于采购
        /// </summary>
        private bool ValidateForCombineSta(
            t_im_sheet_master master,
            IList<t_im_sheet_detail> details,
            ref string err)
        {

            // Picks the detail lines whose item has combine_sta "1". Every such line is checked,
            // so a bundle item that appears on several lines is checked once per line.
            var combsplitInfos = details.Join(_rep.t_bd_item_info,
                d => d.item_no, i => i.item_no, (d, i) => new { d, i })
                .Where(a => a.i.combine_sta == "1").Select(a => a.d);

            List<t_im_sheet_detail> compsItems = combsplitInfos.ToList();
            if (compsItems != null && compsItems.Count() > 0)
            {
                // The main-supplier setting is read once and used for every component.
                var useOlySupply = _poSetSrv.UseMainSupply();
                foreach (var item in compsItems)
                {
                    #region 获取成分商品数据
                    // Loads every component of this bundle together with its item info. The
                    // sale_flag subquery uses the first four characters of the master's branch_no,
                    // so that branch number needs at least four characters.
                    var data = _rep.t_bd_item_combsplit
                        .Join(_rep.t_bd_item_info, c => c.item_no, i => i.item_no, (c, i) => new { c, i })
                        .Where(h => h.c.comb_item_no == item.item_no)
                        .Select(h =>
                       new PODetailInfo
                       {
                           combsplit = h.i,
                           item_qty = (decimal)(h.c.item_qty == null ? 0 : h.c.item_qty),
                           sale_flag = _rep.t_pc_branch_price.Where(b => b.item_no == h.i.item_no
                                                  && b.branch_no == master.branch_no.Substring(0, 4))
                                                  .Select(b => b.sale_flag).FirstOrDefault()
                       }).ToList();
                    #endregion
                    if (data != null && data.Count > 0)
                    {
                        for (int i = 0; i < data.Count; i++)
                        {
                            // Components are checked in order and the first rule broken ends
                            // validation: zero quantity, status not "1", item_stock not "1", a
                            // supplier mismatch, and then sale_flag "3" or "2".
                            if (data[i].item_qty == 0)
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]数量不能为0!", item.item_no, data[i].combsplit.item_no);
                                return false;
                            }
                            //允许采购
                            if (!data[i].combsplit.status.Equals("1"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]不允许采购!", item.item_no, data[i].combsplit.item_no);
                                return false;
                            }
                            //管理库存
                            if (!data[i].combsplit.item_stock.Equals("1"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]不管理库存!", item.item_no, data[i].combsplit.item_no);
                                return false;
                            }
                            //主供应商 
                            if (useOlySupply && !string.Equals(data[i].combsplit.main_supcust, master.supcust_no.Trim()))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]的主供应商与选择的供应商不一致!", item.item_no, data[i].combsplit.item_no);
                                return false;
                            }
                            string flag = "0";
                            // For a branch_no starting with "0000" the component's own sale_flag
                            // is used; for any other branch the branch price flag is used, and a
                            // missing price row counts as "0", which passes.
                            if (master.branch_no.Substring(0, 4) == "0000")
                            {
                                flag = data[i].combsplit.sale_flag;
                            }
                            else
                            {
                                flag = data[i].sale_flag == null ? "0" : data[i].sale_flag;
                            }
                            //停购
                            if (flag.Equals("3"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]是停购商品!", item.item_no, data[i].combsplit.item_no);
                                return false;
                            }
                            //淘汰
                            if (flag.Equals("2"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]是淘汰商品!", item.item_no, data[i].combsplit.item_no);
                                return false;
                            }

                        }
                    }
                    else
                    {
                        // A bundle item with no component rows is refused.
                        err = string.Format("商品[{0}]是捆绑商品,需要定义成分商品!", item.item_no);
                        return false;

                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 检验是否有淘汰商品
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        private bool ValidateIsOrNotOutItems(
            t_im_sheet_master master,
            IList<t_im_sheet_detail> details,
            ref string err)
        {
            string branchNo = master.branch_no;
            List<string> itemNos = details.Select(c => c.item_no).ToList();
            // Matches price rows with sale_flag "2" whose branch shares the master branch's first
            // four characters and whose item appears in the details.
            var priceData = _rep.t_pc_branch_price.Where(c => c.sale_flag == "2"
                && c.branch_no.Substring(0, 4) == branchNo.Substring(0, 4)
                && itemNos.Contains(c.item_no));
            // The query is run once to count and again to list the items.
            if (priceData.Count() > 0)
            {
                string index = "";
                foreach (var item in priceData)
                {
                    // One entry is added per matching price row, so an item with such rows in
                    // several branches under that prefix is listed more than once.
                    index += item.item_no + ",";
                }
                // The text is appended to any existing err. For matches A and B it reads
                // 存在淘汰商品（货号：A,B），不能保存, with TrimEnd removing the trailing comma.
                err = err + "存在淘汰商品（货号：" + index.TrimEnd(',') + "），不能保存";
                return false;
            }

            return true;
        }
    }
}
