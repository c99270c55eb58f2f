/*
 * Validates a requisition sheet (a t_pm_sheet_master plus its t_pm_sheet_detail lines) before it
 * is saved as new, saved as an update, approved or filled by batch input. Both save paths run the
 * same chain: master fields, item codes, bundle components, auto-process components, the base
 * class checks, and last the package-ratio check. Each step writes its message into the shared err
 * and stops the chain when it fails. Master checks gather every failure into one message, while
 * the other checks stop at the first bad item. The component checks query the repository field
 * directly, and the branch and requester checks go through the service fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Domain.Pur.Implement;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.Bas.Implement;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Core;

namespace JalviNo.CalteNo.Domain.DCM.Implement
{
    /// <summary>
    /// 验证要货案的有效性
    /// </summary>
    public class YDValidator :
        BaseBusinessValidator<t_pm_sheet_master, t_pm_sheet_detail>,
        IPIValidator
    {
        /// <summary>
        /// Service instances are created with each validator. _branchSrv backs CheckBranch and
        /// _operSrv backs CheckOrderMan.
        /// </summary>
        ISupplyService _supSrv = new SupplyService();
        IOperService _operSrv = new OperService();
        IBranchService _branchSrv = new BranchService();
        IPOSetting _poSetSrv = new POSetting();

        /// <summary>
        /// ValidateForCombineSta and ValidateForAutoProcess read item info, component rows and
        /// branch prices through this repository.
        /// </summary>
        EvmetorRepository _rep = new EvmetorRepository();

        /// <summary>
        /// ValidateMaster runs first, so branch_no is known to be non-blank before the component
        /// checks cut it with Substring. A sheet with both a bad branch and an undefined bundle
        /// reports only the branch message, because the chain returns at the first failure.
        /// </summary>
        public override bool ValidateBeforeNewSave(
            t_pm_sheet_master master,
            IList<t_pm_sheet_detail> details,
            ref string err, FocusHelper focus = null)
        {
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            // Returns true when an invalid item is found, which is why its result is not negated.
            if (IsHaveInvalidItemNo(master, details, ref err))
            {
                return false;
            }

            if (!ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }

            if (!ValidateForAutoProcess(master, details, ref err))
            {
                return false;
            }

            // CheckPackageRatio runs only when the base check passed, so err keeps the base
            // message when the base check fails.
            var hr = base.ValidateBeforeNewSave(master, details, ref err, focus);
            //校验包装率
            hr = hr && CheckPackageRatio(details, ref err);
            return hr;
        }

        /// <summary>
        /// Runs the same chain as a new save. The item, component and ratio checks look at the full
        /// details list, while the added, updated and deleted lists go only to the base check.
        /// </summary>
        public override bool ValidateBeforeUpdateSave(
            t_pm_sheet_master master,
            IList<t_pm_sheet_detail> details,
            IList<t_pm_sheet_detail> addedDetails,
            IList<t_pm_sheet_detail> updatedDetails,
            IList<t_pm_sheet_detail> deletedDetails,
            ref string err, FocusHelper focus = null)
        {
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }
            if (IsHaveInvalidItemNo(master, details, ref err))
            {
                return false;
            }
            if (!ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }
            if (!ValidateForAutoProcess(master, details, ref err))
            {
                return false;
            }
            var hr = base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails,
                ref err, focus);
            //校验包装率
            hr = hr && CheckPackageRatio(details, ref err);
            return hr;
        }

        /// <summary>
        /// Approval repeats the master checks and the base check only; item codes, components and
        /// package ratios are not checked again here.
        /// </summary>
        public override bool ValidateBeforeApprove(
            t_pm_sheet_master master, IList<t_pm_sheet_detail> details, ref string err, FocusHelper focus = null)
        {
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            var hr = base.ValidateBeforeApprove(master, details, ref err, focus);
            return hr;
        }

        /// <summary>
        /// Unlike the other checks, this one does not stop at the first problem. Each failure adds
        /// one line, so an empty branch number and a past valid_date give a two-line message.
        /// tempMsg can be reused because each helper writes it before returning false.
        /// </summary>
        public override bool ValidateMaster(t_pm_sheet_master model, ref string msg)
        {
            var sb = new System.Text.StringBuilder();
            var tempMsg = "";

            //检验分店
            if (!CheckBranch(model, ref tempMsg))
            {
                sb.AppendLine(tempMsg);
            }

            //参数验证
            if (!CheckOrderMan(model.order_man, ref tempMsg))
            {
                sb.AppendLine(tempMsg);
            }

            //验证支付日期
            if (!model.valid_date.HasValue)
            {
                sb.AppendLine("有效期限不能为空！");
            }
            else if (!CheckPayDate(model.valid_date.Value, ref tempMsg))
            {
                sb.AppendLine(tempMsg);
            }

            // On success msg is left as the caller passed it.
            if (sb.Length > 0)
            {
                msg = sb.ToString();
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 批量录入明细之前的校验
        /// </summary>
        /// <returns></returns>
        public override bool ValidateBeforeBatchInputDetails(Dictionary<string, object> param, ref string err)
        {
            // Returns the base result unchanged.
            if (!base.ValidateBeforeBatchInputDetails(param, ref err))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 检查分店
        /// </summary>
        /// <param name="master"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckBranch(t_pm_sheet_master master, ref string msg)
        {
            // Each rule sets msg and returns at the first failure, so the order below decides
            // which message the user sees.
            var StrBranchNo = master.branch_no;
            var StrDBranchNo = master.d_branch_no;

            //验证分店输入不能为空
            if (string.IsNullOrWhiteSpace(StrBranchNo))
            {
                msg = "要货分店编号为空!";
                return false;
            }
            //验证到货分店输入不能为空
            if (string.IsNullOrWhiteSpace(StrDBranchNo))
            {
                msg = "到货分店编号为空!";
                return false;
            }
            // Only d_branch_no has a length limit: "00012" trims to five characters and is
            // rejected, while branch_no is not measured here.
            if (StrDBranchNo.Trim().Length > 4)
            {
                msg = "发货分店不对!";
                return false;
            }
            // Values are compared after trimming, so "0001 " and "0001" count as the same branch.
            if (StrDBranchNo.Trim() == StrBranchNo.Trim())
            {
                msg = "要货分店和到货分店不能相同!";
                return false;
            }
            //验证分店是否存在
            t_bd_branch_info branch = _branchSrv.GetOnlyBranch(StrBranchNo.Trim(), 4);
            if (branch == null)
            {
                msg = string.Format("分店【{0}】不存在!", StrBranchNo.Trim());
                return false;
            }
            //验证分店状态 不能已关闭
            if (_branchSrv.CheckIsClose(branch))
            {
                msg = string.Format("分店【{0}】已关闭，禁止发生业务!", branch.branch_no);
                return false;
            }

            //验证分店状态  不能是试用品分店
            if (_branchSrv.CheckIsSampleBranch(branch))
            {
                msg = string.Format("分店【{0}】是试用品分店，禁止发生业务!", branch.branch_no);
                return false;
            }
            t_bd_branch_info Dbranch = _branchSrv.GetOnlyBranch(StrDBranchNo.Trim(), 4);
            if (Dbranch == null)
            {
                msg = string.Format("分店【{0}】不存在!", StrDBranchNo.Trim());
                return false;
            }
            // The request is rejected when both branches have trade_type "8". This runs before the
            // arriving branch's closed and sample checks, so it takes precedence over them.
            if (branch != null && branch.trade_type == Dbranch.trade_type && branch.trade_type == "8")
            {
                msg = "加盟店之间不能进行店间要货!";
                return false;
            }
            //验证分店状态 不能已关闭
            if (_branchSrv.CheckIsClose(Dbranch))
            {
                msg = string.Format("分店【{0}】已关闭，禁止发生业务!", Dbranch.branch_no);
                return false;
            }

            //验证分店状态  不能是试用品分店
            if (_branchSrv.CheckIsSampleBranch(Dbranch))
            {
                msg = string.Format("分店【{0}】是试用品分店，禁止发生业务!", Dbranch.branch_no);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 检查申请人
        /// </summary>
        /// <param name="manNo"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckOrderMan(string manNo, ref string msg)
        {
            // An empty requester is allowed; a requester given must exist and not be disabled. A
            // null value counts as empty.
            if (string.IsNullOrWhiteSpace(manNo))
            {
                return true;
            }

            // The operator is looked up by the trimmed number, and the messages show the trimmed
            // value.
            t_sys_operator oper = _operSrv.GetOperator(manNo.Trim());
            if (oper == null)
            {
                msg = string.Format("申请人【{0}】不存在!", manNo.Trim());
                return false;
            }

            if (_operSrv.CheckIsBlockUp(oper))
            {
                msg = string.Format("申请人【{0}】已停用！", manNo.Trim());
                return false;
            }

            return true;
        }

        /// <summary>
        /// 支付日期 验证
        /// </summary>
        /// <param name="date"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckPayDate(DateTime date, ref string msg)
        {
            // Only calendar dates are compared: a valid_date of today at 08:00 checked at 17:00
            // passes, and yesterday fails. The comparison uses the local clock.
            DateTime thisDate = date.Date;
            if (thisDate.CompareTo(DateTime.Now.Date) < 0)
            {
                msg = "有效期限不能早于当前日期！";
                return false;
            }

            return true;
        }

        /// <summary>
        /// 校验捆绑商品
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        internal bool ValidateForCombineSta(t_pm_sheet_master master,
            IList<t_pm_sheet_detail> details, ref string err)
        {
            // Rows come from t_bd_item_info and not from details, so an item that repeats across
            // detail lines does not repeat the checks.
            var itemNos = details.Select(c => c.item_no).ToList();
            // Only detail items whose combine_sta equals IC.CombineItemStr_Yes are checked as
            // bundles.
            var items = (from r in _rep.t_bd_item_info
                         where itemNos.Contains(r.item_no) && r.combine_sta == IC.CombineItemStr_Yes
                         select new { r.item_no }).ToList();
            if (items != null && items.Count() > 0)
            {
                foreach (var item in items)
                {
                    // Components are rows of t_bd_item_combsplit whose comb_item_no is the bundle.
                    // The inner join drops any component without an item_info row. The subquery
                    // takes the component's sale_flag from t_pc_branch_price for the first four
                    // characters of branch_no, or null when no price row exists.
                    var comSplits = (from c in _rep.t_bd_item_combsplit
                                     join i in _rep.t_bd_item_info
                                     on c.item_no equals i.item_no
                                     where c.comb_item_no == item.item_no
                                     select new PODetailInfo()
                                     {
                                         combsplit = i,
                                         item_qty = c.item_qty == null ? 0 : c.item_qty.Value,
                                         sale_flag = (from b in _rep.t_pc_branch_price
                                                      where b.item_no == i.item_no
                                                          && b.branch_no == master.branch_no.Substring(0, 4)
                                                      select b.sale_flag).FirstOrDefault()
                                     }).ToList();

                    if (comSplits != null && comSplits.Count > 0)
                    {
                        // The first component that fails ends the whole check, so err describes
                        // only one component.
                        for (int i = 0; i < comSplits.Count; i++)
                        {
                            if (comSplits[i].item_qty == 0)
                            {
                                // An empty component item_no gets the "no component defined"
                                // message instead of the zero-quantity one.
                                err = string.IsNullOrEmpty(comSplits[i].combsplit.item_no)
                                    ? string.Format("存在捆绑商品【{0}】未定义成分商品！", item.item_no)
                                    : string.Format("捆绑商品【{0}】的成分商品【{1}】数量不能为0！", item.item_no,
                                        comSplits[i].combsplit.item_no);
                                return false;
                            }

                            if (!comSplits[i].combsplit.status.Equals(IC.ItemSatus_ok))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]不允许采购!",
                                    item.item_no,
                                    comSplits[i].combsplit.item_no);
                                return false;
                            }

                            if (!comSplits[i].combsplit.item_stock.Equals(IC.ItemStockManage_CTRL))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]不管理库存!",
                                    item.item_no,
                                    comSplits[i].combsplit.item_no);
                                return false;
                            }
                            //门店数据下检查
                            var sale_flag = "0";
                            // Substring(0, 4) requires branch_no to have at least four characters.
                            // When that prefix is "0000", the component's own item-level sale_flag
                            // is used; otherwise the branch price flag is used.
                            if (master.branch_no.Substring(0, 4) == "0000")
                            {
                                sale_flag = comSplits[i].combsplit.sale_flag;
                            }
                            else
                            {
                                // With no branch price row the flag becomes "0", which is then
                                // compared against the stop and outdated constants.
                                sale_flag = comSplits[i].sale_flag == null ? "0" : comSplits[i].sale_flag;
                            }
                            if (sale_flag.Equals(IC.ItemStaleFlag_stop))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]是停购商品!",
                                    item.item_no,
                                    comSplits[i].combsplit.item_no);
                                return false;
                            }

                            if (sale_flag.Equals(IC.ItemStaleFlag_outdated))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]是淘汰商品!",
                                    item.item_no,
                                    comSplits[i].combsplit.item_no);
                                return false;
                            }
                        }
                    }
                    else
                    {
                        // A bundle with no joined component rows is rejected outright.
                        err = string.Format("商品[{0}]是捆绑商品,需要定义成分商品!", item.item_no);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 校验自动加工商品
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        internal bool ValidateForAutoProcess(t_pm_sheet_master master,
            IList<t_pm_sheet_detail> details, ref string err)
        {
            // Same rules and order as ValidateForCombineSta, applied to items whose combine_sta
            // equals IC.CombineItemStr_AP and using auto-process wording in the messages.
            var itemNos = details.Select(c => c.item_no).ToList();
            var items = (from r in _rep.t_bd_item_info
                         where itemNos.Contains(r.item_no) && r.combine_sta == IC.CombineItemStr_AP
                         select new { r.item_no }).ToList();
            if (items != null && items.Count() > 0)
            {
                foreach (var item in items)
                {
                    // The component query matches ValidateForCombineSta: inner join on item_info,
                    // null quantity becomes 0, and sale_flag comes from the branch price row for
                    // the first four characters of branch_no.
                    var comSplits = (from c in _rep.t_bd_item_combsplit
                                     join i in _rep.t_bd_item_info
                                     on c.item_no equals i.item_no
                                     where c.comb_item_no == item.item_no
                                     select new PODetailInfo()
                                     {
                                         combsplit = i
                                         ,
                                         item_qty = c.item_qty == null ? 0 : c.item_qty.Value
                                         ,
                                         sale_flag = (from b in _rep.t_pc_branch_price
                                                      where b.item_no == i.item_no
                                                          && b.branch_no == master.branch_no.Substring(0, 4)
                                                      select b.sale_flag).FirstOrDefault()
                                     }).ToList();
                    if (comSplits != null && comSplits.Count > 0)
                    {
                        for (int i = 0; i < comSplits.Count; i++)
                        {
                            if (comSplits[i].item_qty == 0)
                            {
                                err = string.IsNullOrEmpty(comSplits[i].combsplit.item_no)
                                    ? string.Format("存在自动加工商品【{0}】未定义成分商品！", item.item_no)
                                    : string.Format("自动加工商品【{0}】的成分商品【{1}】数量不能为0！", item.item_no,
                                        comSplits[i].combsplit.item_no);
                                return false;
                            }

                            if (!comSplits[i].combsplit.status.Equals(IC.ItemSatus_ok))
                            {
                                err = string.Format("自动加工商品[{0}]的成分商品[{1}]不允许采购!",
                                    item.item_no,
                                    comSplits[i].combsplit.item_no);
                                return false;
                            }

                            if (!comSplits[i].combsplit.item_stock.Equals(IC.ItemStockManage_CTRL))
                            {
                                err = string.Format("自动加工商品[{0}]的成分商品[{1}]不管理库存!",
                                    item.item_no,
                                    comSplits[i].combsplit.item_no);
                                return false;
                            }
                            var sale_flag = "0";
                            // The "0000" prefix selects the item-level flag, and other prefixes
                            // use the branch price flag, with "0" when it is missing.
                            if (master.branch_no.Substring(0, 4) == "0000")
                            {
                                sale_flag = comSplits[i].combsplit.sale_flag;
                            }
                            else
                            {
                                sale_flag = comSplits[i].sale_flag == null ? "0" : comSplits[i].sale_flag;
                            }
                            if (sale_flag.Equals(IC.ItemStaleFlag_stop))
                            {
                                err = string.Format("自动加工商品[{0}]的成分商品[{1}]是停购商品!",
                                    item.item_no,
                                    comSplits[i].combsplit.item_no);
                                return false;
                            }

                            if (sale_flag.Equals(IC.ItemStaleFlag_outdated))
                            {
                                err = string.Format("自动加工商品[{0}]的成分商品[{1}]是淘汰商品!",
                                    item.item_no,
                                    comSplits[i].combsplit.item_no);
                                return false;
                            }
                        }
                    }
                    else
                    {
                        // An auto-process item with no joined component rows fails here.
                        err = string.Format("商品[{0}]是自动加工商品,需要定义成分商品!", item.item_no);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 验证输入的数量是否是包装率的倍数
        /// </summary>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        private bool CheckPackageRatio(IList<t_pm_sheet_detail> details, ref string err)
        {
            // Only the first offending line is reported. With real_qty 10 and package_ratio 4, 10
            // % 4 = 2 and the line is rejected; real_qty 12 gives 0 and passes. Lines with
            // package_ratio 1 are skipped.
            var tmpDetail = details.FirstOrDefault(p => p.real_qty % p.package_ratio != 0 && p.package_ratio != 1);
            if (tmpDetail != null)
            {
                err = "保存失败，商品" + tmpDetail.item_no + "的数量【" + tmpDetail.real_qty
                    + "】不是其包装率【" + tmpDetail.package_ratio + "】的倍数！";
                return false;
            }
            return true;
        }

        /// <summary>
        /// 判断是否验证输入的商品代码是否正确
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <param name="focus"></param>
        /// <returns></returns>
        private bool IsHaveInvalidItemNo(t_pm_sheet_master master, IList<t_pm_sheet_detail> details,
            ref string err, FocusHelper focus = null)
        {
            //按到货分店校验商品
            if (CheckValidateItemNo(master.d_branch_no, details, ref err, focus))
            {
                // err is passed through so CheckValidateItemNo can supply the message. A true
                // result against d_branch_no ends the check without trying branch_flag.
                return true;
            }

            //按分店标识校验商品
            if (CheckValidateItemNo(master.branch_flag, details, ref err, focus))
            {
                // branch_flag is tried only when the d_branch_no check returned false.
                return true;
            }

            // False, meaning no invalid item, only when both calls return false.
            return false;
        }

        /// <summary>
        /// 成分商品信息
        /// </summary>
        private class PODetailInfo
        {
            /// <summary>
            /// 明细的基本信息
            /// </summary>
            public t_bd_item_info combsplit { get; set; }

            /// <summary>
            /// 门店的销售标记
            /// </summary>
            public string sale_flag { get; set; }

            /// <summary>
            /// 明细的数据量
            /// </summary>
            public decimal item_qty { get; set; }
        }
    }
}
