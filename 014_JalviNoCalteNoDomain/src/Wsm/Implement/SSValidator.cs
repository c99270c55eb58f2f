/*
 * Validates wholesale sheets at new save, update save and approval. The save paths check, in
 * order, that the customer is active, that any non-blank member card exists, the invoice title
 * info, combination and auto-process rules, package ratios and price against cost; only then do
 * they defer to the base validator. Approval runs the base validator first, then checks freezing,
 * credit and price against cost. Each path stops at the first failure and leaves the reason in
 * err. The combination, auto-process and price checks are delegated to a separate SOValidator
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Wsm.Contract;
using JalviNo.CalteNo.Domain.Vip.Implement;
using JalviNo.CalteNo.Infrastructure.Repositories;

namespace JalviNo.CalteNo.Domain.Wsm.Implement
{
    /// <summary>
    /// 零售接口 的摘要说明
    /// </summary>
    public class SSValidator : BaseBusinessValidator<t_wm_sheet_master, t_wm_sheet_detail>,ISSValidator
    {
        EvmetorRepository _rep = new EvmetorRepository();
        /// <summary>
        /// 客户验证接口
        /// </summary>
        JalviNo.CalteNo.Domain.Wsm.Contract.ICustomerValidator custValid = new CustomerValidator();
        /// <summary>
        /// Shared validator whose combination, auto-process and price-against-cost checks are
        /// reused by all three paths here.
        /// </summary>
        SOValidator soValid = new SOValidator();
        WM_Valid_Helper validHelp = new WM_Valid_Helper();
        /// <summary>
        /// 系统设置服务接口
        /// </summary>
        Admin.Contract.ISysSettingService _sysSetSrv = new Admin.Implement.SysSettingService();

        #region 单据审核

        /// <summary>
        /// 审核前验证
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <param name="focus"></param>
        /// <returns></returns>
        public override bool ValidateBeforeApprove(t_wm_sheet_master master, System.Collections.Generic.IList<t_wm_sheet_detail> details, ref string err, FocusHelper focus)
        {
            // Unlike the save paths, approval runs the base checks first, so a sheet that fails
            // them never reaches the customer checks below.
            if (!base.ValidateBeforeApprove(master, details, ref err, focus))
                return false;
            //检查客户完整性
            if (custValid.ValidFrozenOrder(master.supcust_no))
            {
                err = string.Format("客户[{0}]已冻结业务！", master.supcust_no);
                return false;
            }

            // Credit is checked with 0 as the second argument. An over-credit customer blocks
            // approval only when ws_promit_lesscredit is "1"; otherwise approval continues to the
            // price check.
            if (custValid.ValidOverCredit(master.supcust_no, 0))
            {
                bool IsNotAllowSale = "1".Equals(_sysSetSrv.GetSystemValByVarId("ws_promit_lesscredit", "0", true));
                if (IsNotAllowSale)
                {
                    err = string.Format("客户[{0}]信誉额度不足！", master.supcust_no);
                    return false;
                }
            }
            //允许销售以低于成本价格销售
            DetailErrors errors = new DetailErrors();
            // Approval passes 2 to ValidatePriceAndCost, where both save paths pass 1; a fresh
            // DetailErrors collector is created for each call.
            if (!soValid.ValidatePriceAndCost(details, 2, ref err, errors))
                return false;
            return true;
        }
        #endregion

        /// <summary>
        /// 新增保存前验证
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <param name="focus"></param>
        /// <returns></returns>
        public override bool ValidateBeforeNewSave(t_wm_sheet_master master, IList<t_wm_sheet_detail> details, ref string err, FocusHelper focus)
        {
            if (!custValid.ValidActiveCustom(master.supcust_no))
            {
                err = string.Format("客户[{0}]不存在或无效!", master.supcust_no);
                return false;
            }
            // A null, empty or whitespace-only card number skips the member check. Otherwise the
            // trimmed number must exist, while the error message shows the untrimmed value.
            if (!string.IsNullOrEmpty(master.car_id) && !string.IsNullOrEmpty(master.car_id.Trim()))
            {
                //检查会员单号有效性
                VipMemberValidator vmv = new VipMemberValidator();
                if (!vmv.IsExisits(master.car_id.Trim()))
                {
                    err = string.Format("会员[{0}]不存在或无效！", master.car_id);
                    return false;
                }
            }

            //检测积分，抵现券开出来的发票主体是否一致
            if (!validHelp.ValidMasterTitleInfo(master, ref err))
            {
                return false;
            }

            //验证组合状态
            if (!soValid.ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }

            //验证自动加工
            if (!soValid.ValidateForAutoProcess(master, details, ref err))
            {
                return false;
            }
            //判断单据数量是否是对应包装率的倍数   
            if (!CheckPackageRatio(details, ref err))
            {
                return false;
            }
            //允许销售以低于成本价格销售
            DetailErrors errors = new DetailErrors();
            // Price against cost is the last sheet rule; base validation runs only after it
            // passes.
            if (!soValid.ValidatePriceAndCost(details, 1, ref err, errors))
                return false;
            return base.ValidateBeforeNewSave(master, details, ref err, focus);
        }

        /// <summary>
        /// 验证包装率
        /// </summary>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        private bool CheckPackageRatio(IList<t_wm_sheet_detail> details, ref string err)
        {
            // A line with ratio 1 is exempt, and any other line whose real_qty leaves a remainder
            // fails. For example, 7 with ratio 6 leaves 1 and stops the save, with that item named
            // in the message.
            var errdetial = details.FirstOrDefault(p => (p.real_qty % p.package_ratio != 0 && p.package_ratio != 1));
            if (errdetial != null)
            {
                err = "保存失败，商品" + errdetial.item_no + "的数量【" + errdetial.real_qty + "】不是其包装率【" + errdetial.package_ratio + "】的倍数！";
                return false;
            }
            return true;
        }

        /// <summary>
        /// 编辑保存前验证
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="addedDetails"></param>
        /// <param name="updatedDetails"></param>
        /// <param name="deletedDetails"></param>
        /// <param name="err"></param>
        /// <param name="focus"></param>
        /// <returns></returns>
        public override bool ValidateBeforeUpdateSave(t_wm_sheet_master master, System.Collections.Generic.IList<t_wm_sheet_detail> details, System.Collections.Generic.IList<t_wm_sheet_detail> addedDetails, System.Collections.Generic.IList<t_wm_sheet_detail> updatedDetails, System.Collections.Generic.IList<t_wm_sheet_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            // Repeats the new-save sequence over the full details list, not just the added or
            // updated lines, then hands all four lists to the base update check.
            if (!custValid.ValidActiveCustom(master.supcust_no))
            {
                err = string.Format("客户[{0}]不存在或无效！", master.supcust_no);
                return false;
            }
            // Blank card numbers are allowed; a non-blank one must exist after trimming.
            if (!string.IsNullOrEmpty(master.car_id) && !string.IsNullOrEmpty(master.car_id.Trim()))
            {
                //检查会员单号有效性
                VipMemberValidator vmv = new VipMemberValidator();
                if (!vmv.IsExisits(master.car_id.Trim()))
                {
                    err = string.Format("会员[{0}]不存在或无效！", master.car_id);
                    return false;
                }
            }

            //检测积分，抵现券开出来的发票主体是否一致
            if (!validHelp.ValidMasterTitleInfo(master, ref err))
            {
                return false;
            }

            //验证组合状态
            if (!soValid.ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }

            //验证自动加工
            if (!soValid.ValidateForAutoProcess(master, details, ref err))
            {
                return false;
            }
            //判断单据数量是否是对应包装率的倍数   
            if (!CheckPackageRatio(details, ref err))
            {
                return false;
            }

            //允许销售以低于成本价格销售
            DetailErrors errors = new DetailErrors();
            if (!soValid.ValidatePriceAndCost(details, 1, ref err, errors))
                return false;
            // Base update validation receives the added, updated and deleted subsets, which none
            // of the checks above look at.
            return base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
        }
    }
}
