/*
 * Validates t_fm_charge_master sheets against a supplier. Every path requires an existing supplier
 * whose capital is not frozen. New and update saves also require a valid branch through the
 * inherited CheckBranch and a passing stock check from an FGValidator instance. None of the paths
 * call the base ValidateBefore methods, and approve checks the supplier alone.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Fim.Contract;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Domain.Fim.Implement
{
    /// <summary>
    /// 盘点单验证器
    /// </summary>
    public class PBValidator : FimBaseSheetValidator<t_fm_charge_master, t_fm_charge_detail>, IPBValidator
    {
        #region 声明服务、依赖
        // 供应商服务
        private JalviNo.CalteNo.Domain.Pur.Contract.ISupplyService _supSrv = new JalviNo.CalteNo.Domain.Pur.Implement.SupplyService();

        /// <summary>
        /// A separate validator, kept so that its CheckStock can be reused on the master.
        /// </summary>
        FGValidator _fgvalid = new FGValidator();
        #endregion

        #region 重写方法
        public override bool ValidateBeforeNewSave(t_fm_charge_master master, IList<t_fm_charge_detail> details, ref string err, FocusHelper focus)
        {
            if (!CheckSupply(master.supcust_no, ref err))
            {
                return false;
            }

            // CheckBranch writes err through out, so any earlier text is replaced whether the
            // check passes or fails.
            if (!CheckBranch(master.branch_no, out err))
            {
                return false;
            }
            //验证分店库存是否为负
            if (!_fgvalid.CheckStock(master, ref err))
            {
                return false;
            }

            return true;
        }
        public override bool ValidateBeforeUpdateSave(t_fm_charge_master master, IList<t_fm_charge_detail> details, IList<t_fm_charge_detail> addedDetails, IList<t_fm_charge_detail> updatedDetails, IList<t_fm_charge_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            if (!CheckSupply(master.supcust_no, ref err))
            {
                return false;
            }

            if (!CheckBranch(master.branch_no, out err))
            {
                return false;
            }
            //验证分店库存是否为负
            if (!_fgvalid.CheckStock(master, ref err))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Approving does not recheck the branch or the stock, only the supplier.
        /// </summary>
        public override bool ValidateBeforeApprove(t_fm_charge_master master, IList<t_fm_charge_detail> details, ref string err, FocusHelper focus)
        {
            if (!CheckSupply(master.supcust_no, ref err))
            {
                return false;
            }
            return true;
        }
        #endregion
        #region 私有方法
        /// <summary>
        /// 检查供应商编号是否存在，业务限制等
        /// </summary>
        /// <param name="supplyNo"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckSupply(string supplyNo, ref string msg)
        {
            // Null, empty and all-space codes are all treated as missing through the
            // null-conditional Trim.
            if (string.IsNullOrEmpty(supplyNo?.Trim()))
            {
                msg = "供应商编号为空!";
                return false;
            }
            var supplyModel = _supSrv.GetSupply(supplyNo.Trim());
            if (supplyModel == null)
            {
                msg = string.Format("供应商[{0}]不存在!", supplyNo.Trim());
                return false;
            }
            // Here the supplier is blocked on frozen capital rather than frozen business; any
            // existing supplier otherwise passes.
            if (_supSrv.CheckIsFrozenCapital(supplyModel))
            {
                msg = string.Format("供应商[{0}]已被冻结账款，禁止发生任何业务！", supplyNo.Trim());
                return false;
            }
            return true;
        }
        #endregion
    }
}
