/*
 * Validates stock-check sheets (a check master with its detail lines) before new save, update
 * save, approval, deletion and batch detail input. Each entry point runs its local checks in a
 * fixed order, returns false at the first failure with the reason in the ref string, and only then
 * defers to the base validator. Master checks confirm the warehouse exists and is open, and that
 * the check batch matches an unapproved init record. Detail checks confirm that bundled ("1") and
 * auto-processed ("P") items have valid component items, using one repository and one branch
 * service per validator instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Stm.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;

namespace JalviNo.CalteNo.Domain.Stm.Implement
{
    public class CRValidator : BaseSheetValidator<t_im_check_master, t_im_check_detail>, ICRValidator
    {
        /// <summary>
        /// Branch lookups and the closed-branch test used by checkBranchStock.
        /// </summary>
        private Bas.Contract.IBranchService _branchSrv = new Bas.Implement.BranchService();

        /// <summary>
        /// Repository behind every query here: check masters, check init records, item info,
        /// component definitions and branch prices.
        /// </summary>
        private EvmetorRepository _rep = new EvmetorRepository();

        /// <summary>
        /// The order is master, bundle components, auto-process components, then base. The focus
        /// helper reaches only the base call, so local failures set no focus.
        /// </summary>
        public override bool ValidateBeforeNewSave(t_im_check_master master, IList<t_im_check_detail> details, ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err)) { return false; }
            if (!ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }
            if (!ValidateForAutoProcess(master, details, ref err))
            {
                return false;
            }
            return base.ValidateBeforeNewSave(master, details, ref err, focus);
        }

        /// <summary>
        /// Same chain as a new save. Component checks run over the full details list, not over the
        /// added, updated or deleted subsets.
        /// </summary>
        public override bool ValidateBeforeUpdateSave(t_im_check_master master, IList<t_im_check_detail> details, IList<t_im_check_detail> addedDetails, IList<t_im_check_detail> updatedDetails, IList<t_im_check_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err)) { return false; }
            if (!ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }
            if (!ValidateForAutoProcess(master, details, ref err))
            {
                return false;
            }
            return base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
        }

        /// <summary>
        /// Approval repeats the master and bundle checks but not the auto-process component check.
        /// </summary>
        public override bool ValidateBeforeApprove(t_im_check_master master, IList<t_im_check_detail> details, ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err)) { return false; }
            if (!ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }
            return base.ValidateBeforeApprove(master, details, ref err, focus);
        }

        /// <summary>
        /// Reads only approve_flag for the sheet. A missing row means the sheet was already
        /// deleted, and flag "1" blocks deletion.
        /// </summary>
        public override bool ValidateBeforeDelete(string sheetNo, ref string err)
        {
            if (string.IsNullOrEmpty(sheetNo))
            {
                err = "单据号为空！";
                return false;
            }
            var q = from t in _rep.t_im_check_master
                    where t.sheet_no == sheetNo
                    select new { t.approve_flag };
            var model = q.FirstOrDefault();
            if (model == null)
            {
                err = "单据已被删除，请刷新！";
                return false;
            }

            if (model.approve_flag == "1")
            {
                err = "单据已被审核，不允许删除该单据！";
                return false;
            }

            return base.ValidateBeforeDelete(sheetNo, ref err);
        }

        /// <summary>
        /// Both checks always run, even when the first fails. Their messages are joined one per
        /// line, so a missing warehouse plus a batch mismatch yields a two-line message. msg is
        /// left untouched on success.
        /// </summary>
        public override bool ValidateMaster(t_im_check_master model, ref string msg)
        {
            StringBuilder sb = new StringBuilder();
            // Shared by both checks. Each failing check overwrites it before it is appended.
            string msg1 = "";
            if (!CheckStock(model, ref msg1))
            { sb.AppendLine(msg1); }
            if (!ValidateCheckNo(model, ref msg1))
            { sb.AppendLine(msg1); }
            if (sb.Length > 0)
            {
                msg = sb.ToString(); return false;
            }
            return true;
        }

        /// <summary>
        /// A missing "branchNo" key becomes an empty string and fails with the empty-warehouse
        /// message. A present value is cast through dynamic, so a non-string value fails at run
        /// time.
        /// </summary>
        public bool ValidateBeforeBatchInputDetails(Dictionary<string, object> param, ref string err)
        {
            string branchNo = (param.ContainsKey("branchNo")) ? (dynamic)param["branchNo"] : ""; ;
            if (!checkBranchStock(branchNo, true, ref err)) { return false; }
            return true;
        }

        /// <summary>
        /// Checks run in this order: empty, not found, closed. The trimmed number is used for the
        /// lookup and the not-found message, while the closed message shows the stored branch_no.
        /// </summary>
        private bool checkBranchStock(string branchNo, bool isBranchNo, ref string msg)
        {
            if (string.IsNullOrEmpty(branchNo))
            {
                msg = "盘点仓库不能为空!";
                return false;
            }
            var branch = _branchSrv.GetBranch(branchNo.Trim());
            if (branch == null)
            {
                msg = string.Format("盘点仓库【{0}】不存在!", branchNo.Trim());
                return false;
            }
            if (_branchSrv.CheckIsClose(branch))
            {
                msg = string.Format("盘点仓库【{0}】已关闭，禁止发生业务!", branch.branch_no);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The warehouse on the sheet is its branch_no. An empty one reports the empty-warehouse
        /// message.
        /// </summary>
        private bool CheckStock(t_im_check_master master, ref string msg)
        {
            var stockNo = master.branch_no;
            if (!checkBranchStock(stockNo, true, ref msg)) { return false; }
            return true;
        }

        /// <summary>
        /// Clears msg first, so a stale message from CheckStock is not carried over on success.
        /// </summary>
        private bool ValidateCheckNo(t_im_check_master master, ref string msg)
        {
            msg = string.Empty;
            // Requires an init record whose sheet_no equals the master's check_no and whose
            // branch, operation range and check class all match the master.
            var result = _rep.t_im_check_init.Any(
                x =>
                    x.sheet_no == master.check_no && x.branch_no == master.branch_no && x.oper_range == master.oper_range &&
                    x.check_cls == master.check_cls);
            if (!result)
            {
                msg = "盘点批号与盘点范围/仓库/类别品牌不匹配";
                return false;
            }
            // Checked separately from the match above: any init record for this batch with
            // approve_flag "1" blocks the check, whatever its other fields.
            result = _rep.t_im_check_init.Any(
                x => x.sheet_no == master.check_no && x.approve_flag == "1");
            if (result)
            {
                msg = "盘点批次已审核，不允许盘点";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true when details is empty or none of its items are bundles. Otherwise it stops
        /// at the first bundle or component that fails.
        /// </summary>
        private bool ValidateForCombineSta(t_im_check_master master, IList<t_im_check_detail> details, ref string err)
        {
            //捆绑商品判断
            var itemNos = details.Select(c => c.item_no).ToList();
            // Deferred query over item info for the detail item numbers. Because it selects
            // distinct item rows, duplicate detail lines check each bundle once.
            var existsItems = from r in _rep.t_bd_item_info
                              where itemNos.Contains(r.item_no)
                              select r;

            var combineItems = existsItems.Where(i => i.combine_sta == "1").Select(i => new { i.item_no }).ToList();

            if (combineItems != null && combineItems.Count() > 0)
            {
                foreach (var item in combineItems)
                {
                    // Joins component definitions to item info on the component item number,
                    // giving one row per component of this bundle. The sale flag comes from the
                    // branch-price row for the first four characters of the master branch, or null
                    // when that row is absent. This step and the prefix test below need branch_no
                    // to have at least four characters.
                    var combItemsQuery = from c in _rep.t_bd_item_combsplit
                                    from i in _rep.t_bd_item_info
                                    where c.item_no == i.item_no
                                        && c.comb_item_no == item.item_no

                                    select new PODetailInfo() { combsplit = i, item_qty = c.item_qty == null ? Convert.ToDecimal(0) : (decimal)c.item_qty, sale_flag = _rep.t_pc_branch_price.Where(b => b.item_no == i.item_no && b.branch_no == master.branch_no.Substring(0, 4)).Select(b => b.sale_flag).FirstOrDefault() };

                    // Materialized so the checks below run in memory and an empty result can be
                    // told apart.
                    var combItems = combItemsQuery.ToList();

                    if (combItems != null && combItems.Count > 0)
                    {
                        for (int i = 0; i < combItems.Count; i++)
                        {
                            // A null component quantity was mapped to 0 in the query, so it fails
                            // here too.
                            if (combItems[i].item_qty == 0)
                            {
                                err = string.IsNullOrEmpty(combItems[i].combsplit.item_no) ? string.Format("存在捆绑商品【{0}】未定义成分商品！", item.item_no) : string.Format("捆绑商品【{0}】的成分商品【{1}】数量不能为0！", item.item_no, combItems[i].combsplit.item_no);
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]数量不能为0!", item.item_no, combItems[i].combsplit.item_no);
                                return false;
                            }
                            if (!combItems[i].combsplit.status.Equals("1"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]不允许采购!", item.item_no, combItems[i].combsplit.item_no);
                                return false;
                            }
                            if (!combItems[i].combsplit.item_stock.Equals("1"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]不管理库存!", item.item_no, combItems[i].combsplit.item_no);
                                return false;
                            }
                            // The sale flag source depends on the branch prefix. For prefix "0000"
                            // it is the item's own sale_flag; otherwise it is the branch-price
                            // flag, where a missing row counts as "0".
                            var saleFlag = "0";
                            if (master.branch_no.Substring(0, 4) == "0000")
                            {
                                saleFlag = combItems[i].combsplit.sale_flag;
                            }
                            else
                            {
                                saleFlag = combItems[i].sale_flag == null ? "0" : combItems[i].sale_flag;
                            }

                            // Flags "3" and "2" each reject the component with their own message.
                            // Any other value passes.
                            if (saleFlag.Equals("3"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]是停购商品!", item.item_no, combItems[i].combsplit.item_no);
                                return false;
                            }
                            if (saleFlag.Equals("2"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]是淘汰商品!", item.item_no, combItems[i].combsplit.item_no);
                                return false;
                            }
                        }
                    }
                    else
                    {
                        // A bundle item with no component rows at all is rejected.
                        err = string.Format("商品[{0}]是捆绑商品,需要定义成分商品!", item.item_no);
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Mirrors ValidateForCombineSta for items with combine_sta "P". It runs the same component
        /// checks in the same order, with messages naming auto-processed items, and has the same
        /// need for a branch number of at least four characters.
        /// </summary>
        private bool ValidateForAutoProcess(t_im_check_master master, IList<t_im_check_detail> details, ref string err)
        {
            //自动加工商品判断
            var itemNos = details.Select(c => c.item_no).ToList();
            var existsItems = from r in _rep.t_bd_item_info
                              where itemNos.Contains(r.item_no)
                              select r;
            var combineItems = existsItems.Where(i => i.combine_sta == "P").Select(i => new { i.item_no }).ToList();

            if (combineItems != null && combineItems.Count() > 0)
            {
                foreach (var item in combineItems)
                {
                    // Same join as the bundle check. Each row pairs a component's item info with
                    // its quantity and its branch-price sale flag.
                    var combItemsQuery = from c in _rep.t_bd_item_combsplit
                                    from i in _rep.t_bd_item_info
                                    where c.item_no == i.item_no
                                    && c.comb_item_no == item.item_no
                                    select new PODetailInfo() { combsplit = i, item_qty = c.item_qty == null ? Convert.ToDecimal(0) : (decimal)c.item_qty, sale_flag = _rep.t_pc_branch_price.Where(b => b.item_no == i.item_no && b.branch_no == master.branch_no.Substring(0, 4)).Select(b => b.sale_flag).FirstOrDefault() };
                    
                    var combItems = combItemsQuery.ToList();

                    if (combItems != null && combItems.Count > 0)
                    {
                        for (int i = 0; i < combItems.Count; i++)
                        {
                            // Null quantities arrive here as 0 from the query projection.
                            if (combItems[i].item_qty == 0)
                            {
                                err = string.Format("自动加工商品[{0}]的成分商品[{1}]数量不能为0!", item.item_no, combItems[i].combsplit.item_no);
                                return false;
                            }
                            if (!combItems[i].combsplit.status.Equals("1"))
                            {
                                err = string.Format("自动加工商品[{0}]的成分商品[{1}]不允许采购!", item.item_no, combItems[i].combsplit.item_no);
                                return false;
                            }
                            if (!combItems[i].combsplit.item_stock.Equals("1"))
                            {
                                err = string.Format("自动加工商品[{0}]的成分商品[{1}]不管理库存!", item.item_no, combItems[i].combsplit.item_no);
                                return false;
                            }
                            // For prefix "0000" the flag comes from the item itself. For other
                            // branches a missing branch-price flag defaults to "0".
                            var saleFlag = "0";
                            if (master.branch_no.Substring(0, 4) == "0000")
                            {
                                saleFlag = combItems[i].combsplit.sale_flag;
                            }
                            else
                            {
                                saleFlag = combItems[i].sale_flag == null ? "0" : combItems[i].sale_flag;
                            }

                            if (saleFlag.Equals("3"))
                            {
                                err = string.Format("自动加工商品[{0}]的成分商品[{1}]是停购商品!", item.item_no, combItems[i].combsplit.item_no);
                                return false;
                            }
                            if (saleFlag.Equals("2"))
                            {
                                err = string.Format("自动加工商品[{0}]的成分商品[{1}]是淘汰商品!", item.item_no, combItems[i].combsplit.item_no);
                                return false;
                            }
                        }
                    }
                    else
                    {
                        // An auto-process item without component rows is rejected.
                        err = string.Format("商品[{0}]是自动加工商品,需要定义成分商品!", item.item_no);
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// One component row from the join. combsplit is the component's item info, sale_flag is
        /// its branch-price flag (null if absent), and item_qty is the defined quantity with null
        /// mapped to 0.
        /// </summary>
        private class PODetailInfo
        {
            public t_bd_item_info combsplit { get; set; }
            public string sale_flag { get; set; }
            public decimal item_qty { get; set; }
        }
    }
}
