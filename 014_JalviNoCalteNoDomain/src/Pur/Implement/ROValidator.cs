/*
 * Validates purchase-return sheets (a master row plus detail lines) before new save, update save,
 * approve and batch detail input, and reports the first failure as a message through the ref err
 * string. Each four-argument override creates an empty DetailErrors and delegates to the
 * five-argument overload. Those overloads run a fixed chain of checks that stops at the first
 * false: voucher checks from PIValidator, the base validator, master fields, supplier consistency,
 * return-by-receipt batch and quantity limits, package multiples and stock checks. Several steps
 * only run when the matching POSetting switch is on. Lookups go through the repository _rep and
 * the service fields created with each instance.
 */
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.PublicComponent;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;

namespace JalviNo.CalteNo.Domain.Pur.Implement
{
    public partial class ROValidator
        : BaseBusinessValidator<t_pm_sheet_master, t_pm_sheet_detail>
        , IROValidator
    {
        /// <summary>
        /// Each validator instance builds its own service objects. Supplier, operator and branch
        /// lookups in the private Check methods go through these. _poSetSrv supplies the purchase
        /// settings that switch whole validation steps on or off.
        /// </summary>
        private ISupplyService _supSrv = new SupplyService();
        private Admin.Contract.IOperService _operSrv = new Admin.Implement.OperService();
        private Bas.Contract.IBranchService _branchSrv = new Bas.Implement.BranchService();
        private IPOSetting _poSetSrv = new POSetting();

        /// <summary>
        /// Borrowed validators. _povalid supplies ValidJiaMengBranch, and piValid supplies the
        /// voucher number and voucher state checks that start each save or approve chain.
        /// </summary>
        private POValidator _povalid = new POValidator();
        private PIValidator piValid = new PIValidator();

        #region Override Members Implement

        public override bool ValidateBeforeNewSave(
            t_pm_sheet_master master,
            IList<t_pm_sheet_detail> details,
            ref string err,
            FocusHelper focus)
        {

            // The DetailErrors created here is not kept, so callers of this overload only get the
            // err text and none of the per-line errors.
            return ValidateBeforeNewSave(master, details, ref err, focus, new DetailErrors());
        }

        public override bool ValidateBeforeUpdateSave(
            t_pm_sheet_master master,
            IList<t_pm_sheet_detail> details,
            IList<t_pm_sheet_detail> addedDetails,
            IList<t_pm_sheet_detail> updatedDetails,
            IList<t_pm_sheet_detail> deletedDetails,
            ref string err,
            FocusHelper focus)
        {
            return ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus, new DetailErrors());
        }

        public override bool ValidateBeforeApprove(
            t_pm_sheet_master master,
            IList<t_pm_sheet_detail> details,
            ref string err,
            FocusHelper focus)
        {
            return ValidateBeforeApprove(master, details, ref err, focus, new DetailErrors());
        }

        /// <summary>
        /// The checks run in this order for a new sheet, and each one returns false at once,
        /// leaving err as the failing check set it. Later checks can therefore assume that the
        /// supplier, branch and voucher have already passed.
        /// </summary>
        public override bool ValidateBeforeNewSave(t_pm_sheet_master master, IList<t_pm_sheet_detail> details, ref string err, FocusHelper focus, DetailErrors detailErrors)
        {
            if (!piValid.ValidateVoucherNo(master, ref err))
            {
                return false;//验证进/退/调
            }

            if (!base.ValidateBeforeNewSave(
                master,
                details,
                ref err,
                focus
                ))
            {
                return false;
            }

            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            // Because of the short-circuit &&, the main-supplier comparison only queries the
            // database when the UseMainSupply setting is on.
            if (_poSetSrv.UseMainSupply() && !ValidateMainSupply(master, details, ref err))
            {
                return false;
            }

            if (!_povalid.ValidJiaMengBranch(master, ref err))
            {
                return false;
            }

            // The barcode and quantity comparisons against the source receipt both depend on the
            // ReturnBySheet setting. Both fail when voucher_no is blank, so with this setting on a
            // return must reference a receipt.
            if (_poSetSrv.ReturnBySheet())
            {
                if (!ValidateItemBarcode(master, details, ref err))
                {
                    return false;
                }

                if (!ValidateItemQty(master, details, ref err))
                {
                    return false;
                }
            }

            // When ReturnBySheetOnlyOne is on, no other sheet may reference the same voucher.
            if (_poSetSrv.ReturnBySheetOnlyOne() && !ValidateSheetOnly(master, ref err))
            {
                return false;
            }

            //检验数量倍数
            if (!CheckPackageRatio(details, ref err))
            {
                return false;
            }

            // Passing false marks this as a save rather than an approval. The approve path passes
            // true.
            if (!ValidateWhenStockZero(false, master, details, ref err, detailErrors))
            {
                return false;
            }
            return true;
        }

