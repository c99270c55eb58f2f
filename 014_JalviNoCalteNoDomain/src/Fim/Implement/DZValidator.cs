/*
 * Checks a supplier settlement sheet (t_fm_recpay_ly_master with t_fm_recpay_dz_detail rows) at
 * new save, update save and approve. ValidateMaster checks the supplier and then the branch
 * through the supplier and branch services, and reports every failure together. A new save is also
 * refused while the supplier still has an unapproved sheet. Approval runs the base checks first,
 * then the master, and then requires every detail row to have a positive settled quantity.
 */
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Fim.Contract;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Domain.Pur.Implement;
using JalviNo.CalteNo.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.Bas.Implement;

namespace JalviNo.CalteNo.Domain.Fim.Implement
{
    public class DZValidator : BaseSheetValidator<t_fm_recpay_ly_master, t_fm_recpay_dz_detail>,IDZValidator
    {
        private ISupplyService _supSrv;
        private IBranchService _branchSrv;

        /// <summary>
        /// Both services are created here and shared by all the checks in this class.
        /// </summary>
        public DZValidator()
        {
            _supSrv = new SupplyService();
            _branchSrv = new BranchService();
        }

        public override bool ValidateBeforeNewSave(t_fm_recpay_ly_master master, IList<t_fm_recpay_dz_detail> details, ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err))
                return false;

            string docno = string.Empty;
            // This applies only to new saves; an update may still save while the pending sheet
            // exists. docno receives the number of the pending sheet and is shown in the message.
            if (_supSrv.ExistsNotApproveSheet(master.sup_no, out docno))
            {
                // sup_no is known to be non-blank here because ValidateMaster passed, so the Trim
                // call cannot hit a null.
                err = "当前供应商[" + master.sup_no.Trim() + "]存在单号为[" + docno + "]的未审核单据,请先审核或删除此单据再添加新单据！";
                return false;
            }

            return base.ValidateBeforeNewSave(master, details, ref err, focus);
        }

        public override bool ValidateBeforeUpdateSave(t_fm_recpay_ly_master master, IList<t_fm_recpay_dz_detail> details, IList<t_fm_recpay_dz_detail> addedDetails, IList<t_fm_recpay_dz_detail> updatedDetails, IList<t_fm_recpay_dz_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err))
                return false;

            return base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
        }

        public override bool ValidateBeforeApprove(t_fm_recpay_ly_master master, IList<t_fm_recpay_dz_detail> details, ref string err, FocusHelper focus)
        {
            // Unlike save, approval runs the base checks before the master checks, so a base
            // failure is reported without the master messages.
            if (!base.ValidateBeforeApprove(master, details, ref err, focus))
                return false;

            if (!ValidateMaster(master, ref err))
                return false;

            StringBuilder sb = new StringBuilder();
            // Every row is checked before returning, so the message lists all offending rows and
            // not only the first.
            foreach (t_fm_recpay_dz_detail rd in details)
            {
                // A null quantity fails, and so do zero and negative values. A row with row_id 3
                // and cur_qty 0 adds one paragraph naming row 3.
                if (!(rd.cur_qty.HasValue && rd.cur_qty > 0))
                {
                    sb.AppendFormat("<p>请填写本次实结数量，行号{0}。</p>", rd.row_id);
                }
            }

            if (sb.Length > 0)
            {
                // Only the builder is passed, so the separator is never inserted. The result is
                // the builder's text, with each row already wrapped in its own paragraph tags.
                err = string.Join("<br/>", sb);
                return false;
            }

            return true;
        }

        public override bool ValidateMaster(t_fm_recpay_ly_master master, ref string msg)
        {
            StringBuilder sb = new StringBuilder();
            string err = "";
            // The supplier check runs before the branch check, and both always run, so a message
            // can hold both failures.
            if (!CheckSupply(master.sup_no, ref err))
                sb.AppendLine(err);
            if (!CheckBranch(master.branch_no, ref err))
                sb.AppendLine(err);

            if (sb.Length > 0)
            {
                msg = sb.ToString();
                return false;
            }

            return true;
        }

        private bool CheckSupply(string supplyNo, ref string msg)
        {
            // A null supplier number gets this message too.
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

            if (_supSrv.CheckIsFrozenBussiness(supply))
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

            // The literal "ALL" is valid without a lookup and also clears msg.
            if (branchNo.Trim() == "ALL")
            {
                msg = string.Empty;
                return true;
            }

            // The trimmed number is looked up with the flag 4. A branch that is missing, closed or
            // a sample branch is refused, and these are checked in that order.
            t_bd_branch_info branch = _branchSrv.GetOnlyBranch(branchNo.Trim(), 4);
            if (branch == null)
            {
                msg = string.Format("分店【{0}】不存在!", branchNo.Trim());
                return false;
            }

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
    }
}
