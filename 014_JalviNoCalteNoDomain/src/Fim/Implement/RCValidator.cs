/*
 * Validates t_fm_charge_master sheets whose supcust_no names a customer. Each path first requires
 * an existing customer without frozen capital. New and update saves also run the overridden
 * CheckBranch, which rejects branches that are missing, closed, of the wrong trade type, or
 * outside the logged-in operator's scope read from Gvar. Every path then defers to the base
 * validator; approve checks only the customer before the base call.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Domain.Fim.Contract;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.Bas.Implement;
using JalviNo.CalteNo.Domain.Wsm.Contract;
using JalviNo.CalteNo.Domain.Wsm.Implement;
using static JalviNo.CalteNo.PublicComponent.GlobalContext;

namespace JalviNo.CalteNo.Domain.Fim.Implement
{
    /// <summary>
    /// 往来明细单验证器
    /// </summary>
    public class RCValidator :FimBaseSheetValidator<t_fm_charge_master,t_fm_charge_detail>, IRCValidator
    {
        #region 声明服务、依赖
        IBranchService _branchSrv = new BranchService();

        ICustomerService _cusSrv = new CustomerService();
        #endregion

        #region IBaseDomainValidator<t_fm_recrc_master,t_fm_recrc_detail> 成员
        public override bool ValidateBeforeNewSave(t_fm_charge_master master, IList<t_fm_charge_detail> details, ref string err, FocusHelper focus)
        {
            if (!checkCustomer(master.supcust_no, ref err))
            {
                return false;
            }

            // CheckBranch resets err to empty through out, so err is empty when the check passes.
            if (!CheckBranch(master.branch_no, out err))
            {
                return false;
            }

            bool result = base.ValidateBeforeNewSave(master, details, ref err, focus);

            return result;
        }

        public override bool ValidateBeforeUpdateSave(t_fm_charge_master master, IList<t_fm_charge_detail> details, IList<t_fm_charge_detail> addedDetails, IList<t_fm_charge_detail> updatedDetails, IList<t_fm_charge_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            if (!checkCustomer(master.supcust_no, ref err))
            {
                return false;
            }

            if (!CheckBranch(master.branch_no, out err))
            {
                return false;
            }

            bool result = base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);

            return result;
        }
        public override bool ValidateBeforeApprove(t_fm_charge_master master, IList<t_fm_charge_detail> details, ref string err, FocusHelper focus)
        {
            if (!checkCustomer(master.supcust_no, ref err))
            {
                return false;
            }

            bool result = base.ValidateBeforeApprove(master, details, ref err, focus);

            return result;
        }
        #endregion
        #region 验证机构是否存在，关闭，冻结
        protected override bool CheckBranch(string branchNo, out string err)
        {
            err = string.Empty;
            if (string.IsNullOrEmpty(branchNo?.Trim()))
            {
                err = "分店编号为空!";
                return false;
            }
            // The code is passed to the branch service untrimmed here, though the empty check and
            // the messages use the trimmed form.
            t_bd_branch_info branchModel = _branchSrv.GetOnlyBranch(branchNo, 4);
            if (branchModel == null)
            {
                err = string.Format("分店[{0}]不存在!", branchNo.Trim());
                return false;
            }
            if (branchModel.IsClose == "1")
            {
                err = string.Format("分店【{0}】已关闭！", branchNo);
                return false;
            }
            //检查交易类型不为总部，分店，配送中心
            if ("0|1|2|3|8".IndexOf(branchModel.trade_type) == -1)
            {
                // IndexOf searches the pipe-joined string, so a trade_type is accepted when it
                // occurs anywhere in it: "2" is found at index 4 and passes, while "5" gives -1
                // and fails.
                err = string.Format("分店【{0}】不存在或没有权限！", branchModel.branch_no);
                return false;
            }
            //获取当前操作人所属机构编码
            string loginBranchNo = Gvar.LoginBranchNo;
            //是否是区域分店
            bool isAreaBranch = Gvar.IsAreaOper;

            //登录人的区域编码
            string cBranchAearNo = Gvar.CBranchAearNo;

            //判断是否是区域分店，如果是区域分店走区域编码的逻辑
            if (isAreaBranch && !string.IsNullOrEmpty(cBranchAearNo))
            {
                //如果当前机构的【区域编码】不等于区域分店的【分类编号】则证明当前机构不是区域分店的管辖范围内的分店
                if (branchModel.branch_clsno.Trim().Length < cBranchAearNo.Trim().Length || branchModel.branch_clsno.Trim().Substring(0, cBranchAearNo.Trim().Length) != cBranchAearNo.Trim())
                {
                    // Reached for an area operator with an area code when the trimmed branch_clsno
                    // does not start with that code. The length test short-circuits first, so
                    // Substring never overruns: with area code "01", class "0103" passes, while
                    // "0204" and "0" fail. Scope depends on the logged-in operator, so one branch
                    // can pass for one user and fail for another.
                    err = string.Format("分店【{0}】不存在或没有权限！", branchModel.branch_no);
                    return false;
                }
            }
            else
            {
                //如果当前操作人不是总部，而且当前机构不属于登录人的管辖范围。则不允许操作
                if (loginBranchNo != "0000" && !branchModel.branch_no.StartsWith(loginBranchNo.Substring(0, 4)) && branchModel.branch_header != loginBranchNo)
                {
                    // Reached when the login branch is not "0000", the branch code does not start
                    // with the login branch's first four characters, and branch_header differs
                    // from the login branch. For example, login "0101" accepts "010105", and
                    // accepts "020101" only if its header is "0101".
                    err = string.Format("分店【{0}】不存在或没有权限！", branchModel.branch_no);
                    return false;
                }
            }
            return true;
        }
        #endregion
        #region 验证往来户
        /// <summary>
        /// 检查客户代码
        /// </summary>
        /// <param name="supcust_no">客户代码</param>
        /// <param name="err">错误信息</param>
        /// <returns></returns>
        private bool checkCustomer(string supcust_no, ref string err)
        {
            if (string.IsNullOrEmpty(supcust_no?.Trim()))
            {
                err = "客户编号为空!";
                return false;
            }
            // The code goes to the customer service untrimmed, while the not-found message shows
            // the trimmed code.
            var custModel = _cusSrv.GetCustomer(supcust_no);
            if (custModel == null)
            {
                err = string.Format("客户[{0}]不存在!", supcust_no.Trim());
                return false;
            }
            // An existing customer is still refused when its capital is flagged frozen; the
            // message uses the stored code from the customer record.
            if (_cusSrv.CheckIsFrozenCapital(custModel))
            {
                err = string.Format("客户【{0}】已被冻结账款，禁止发生任何业务！", custModel.supcust_no);
                return false;
            }
            return true;
        }
        #endregion
    }
}