        private bool CheckPackageRatio(IList<t_pm_sheet_detail> details, ref string err)
        {
            // Only the first offending line is reported. Lines with a package ratio of 1 are
            // exempt. For example, real_qty 10 with package_ratio 4 leaves a remainder of 2 and
            // fails, while real_qty 8 passes.
            var detail = details.FirstOrDefault(p => p.real_qty % p.package_ratio != 0 && p.package_ratio != 1);
            if (detail != null)
            {
                err = string.Format("保存失败，商品{0}的数量【{1}】不是其包装率【{2}】的倍数！", detail.item_no, detail.real_qty, detail.package_ratio);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs the same sequence as the new-save overload. The only difference is that the base
        /// check also receives the added, updated and deleted detail lists.
        /// </summary>
        public override bool ValidateBeforeUpdateSave(t_pm_sheet_master master, IList<t_pm_sheet_detail> details, IList<t_pm_sheet_detail> addedDetails, IList<t_pm_sheet_detail> updatedDetails, IList<t_pm_sheet_detail> deletedDetails, ref string err, FocusHelper focus, DetailErrors detailErrors)
        {
            if (!piValid.ValidateVoucherNo(master, ref err))
            {
                return false;
            }
            if (!base.ValidateBeforeUpdateSave(
                master,
                details,
                addedDetails,
                updatedDetails,
                deletedDetails,
                ref err,
                focus
                ))
            {
                return false;
            }

            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            if (_poSetSrv.UseMainSupply() && !ValidateMainSupply(master, details, ref err))
            {
                return false;
            }

            if (!_povalid.ValidJiaMengBranch(master, ref err))
            {
                return false;
            }

            if (_poSetSrv.ReturnBySheet())
            {
                if (!ValidateItemBarcode(master, details, ref err))
                {
                    return false;
                }

                if (!ValidateItemQty(master, details, ref err))
                {
                    return false;
                }
            }

            if (_poSetSrv.ReturnBySheetOnlyOne() && !ValidateSheetOnly(master, ref err))
            {
                return false;
            }

            //检验数量倍数
            if (!CheckPackageRatio(details, ref err))
            {
                return false;
            }

            if (!ValidateWhenStockZero(false, master, details, ref err, detailErrors))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Approval uses a different chain. The voucher state is checked instead of the voucher
        /// number, bundle components are checked, and the branch, single-reference and
        /// package-ratio checks are skipped. The base approve check runs last, so its result is
        /// returned only when every earlier check has passed.
        /// </summary>
        public override bool ValidateBeforeApprove(t_pm_sheet_master master, IList<t_pm_sheet_detail> details, ref string err, FocusHelper focus, DetailErrors detailErrors)
        {
            if (!piValid.ValidateVoucherSheetState(master, ref err))
            {
                return false;//验证进/退/调
            }
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            if (_poSetSrv.UseMainSupply() && !ValidateMainSupply(master, details, ref err))
            {
                return false;
            }

            if (!ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }
            if (_poSetSrv.ReturnBySheet())
            {
                if (!ValidateItemBarcode(master, details, ref err))
                {
                    return false;
                }

                if (!ValidateItemQty(master, details, ref err))
                {
                    return false;
                }
            }

            if (!ValidateWhenStockZero(true, master, details, ref err, detailErrors))
            {
                return false;
            }

            var baseRes = base.ValidateBeforeApprove(
                master,
                details,
                ref err,
                focus
                );

            return baseRes;
        }

        /// <summary>
        /// 检测单据商品数量是否超量
        /// </summary>
        /// <param name="master">单据</param>
        /// <param name="details">单据明细</param>
        /// <param name="err">错误信息</param>
        /// <returns></returns>
        private bool ValidateItemQty(t_pm_sheet_master master, IList<t_pm_sheet_detail> details, ref string err)
        {
            // The trimmed voucher number identifies the receipt being returned against. An empty
            // value goes to the else branch and fails.
            string voucherNo = master.voucher_no.Trim();

            if (!string.IsNullOrEmpty(voucherNo))
            {
                // Loads the item number and received quantity of every line on the referenced
                // receipt.
                var list_received = this._rep.t_pm_sheet_detail.Where(d => d.sheet_no == voucherNo).Select(d => new { d.item_no, d.real_qty }).ToList();//左侧收货单

                List<BaseBusinessDetail> list_sub = null;

                //只能根据收货单sheet_no关联查出退货单 再去关联退货明细  以免左侧多个同样退货单

                var list_sub_groupby = this._rep.t_pm_sheet_master.Join(this._rep.t_pm_sheet_detail, m => m.sheet_no, d => d.sheet_no, (m, d) => new { m, d }).Where(x => x.m.voucher_no == voucherNo && x.m.sheet_no != master.sheet_no && x.m.approve_flag == "1").GroupBy(x => x.d.item_no, x => x.d).Select(g => new { item_no = g.Key, real_qty = g.Sum(x => x.real_qty) ?? 0 }).ToList();//左侧退货单

                // The grouped query sums quantities from other approved sheets that reference the
                // same voucher, excluding this sheet, per item. When there are none, the remaining
                // quantity equals the received quantity.
                if (list_sub_groupby.Count == 0)
                {
                    list_sub = list_received.Select(x => new BaseBusinessDetail { item_no = x.item_no, real_qty = x.real_qty }).ToList();
                }
                else
                {
                    // Left join of receipt lines with the returned totals. For example, a receipt
                    // line of 10 with 4 already returned leaves 6, and an item with no earlier
                    // return keeps 10. Each receipt line is compared separately.
                    list_sub = list_received.GroupJoin(list_sub_groupby, p => p.item_no, r => r.item_no, (p, rs) => new { p, rs }).SelectMany(a => a.rs.DefaultIfEmpty(), (a, r) => new BaseBusinessDetail { item_no = a.p.item_no, real_qty = r == null ? a.p.real_qty : a.p.real_qty - r.real_qty }).ToList();
                }

                StringBuilder sb = new StringBuilder();

                if (list_sub != null)
                {
                    foreach (var item in list_sub)
                    {
                        // Only the first detail line with the item is compared. Returning 7
                        // against a remaining 6 adds that item to the message.
                        var f1 = details.FirstOrDefault(x => x.item_no == item.item_no);
                        if (f1 != null)
                        {
                            if (f1.real_qty > item.real_qty)
                            {
                                sb.Append(string.Format("商品[{0}]", item.item_no));
                                sb.Append("\r\n");
                            }
                        }
                    }
                }

                // The collected item list is wrapped with a leading explanation and a trailing
                // reference to the receipt number, so all over-quantity items appear in one
                // message.
                if (sb.Length > 0)
                {
                    sb.Insert(0, "【采购设置】中启用按收货单退货，检测到");
                    sb.Append(string.Format("大于收货单[{0}]的数量，请处理！", voucherNo.Trim()));
                    err = sb.ToString();
                    return false;
                }

                return true;
            }
            else
            {
                err = "无法获取原单号！";
                return false;
            }
        }

        /// <summary>
        /// 检测单据商品和条码信息
        /// </summary>
        /// <param name="master">单据</param>
        /// <param name="details">单据明细</param>
        /// <param name="err">错误信息</param>
        /// <returns></returns>
        protected virtual bool ValidateItemBarcode(t_pm_sheet_master master, IList<t_pm_sheet_detail> details, ref string err)
        {
            // Same voucher precondition as ValidateItemQty. Subclasses may override this method.
            string voucherNo = master.voucher_no.Trim();
            if (!string.IsNullOrEmpty(voucherNo))
            {
                StringBuilder sb = new StringBuilder();
                var itemNos = details.Select(c => c.item_no);
                // Only detail items whose item info has stock_type "P" take part. According to the
                // existing note, these are the batch-managed items. If there are none, the check
                // passes immediately.
                var barcodeItemNos = _rep.t_bd_item_info.Where(d => d.stock_type == "P" && itemNos.Contains(d.item_no)).Select(d => d.item_no).ToList();
                if (barcodeItemNos == null || barcodeItemNos.Count == 0)
                {
                    //参与批次管理商品数量为0直接通过
                    return true;
                }
                // The receipt lines for those items are fetched in a single query and then matched
                // in memory.
                List<t_pm_sheet_detail> pmDetails = details.Where(c => barcodeItemNos.Contains(c.item_no)).ToList();
                var batchItemNos = pmDetails.Select(c => c.item_no);
                var lst = _rep.t_pm_sheet_detail.Where(t => t.sheet_no == voucherNo && batchItemNos.Contains(t.item_no)).Select(t => new { t.item_no, t.item_barcode }).ToList();
                // If the receipt holds none of the batch items at all, the check fails with a
                // general mismatch message instead of a per-item list.
                if (lst == null || lst.Count == 0)
                {
                    err = string.Format("【采购设置】中启用按收货单退货，检测到与收货单[{0}]的批次信息不一致，请处理！", voucherNo.Trim());
                    return false;
                }
                foreach (var item in pmDetails)
                {
                    // A return line matches only when the receipt has the same item with an
                    // identical barcode. The comparison uses the barcodes as stored, and the trim
                    // is applied only in the message.
                    var lst2 = lst.FindAll(c => (c.item_no == item.item_no && c.item_barcode == item.item_barcode));
                    if (lst2 == null || lst2.Count == 0)
                    {
                        sb.Append(string.Format("商品[{0}]", item.item_no));
                        if (!string.IsNullOrEmpty(item.item_barcode))
                        {
                            sb.Append(string.Format("批次[{0}]", item.item_barcode.Trim()));
                        }
                        sb.Append("\r\n");
                    }
                }

                if (sb.Length > 0)
                {
                    sb.Insert(0, "【采购设置】中启用按收货单退货，检测到");
                    sb.Append(string.Format("与收货单[{0}]的批次信息不一致，请处理！", voucherNo.Trim()));
                    err = sb.ToString();
                    return false;
                }

                return true;
            }
            else
            {
                err = "无法获取原单号！";
                return false;
            }
        }

        #endregion Override Members Implement

        /// <summary>
        /// Unlike the save chain, this runs every master check and joins all messages, one per
        /// line. errMgs is reused, and each failing check overwrites it before it is appended.
        /// pay_date must have a value, because .Value is read on both branches.
        /// </summary>
        public override bool ValidateMaster(t_pm_sheet_master model, ref string msg)
        {
            StringBuilder sb = new StringBuilder();
            string errMgs = "";
            if (!CheckSupply(model.supcust_no, ref errMgs))
            {
                sb.AppendLine(errMgs);
            }
            if (!CheckStock(model.branch_no, ref errMgs))
            {
                sb.AppendLine(errMgs);
            }
            if (!CheckOrderMan(model.order_man, ref errMgs))
            {
                sb.AppendLine(errMgs);
            }
            // An approved sheet uses the approval rule, which can allow a past pay date. Any other
            // state requires a date no earlier than today.
            if (model.approve_flag == ApproveFlag.Approved)
            {
                if (!CheckPayDateByApprove(model.pay_date.Value, ref errMgs))
                {
                    sb.AppendLine(errMgs);
                }
            }
            else
            {
                if (!CheckPayDate(model.pay_date.Value, ref errMgs))
                {
                    sb.AppendLine(errMgs);
                }
            }
            if (sb.Length > 0)
            {
                msg = sb.ToString();
                return false;
            }
            return true;
        }

        /// <summary>
        /// A missing supplyNo or branchNo key becomes an empty string, which then fails CheckSupply
        /// or CheckStock with the "number is empty" message. The base check runs before either
        /// lookup.
        /// </summary>
        public override bool ValidateBeforeBatchInputDetails(Dictionary<string, dynamic> param, ref string err)
        {
            string supplyNo = param.ContainsKey("supplyNo") ? param["supplyNo"] : "";
            string branchNo = param.ContainsKey("branchNo") ? param["branchNo"] : "";
            if (!base.ValidateBeforeBatchInputDetails(param, ref err))
            {
                return false;
            }
            if (!CheckSupply(supplyNo, ref err))
            {
                return false;
            }
            if (!CheckStock(branchNo, ref err))
            {
                return false;
            }
            return true;
        }

        ///<summary>
        ///判断监测供应商是否存在（一般初始化时使用）
        ///</summary>
        private bool CheckSupply(string supplyNo, ref string msg)
        {
            // A null, empty or blank number gets the message.
            if (string.IsNullOrEmpty(supplyNo?.Trim()))
            {
                msg = "供应商编号为空!";
                return false;
            }
            // The trimmed number is looked up. A supplier must exist, must not be a joint-venture
            // supplier and must not be frozen, and these are checked in that order.
            var supply = this._supSrv.GetSupply(supplyNo.Trim());
            if (supply == null)
            {
                msg = string.Format("供应商[{0}]不存在!", supplyNo.Trim());
                return false;
            }
            if (this._supSrv.CheckIsJointVenture(supply))
            {
                msg = string.Format("供应商[{0}]属于联营类型，禁止发生采购业务！", supplyNo.Trim());
                return false;
            }
            if (this._supSrv.CheckIsFrozenBussiness(supply))
            {
                msg = string.Format("供应商[{0}]已被冻结业务，禁止发生任何业务！", supplyNo.Trim());
                return false;
            }
            return true;
        }

        ///<summary>
        ///判断监测仓库是否存在（一般初始化时使用）
        ///</summary>
        private bool CheckStock(string stockNo, ref string msg)
        {
            // Blank branch numbers fail before any lookup. A closed branch or sample branch fails
            // next, and the permission checks follow.
            if (string.IsNullOrEmpty(stockNo?.Trim()))
            {
                msg = "仓库编号为空!";
                return false;
            }
            var branch = this._branchSrv.GetBranch(stockNo.Trim());
            if (branch == null)
            {
                msg = string.Format("仓库【{0}】不存在!", stockNo.Trim());
                return false;
            }
            if (this._branchSrv.CheckIsClose(branch))
            {
                msg = string.Format("仓库【{0}】已关闭，禁止发生业务!", branch.branch_no);
                return false;
            }
            if (this._branchSrv.CheckIsSampleBranch(branch))
            {
                msg = string.Format("仓库【{0}】是试用品仓库，禁止发生业务!", branch.branch_no);
                return false;
            }

            //check login branch is allow buyer in by branch
            string loginBranchNo = GlobalContext.Gvar.LoginBranchNo;
            var isAreaOper = GlobalContext.Gvar.IsAreaOper;
            var cBranchAearNo = GlobalContext.Gvar.CBranchAearNo;
            var in_outByCenter = _poSetSrv.BranchInOutByCenter();
            // The league exception applies only when the global league flag is set and the branch
            // header is "0000". In that case, a branch row with the stock's prefix whose header
            // equals the login prefix must also exist.
            bool IsBranchLeague = GlobalContext.Gvar.IsBranchLeague && GlobalContext.Gvar.BranchHeader == "0000";
            if (IsBranchLeague)
            {
                IsBranchLeague = this._rep.t_bd_branch_info.Any(t => t.branch_no == stockNo.Substring(0, 4) && t.branch_header == loginBranchNo.Substring(0, 4));
            }

            // Area operators are limited by class number. The branch class number must start with
            // the area number, so with area "01", class "0103" passes and "0201" fails.
            if (isAreaOper && !string.IsNullOrEmpty(cBranchAearNo))
            {
                if (branch.branch_clsno.Trim().Length < cBranchAearNo.Trim().Length || branch.branch_clsno.Trim().Substring(0, cBranchAearNo.Trim().Length) != cBranchAearNo.Trim())
                {
                    msg = string.Format("仓库【{0}】不存在或没有权限！", stockNo);
                    return false;
                }
            }
            else
            {
                // A head-office login with centralised stock in and out skips this check entirely.
                // Any other login needs the stock number to start with its own four-character
                // prefix, or needs the league exception. For example, login "0102…" may use stock
                // "0102A".
                if (loginBranchNo.Substring(0, 4) != "0000" || !in_outByCenter)//不是总部登录，或者不是集中出入库
                {
                    if (!stockNo.StartsWith(loginBranchNo.Substring(0, 4)) && !IsBranchLeague)
                    {
                        msg = string.Format("仓库【{0}】不存在或没有权限！", stockNo);
                        return false;
                    }
                }
            }

            return true;
        }

        ///<summary>
        ///判断监测采购人员是否存在（一般初始化时使用）
        ///</summary>
        private bool CheckOrderMan(string manNo, ref string msg)
        {
            // A blank order man is accepted. A non-blank one must exist and must not be blocked.
            if (string.IsNullOrEmpty(manNo?.Trim()))
            {
                //采购员可以为空
                return true;
            }
            var man = this._operSrv.GetOperator(manNo.Trim());
            if (man == null)
            {
                msg = string.Format("采购员【{0}】不存在!", manNo.Trim());
                return false;
            }
            if (this._operSrv.CheckIsBlockUp(man))
            {
                msg = string.Format("采购员【{0}】已停用！", manNo.Trim());
                return false;
            }
            return true;
        }

        ///<summary>
        ///判断付款日期
        ///</summary>
        private bool CheckPayDate(DateTime date, ref string msg)
        {
            // Only dates are compared, not times, so today passes and yesterday fails.
            DateTime payDate = date.Date;
            if (payDate.CompareTo(DateTime.Now.Date) < 0)
            {
                msg = "付款日期不能早于当前日期！";
                return false;
            }
            return true;
        }

        ///<summary>
        ///判断付款日期，单据审核时
        ///</summary>
        private bool CheckPayDateByApprove(DateTime date, ref string msg)
        {
            bool isAdjust = false;//是否允许调整当期日期 如果为false则不允许反审核时修改该日期
            // Reads the first project-master row whose sheet_id is "RO". With no row, or with
            // is_audited other than "1", the past-date rule is still enforced.
            var projectMaster = _rep.t_au_project_master.Where(c => c.sheet_id == "RO").Select(c => new { c.is_audited }).FirstOrDefault();
            if (projectMaster != null)
            {
                isAdjust = projectMaster.is_audited == "1";//审核时允许反审核则允许调整
            }
            if (!isAdjust)
            {
                DateTime payDate = date.Date;
                if (payDate.CompareTo(DateTime.Now.Date) < 0)
                {
                    msg = "付款日期不能早于当前日期！";
                    return false;
                }
            }
            return true;
        }

        ///<summary>
        ///判断监测商品是否是捆绑商品
        ///</summary>
        internal bool ValidateForCombineSta(t_pm_sheet_master master, IList<t_pm_sheet_detail> details, ref string err)
        {
            // Runs only on approve. Among the detail items, those whose item info has combine_sta
            // "1" are treated as bundles, as the note on this method says, and each must have
            // valid component items.
            var itemNos = details.Select(c => c.item_no).ToList();

            var combSet = this._rep.t_bd_item_info.Where(r => itemNos.Contains(r.item_no)).Where(i => i.combine_sta == "1").Select(i => new { i.item_no });
            var combList = combSet.ToList();//获取捆绑商品集合
            if (combList != null && combList.Count() > 0)
            {
                var useMain = _poSetSrv.UseMainSupply();
                foreach (var item in combList)
                {
                    // Inner join of component rows with the component's item info. sale_flag is
                    // taken from the branch price row for that component at the sheet branch's
                    // four-character prefix. A bundle without component rows produces an empty
                    // list and falls to the else branch.
                    var info = this._rep.t_bd_item_combsplit.Join(this._rep.t_bd_item_info, c => c.item_no, i => i.item_no, (c, i) => new { c, i }).Where(x => x.c.comb_item_no == item.item_no).Select(x => new PODetailInfo { combsplit = x.i, item_qty = x.c.item_qty == null ? 0 : (decimal)x.c.item_qty, sale_flag = this._rep.t_pc_branch_price.Where(b => ((b.item_no == x.i.item_no) && (b.branch_no == master.branch_no.Substring(0, 4)))).Select(b => b.sale_flag).FirstOrDefault() });
                    var list = info.ToList();
                    if (list != null && list.Count > 0)
                    {
                        for (int i = 0; i < list.Count; i++)
                        {
                            // Components are checked in order: the quantity (where null is read as
                            // 0) must not be 0, status must be "1", item_stock must be "1", and,
                            // when UseMainSupply is on, the main supplier must equal the sheet
                            // supplier. The first failing component ends the whole validation.
                            if (list[i].item_qty == 0)
                            {
                                err = string.IsNullOrEmpty(list[i].combsplit.item_no) ? string.Format("存在捆绑商品【{0}】未定义成分商品！", item.item_no) : string.Format("捆绑商品【{0}】的成分商品【{1}】数量不能为0！", item.item_no, list[i].combsplit.item_no);
                                return false;
                            }
                            else if (!list[i].combsplit.status.Equals("1"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]不允许采购!", item.item_no, list[i].combsplit.item_no);
                                return false;
                            }
                            else if (!list[i].combsplit.item_stock.Equals("1"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]不管理库存!", item.item_no, list[i].combsplit.item_no);
                                return false;
                            }
                            else if (useMain && !string.Equals(list[i].combsplit.main_supcust, master.supcust_no.Trim()))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]的主供应商与选择的供应商不一致!", item.item_no, list[i].combsplit.item_no);
                                return false;
                            }

                            // A head-office branch ("0000" prefix) uses the item-level sale flag,
                            // while other branches use the branch price flag, and a missing flag
                            // counts as "0". Flag "3" (stop-purchase) and flag "2" (obsolete) are
                            // rejected.
                            string flag = "0";
                            if (master.branch_no.Substring(0, 4) == "0000")
                            {
                                flag = list[i].combsplit.sale_flag;
                            }
                            else
                            {
                                flag = list[i].sale_flag == null ? "0" : list[i].sale_flag;
                            }
                            if (flag.Equals("3"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]是停购商品!", item.item_no, list[i].combsplit.item_no);
                                return false;
                            }
                            if (flag.Equals("2"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]是淘汰商品!", item.item_no, list[i].combsplit.item_no);
                                return false;
                            }
                        }
                    }
                    else
                    {
                        err = string.Format("商品[{0}]是捆绑商品,需要定义成分商品!", item.item_no);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Projection holder for one component row, carrying its item info, its quantity and its
        /// branch sale flag.
        /// </summary>
        private class PODetailInfo
        {
            public t_bd_item_info combsplit;
            public string sale_flag;
            public decimal item_qty;
        }

        ///<summary>
        ///判断监测商品的总供应商和选择的供应商是否一致
        ///</summary>
        private bool ValidateMainSupply(t_pm_sheet_master master, IList<t_pm_sheet_detail> details, ref string err)
        {
            // The branch's four-character prefix selects the branch info. A branch with trade_type
            // "1", or with a header other than "0000", is checked against its self-purchase
            // supplier instead of the item's main supplier.
            var branchinfo = this._branchSrv.GetBranchInfo(master.branch_no.Substring(0, 4));
            var itemNos = details.Select(c => c.item_no).ToList();

            if (branchinfo.trade_type == "1" || branchinfo.branch_header != "0000")//当登录门店或配送中心自采时
            {
                // Joins active ("1") self-purchase items of this branch with branch prices on
                // branch and item. The supplier comes from the price row.
                var se = this._rep.t_bd_item_self.Join(this._rep.t_pc_branch_price, its => new { branch_no = its.branch_no, item_no = its.item_no }, ibs => new { branch_no = ibs.branch_no, item_no = ibs.item_no }, (its, ibs) => new { its, ibs }).Where(x => (x.its.status == "1" && x.its.branch_no == master.branch_no.Substring(0, 4))).Select(x => x.ibs);
                var list = se.Where(e => itemNos.Contains(e.item_no)).Select(e => new { itemNo = e.item_no, supply = e.supcust_no }).ToList();
                // A null supplier is compared as an empty string. Both sides are trimmed, so a
                // blank price supplier always mismatches a real supplier number.
                var ex = list.Where(e => (e.supply ?? "").Trim() != master.supcust_no.Trim()).ToList();
                if (ex != null && ex.Count() > 0)
                {
                    // Only the first mismatching item and the total count appear in the message.
                    // For example, 3 mismatches give "【A……】等3个".
                    err = string.Format("【{0}……】等{1}个商品的自采供应商与选择的供应商不一致!", ex.First().itemNo, ex.Count());
                    return false;
                }
            }
            else
            {
                // Items whose main supplier has no supplier row flagged "S" drop out of the inner
                // join and are not reported. Every remaining item with a different main supplier
                // is listed, comma-separated.
                var se = this._rep.t_bd_item_info.Where(r => itemNos.Contains(r.item_no)).Join(this._rep.t_bd_supcust_info, i => i.main_supcust, s => s.supcust_no, (i, s) => new { i, s }).Where(arg => (((arg.s.supcust_flag == "S") && (arg.s.supcust_no != master.supcust_no.Trim()))));
                var list = se.Select(r => new { itemNo = r.i.item_no }).ToList();
                if (list != null && list.Count > 0)
                {
                    string str = "";
                    foreach (var item in list)
                    {
                        str = str + item.itemNo + ",";
                    }
                    err = string.Format("商品[{0}]的主供应商与选择的供应商不一致!", str.Trim(new char[] { ',' }));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 采购退货(商品)是否受单据引入的影响
        /// 参数项【单独采购退货"厂家送货出库"单】
        ///     False：不能引入厂家送货出库单；
        ///     True：只能引入一张厂家送货出库单；
        /// </summary>
        /// <param name="master">采购退货单</param>
        public bool ValidateSheetOnly(t_pm_sheet_master master, ref string err)
        {
            // Any other master row carrying the same voucher number blocks this sheet, whatever
            // its approval state. A blank voucher passes.
            if (!string.IsNullOrEmpty(master.voucher_no))
            {
                var item = _rep.t_pm_sheet_master.Where(i => i.sheet_no != master.sheet_no && i.voucher_no.Equals(master.voucher_no)).Select(i => new { i.sheet_no }).FirstOrDefault();
                if (item != null)
                {
                    // The first two characters of the voucher choose the label. "DI" is named as a
                    // direct-transfer receipt and anything else as a receiving sheet. The label is
                    // appended to whatever err already holds.
                    var sheetTypeName = master.voucher_no.Substring(0, 2);
                    if (sheetTypeName == "DI")
                    {
                        err += "直调入库单";
                    }
                    else
                    {
                        err += "收货单";
                    }
                    err += ("[" + master.voucher_no + "]已被其他采购退货单[" + item.sheet_no + "]引入！");
                    return false;
                }
            }
            return true;
        }
    }
}
