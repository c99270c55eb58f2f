/*
 * Validates t_fm_recpay_ly_master sheets. ValidateMaster checks both the supplier and the branch
 * and reports every problem together, one per line, instead of stopping at the first. New save,
 * update save and approve all run it first and only then defer to the base validator. New save
 * also refuses a supplier that still has an unapproved sheet, naming that sheet's number.
 */
using System;
using System.Collections.Generic;
using System.Text;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Domain.Fim.Contract;
using JalviNo.CalteNo.Domain.Pur.Implement;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.Domain.Wsm.Implement;
using JalviNo.CalteNo.Domain.Wsm.Contract;
using JalviNo.CalteNo.Domain.Bas.Implement;
using JalviNo.CalteNo.Domain.Bas.Contract;

namespace JalviNo.CalteNo.Domain.Fim.Implement
{
    /// <summary>
    /// 进退货验证器的实现
    /// </summary>
    public class LYValidator : BaseSheetValidator<t_fm_recpay_ly_master, t_fm_recpay_ly_detail>, ILYValidator
    {
        #region 声明服务、依赖
        //供应商服务
        ISupplyService _supSrv = new SupplyService();

        //evmetorRepository
        EvmetorRepository _rep = new EvmetorRepository();
        //机构服务
        IBranchService _branchSrv = new BranchService();
        #endregion

        #region 重写父类方法
        public override bool ValidateBeforeNewSave(t_fm_recpay_ly_master master, IList<t_fm_recpay_ly_detail> details, ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            string oldLYSheetNo = string.Empty;
            // Checked after ValidateMaster, so sup_no is known to be non-blank and the Trim()
            // below cannot meet a null. The out parameter supplies the blocking sheet number for
            // the message.
            if (_supSrv.ExistsNotApproveLYSheet(master.sup_no, out oldLYSheetNo))
            {
                err = "当前供应商[" + master.sup_no.Trim() + "]存在单号为[" + oldLYSheetNo + "]的未审核单据,请先审核或删除此单据再添加新单据！";
                return false;
            }

            // Reached only when the supplier has no unapproved sheet, so the base rules run last.
            bool result = base.ValidateBeforeNewSave(master, details, ref err, focus);;

            return result;
        }

        /// <summary>
        /// 保存的主表验证字段
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override bool ValidateBeforeUpdateSave(t_fm_recpay_ly_master master, IList<t_fm_recpay_ly_detail> details, IList<t_fm_recpay_ly_detail> addedDetails, IList<t_fm_recpay_ly_detail> updatedDetails, IList<t_fm_recpay_ly_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            // Update save and approve skip the unapproved-sheet check, so an existing unapproved
            // sheet can still be edited and approved.
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            bool result = base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus); ;

            return result;
        }
        /// <summary>
        /// 审核验证
        /// </summary>
        /// <returns></returns>
        public override bool ValidateBeforeApprove(t_fm_recpay_ly_master master, IList<t_fm_recpay_ly_detail> details, ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }
            bool result = base.ValidateBeforeApprove(master, details, ref err, focus); ;

            return result;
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
            // The null-conditional Trim treats null, empty and all-space codes alike as missing.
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
            // Only a frozen-business flag blocks the supplier here; any existing supplier
            // otherwise passes.
            if (_supSrv.CheckIsFrozenBussiness(supplyModel))
            {
                msg = string.Format("供应商[{0}]已被冻结账款，禁止发生任何业务！", supplyNo.Trim());
                return false;
            }
            return true;
        }
        /// <summary>
        /// 判断分店合法性
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckBranch(string branchNo, ref string msg)
        {
            if (string.IsNullOrEmpty(branchNo?.Trim()))
            {
                msg = "分店编号为空!";
                return false;
            }

            // The literal ALL, matched after trimming and case-sensitively, skips the lookup,
            // closed and sample checks, and clears msg.
            if (branchNo.Trim() == "ALL")
            {
                msg = string.Empty;
                return true;
            }
            var branchModel = _branchSrv.GetOnlyBranch(branchNo.Trim(), 4);
            if (branchModel == null)
            {
                msg = string.Format("分店【{0}】不存在!", branchNo.Trim());
                return false;
            }
            // Closed is tested before sample, so a branch that is both is reported as closed.
            if (_branchSrv.CheckIsClose(branchModel))
            {
                msg = string.Format("分店【{0}】已关闭，禁止发生业务!", branchModel.branch_no);
                return false;
            }
            // Even an open branch is refused when the branch service flags it as a sample branch.
            if (_branchSrv.CheckIsSampleBranch(branchModel))
            {
                msg = string.Format("分店【{0}】是试用品分店，禁止发生业务!", branchModel.branch_no);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 验证单据中的分店，供应商是否合法
        /// </summary>
        /// <param name="master"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override bool ValidateMaster(t_fm_recpay_ly_master master, ref string msg)
        {
            // Both checks always run and write into the same err variable. A failed check's text
            // is appended right away, before the next check can overwrite it.
            var error = new StringBuilder();
            var err = "";
            if (!CheckSupply(master.sup_no, ref err))
            {
                error.AppendLine(err);
            }
            if (!CheckBranch(master.branch_no, ref err))
            {
                error.AppendLine(err);
            }
            // Every failure appends a line, so a non-empty builder means at least one check
            // failed. With a blank supplier and a closed branch, msg holds two lines, each ending
            // in a newline.
            if (error.Length > 0)
            {
                msg = error.ToString();
                return false;
            }
            return true;
        }
        #endregion
    }
}
