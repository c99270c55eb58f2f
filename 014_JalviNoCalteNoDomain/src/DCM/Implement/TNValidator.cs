/*
 * Validates an inventory sheet that moves goods between a regular warehouse (branch_no) and a
 * sample warehouse (d_branch_no) before it is saved or approved. New and updated saves run four
 * checks in order: the voucher-number check from TOValidator, the status of the referenced
 * voucher, the master checks, and then the base validator. Approval skips the voucher-number check
 * and adds the zero-stock detail check from DOValidator before calling the base. Each step returns
 * false as soon as it fails, so err holds the message from the first failing step only. Within
 * ValidateMaster, the warehouse and applicant checks both run, and their messages are combined.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.DCM.Contract;
using JalviNo.CalteNo.Domain.Pur.Implement;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Infrastructure.Repositories;
using System.Data.SqlClient;
using JalviNo.CalteNo.Infrastructure.Repositories.Base;
using JalviNo.CalteNo.Domain.Bas.Implement;

namespace JalviNo.CalteNo.Domain.DCM.Implement
{
    /// <summary>
    /// 正调异动验证者
    /// </summary>
    public class TNValidator : BaseBusinessValidator<t_im_sheet_master, t_im_sheet_detail>, ITNValidator
    {
        #region --属性--
        /// <summary>
        /// 供应商服务
        /// </summary>
        private ISupplyService _supSrv = new SupplyService();
        /// <summary>
        /// 操作员服务
        /// </summary>
        private IOperService _operSrv = new OperService();
        /// <summary>
        /// 公司(分店)服务
        /// </summary>
        private IBranchService _branchSrv = new BranchService();
        /// <summary>
        /// 进销存设置服务
        /// </summary>
        private IPOSetting _poSetSrv = new POSetting();
        /// <summary>
        /// 要货设置服务
        /// </summary>
        private IDOSetting _doSetSrv = new DOSetting();
        /// <summary>
        /// Repository used by CheckVoucherStatus to look up the sheet that this sheet's voucher_no
        /// refers to.
        /// </summary>
        private EvmetorRepository _rep = new EvmetorRepository();
        /// <summary>
        /// Shared instance whose ValidateVoucherNo is called first in both save paths.
        /// </summary>
        TOValidator toValid = new TOValidator();
        /// <summary>
        /// Shared instance whose ValidateWhenStockZero is called only in the approval path.
        /// </summary>
        DOValidator doValid = new DOValidator();
        #endregion

        /// <summary>
        /// 审核前验证
        /// </summary>
        /// <param name="master">主表记录</param>
        /// <param name="details">明细表记录</param>
        /// <param name="err">错误信息</param>
        public override bool ValidateBeforeApprove(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus)
        {
            // Delegates to the five-argument overload with a new empty DetailErrors, so both
            // approval entry points run the same checks; the caller keeps no reference to that
            // collector.
            return ValidateBeforeApprove(master, details, ref err, focus, new DetailErrors());
        }

        /// <summary>
        /// 保存前验证
        /// </summary>
        /// <param name="master">主表记录</param>
        /// <param name="details">明细表记录</param>
        /// <param name="err">错误信息</param>
        /// <returns>true成功，false失败</returns>
        public override bool ValidateBeforeNewSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus)
        {
            // The voucher number is checked before its status, so a malformed number is reported
            // before any lookup of the referenced sheet.
            if (!toValid.ValidateVoucherNo(master, ref err))
            {
                return false;
            }
            // Runs before ValidateMaster, so a terminated or missing referenced sheet is reported
            // even when the warehouses are also invalid.
            if (!CheckVoucherStatus(master, ref err))
            {
                return false;
            }
            if (!this.ValidateMaster(master, ref err))
            {
                return false;
            }
            // Base rules run only after every sheet-specific check has passed.
            return base.ValidateBeforeNewSave(master, details, ref err, focus);
        }

        /// <summary>
        /// 保存前验证
        /// </summary>
        /// <param name="master">主表记录</param>
        /// <param name="details">明细表记录</param>
        /// <param name="addedDetails">新增明细表记录</param>
        /// <param name="updatedDetails">保存明细表记录</param>
        /// <param name="deletedDetails">删除明细表记录</param>
        /// <param name="err">错误信息</param>
        /// <returns>true成功，false失败</returns>
        public override bool ValidateBeforeUpdateSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, IList<t_im_sheet_detail> addedDetails, IList<t_im_sheet_detail> updatedDetails, IList<t_im_sheet_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            // Same order as a new save: voucher number, referenced status, master, then base with
            // the added, updated and deleted detail lists.
            if (!toValid.ValidateVoucherNo(master, ref err))
            {
                return false;
            }
            if (!CheckVoucherStatus(master, ref err))
            {
                return false;
            }
            if (!this.ValidateMaster(master, ref err))
            {
                return false;
            }
            return base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails,
                deletedDetails, ref err, focus);
        }

        /// <summary>
        /// 审核前验证
        /// </summary>
        /// <param name="master">主表记录</param>
        /// <param name="details">明细表记录</param>
        /// <param name="err">错误信息</param>
        /// <param name="detailErrors">明细表错误信息</param>
        /// <returns>true成功，false失败</returns>
        public override bool ValidateBeforeApprove(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus, DetailErrors detailErrors)
        {
            // Approval does not re-run ValidateVoucherNo, but it does re-check the referenced
            // sheet's status, which may have changed since the save.
            if (!CheckVoucherStatus(master, ref err))
            {
                return false;
            }
            if (!this.ValidateMaster(master, ref err))
            {
                return false;
            }
            // The stock check runs only after the master passes, so it is never reached for a
            // sheet whose warehouses failed validation.
            if (!doValid.ValidateWhenStockZero(false, master, details, ref err, detailErrors))
            {
                return false;
            }
            // The base receives the four-argument form, so detailErrors is filled here only by the
            // zero-stock check.
            return base.ValidateBeforeApprove(master, details, ref err, focus);
        }

        /// <summary>
        /// 验证主表
        /// </summary>
        /// <param name="model"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override bool ValidateMaster(t_im_sheet_master model, ref string msg)
        {
            //主表验证
            StringBuilder err = new StringBuilder();
            // One buffer is shared by both checks; only a failing check appends it, so text left
            // in the buffer by an earlier failure is not appended a second time.
            string _err = string.Empty;
            //验证仓库
            if (!CheckStock(model, ref _err))
                err.AppendLine(_err);
            //验证申请人
            if (!CheckOrderMan(model.order_man, ref _err))
                err.AppendLine(_err);
            //判断异常
            if (err.Length > 0)
            {
                // msg is assigned only on failure. Example: a blank branch_no and an unknown
                // order_man "X" give two lines, "正品仓库编号为空!" followed by "申请人【X】不存在!". On success
                // the caller's msg is left untouched.
                msg = err.ToString();
                return false;
            }
            return true;
        }

        /// <summary>
        /// 批量录入信息时验证
        /// </summary>
        /// <param name="param"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public override bool ValidateBeforeBatchInputDetails(Dictionary<string, dynamic> param, ref string err)
        {
            string dBranchNo = param.ContainsKey("dBranchNo") ? param["dBranchNo"] : "";
            string branchNo = param.ContainsKey("branchNo") ? param["branchNo"] : "";
            // The result is exactly the base validator's result for the same parameters.
            if (!base.ValidateBeforeBatchInputDetails(param, ref err))
            {
                return false;
            }
            return true;
        }

        #region --方法--

        /// <summary>
        /// 验证仓库
        /// </summary>
        /// <param name="master"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckStock(t_im_sheet_master master, ref string msg)
        {
            string branchNo = master.branch_no;
            string dBranchNo = master.d_branch_no;
            // Emptiness is tested for both codes before any comparison or lookup, so later Trim
            // calls never see null.
            if (string.IsNullOrWhiteSpace(branchNo))
            {
                msg = "正品仓库编号为空!";
                return false;
            }
            if (string.IsNullOrWhiteSpace(dBranchNo))
            {
                msg = "试用品仓编号为空!";
                return false;
            }
            // The comparison uses trimmed codes, so "01 " and "01" count as the same warehouse and
            // are rejected.
            if (dBranchNo.Trim() == branchNo.Trim())
            {
                msg = "正品仓库和试用品仓不能相同!";
                return false;  
            }

            // Lookups use the trimmed code; the closed-warehouse messages show line.branch_no as
            // returned by the service.
            t_bd_branch_info line = _branchSrv.GetBranch(branchNo.Trim());
            if (line == null)
            {
                msg = string.Format("仓库【{0}】不存在!", branchNo.Trim());
                return false;
            }
            if (_branchSrv.CheckIsClose(line))
            {
                msg = string.Format("仓库【{0}】已关闭，禁止发生业务!", line.branch_no);
                return false;
            }
            // The regular side must not be a sample branch. This is the inverse of the rule
            // applied to d_branch_no below.
            if (_branchSrv.CheckIsSampleBranch(line))
            {
                msg = string.Format("你所选择的正品仓库【{0}】是试用品仓库，禁止发生业务!", line.branch_no);
                return false;
            }
            t_bd_branch_info dline = _branchSrv.GetBranch(dBranchNo.Trim());
            if (dline == null)
            {
                msg = string.Format("仓库【{0}】不存在!", dBranchNo.Trim());
                return false;
            }
            if (_branchSrv.CheckIsClose(dline))
            {
                msg = string.Format("仓库【{0}】已关闭，禁止发生业务!", dline.branch_no);
                return false;
            }
            // The destination must be a sample branch, so the two warehouses are always of
            // opposite kinds once this returns true.
            if (!_branchSrv.CheckIsSampleBranch(dline))
            {
                msg = string.Format("你所选择的仓库【{0}】不是试用品仓，禁止发生业务!", dline.branch_no);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 验证申请人
        /// </summary>
        /// <param name="manNo"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckOrderMan(string manNo, ref string msg)
        {
            // The applicant is optional: a blank or whitespace value passes with no lookup, and
            // msg is left unchanged.
            if (string.IsNullOrWhiteSpace(manNo))
            {
                return true;
            }
            // Lookup by trimmed operator number; a missing operator and a blocked operator each
            // produce their own message.
            t_sys_operator oper = _operSrv.GetOperator(manNo.Trim());
            if (oper == null)
            {
                msg = string.Format("申请人【{0}】不存在!", manNo.Trim());
                return false;
            }
            if (_operSrv.CheckIsBlockUp(oper))
            {
                msg = string.Format("申请人【{0}】已停用！", manNo.Trim());
                return false;
            }
            return true;
        }

        /// <summary>
        /// 检查引用单据状态
        /// </summary>
        /// <param name="master"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        private bool CheckVoucherStatus(t_im_sheet_master master, ref string err)
        {
            // Only a non-empty voucher_no is checked. A whitespace-only value is trimmed to "" and
            // looked up, so it fails as not found unless a sheet with an empty number exists.
            if (!string.IsNullOrEmpty(master.voucher_no))
            {
                // Only sheet_no and order_status are projected, and FirstOrDefault takes the first
                // row if several share the number.
                var order = _rep.t_im_sheet_master.Where(i =>
                    i.sheet_no == master.voucher_no.Trim())
                    .Select(i => new
                    {
                        i.sheet_no,
                        i.order_status
                    }).FirstOrDefault();
                if (order != null)
                {
                    // A trimmed status of "5" fails with the terminated message, and every other
                    // status passes.
                    if (order.order_status.Trim() == "5")
                    {
                        err = string.Format("引用单据[{0}]已终止！", order.sheet_no);
                        return false;
                    }
                }
                else
                {
                    // A voucher_no that matches no sheet fails outright.
                    err = "引用单据不存在！";
                    return false;
                }
            }
            return true;
        }
        #endregion
    }
}
