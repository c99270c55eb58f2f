/*
 * Checks the master record of a receipt/payment sheet before a new save, an update save and an
 * approval. Each of these three paths runs ValidateMaster first and only hands on to the base
 * validator's own checks when the master passes. ValidateMaster runs the customer check and the
 * pay-way check and gathers every failing message into one multi-line string, so both problems can
 * be reported together. The checks use services held in fields of each validator instance:
 * customer, system setting, branch, and a repository queried for payment records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.Wsm.Contract;
using JalviNo.CalteNo.Domain.Bas.Implement;
using JalviNo.CalteNo.Domain.Wsm.Implement;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Infrastructure.Repositories;

namespace JalviNo.CalteNo.Domain.Fim.Implement
{
    /// <summary>
    /// 应收应付管理之收付款单验证器
    /// </summary>
    public class CDValidator : BaseSheetValidator<t_fm_recpay_master, t_fm_recpay_detail>
    {
        public CDValidator()
        { 
            // Field initializers run before this body, so this assignment is the value the pay-way
            // check uses for the member-payment setting.
            _sysSetSrv = new SysSettingService();
        }

        private ICustomerService _cusSrv = new CustomerService();//客户服务
        private ISysSettingService _sysSetSrv = null;//系统设置服务
        private EvmetorRepository _rep = new EvmetorRepository();//数据仓库控制器
        private IBranchService _branchSrv = new BranchService();//部门服务

        /// <summary>
        /// 保存前验证 新增
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public override bool  ValidateBeforeNewSave(t_fm_recpay_master master, IList<t_fm_recpay_detail> details, ref string err, FocusHelper focus)
        {
            // A master failure returns at once, so the base validator's checks do not run and
            // their messages are not added to err.
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }
            return base.ValidateBeforeNewSave(master, details, ref err, focus);
        }

        /// <summary>
        /// 保存前验证 修改
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="addedDetails"></param>
        /// <param name="updatedDetails"></param>
        /// <param name="deletedDetails"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public override bool ValidateBeforeUpdateSave(t_fm_recpay_master master, IList<t_fm_recpay_detail> details, IList<t_fm_recpay_detail> addedDetails, IList<t_fm_recpay_detail> updatedDetails, IList<t_fm_recpay_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            // Same gate as for a new save: the base update checks on added, updated and deleted
            // details run only after the master passes.
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }
            return base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
        }

        /// <summary>
        /// 审核前检验
        /// </summary>
        /// <param name="master"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public override bool ValidateBeforeApprove(t_fm_recpay_master master, IList<t_fm_recpay_detail> details, ref string err,FocusHelper focus)
        {
            // Approval repeats the master checks because the customer or payment setup may have
            // changed since the sheet was saved.
            if (!ValidateMaster(master,ref err))
            {
                return false;
            }
            return base.ValidateBeforeApprove(master,details,ref err,focus);
        }

        /// <summary>
        /// 验证主表
        /// </summary>
        /// <param name="master"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override bool ValidateMaster(t_fm_recpay_master master, ref string msg)
        {
            StringBuilder sb = new StringBuilder();
            // Shared by both checks; it is appended only when a check returns false, and every
            // false path sets it, so text from an earlier check is not appended twice.
            string newmsg = "";

            //check：客户
            if (!checkCustomer(master.supcust_no, ref newmsg))
            {
                sb.AppendLine(newmsg);
            }

            //check：付款方式
            if (!CheckPayWay(master.pay_way, ref newmsg))
            {
                sb.AppendLine(newmsg);
            }

            // Example: an empty customer number and an empty pay way give two lines, "客户编号为空!"
            // then "付款方式为空！", each ending in a newline. When both checks pass, msg is left as the
            // caller passed it.
            if (sb.Length>0)
            {
                msg = sb.ToString();
                return false;
            }
            else
            {
                return true; 
            }
        }

        #region  私有

        //check：分店
        private bool CheckBranch(string branchNo, ref string msg)
        {
            // A null branchNo counts as empty; "ALL" passes without any lookup.
            if (string.IsNullOrEmpty(branchNo?.Trim()))
            {
                msg = "分店编号为空!";
                return false;
            }
            // The match is on the trimmed value and is case-sensitive, so "all" goes on to the
            // lookup.
            if (branchNo.Trim() == "ALL")
            {
                msg = string.Empty;
                return true;
            }

            // The lookup is limited to the FENDIAN branch type. The checks run in order (exists,
            // closed, sample branch) and the first failure sets the message.
            t_bd_branch_info branchInfo = _branchSrv.GetOnlyBranch(branchNo.Trim(), (int)BranchType.FENDIAN);

            if (branchInfo == null)
            {
                msg = string.Format("分店【{0}】不存在!", branchNo.Trim());
                return false;
            }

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
        //check：客户
        private bool checkCustomer(string supcust_no, ref string err)
        {
            // A null supcust_no counts as empty and returns the message.
            if (string.IsNullOrEmpty(supcust_no?.Trim()))
            {
                err = "客户编号为空!";
                return false;
            }

            // The lookup gets supcust_no as given, not trimmed, while the not-found message shows
            // the trimmed value.
            t_bd_supcust_info cusInfo = _cusSrv.GetCustomer(supcust_no);

            if (cusInfo == null)
            {
                err = string.Format("客户[{0}]不存在!", supcust_no.Trim());
                return false;
            }

            // A customer whose accounts are frozen is rejected even though the record exists.
            if (_cusSrv.CheckIsFrozenCapital(cusInfo))
            {
                err = string.Format("客户【{0}】已被冻结账款，禁止发生任何业务！", cusInfo.supcust_no);
                return false;
            }

            return true;
        }
        //check：付款方式
        private bool CheckPayWay(string payway, ref string msg)
        {
            // Cleared first so that a passing pay way leaves an empty message.
            msg = string.Empty;

            // A null payway counts as empty and yields the message.
            if (string.IsNullOrEmpty(payway?.Trim()))
            {
                msg = "付款方式为空！";
                return false;
            }

            // Upper-casing makes "menber" match, but the value is not trimmed here. It passes only
            // when the setting supcust_async_vip reads "1" (default "0"); otherwise it falls
            // through to the table check below.
            if (payway.ToUpper() == "MENBER")
            {
                if (_sysSetSrv.GetSystemValByVarId("supcust_async_vip", "0", true) == "1")
                {
                    return true;
                }
            }

            // A payment record counts only with pay_flag "2" and a pay_way equal to the trimmed
            // input. FirstOrDefault checks whether any such row exists.
            var model = from e in _rep.t_bd_payment_info
                        where (e.pay_flag == "2" && e.pay_way == payway.Trim())
                        select new { pay_way = e.pay_way };
            if (model.FirstOrDefault() == null)
            {
                msg = string.Format("付款方式{0}不存在或无效！", payway.Trim());
                return false;
            }
            return true;
        }
        #endregion
    }
}
