/*
 * Validates a sheet master and its details before a new save, an update save or an approval,
 * chiefly by checking the sheet's two branches and its receiving operator. Both save paths first
 * run the voucher-number and branch-for-voucher checks of a TOValidator instance, then
 * ValidateMaster, then the base class's checks, stopping at the first failure. Approval runs only
 * ValidateMaster and the base checks. The service objects are created per validator instance and
 * are shared by all of its calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalviNo.CalteNo.Domain.DCM.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.Bas.Implement;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Domain.Pur.Implement;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;

namespace JalviNo.CalteNo.Domain.DCM.Implement
{
    public class TIValidator : BaseBusinessValidator<t_im_sheet_master, t_im_sheet_detail>, ITIValidator
    {
        private ISupplyService _supSrv = new SupplyService();
        private IOperService _operSrv = new OperService();
        private IBranchService _branchSrv = new BranchService();
        private IPOSetting _poSetSrv = new POSetting();
        private IDOSetting _doSetSrv = new DOSetting();

        /// <summary>
        /// Used only for its voucher-number and branch-for-voucher checks; its own master
        /// validation is never called here.
        /// </summary>
        private TOValidator toValid = new TOValidator();

        public override bool ValidateBeforeNewSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus)
        {
            // Each step returns at once on failure, so err holds only the first failing check's
            // message and the base validation runs only when all checks before it pass.
            if (!toValid.ValidateVoucherNo(master,ref err))
            {
                return false;
            }

            if (!toValid.ValidateBranchForVoucher(master, ref err))
            {
                return false;
            }

            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            bool ret = base.ValidateBeforeNewSave(master, details, ref err, focus);
            return ret;
        }

        public override bool ValidateBeforeUpdateSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, IList<t_im_sheet_detail> addedDetails, IList<t_im_sheet_detail> updatedDetails, IList<t_im_sheet_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            if (!toValid.ValidateVoucherNo(master, ref err))
            {
                return false;
            }

            if (!toValid.ValidateBranchForVoucher(master, ref err))
            {
                return false;
            }

            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            bool ret = base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
            return ret;
        }

        /// <summary>
        /// Voucher checks are not repeated at approval; the branch and operator rules are, since
        /// they can change after saving.
        /// </summary>
        public override bool ValidateBeforeApprove(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            bool ret = base.ValidateBeforeApprove(master, details, ref err, focus);
            return ret;
        }

        public override bool ValidateMaster(t_im_sheet_master model, ref string msg)
        {
            // Both checks always run, so one message can report two problems, e.g. a closed
            // receiving branch and a stopped operator give two lines; tMsg is overwritten only on
            // failure, so a stale text is never appended.
            StringBuilder sb = new StringBuilder();
            string tMsg = "";

            if (!CheckStock(model, ref tMsg)) { sb.AppendLine(tMsg); }
            if (!CheckOrderMan(model.order_man, ref tMsg)) { sb.AppendLine(tMsg); }

            // On success msg is left unchanged.
            if (sb.Length > 0) { msg = sb.ToString(); return false; }

            return true;
        }

        public override bool ValidateBeforeBatchInputDetails(Dictionary<string, dynamic> param, ref string err)
        {
            string dBranchNo = param.ContainsKey("dBranchNo") ? param["dBranchNo"] : "";
            string branchNo = param.ContainsKey("branchNo") ? param["branchNo"] : "";

            // The outcome depends only on the base check; the branch values read above do not
            // affect it.
            if (!base.ValidateBeforeBatchInputDetails(param, ref err))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns a deferred query filtered by membership in itemNos; nothing runs against the
        /// repository until it is enumerated.
        /// </summary>
        private IQueryable<t_im_stock_target> GetItemsStockTarget(List<string> itemNos, string branchNo)
        {
            var q = from p in _rep.t_im_stock_target
                    where itemNos.Contains(p.item_no) && p.branch_no == branchNo
                    select p;
            return q;
        }

        /// <summary>
        /// Returns at the first failed rule with a message for that rule; d_branch_no must name an
        /// existing, open branch that passes CheckIsSampleBranch, and branch_no must be found by
        /// GetOnlyBranch and be open.
        /// </summary>
        private bool CheckStock(t_im_sheet_master master, ref string msg)
        {
            string outBranchNo = master.branch_no;
            string inBranchNo = master.d_branch_no;
            if (string.IsNullOrWhiteSpace(outBranchNo))
            {
                msg = "调出仓库编号为空!";
                return false;
            }
            if (string.IsNullOrWhiteSpace(inBranchNo))
            {
                msg = "收货分店编号为空!";
                return false;
            }


            // The blank checks above ensure Trim is never called on null.
            t_bd_branch_info inBranch = _branchSrv.GetBranch(inBranchNo.Trim());

            if (inBranch == null)
            {
                msg = string.Format("仓库【{0}】不存在!", inBranchNo.Trim()); return false;
            }
            if (_branchSrv.CheckIsClose(inBranch))
            {
                msg = string.Format("仓库【{0}】已关闭，禁止发生业务!", inBranch.branch_no); return false;
            }

            if (!_branchSrv.CheckIsSampleBranch(inBranch))
            {
                msg = string.Format("仓库【{0}】不是试用品仓库，禁止发生业务!", inBranch.branch_no); return false;
            }


            t_bd_branch_info outBranch = _branchSrv.GetOnlyBranch(outBranchNo.Trim(), 4);

            if (outBranch == null)
            {
                msg = string.Format("分店【{0}】不存在!", outBranchNo.Trim()); return false;
            }
            if (_branchSrv.CheckIsClose(outBranch))
            {
                msg = string.Format("分店【{0}】已关闭，禁止发生业务!", outBranch.branch_no); return false;
            }

            // Rejected only when both branches have trade_type "8"; a pair where one side alone
            // has it passes.
            if (outBranch.trade_type == "8" && inBranch.trade_type == "8")
            {
                msg = "加盟店之间不能进行直调出库!";return false;
            }


            return true;
        }


        private bool CheckOrderMan(string manNo, ref string msg)
        {
            // The receiving operator is optional: a blank value passes without a lookup.
            if (string.IsNullOrWhiteSpace(manNo))
            {
                return true;
            }

            // A given operator must exist and must not be blocked by CheckIsBlockUp.
            t_sys_operator oper = _operSrv.GetOperator(manNo.Trim());
            if (oper == null)
            {
                msg = string.Format("收货人【{0}】不存在!",  manNo.Trim());
                return false;
            }
            if (_operSrv.CheckIsBlockUp(oper))
            {
                msg = string.Format("收货人【{0}】已停用！", manNo.Trim());
                return false;
            }

            return true;
        }

    }
}
