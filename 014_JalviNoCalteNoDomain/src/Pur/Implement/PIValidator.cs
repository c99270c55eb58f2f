/*
 * Validates purchase receipt sheets (a master row plus detail lines) before a new save, an update
 * save, approval, and batch detail input. Each entry point runs its checks in a fixed order and
 * stops at the first failure, leaving that check's message in err; the base-class validation runs
 * only after every local check passes. The checks combine supplier, branch, operator and price
 * services, purchase settings from POSetting, and direct queries through _rep. ValidateMaster is
 * the exception: it collects several problems into one multi-line message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.PublicComponent;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Domain.Common.Contract;

namespace JalviNo.CalteNo.Domain.Pur.Implement
{
    /// <summary>
    /// 采购收货单验证服务。
    /// </summary>
    public partial class PIValidator : BaseBusinessValidator<t_pm_sheet_master, t_pm_sheet_detail>, IPIValidator
    {
        /// <summary>
        /// Each PIValidator instance creates its own collaborating services with new. The POSetting
        /// instance is queried on every call, so a changed purchase setting applies from the next
        /// validation.
        /// </summary>
        private ISupplyService _supSrv = new SupplyService();
        private JalviNo.CalteNo.Domain.Admin.Contract.IOperService _operSrv = new JalviNo.CalteNo.Domain.Admin.Implement.OperService();
        private JalviNo.CalteNo.Domain.Bas.Contract.IBranchService _branchSrv = new global::JalviNo.CalteNo.Domain.Bas.Implement.BranchService();
        private IPOSetting _poSetSrv = new POSetting();
        private IPriceService _priceSrv = new global::JalviNo.CalteNo.Domain.Common.Implement.PriceService();
        /// <summary>
        /// Used only for its franchise-branch check, ValidJiaMengBranch, during new and update
        /// saves.
        /// </summary>
        private POValidator _povalid=new POValidator();
        #region 覆盖父类方法

        /// <summary>
        /// The supplier-match check runs only when the UseMainSupply purchase setting is on. The
        /// voucher-reference check runs first, so a source document already pulled into another
        /// pending sheet is reported before any master problems.
        /// </summary>
        public override bool ValidateBeforeNewSave(t_pm_sheet_master master, IList<t_pm_sheet_detail> details, ref string err, FocusHelper focus)
        {
            if (!ValidateVoucherNo(master, ref err))
            {
                return false;
            }

            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            if (_poSetSrv.UseMainSupply())
            {
                if (!ValidateMainSupply(master, details, ref err))
                {
                    return false;
                }
            }

            //库存管理验证
            if (!ValidateItemStock(details, ref err))
            {
                return false;
            }

            //加盟门店验证
            if (!_povalid.ValidJiaMengBranch(master, ref err))
            {
                return false;
            }

            //验证捆绑组件是否符合要求
            if (!ValidateForCombineSta(master, details, ref err))
            { 
                return false;
            }
            //检查单位数量是否为包装率的倍数
            if (!CheckPackageRatio(details, ref err))
            {
                return false;
            }

            //检查进价设置
            if (!CheckPri(master, details, ref err))
            {
                return false;
            }

            return base.ValidateBeforeNewSave(master, details, ref err, focus);
        }

        //检查单位数量是否为包装率的倍数
        private bool CheckPackageRatio(IList<t_pm_sheet_detail> details, ref string err)
        {
            // Finds the first line whose real quantity is not a whole multiple of its package
            // ratio; lines with ratio 1 are exempt. Example: real_qty 25 with package_ratio 12
            // leaves remainder 1, so the line fails, while 24 passes. Only the first offending
            // line is named.
            var d = details.FirstOrDefault(p => p.real_qty % p.package_ratio != 0 && p.package_ratio != 1);
            if (d != null)
            {
                err = "保存失败，商品" + d.item_no + "的数量【" + d.real_qty + "】不是其包装率【" + d.package_ratio + "】的倍数！";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Compares each line's valid_price with the archived purchase price for the sheet's
        /// supplier and branch, with the branch average cost, or with both, depending on two
        /// purchase settings. When both settings are off, no price lookups are made and the check
        /// passes.
        /// </summary>
        private bool CheckPri(t_pm_sheet_master master, IList<t_pm_sheet_detail> details, ref string err)
        {
            //不允许单价高于档案进价
            bool noallowInp = _poSetSrv.NoallowInp();
            //不允许单价高于成本价
            bool noallowCost = _poSetSrv.NoallowCost();
            if (noallowInp || noallowCost)
            {
                List<string> itemNos = details.Select(p => p.item_no).ToList();
                //获取档案进价
                var pridefine = _priceSrv.GetValidPriceList(itemNos, master.supcust_no, master.branch_no);
                //获取成本
                var avgcst = _priceSrv.GetAvgCost(itemNos, master.branch_no);

                // The price join is an inner join, so a line with no valid purchase price for this
                // supplier and branch is never compared; a line with no average cost at this
                // branch is left out of the cost check only.
                var prilist = from p in details
                              join i in pridefine on p.item_no equals i.item_no
                              join s in avgcst on p.item_no equals s.item_no into costs
                              from s in costs.DefaultIfEmpty()
                              select new
                              {
                                  item_no = p.item_no,
                                  item_price = i.price,
                                  cost_price = s == null ? (decimal?)null : s.price,
                                  price = p.valid_price,
                              };

                //判断单价是否高于档案进价
                if (noallowInp)
                {
                    // A line fails only when its unit price is strictly above the archived price.
                    // Archived 9.50 with valid_price 10.00 fails; equal prices pass. This check
                    // runs before the cost check, so if both are violated the archived-price
                    // message is the one returned.
                    var aboveInpItem = prilist.FirstOrDefault(p => p.item_price < p.price);
                    if (aboveInpItem != null)
                    {
                        err = "提交失败，商品" + aboveInpItem.item_no + "的单价高于档案进价时不允许做单！";
                        return false;
                    }
                }

                //判断单价是否高于成本价
                if (noallowCost)
                {
                    // Uses the same strict comparison: cost 8.00 with price 8.00 passes, and price
                    // 8.01 fails.
                    var aboveCostItem = prilist.FirstOrDefault(p => p.cost_price < p.price);
                    if (aboveCostItem != null)
                    {
                        err = "提交失败，商品" + aboveCostItem.item_no + "的单价高于成本价时不允许做单！";
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Repeats the new-save sequence against the full current detail list. The added, updated
        /// and deleted lists are only passed through to the base class.
        /// </summary>
        public override bool ValidateBeforeUpdateSave(t_pm_sheet_master master, IList<t_pm_sheet_detail> details, IList<t_pm_sheet_detail> addedDetails, IList<t_pm_sheet_detail> updatedDetails, IList<t_pm_sheet_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            if (!ValidateVoucherNo(master, ref err))
            {
                return false;
            }

            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            if (_poSetSrv.UseMainSupply())
            {
                if (!ValidateMainSupply(master, details, ref err))
                {
                    return false;
                }
            }

            //库存管理验证
            if (!ValidateItemStock(details, ref err))
            {
                return false;
            }

            //加盟门店验证
            if (!_povalid.ValidJiaMengBranch(master, ref err))
            {
                return false;
            }

            //验证捆绑组件是否符合要求
            if (!ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }
            
            //检查单位数量是否为包装率的倍数
            if (!CheckPackageRatio(details, ref err))
            {
                return false;
            }

            //检查进价设置
            if (!CheckPri(master, details, ref err))
            {
                return false;
            }

            return base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
        }

        /// <summary>
        /// Approval uses its own sequence. It checks the referenced sheet's status instead of
        /// duplicate references, adds the zero-price and licence checks, and skips the
        /// franchise-branch and package-ratio checks.
        /// </summary>
        public override bool ValidateBeforeApprove(t_pm_sheet_master master, IList<t_pm_sheet_detail> details, ref string err, FocusHelper focus)
        {
            //验证单据状态
            if (!this.ValidateVoucherSheetState(master, ref err))
            {
                return false;
            }
            // Runs before the master checks, so a disallowed zero price is reported even when the
            // master also has problems.
            if (!ValidatePiZero(details,ref err)) {
                return false;
            }
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            if (_poSetSrv.UseMainSupply())
            {
                if (!ValidateMainSupply(master, details, ref err))
                {
                    return false;
                }
            }

            //库存管理验证
            if (!ValidateItemStock(details, ref err))
            {
                return false;
            }

            //验证捆绑组件是否符合要求
            if (!ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }

            //证照情况检查
            if (!ValidateForLicence(master, details, ref err))
            {
                return false;
            }

            //检查进价设置
            if (!CheckPri(master, details, ref err))
            {
                return false;
            }

            return base.ValidateBeforeApprove(master, details, ref err, focus);
        }

        /// <summary>
        /// Does not stop at the first problem: each failed check appends its message as a new line,
        /// and msg receives them all together. strMsg is shared, but each failing check overwrites
        /// it before it is appended.
        /// </summary>
        public override bool ValidateMaster(t_pm_sheet_master model, ref string msg)
        {
            StringBuilder sb = new StringBuilder();
            string strMsg = "";
            if (!this.CheckSupply(model.supcust_no, ref strMsg))
            {
                sb.AppendLine(strMsg);
            }
            if (!this.CheckStock(model.branch_no, ref strMsg))
            {
                sb.AppendLine(strMsg);
            }
            if (!this.CheckOrderMan(model.order_man, ref strMsg))
            {
                sb.AppendLine(strMsg);
            }
            // Approved sheets use the pay-date rule that the PI audit project can relax; all other
            // sheets must not have a pay date before today. pay_date is nullable and read with
            // .Value, so it must be set on every sheet validated here.
            if (model.approve_flag == ApproveFlag.Approved)
            {
                if (!this.CheckPayDateByApprove(model.pay_date.Value, ref strMsg))
                {
                    sb.AppendLine(strMsg);
                }
            }
            else
            {
                if (!this.CheckPayDate(model.pay_date.Value, ref strMsg))
                {
                    sb.AppendLine(strMsg);
                }
            }
            //检查备注
            if (model != null)
            {
                if (!string.IsNullOrEmpty(model.memo))
                {
                    // The limit applies to the byte count under Encoding.Default rather than the
                    // character count, so multi-byte characters use more of the 400.
                    if (Encoding.Default.GetBytes(model.memo).Length > 400)
                    {
                        sb.AppendLine("备注长度不能大于100");
                    }
                }
            }
            if (sb.Length > 0)
            {
                msg = sb.ToString();
                return false;
            }

            return true;
        }

        public bool ValidateItemStock(IList<t_pm_sheet_detail> details, ref string msg)
        {
            var itemno = details.Select(c => c.item_no);
            StringBuilder sb = new StringBuilder("");
            // Selects the sheet's items that are flagged item_stock "0" and are not combine items
            // (combine_sta "1"). Each match is rejected. Item numbers absent from t_bd_item_info
            // are not reported.
            var items1 = _rep.t_bd_item_info.Where(i => i.item_stock == "0" && i.combine_sta != "1" && itemno.Contains(i.item_no)).Select(i => new { i.item_no}).ToList();
            if (items1 != null && items1.Count > 0)
            {
                // Builds one message naming every match. For example, items A and B give
                // 商品【A】、【B】为非库存管理商品!
                foreach (var item in items1)
                {
                    if (sb.ToString() == "")
                        sb.Append("商品【" + item.item_no + "】");
                    else
                        sb.Append("、【" + item.item_no + "】");
                }
                if (sb.ToString() != "")
                {
                    sb.Append("为非库存管理商品!");
                }
            }

            if (sb.Length > 0)
            {
                msg = sb.ToString();
                return false;
            }

            return true;
        }

        public override bool ValidateBeforeBatchInputDetails(Dictionary<string, dynamic> param, ref string err)
        {
            // A missing key yields an empty string, which makes the supplier or warehouse check
            // below fail with its "empty" message. The base check runs first, and the method stops
            // at the first failure.
            string supplyNo = param.ContainsKey("supplyNo") ? param["supplyNo"] : "";//供应商编号
            string branchNo = param.ContainsKey("branchNo") ? param["branchNo"] : "";//仓库编号

            if (!base.ValidateBeforeBatchInputDetails(param, ref err))
            {
                return false;
            }
            if (!this.CheckSupply(supplyNo, ref err))
            {
                return false;
            }
            if (!this.CheckStock(branchNo, ref err))
            {
                return false;
            }
            return true;

        }

        #region 检查供应商是否允许进行采购业务

        /// <summary>
        /// Runs four checks in order: the number is non-blank after trimming, the supplier exists,
        /// it is not a joint-venture supplier, and it is not frozen. The first failure sets msg.
        /// Lookups and messages use the trimmed number.
        /// </summary>
        private bool CheckSupply(string supplyNo, ref string msg)
        {

            if (string.IsNullOrEmpty(supplyNo?.Trim()))
            {
                msg = "供应商编号为空!";
                return false;
            }
            var supply = _supSrv.GetSupply(supplyNo.Trim());
            if (supply == null)
            {
                msg = string.Format("供应商[{0}]不存在!", supplyNo.Trim());
                return false;
            }
            if (_supSrv.CheckIsJointVenture(supply))
            {
                msg = string.Format("供应商[{0}]属于联营类型，禁止发生采购业务！", supplyNo.Trim());
                return false;
            }
            if (_supSrv.CheckIsFrozenBussiness(supply))
            {
                msg = string.Format("供应商[{0}]已被冻结业务，禁止发生任何业务！", supplyNo.Trim());
                return false;
            }
            return true;
        }

        #endregion

        #region 检查仓库是否允许进行业务

        /// <summary>
        /// After checking that the warehouse exists, is open, and is not a sample warehouse, the
        /// rest of the method limits it to the login's scope.
        /// </summary>
        private bool CheckStock(string stockNo, ref string msg)
        {
            if (string.IsNullOrEmpty(stockNo?.Trim()))
            {
                msg = "仓库编号为空!";
                return false;
            }
            var branch = _branchSrv.GetBranch(stockNo.Trim());
            if (branch == null)
            {
                msg = string.Format("仓库【{0}】不存在!", stockNo.Trim());
                return false;
            }
            if (_branchSrv.CheckIsClose(branch))
            {
                msg = string.Format("仓库【{0}】已关闭，禁止发生业务!", branch.branch_no);
                return false;
            }
            if (_branchSrv.CheckIsSampleBranch(branch))
            {
                msg = string.Format("仓库【{0}】是试用品仓库，禁止发生业务!", branch.branch_no);
                return false;
            }
            var loginBranchNo = GlobalContext.Gvar.LoginBranchNo;
            var isAreaOperator = GlobalContext.Gvar.IsAreaOper;
            var loginAreaNo = GlobalContext.Gvar.CBranchAearNo;
            var isCenterIO = _poSetSrv.BranchInOutByCenter();
            // The franchise allowance applies only when the login branch is a league branch with
            // header "0000". It then also requires a branch numbered with the warehouse's first
            // four characters whose header equals the login branch's first four characters. Both
            // Substring(0, 4) calls need at least four characters.
            bool isB2bLeague = GlobalContext.Gvar.IsBranchLeague && GlobalContext.Gvar.BranchHeader == "0000";
            if (isB2bLeague) //如果是加盟商
            {
                isB2bLeague = _rep.t_bd_branch_info.Any(t => t.branch_no == stockNo.Substring(0, 4) && t.branch_header == loginBranchNo.Substring(0, 4));
            }
            // An area operator with an area number may only use warehouses whose trimmed class
            // number starts with that area number. Area "01" accepts class "0103" and rejects
            // "0201", as well as the shorter "0".
            if (isAreaOperator && !string.IsNullOrEmpty(loginAreaNo)) //是否地区操作员
            {
                if (branch.branch_clsno.Trim().Length < loginAreaNo.Trim().Length || branch.branch_clsno.Trim().Substring(0, loginAreaNo.Trim().Length) != loginAreaNo.Trim())  //不是自己管理范围内的门店
                {
                    msg = string.Format("仓库【{0}】不存在或没有权限！", stockNo);
                    return false;
                }
            }
            else //不是总部的，就要检查操作范围
            {
                // Head office ("0000") is unrestricted when the BranchInOutByCenter setting is on.
                // Everyone else needs a warehouse starting with their own four-character branch
                // prefix, unless the franchise rule allowed it: login "0002…" may use "000201" but
                // not "000301".
                if (loginBranchNo.Substring(0, 4) != "0000" || !isCenterIO)
                {
                    if (!stockNo.StartsWith(loginBranchNo.Substring(0, 4)) && !isB2bLeague)
                    {
                        msg = string.Format("仓库【{0}】不存在或没有权限！", stockNo);
                        return false;
                    }
                }
            }
            return true;
        }

        #endregion

        #region 检查采购员

        /// <summary>
        /// The purchaser is optional, so a blank value passes. A given purchaser must exist and
        /// must not be blocked.
        /// </summary>
        private bool CheckOrderMan(string manNo, ref string msg)
        {
            if (string.IsNullOrEmpty(manNo?.Trim()))
            {
                return true;
            }
            var oper = _operSrv.GetOperator(manNo.Trim());
            if (oper == null)
            {
                msg = string.Format("采购员【{0}】不存在!", manNo.Trim());
                return false;
            }
            if (_operSrv.CheckIsBlockUp(oper))
            {
                msg = string.Format("采购员【{0}】已停用！", manNo.Trim());
                return false;
            }
            return true;
        }

        #endregion

        #region 检查付款日期

        /// <summary>
        /// Only the date parts are compared, so today passes and yesterday fails whatever the time
        /// of day.
        /// </summary>
        private bool CheckPayDate(DateTime date, ref string msg)
        {
            DateTime payDate = date.Date;
            if (DateTime.Compare(payDate, DateTime.Now.Date) < 0)
            {
                msg = "付款日期不能早于当前日期！";
                return false;
            }
            return true;
        }

        private bool CheckPayDateByApprove(DateTime date, ref string msg)
        {

            bool b = false;
            // Reads the first audit project row for sheet type "PI". An is_audited value of "1"
            // skips the date rule; no row, or any other value, applies the same rule as
            // CheckPayDate.
            var s = _rep.t_au_project_master.Where(c => c.sheet_id == "PI").Select(c => new { is_audited = c.is_audited }).FirstOrDefault();
            if (s != null)
            {

                b = s.is_audited == "1" ? true : false;
            }
            if (!b)
            {
                DateTime payDate = date.Date;
                if (DateTime.Compare(payDate, DateTime.Now.Date) < 0)
                {
                    msg = "付款日期不能早于当前日期！";
                    return false;
                }
            }
            return true;
        }

        #endregion

        #region 验证选择的供应商是否和商品的主供应商或自采供应商一致

        /// <summary>
        /// The supplier to match depends on the branch record for the sheet branch's four-character
        /// prefix. Trade type "1" or a header other than "0000" means self-purchase suppliers;
        /// otherwise the items' main suppliers are used.
        /// </summary>
        private bool ValidateMainSupply(t_pm_sheet_master master, IList<t_pm_sheet_detail> details, ref string err)
        {
            var itemNos = details.Select(e => e.item_no).ToList();
            var branch = _branchSrv.GetBranchInfo(master.branch_no.Substring(0, 4));
            if (branch.trade_type == "1" || branch.branch_header != "0000")
            {
                // Only items with an active (status "1") self-purchase record for this branch
                // prefix and a matching branch price row are compared. Other detail items pass
                // unchecked in this path.
                var selfItems = from its in _rep.t_bd_item_self
                            join ibs in _rep.t_pc_branch_price on new { its.branch_no, its.item_no } equals new { ibs.branch_no, ibs.item_no }
                            where its.status == "1" && its.branch_no == master.branch_no.Substring(0, 4)
                            select ibs;
                //查询单据中商品的自采供应商
                var result = selfItems.Where(e => itemNos.Contains(e.item_no)).Select(i => new { itemNo = i.item_no, supply = i.supcust_no }).ToList();
                //查询不一致的商品
                var diffItems = result.Where(e => (e.supply ?? "").Trim() != master.supcust_no.Trim()).ToList();
                // A null supplier counts as an empty string, so it mismatches any non-blank sheet
                // supplier. The message names the first mismatch and the total, e.g. three
                // mismatches starting at X give 【X……】等3个.
                if (diffItems != null && diffItems.Count > 0)
                {
                    err = string.Format("【{0}……】等{1}个商品的自采供应商与选择的供应商不一致!", diffItems.First()
                        .itemNo,
                        diffItems.Count);
                    return false;
                }
            }
            else
            {

                // Here each detail item is compared with its main_supcust in the item archive.
                // Item numbers not found there are not compared.
                var result = _rep.t_bd_item_info.Where(e => itemNos.Contains(e.item_no)).Select(e => new { itemNo = e.item_no, supply = e.main_supcust }).ToList();
                //查询不一致的商品
                var diffItems = result.Where(e => (e.supply ?? "").Trim() != master.supcust_no.Trim()).ToList();

                if (diffItems != null && diffItems.Count > 0)
                {
                    err = string.Format("【{0}……】等{1}个商品的主供应商与选择的供应商不一致!", diffItems.First()
                        .itemNo,
                        diffItems.Count);
                    return false;
                }
            }


            return true;
        }

        #endregion
        /// <summary>
        /// 检查0进价商品
        /// </summary>
        private bool ValidatePiZero(IList<t_pm_sheet_detail> details,ref string err) {
            // The whole check is skipped when the PiZero setting allows zero prices. Otherwise
            // every zero-priced line is listed, with its batch if present.
            bool ok = true;
            if (!_poSetSrv.PiZero())
            {

                string str = "商品";
                foreach (var item in details)
                {
                    if (item.valid_price == 0)
                    {
                        ok = false;
                        str = str + "[" + item.item_no + "]";
                        if (!string.IsNullOrEmpty(item.item_barcode))
                        {
                            str = str + "批次" + item.item_barcode;
                        }
                        str += ",";
                    }
                }
                // Removes the trailing comma. Lines A (batch B1) and C give 商品[A]批次B1,[C]进价为0….
                // err is assigned only when at least one zero line was found.
                str = str.Substring(0, str.Length - 1);
                str += "进价为0，不允许审核。可在【采购管理】-【采购设置】中设置【采购收货允许0进价商品入库】。";
                if (!ok)
                {
                    err = str;
                }
            }
            return ok;
        }
        /// <summary>
        /// 验证单据是否被人引用
        /// </summary>

        public bool ValidateVoucherNo(t_pm_sheet_master master, ref string err)
        {
          
            // A sheet with no voucher number skips this check.
            if (!string.IsNullOrEmpty(master.voucher_no))
            {
                // A match is a different sheet in the same table with the same trimmed voucher
                // number and approve_flag other than "1". That means the source document is
                // already pulled into an unapproved sheet.
                var sheet = _rep.t_pm_sheet_master.Where(i => i.sheet_no != master.sheet_no && i.voucher_no.Trim() == master.voucher_no.Trim() && i.approve_flag != "1")
                    .Select(i => new { sheet_no = i.sheet_no }).FirstOrDefault();
                if (sheet != null)
                {
                    string voucher_type = "";
                    string trans_type = "";
                    //相同类型的单据不能相互引用
                    switch (master.trans_no)
                    {
                        case "PI":
                            voucher_type = "采购收货单";
                            trans_type = "采购订单";
                            break;
                        case "RO":
                            voucher_type = "采购退货单";
                            // Needs a voucher number of at least two characters.
                            string catagory = master.voucher_no.Substring(0,2);
                            switch (catagory) {
                                case "DI":
                                    trans_type = "直调入库单";
                                    break;
                                default:
                                    trans_type = "采购收货单";
                                    break;
                            }
                            break;
                    }

                    // The placeholders are {0} source document type, {1} this sheet's type, {2}
                    // voucher number, and {3} the other pending sheet's number.
                    err = string.Format("{0}[{2}]已被其他{1}[{3}]引入，请先审核该单据！", trans_type, voucher_type, master.voucher_no, sheet.sheet_no);
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 验证引用的状态
        /// </summary>
        public bool ValidateVoucherSheetState(t_pm_sheet_master master, ref string err) {
            // Finds the referenced sheet whose sheet number equals the trimmed voucher number.
            // Order status "2" (completed) or "3" (terminated) blocks approval; a missing sheet or
            // any other status passes.
            if (!string.IsNullOrEmpty(master.voucher_no))
            {
                var sheet = _rep.t_pm_sheet_master.Where(i => i.sheet_no == master.voucher_no.Trim())
                    .Select(i => new { sheet_no = i.sheet_no,order_status = i.order_status }).FirstOrDefault();
                if (sheet != null)
                {
                    if (sheet.order_status == "2")
                    {
                        err = "您所引用的单据" + sheet.sheet_no + "已经完成！";
                        return false;
                    }
                    else if (sheet.order_status == "3")
                    {
                        err = "您所引用的单据" + sheet.sheet_no + "已经终止！";
                        return false;
                    }
                }
                
            }
            return true;
            
           
        }
        #endregion
    }
}
