/*
 * Validates supplier cycle-cost sheets before a new save, an update save, approval or stop, and
 * returns false with a message in err. Saves check the master's supplier. It must be non-blank,
 * found by the supply service and not under a capital freeze. Unless oper_id is "1001", its
 * branch_grant must also equal the master's branch_flag. Approval checks only the supplier number
 * and skips that branch comparison. None of these overrides call the base class's validation, so
 * only the checks written here decide the result.
 */
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.Bas.Implement;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Fim.Contract;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Domain.Pur.Implement;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;

using System;
using System.Collections.Generic;

namespace JalviNo.CalteNo.Domain.Fim.Implement
{
    /// <summary>
    /// 异常款备案校验者
    /// </summary>
    public class FPValidator : BaseSheetValidator<t_fm_supcyclecost_master, t_fm_supcyclecost_detail>, IFPValidator
    {
        /// <summary>
        /// Resolves supplier numbers and reports capital freezes for both CheckSupply overloads.
        /// </summary>
        ISupplyService _supSrv = new SupplyService(); // 供应商服务
        IBranchService _branchSrv = new BranchService(); // 机构服务
        EvmetorRepository _rep = new EvmetorRepository(); // 数据访问

        /// <summary>
        /// The supplier is checked before stock, so a bad supplier is reported even when the stock
        /// check would also run.
        /// </summary>
        public override bool ValidateBeforeNewSave(t_fm_supcyclecost_master master, IList<t_fm_supcyclecost_detail> details, ref string err, FocusHelper focus)
        {
            // 供应商验证
            if (!CheckSupply(master, ref err))
            {
                return false;
            }
            // 库存验证
            if (!CheckStock(master, ref err))
            {
                return false;
            }

            return true;
        }

        public override bool ValidateBeforeUpdateSave(t_fm_supcyclecost_master master, IList<t_fm_supcyclecost_detail> details,
            IList<t_fm_supcyclecost_detail> addedDetails, IList<t_fm_supcyclecost_detail> updatedDetails, IList<t_fm_supcyclecost_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            if (!CheckSupply(master, ref err))
            {
                return false;
            }
            if (!CheckStock(master, ref err))
            {
                return false;
            }
            return true;
        }

        public override bool ValidateBeforeApprove(t_fm_supcyclecost_master master, IList<t_fm_supcyclecost_detail> details, ref string err, FocusHelper focus)
        {
            // Calls the string overload, so approval does not apply the operator branch-grant
            // comparison that saves do.
            if (!CheckSupply(master.supcust_no, ref err))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 终止前校验
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <param name="focus"></param>
        /// <returns></returns>
        public bool ValidateBeforeStop(t_fm_supcyclecost_master master, IList<t_fm_supcyclecost_detail> details, ref string err, FocusHelper focus)
        {
            // Returns true for every sheet, so this validator never refuses a stop.
            return true;
        }

        /// <summary>
        /// 供应商验证
        /// </summary>
        /// <param name="supplyNo"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckSupply(string supplyNo, ref string msg)
        {
            // A null supplyNo counts as empty.
            if (string.IsNullOrEmpty(supplyNo?.Trim()))
            {
                msg = "供应商编号为空!";
                return false;
            }

            // The trimmed number is passed to the service, and a null result is reported as an
            // unknown supplier.
            var supply = _supSrv.GetSupply(supplyNo.Trim());
            if (supply == null)
            {
                msg = string.Format("供应商[{0}]不存在!", supplyNo.Trim());
                return false;
            }

            // 判断供应商是否在禁用账款记录
            if (_supSrv.CheckIsFrozenCapital(supply))
            {
                msg = string.Format("供应商[{0}]已被冻结账款，禁止发生任何业务！", supplyNo.Trim());
                return false;
            }

            return true;
        }

        public bool CheckSupply(t_fm_supcyclecost_master master, ref string msg)
        {
            string supplyNo = master.supcust_no;
            // Null or whitespace-only numbers are rejected before any lookup, so the trims below
            // never run on null.
            if (supplyNo == null || string.IsNullOrEmpty(supplyNo.Trim()))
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

            // 判断供应商是否在禁用账款记录
            if (_supSrv.CheckIsFrozenCapital(supply))
            {
                msg = string.Format("供应商[{0}]已被冻结账款，禁止发生任何业务！", supplyNo.Trim());
                return false;
            }

            // Operator "1001" skips the branch comparison. For any other operator the two values
            // must be equal as ordinal, case-sensitive strings, so "A" against "a" fails, and null
            // matches only null.
            if (master.oper_id != "1001")
            {
                string operForBranchGrant = master.branch_flag; // 经办人所属机构授权
                if (operForBranchGrant != supply.branch_grant) // 经办人所属机构授权与供应商所属机构授权不一致
                {
                    // Unlike the earlier messages, this one shows the supplier number untrimmed.
                    msg = string.Format("供应商【{0}】不存在或无效！", supplyNo);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 库存验证
        /// </summary>
        /// <param name="master"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool CheckStock(t_fm_supcyclecost_master master, ref string msg)
        {
            return true;
        }
    }
}
