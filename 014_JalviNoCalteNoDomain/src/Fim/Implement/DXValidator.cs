/*
 * Validates a t_fm_recpay_ly_master sheet before a new save, an update save or approval. Each of
 * the three entry points first runs ValidateMaster, which checks the supplier and the branch
 * through the supply and branch services. Only when that passes is the sheet handed on to the
 * BaseSheetValidator implementation, so the base checks always see a known, usable supplier and
 * branch. A new save is also refused while the supplier still has an unapproved sheet. Every check
 * reports failure by returning false and writing its text into the ref message.
 */
using JalviNo.CalteNo.Common;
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
using System.Text;

namespace JalviNo.CalteNo.Domain.Fim.Implement
{
    public class DXValidator : BaseSheetValidator<t_fm_recpay_ly_master, t_fm_recpay_ly_detail>, IDXValidator
    {
        /// <summary>
        /// Service instances are created per validator, so every lookup below goes through this
        /// validator's own SupplyService and BranchService.
        /// </summary>
        ISupplyService _supSrv = new SupplyService();

        EvmetorRepository _rep = new EvmetorRepository();

        IBranchService _branchSrv = new BranchService();

        public override bool ValidateBeforeNewSave(t_fm_recpay_ly_master master, IList<t_fm_recpay_ly_detail> details, ref string err, FocusHelper focus)
        {
            //检查主/明细表数据
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }
            string orderNo = string.Empty;
            // The pending sheet's number comes back through orderNo so the message can name which
            // sheet blocks the new one.
            if (_supSrv.ExistsNotApproveSheet(master.sup_no, out orderNo))
            {
                err = string.Format("当前供应商[" + master.sup_no.Trim() + "]存在单号为[" + orderNo + "]的未审核单据,请先审核或删除此单据再添加新单据！");
                return false;
            }
            // The base check runs last, so its errors appear only once the supplier, the branch
            // and the pending-sheet rule are satisfied.
            bool passed = base.ValidateBeforeNewSave(master, details, ref err, focus);
            return passed;
        }

        public override bool ValidateBeforeUpdateSave(t_fm_recpay_ly_master master, IList<t_fm_recpay_ly_detail> details, IList<t_fm_recpay_ly_detail> addedDetails, IList<t_fm_recpay_ly_detail> updatedDetails, IList<t_fm_recpay_ly_detail> deletedDetails, ref string err,FocusHelper focus)
        {
            //检查主/明细表数据
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            //检查明细
            bool passed = base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
            return passed;
        }

        public override bool ValidateBeforeApprove(t_fm_recpay_ly_master master, IList<t_fm_recpay_ly_detail> details, ref string err, FocusHelper focus)
        {
            //检查主/明细表数据
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            bool passed = base.ValidateBeforeApprove(master, details, ref err, focus);
            return passed;
        }

        /// <summary>
        /// Unlike the entry points, this runs both checks even when the first fails and joins their
        /// messages line by line. For example, an empty supplier plus an unknown branch gives two
        /// lines, and the sheet is rejected with both.
        /// </summary>
        public override bool ValidateMaster(t_fm_recpay_ly_master master, ref string msg)
        {
            StringBuilder sbMsg = new StringBuilder();

            //检查供应商
            string tmpMsg = "";
            if (!CheckSupply(master.sup_no, ref tmpMsg))
            {
                sbMsg.AppendLine(tmpMsg);
            }
            //检查分店
            if (!CheckBranch(master.branch_no, ref tmpMsg))
            {
                sbMsg.AppendLine(tmpMsg);
            }

            if (sbMsg.Length > 0)
            {
                msg = sbMsg.ToString();
                return false;
            }
            return true;
        }

        private bool CheckSupply(string supplyNo, ref string msg)
        {
            // The null-conditional Trim makes null, empty and whitespace-only numbers all count as
            // missing.
            if (string.IsNullOrEmpty(supplyNo?.Trim()))
            {
                msg = "供应商编号为空!";
                return false;
            }
            // Lookups and messages use the trimmed number, so stray padding in the stored field
            // does not cause a false "not found".
            t_bd_supcust_info supInfo = _supSrv.GetSupply(supplyNo.Trim());
            if (supInfo == null)
            {
                msg = string.Format("供应商[{0}]不存在!", supplyNo.Trim());
                return false;
            }
            if (_supSrv.CheckIsFrozenBussiness(supInfo))
            {
                msg = string.Format("供应商[{0}]已被冻结账款，禁止发生任何业务！", supplyNo.Trim());
                return false;
            }
            return true;
        }

        private bool CheckBranch(string branchNo, ref string msg)
        {
            if (string.IsNullOrEmpty(branchNo?.Trim()))
            {
                msg = "分店编号为空!";
                return false;
            }
            // The exact, case-sensitive value ALL, after trimming, skips every branch check and
            // clears the message.
            if (branchNo.Trim() == "ALL")//全部要跳过检查
            {
                msg = string.Empty;
                return true;
            }
            var branchInfo = _branchSrv.GetOnlyBranch(branchNo.Trim(), 4);
            if (branchInfo == null)
            {
                msg = string.Format("分店【{0}】不存在!", branchNo.Trim());
                return false;
            }
            // Closed and sample-branch checks run only after the branch is found, and their
            // messages use the stored branch_no rather than the typed input.
            if (_branchSrv.CheckIsClose(branchInfo))
            {
                msg = string.Format("分店【{0}】已关闭，禁止发生业务!", branchInfo.branch_no);
                return false;
            }
            if (_branchSrv.CheckIsSampleBranch(branchInfo))
            {
                msg = string.Format("分店【{0}】是试用品分店，禁止发生业务!", branchInfo.branch_no);
                return false;
            }
            return true;
        }
    }
}
