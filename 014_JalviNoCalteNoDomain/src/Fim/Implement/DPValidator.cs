/*
 * Checks a supplier statement sheet (t_fm_recpay_gx_master with t_fm_recpay_detail rows) before
 * new save, update save and approve. Each of the three entry points first runs ValidateMaster and
 * only calls the base sheet validator when it passes. ValidateMaster runs every master check: a
 * system setting, then branch, supplier and payment method. It gathers every failure into one
 * message instead of stopping at the first. Branch, supplier and payment lookups go through
 * services and a repository created as fields when the validator is built.
 */
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Fim.Contract;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Domain.Pur.Implement;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.Bas.Implement;

namespace JalviNo.CalteNo.Domain.Fim.Implement
{
    public class DPValidator : BaseSheetValidator<t_fm_recpay_gx_master, t_fm_recpay_detail>, IDPValidator
    {
        /// <summary>
        /// Assigned in the constructor and read only by ValidateMaster, which uses it to look up
        /// the gx_dp_cp setting.
        /// </summary>
        private ISysSettingService _sysSetSrv;
        private ISupplyService _supSrv = new SupplyService();
        /// <summary>
        /// Queried directly by CheckPayWay for payment method rows.
        /// </summary>
        private EvmetorRepository _rep = new EvmetorRepository();
        private IBranchService _branchSrv = new BranchService();

        public DPValidator()
        {
            _sysSetSrv = new SysSettingService();
        }

        public override bool ValidateBeforeNewSave(t_fm_recpay_gx_master master, IList<t_fm_recpay_detail> details, ref string err, FocusHelper focus)
        {
            // The master is checked before the base validation, so a bad master skips the base
            // checks entirely.
            if (!ValidateMaster(master, ref err))
                return false;

            return base.ValidateBeforeNewSave(master, details, ref err, focus);
        }

        public override bool ValidateBeforeUpdateSave(t_fm_recpay_gx_master master, IList<t_fm_recpay_detail> details, IList<t_fm_recpay_detail> addedDetails, IList<t_fm_recpay_detail> updatedDetails, IList<t_fm_recpay_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err))
                return false;

            return base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
        }

        public override bool ValidateBeforeApprove(t_fm_recpay_gx_master master, IList<t_fm_recpay_detail> details, ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err))
                return false;

            return base.ValidateBeforeApprove(master, details, ref err, focus);
        }

        public override bool ValidateMaster(t_fm_recpay_gx_master master, ref string msg)
        {
            StringBuilder sb = new StringBuilder();
            string err = "";
            // The feature counts as enabled only when the stored value is exactly "1"; any other
            // value, such as "0", adds the message below.
            bool enabledOnDp = "1".Equals(_sysSetSrv.GetSystemValByVarId("gx_dp_cp", "0", true));
            if (!enabledOnDp)
            {
                // Unlike the check messages below, this one is added without a line break, so a
                // following message continues on the same line.
                sb.Append("供应商对账单要开启对账功能才可以使用，请到【系统】->【系统设置】中开启该设置！");
            }
            // The shared err is appended only when a check returns false, and each check sets it
            // on every false path, so an older message is not added twice.
            if (!CheckBranch(master.branch_no, ref err))
                sb.AppendLine(err);
            if (!CheckSupply(master.sup_no, ref err))
                sb.AppendLine(err);
            if (!CheckPayWay(master.pay_way, ref err))
                sb.AppendLine(err);

            // Every check runs even after one fails. With the setting off and an unknown supplier,
            // msg holds both messages and the method returns false.
            if (sb.Length > 0)
            {
                msg = sb.ToString();
                return false;
            }

            return true;
        }

        private bool CheckBranch(string branchNo, ref string msg)
        {
            // A null branch number also returns this message.
            if (string.IsNullOrEmpty(branchNo?.Trim()))
            {
                msg = "分店编号为空!";
                return false;
            }

            // "ALL" is accepted without any lookup, so the closed and sample-branch checks do not
            // apply to it.
            if (branchNo.Trim() == "ALL")
            {
                msg = string.Empty;
                return true;
            }

            // The number is trimmed before the lookup and passed with the flag 4 unchanged.
            t_bd_branch_info branch = _branchSrv.GetOnlyBranch(branchNo.Trim(), 4);
            if (branch == null)
            {
                msg = string.Format("分店【{0}】不存在!", branchNo.Trim());
                return false;
            }

            // A branch that exists is still rejected when the service reports it closed, and after
            // that when it is a sample branch.
            if (_branchSrv.CheckIsClose(branch))
            {
                msg = string.Format("分店【{0}】已关闭，禁止发生业务!", branch.branch_no);
                return false;
            }

            if (_branchSrv.CheckIsSampleBranch(branch))
            {
                msg = string.Format("分店【{0}】是试用品分店，禁止发生业务!", branch.branch_no);
                return false;
            }

            return true;
        }

        private bool CheckPayWay(string payway, ref string msg)
        {
            // Cleared first, so a successful check leaves no text from an earlier failure in the
            // caller's variable.
            msg = string.Empty;

            if (string.IsNullOrEmpty(payway?.Trim()))
            {
                msg = "付款方式为空！";
                return false;
            }

            // A payment method counts only if a row has pay_flag "2" and the trimmed code. Only
            // the first match is read, so duplicate rows do not matter.
            var payways =
                from e in _rep.t_bd_payment_info
                where e.pay_flag == "2" && e.pay_way == payway.Trim()
                select new { e.pay_way };
            var dat = payways.FirstOrDefault();
            if (dat == null)
            {
                msg = string.Format("付款方式{0}不存在或无效！", payway.Trim());
                return false;
            }

            return true;
        }

        private bool CheckSupply(string supplyNo, ref string msg)
        {
            if (string.IsNullOrEmpty(supplyNo?.Trim()))
            {
                msg = "供应商编号为空!";
                return false;
            }

            t_bd_supcust_info supply = _supSrv.GetSupply(supplyNo.Trim());
            if (supply == null)
            {
                msg = string.Format("供应商[{0}]不存在!", supplyNo.Trim());
                return false;
            }

            // A supplier that exists but is frozen for business is still refused.
            if (_supSrv.CheckIsFrozenBussiness(supply))
            {
                msg = string.Format("供应商[{0}]已被冻结账款，禁止发生任何业务！", supplyNo.Trim());
                return false;
            }

            return true;
        }
    }
}
