/*
 * Checks a sheet master and its detail lines before a new save, an update save and approval,
 * stopping at the first failed rule and returning false with the reason in err. The two save paths
 * run the same sequence: active customer, optional member number, title and payment fields,
 * voucher number, warehouse access, sheet state, component items of bundled and auto-processed
 * goods, package multiples and price/cost, and only then the base class check. Approval runs the
 * base check first, then an optional payment-way lookup, sheet state, frozen customer and
 * price/cost. Rules come from helper validators and direct repository queries, all held in fields
 * created per instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalviNo.CalteNo.Domain.Wsm.Contract;
using JalviNo.CalteNo.Entity;
using System.ComponentModel.DataAnnotations;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.Bas.Implement;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Vip.Implement;
using JalviNo.CalteNo.PublicComponent;
using System.Web;
using JalviNo.CalteNo.Infrastructure.Repositories;

namespace JalviNo.CalteNo.Domain.Wsm.Implement
{
    /// <summary> 领用单验证 </summary>
    public class RIValidator : BaseBusinessValidator<t_wm_sheet_master, t_wm_sheet_detail>, IRIValidator
    {
        /// <summary>
        /// Each validator instance creates its own helpers; custValid serves both the
        /// active-customer check on save and the frozen-customer check on approval.
        /// </summary>
        private ICustomerValidator custValid = new CustomerValidator();
        /// <summary>
        /// _rep supplies the tables queried directly here: payment info, branch info, item info,
        /// component (combsplit) rows and branch prices.
        /// </summary>
        private EvmetorRepository _rep = new EvmetorRepository();
        /// <summary>
        /// soValid supplies the voucher number, sheet state and price/cost checks used by the save
        /// and approval paths.
        /// </summary>
        private SOValidator soValid = new SOValidator();
        private WM_Valid_Helper validHelp = new WM_Valid_Helper();
        private IBranchService _branchSrv = new BranchService();
        /// <summary>
        /// _sysSetSrv is the only field set in the constructor; approval reads it to decide whether
        /// the payment-way rule applies.
        /// </summary>
        private ISysSettingService _sysSetSrv;

        public RIValidator() {
            _sysSetSrv = new SysSettingService();
        }

        #region ISheetValidator<...> 成员

        public override bool ValidateBeforeApprove(t_wm_sheet_master master, IList<t_wm_sheet_detail> details, ref string err, FocusHelper focus)
        {
            // Approval runs the base rules before its own, so a base failure returns with the
            // base's err and none of the checks below run.
            if (!base.ValidateBeforeApprove(master, details, ref err, focus)) return false;


            // The setting is read with a default of "0", so the payment-way rule applies only when
            // it holds exactly "1"; any other value goes straight to the sheet-state check.
            var isSupcustAsyncVip = "1".Equals(_sysSetSrv.GetSystemValByVarId("supcust_async_vip", "0"));
            if (isSupcustAsyncVip)
            {
                if (string.IsNullOrWhiteSpace(master.pay_way))
                {
                    err = "付款方式必填！";
                    return false;
                }
                // Pay way "CZP" is accepted without lookup; any other non-blank value must match a
                // pay_way row in the payment info table.
                if (master.pay_way != "CZP")
                {
                    if (!_rep.t_bd_payment_info.Any(p => p.pay_way == master.pay_way))
                    {
                        err = "付款方式无效！";
                        return false;
                    }
                }
            }

            if (!soValid.ValidateVoucherSheetState(master, ref err)) return false;

            // ValidFrozenOrder returns true when the customer is frozen, the opposite sense of
            // ValidActiveCustom used on the save paths.
            if (custValid.ValidFrozenOrder(master.supcust_no))
            {
                err = string.Format("客户[{0}]已冻结业务！", master.supcust_no);
                return false;
            }

            var errorInfoVar = new DetailErrors();
            // Approval passes mode 2 to the price and cost check, while both save paths pass 1;
            // errorInfoVar is a fresh collector handed to the callee.
            if (!soValid.ValidatePriceAndCost(details, 2, ref err, errorInfoVar))
            {
                return false;
            }

            return true;
        }

        public override bool ValidateBeforeNewSave(t_wm_sheet_master master, IList<t_wm_sheet_detail> details, ref string err, FocusHelper focus)
        {
            // Save rules run in a fixed order and stop at the first failure, so err describes one
            // problem; the base save check runs last, only when all of these pass.
            if (!custValid.ValidActiveCustom(master.supcust_no))
            {
                err = string.Format("客户[{0}]不存在或无效!", master.supcust_no);
                return false;
            }

            // A null, blank or whitespace-only member number skips the member check.
            if (!string.IsNullOrEmpty(master.car_id?.Trim()))
            {
                var isValidMember = new VipMemberValidator().IsExisits(master.car_id.Trim());
                if (!isValidMember)
                {
                    // The message shows the member number as entered, untrimmed, although the
                    // lookup used the trimmed value.
                    err = string.Format("会员[{0}]不存在或无效！", master.car_id);
                    return false;
                }
            }
            if (!validHelp.ValidMasterTitleInfo(master, ref err)) return false;
            if (!validHelp.ValidPayWay(master, ref err)) return false;
            if (!soValid.ValidateVoucherNo(master, ref err)) return false;

            // CheckStock also checks that the login user may act on this warehouse, not only that
            // it exists.
            if (!CheckStock(master, ref err)) return false; //仓库

            //单据状态检查
            if (!soValid.ValidateVoucherSheetState(master, ref err)) return false;

            //捆绑销售商品的成分商品检查
            if (!ValidateForCombineSta(master, details, ref err)) return false;
            //自动拆分商品的成分商品检查
            if (!ValidateForAutoProcess(master, details, ref err)) return false;

            //检查包装转换率
            if (!CheckPackageRatio(details, ref err)) return false;

            //价格和进价检查
            var errorInfoVar = new DetailErrors();
            // Mode 1 is the save form of the price and cost check; approval uses 2.
            if (!soValid.ValidatePriceAndCost(details, 1, ref err, errorInfoVar))
            {
                return false;
            }
            return base.ValidateBeforeNewSave(master, details, ref err, focus);
        }

        //检查包装转换率
        private bool CheckPackageRatio(IList<t_wm_sheet_detail> details, ref string err)
        {
            // The remainder is taken before the ratio-1 test; a line fails when its quantity is
            // not a whole multiple of package_ratio. Example: real_qty 10 with package_ratio 4
            // leaves 2 and fails; 12 with 4 leaves 0 and passes. Only the first failing line is
            // reported.
            var findError = details.FirstOrDefault(p => p.real_qty % p.package_ratio != 0 && p.package_ratio != 1);
            if (findError != null)
            {
                err = "保存失败，商品" + findError.item_no + "的数量【" + findError.real_qty + "】不是其包装率【" + findError.package_ratio + "】的倍数！";
                return false;
            }
            return true;
        }


        /// <summary>
        /// Runs the same rule sequence as ValidateBeforeNewSave over the full details list; the
        /// added, updated and deleted lists are only passed on to the base check.
        /// </summary>
        public override bool ValidateBeforeUpdateSave(t_wm_sheet_master master, IList<t_wm_sheet_detail> details, IList<t_wm_sheet_detail> addedDetails, IList<t_wm_sheet_detail> updatedDetails, IList<t_wm_sheet_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            if (!custValid.ValidActiveCustom(master.supcust_no))
            {
                err = string.Format("客户[{0}]不存在或无效!", master.supcust_no);
                return false;
            }

            if (!string.IsNullOrEmpty(master.car_id?.Trim()))
            {
                var isValidMember = new VipMemberValidator().IsExisits(master.car_id.Trim());
                if (!isValidMember)
                {
                    err = string.Format("会员[{0}]不存在或无效！", master.car_id);
                    return false;
                }
            }

            if (!validHelp.ValidMasterTitleInfo(master, ref err)) return false;
            if (!validHelp.ValidPayWay(master, ref err)) return false;
            if (!soValid.ValidateVoucherNo(master, ref err)) return false;

            if (!CheckStock(master, ref err)) return false; //仓库

            //单据状态检查
            if (!soValid.ValidateVoucherSheetState(master, ref err)) return false;

            //捆绑销售商品的成分商品检查
            if (!ValidateForCombineSta(master, details, ref err)) return false;
            //自动拆分商品的成分商品检查
            if (!ValidateForAutoProcess(master, details, ref err)) return false;

            //检查包装转换率
            if (!CheckPackageRatio(details, ref err)) return false;

            //价格和进价检查
            var errorInfoVar = new DetailErrors();
            if (!soValid.ValidatePriceAndCost(details, 1, ref err, errorInfoVar))
            {
                return false;
            }
            return base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
        }
        #endregion
        #region 仓库

        /// <summary>
        /// Checks that the sheet's warehouse is set, exists and is open, is not a sample warehouse,
        /// and lies within the login user's reach, in that order.
        /// </summary>
        public bool CheckStock(t_wm_sheet_master master, ref string err)
        {
            #region MyRegion
            if (string.IsNullOrEmpty(master.branch_no))
            {
                err = "仓库不能为空!";
                return false;
            }

            // Only branches whose IsClose is not "1" are fetched, and only three columns, so a
            // closed or unknown branch number both give the not-exist error.
            var query = _rep.t_bd_branch_info
                .Where(t => t.branch_no == master.branch_no && t.IsClose != "1")
                .Select(t => new { t.branch_no, t.branch_clsno, t.branch_header }).AsQueryable();//query
            var infoVar = query.FirstOrDefault();
            if (infoVar == null)
            {
                err = string.Format("仓库[{0}]不存在或无效！", master.branch_no);
                return false;
            }
            // The branch service receives an entity with just branch_no, branch_clsno and
            // branch_header copied in; all other fields keep their defaults.
            var invBranchBean = new t_bd_branch_info();
            invBranchBean.branch_no = infoVar.branch_no;
            invBranchBean.branch_clsno = infoVar.branch_clsno;
            invBranchBean.branch_header = infoVar.branch_header;
            if (_branchSrv.CheckIsClose(invBranchBean))
            {
                err = string.Format("仓库【{0}】已关闭，禁止发生业务!", invBranchBean.branch_no);
                return false;
            }
            if (_branchSrv.CheckIsSampleBranch(invBranchBean))
            {
                err = string.Format("仓库【{0}】是试用品仓库，禁止发生业务!", invBranchBean.branch_no);
                return false;
            }

            //查看下登陆人员是否是区域公司人员，如果是则只能操作区域内仓库数据
            var loginBranchNo = GlobalContext.Gvar.LoginBranchNo;
            var isAreaOper = GlobalContext.Gvar.IsAreaOper; //是否区公司人员登陆
            var cBranchAearNo = GlobalContext.Gvar.CBranchAearNo;
            // Area users are limited by class-number prefix: the trimmed branch_clsno must begin
            // with the trimmed area number. The length test comes first so Substring never asks
            // for more characters than exist. Example: area "01" allows class "0103" but rejects
            // "0201" and the one-character "0".
            if (isAreaOper && !string.IsNullOrEmpty(cBranchAearNo))
            {
                //区域人员只能操作区域内数据
                //其他只能操作当前区域数据
                if (invBranchBean.branch_clsno.Trim().Length < cBranchAearNo.Trim().Length || invBranchBean.branch_clsno.Trim().Substring(0, cBranchAearNo.Trim().Length) != cBranchAearNo.Trim())
                {
                    err = string.Format("仓库【{0}】不存在或没有权限！", invBranchBean.branch_no);
                    return false;
                }
            }
            else //门店员工和总部员工
            {
                // Other users are limited by the first four characters of their login branch: the
                // warehouse passes if either its branch_no or its branch_header starts with them.
                // Example: login "1002005" gives "1002", so warehouse "1002003" passes, as does
                // any warehouse whose header starts with "1002".
                if (!invBranchBean.branch_no.StartsWith(loginBranchNo.Substring(0, 4))
                    && !invBranchBean.branch_header.StartsWith(loginBranchNo.Substring(0, 4)))
                {
                    err = string.Format("仓库【{0}】不存在或没有权限！", invBranchBean.branch_no);
                    return false;
                }
            }



            #endregion



            return true;
        }
        #endregion


        //捆绑销售商品的成分商品检查
        internal bool ValidateForCombineSta(t_wm_sheet_master master, IList<t_wm_sheet_detail> details, ref string err)
        {
            // Detail item numbers are collected and used to find which of those items are bundles,
            // marked by combine_sta "1".
            var itemNos = details.Select(c => c.item_no).ToList();

            var combineItemNos = (from i in _rep.t_bd_item_info.Where(r => itemNos.Contains(r.item_no))
                                  where i.combine_sta == "1"
                                  select new
                                  {
                                      i.item_no
                                  }).AsQueryable();

            var combineItemList = combineItemNos.ToList();
            if (combineItemList != null && combineItemList.Count() > 0)
            {
                foreach (var item in combineItemList)
                {
                    // For each bundle, its component rows are joined to item info for the
                    // component item; a null component quantity becomes zero so it fails the
                    // zero-quantity rule below.
                    var spliterInfos = (from c in _rep.t_bd_item_combsplit
                                        join i in _rep.t_bd_item_info on c.item_no equals i.item_no
                                        where c.comb_item_no == item.item_no
                                        select new PODetailInfo()
                                        {
                                            // sale_flag is read from the price row at the sheet's
                                            // full branch_no when its first four characters are
                                            // "0000", otherwise at just those four characters; for
                                            // example "1002005" looks up "1002".
                                            combsplit = i,
                                            item_qty = (c.item_qty == null) ? decimal.Zero : c.item_qty.Value,
                                            sale_flag = _rep.t_pc_branch_price.Where(b => b.item_no == i.item_no && b.branch_no == ((master.branch_no.Substring(0, 4)=="0000") ? master.branch_no:master.branch_no.Substring(0, 4)))
                                                    .Select(b => b.sale_flag).FirstOrDefault()
                                        }).ToList();


                    if (spliterInfos != null && spliterInfos.Count > 0)
                    {
                        for (int i = 0; i < spliterInfos.Count; i++)
                        {
                            // Components are checked in order, non-zero quantity, then status "1",
                            // then item_stock "1", and the first failing component ends validation
                            // with its message.
                            if (spliterInfos[i].item_qty == decimal.Zero)
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]数量不能为0!", item.item_no, spliterInfos[i].combsplit.item_no);
                                return false;
                            }
                            if (!spliterInfos[i].combsplit.status.Equals("1"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]不允许销售!", item.item_no, spliterInfos[i].combsplit.item_no);
                                return false;
                            }
                            if (!spliterInfos[i].combsplit.item_stock.Equals("1"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]不管理库存!", item.item_no, spliterInfos[i].combsplit.item_no);
                                return false;
                            }
                        }
                    }
                    else
                    {
                        // A bundle with no component rows is itself an error.
                        err = string.Format("商品[{0}]是捆绑商品,需要定义成分商品!", item.item_no);
                        return false;
                    }
                }
            }
            return true;
        }


        //自动拆分商品的成分商品检查
        internal bool ValidateForAutoProcess(t_wm_sheet_master master, IList<t_wm_sheet_detail> details, ref string err)
        {
            // Mirrors ValidateForCombineSta for items with combine_sta "P", with the same three
            // component rules and the same no-components error, differing only in the messages.
            var itemNos = details.Select(c => c.item_no).ToList();

            var combineItemNos = (from i in _rep.t_bd_item_info.Where(r => itemNos.Contains(r.item_no))
                                  where i.combine_sta == "P"
                                  select new
                                  {
                                      i.item_no
                                  }).AsQueryable();

            var combineItemList = combineItemNos.ToList();
            if (combineItemList != null && combineItemList.Count() > 0)
            {
                foreach (var item in combineItemList)
                {
                    var spliterInfos = (from c in _rep.t_bd_item_combsplit
                                        join i in _rep.t_bd_item_info on c.item_no equals i.item_no
                                        where c.comb_item_no == item.item_no
                                        select new PODetailInfo()
                                        {
                                            combsplit = i,
                                            item_qty = (c.item_qty == null) ? decimal.Zero : c.item_qty.Value,
                                            sale_flag = _rep.t_pc_branch_price.Where(b => b.item_no == i.item_no && b.branch_no == ((master.branch_no.Substring(0, 4) == "0000") ? master.branch_no : master.branch_no.Substring(0, 4)))
                                                    .Select(b => b.sale_flag).FirstOrDefault()
                                        }).ToList();

                    if (spliterInfos != null && spliterInfos.Count > 0)
                    {
                        for (int i = 0; i < spliterInfos.Count; i++)
                        {
                            if (spliterInfos[i].item_qty == decimal.Zero)
                            {
                                err = string.Format("自动加工商品[{0}]的成分商品[{1}]数量不能为0!", item.item_no, spliterInfos[i].combsplit.item_no);
                                return false;
                            }
                            if (!spliterInfos[i].combsplit.status.Equals("1"))
                            {
                                err = string.Format("自动加工商品[{0}]的成分商品[{1}]不允许销售!", item.item_no, spliterInfos[i].combsplit.item_no);
                                return false;
                            }
                            if (!spliterInfos[i].combsplit.item_stock.Equals("1"))
                            {
                                err = string.Format("自动加工商品[{0}]的成分商品[{1}]不管理库存!", item.item_no, spliterInfos[i].combsplit.item_no);
                                return false;
                            }
                        }
                    }
                    else
                    {
                        err = string.Format("商品[{0}]是自动加工商品,需要定义成分商品!", item.item_no);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Carries one component row: the component's item info, its quantity with null mapped to
        /// zero, and the sale_flag read from branch prices.
        /// </summary>
        private class PODetailInfo
        {
            public t_bd_item_info combsplit { set; get; }
            public string sale_flag { set; get; }
            public decimal item_qty { set; get; }
        }

    }
}
