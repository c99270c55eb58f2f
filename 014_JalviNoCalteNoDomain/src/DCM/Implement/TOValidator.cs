/*
 * Checks a stock sheet (master plus detail lines) before it is first saved, saved again or
 * approved, and returns the first failure text through the ref err argument. Each save path runs
 * the same chain in order: the referenced-voucher reuse check, the referenced-voucher status and
 * branch check, the master check, and then the base class validation. Approval skips the reuse
 * check and adds a stock quantity check through a DOValidator before calling the base class. The
 * service, repository and validator fields are created once per instance and shared by every
 * check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.DCM.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.Bas.Implement;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Domain.Pur.Implement;

namespace JalviNo.CalteNo.Domain.DCM.Implement
{
    /// <summary>
    /// 试用品发放单验证器
    /// </summary>
    public class TOValidator : BaseBusinessValidator<t_im_sheet_master, t_im_sheet_detail>, ITOValidator
    {
        /// <summary>
        /// Built inline for each validator instance rather than passed in, so every check on one
        /// instance uses these same objects.
        /// </summary>
        ISupplyService _supSrv = new SupplyService();
        IOperService _operSrv = new OperService();
        IBranchService _branchSrv = new BranchService();
        IPOSetting _poSetSrv = new POSetting();
        IDOSetting _doSetSrv = new DOSetting();

        EvmetorRepository _rep = new EvmetorRepository();
        /// <summary>
        /// Used only on the approval path, for its stock-zero quantity check.
        /// </summary>
        DOValidator doValid = new DOValidator();

        /// <summary>
        /// Passes a new, empty DetailErrors, so any per-line errors that the quantity check records
        /// stay inside this call and do not reach the caller.
        /// </summary>
        public override bool ValidateBeforeApprove(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus)
        {
            return ValidateBeforeApprove(master, details, ref err, focus, new DetailErrors());
        }

        public override bool ValidateBeforeNewSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus)
        {

            // Checks stop at the first failure, so err holds one message from the failing step.
            if (!ValidateVoucherNo(master, ref err))
            {
                return false;
            }

            if (!ValidateBranchForVoucher(master, ref err))
            {
                return false;
            }

            if (!ValidateMaster(master, ref err)) return false;


            return base.ValidateBeforeNewSave(master, details, ref err, focus);
        }

        /// <summary>
        /// Runs the same order as a new save; the added, updated and deleted detail lists are only
        /// passed on to the base class.
        /// </summary>
        public override bool ValidateBeforeUpdateSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, IList<t_im_sheet_detail> addedDetails, IList<t_im_sheet_detail> updatedDetails, IList<t_im_sheet_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            if (!ValidateVoucherNo(master, ref err))
            {
                return false;
            }

            if (!ValidateBranchForVoucher(master, ref err))
            {
                return false;
            }

            if (!ValidateMaster(master, ref err)) return false;

            return base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
        }

        /// <summary>
        /// Approval runs no voucher reuse check; the quantity check below runs only after the
        /// branch and master checks pass.
        /// </summary>
        public override bool ValidateBeforeApprove(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus, DetailErrors detailErrors)
        {
            if (!ValidateBranchForVoucher(master, ref err))
            {
                return false;
            }

            if (!ValidateMaster(master, ref err)) return false;

            // Problems found on individual lines are written into detailErrors, and a failure here
            // stops approval before the base check runs.
            if (!doValid.ValidateWhenStockZero(false, master, details, ref err, detailErrors))//审核时检查数量
            {
                return false;
            }

            return base.ValidateBeforeApprove(master, details, ref err, focus);
        }

        public override bool ValidateMaster(t_im_sheet_master model, ref string msg)
        {
            // Both checks run even when the first one fails, so their messages build up one per
            // line. For example, an empty d_branch_no together with an unknown handler "A1"
            // returns two lines.
            StringBuilder sb = new StringBuilder();

            string errmsg = "";
            
            if (!CheckStock(model, ref errmsg)) sb.AppendLine(errmsg);//验证门店

            if (!CheckOrderMan(model.order_man, ref errmsg)) sb.AppendLine(errmsg);//验证经手人

            if (sb.Length > 0)
            {
                msg = sb.ToString();
                return false;
            }

            return true;
        }

        public override bool ValidateBeforeBatchInputDetails(Dictionary<string, object> param, ref string err)
        {
            string dBranchNo = (dynamic)(param.ContainsKey("dBranchNo") ? param["dBranchNo"] : "");
            string branchNo = (dynamic)(param.ContainsKey("branchNo") ? param["branchNo"] : "");

            // Only the base class check decides the result here.
            if (!base.ValidateBeforeBatchInputDetails(param, ref err)) return false;
            return true;
        }

        #region 私有方法


        /// <summary>
        /// Stops at the first problem it finds: both branch numbers must be non-blank, and each
        /// must resolve to a branch that CheckIsClose does not report as closed. The two branches
        /// are looked up through different service calls.
        /// </summary>
        private bool CheckStock(t_im_sheet_master master, ref string msg)
        {

            string iBranchNo = master.branch_no;
            string oBranchNo = master.d_branch_no;

            if (string.IsNullOrWhiteSpace(iBranchNo))
            {
                msg = "发放仓库编号为空!";
                return false;
            }

            if (string.IsNullOrWhiteSpace(oBranchNo))
            {
                msg = "领用分店编号为空!";
                return false;
            }

            // Values are trimmed before the lookup and in the messages, so padded numbers still
            // match.
            t_bd_branch_info iBranch = _branchSrv.GetBranch(iBranchNo.Trim());
            if (iBranch == null)
            {
                msg = string.Format("发放仓库【{0}】不存在!", iBranchNo.Trim());
                return false;
            }

            if (_branchSrv.CheckIsClose(iBranch))
            {
                msg = string.Format("发放仓库【{0}】已关闭，禁止发生业务!", iBranch.branch_no);
                return false;
            }

            t_bd_branch_info oBranch = _branchSrv.GetOnlyBranch(oBranchNo.Trim(), 4);

            if (oBranch == null)
            {
                msg = string.Format("分店【{0}】不存在!", oBranchNo.Trim());
                return false;
            }

            if (_branchSrv.CheckIsClose(oBranch))
            {
                msg = string.Format("分店【{0}】已关闭，禁止发生业务!", oBranch.branch_no);
                return false;
            }

            return true;
        }

        private bool CheckOrderMan(string manNo, ref string msg)
        {
            // A blank handler is accepted; the field is treated as optional.
            if (string.IsNullOrWhiteSpace(manNo)) return true;

            t_sys_operator oper = _operSrv.GetOperator(manNo.Trim());
            if (oper == null)
            {
                msg = string.Format("发货人【{0}】不存在!", manNo.Trim());
                return false;
            }

            // A handler who exists but is reported by CheckIsBlockUp is still rejected.
            if (_operSrv.CheckIsBlockUp(oper))
            {
                msg = string.Format("发货人【{0}】已停用！", manNo.Trim());
                return false;
            }

            return true;
        }

        /// <summary>
        /// 验证试用品申请单、试用品发放单
        /// </summary>
        /// <param name="master"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool ValidateVoucherNo(t_im_sheet_master master, ref string err)
        {
            // Looks for a different sheet that already cites the same trimmed voucher_no and whose
            // approve_flag is not "1". When master.sheet_no is null, the query matches no rows.
            // Example: if unapproved sheet A cites voucher V, saving sheet B with V fails and
            // names A.
            if (!string.IsNullOrEmpty(master.voucher_no))
            {
                var validData = _rep.t_im_sheet_master.Where(i => i.sheet_no !=null && master.sheet_no != null && i.sheet_no != master.sheet_no && i.voucher_no.Trim() == master.voucher_no.Trim() && i.approve_flag!="1").Select(i => new  { sheet_no = i.sheet_no }).FirstOrDefault();
                if (validData != null)
                {
                    var sheetType = "";
                    var voucherType = "";
                    // trans_no chooses the two type words used in the message; any other value
                    // leaves both empty, and the message is still returned.
                    switch (master.trans_no)
                    {
                        case "TO": { sheetType = "试用品发放单"; voucherType = "试用品申请单"; } break;

                        case "TI": { sheetType = "试用品领用单"; voucherType = "试用品发放单"; } break;

                        case "TN": { sheetType = "正品转试用品单"; voucherType = "正品转试用品申请单"; } break;

                        default: break;
                    }
                    // The placeholders are out of order on purpose: the voucher type and number
                    // come first, then the other sheet type and its number.
                    err = string.Format("{0}[{2}]已被其他{1}[{3}]引入，请先审核该单据！", voucherType, sheetType, master.voucher_no, validData.sheet_no);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 引用申请单
        /// </summary>
        /// <param name="master"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool ValidateBranchForVoucher(t_im_sheet_master master, ref string err)
        {
                // Resolves voucher_no as the sheet_no of the referenced sheet; if no such sheet is
                // found, the check passes.
                if (!string.IsNullOrEmpty(master.voucher_no))
                {
                    var validData = _rep.t_im_sheet_master.Where(i => i.sheet_no == master.voucher_no.Trim()).Select(i => new { sheet_no = i.sheet_no, order_status = i.order_status, branch_no = i.branch_no, d_branch_no = i.d_branch_no }).FirstOrDefault();
                    if (validData != null)
                    {
                        // An order_status of "5" on the referenced sheet blocks the sheet,
                        // whatever its branches are.
                        if (validData.order_status.Trim() == "5")
                        {
                            err = string.Format("引用单据[{0}]已终止！", validData.sheet_no);
                            return false;
                        }
                        // Only the first four characters of each branch number are compared, so
                        // "010203" matches "0102X". Both values must be at least four characters
                        // long for Substring to succeed.
                        if (validData.branch_no.Substring(0,4) != master.branch_no.Substring(0,4))
                        {
                            err = "发放分店与引用单据中的发放分店不同！";
                            return false;
                        }
                        // The receiving branch uses the same four-character prefix rule as the
                        // issuing branch above.
                        if (validData.d_branch_no.Substring(0, 4) != master.d_branch_no.Substring(0, 4))
                        {
                            err = "领用分店与引用单据中的领用分店不同！";
                            return false;
                        }
                    }
                }
            return true;
        }

        #endregion
    }
}
