/*
 * Checks merged charge sheets by testing their master row. ValidateMaster checks the franchise
 * store on supcust_no twice, once by trade type and once by lookup and close status, and then
 * checks the payment date. It collects every failure into one message with one line each, instead
 * of stopping at the first. New save and approve return the result of ValidateMaster alone. Update
 * save also calls the base update checks after the master passes.
 */
namespace JalviNo.CalteNo.Domain.Fim.Implement
{
    using Bas.Contract;
    using Bas.Implement;
    using Core;
    using Entity;
    using System.Collections.Generic;
    using System;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// 合并费用验证器
    /// </summary>
    public class HBValidator : BaseSheetValidator<t_fm_charge_master, t_fm_charge_detail>
    {
        /// <summary>
        /// 门店服务
        /// </summary>
        private IBranchService _branchSrv = new BranchService();

        /// <summary>
        /// 保存新单据
        /// </summary>
        /// <param name="master">主单信息</param>
        /// <param name="details">明细信息</param>
        /// <param name="err">消息</param>
        /// <param name="focus">焦点</param>
        /// <returns>是否成功</returns>
        public override bool ValidateBeforeNewSave(t_fm_charge_master master, IList<t_fm_charge_detail> details, ref string err, FocusHelper focus)
        {
            // Only the master is checked here, and the details and focus are not used.
            if (!this.ValidateMaster(master, ref err))
            {
                return false;
            }

            return true;

        }

        /// <summary>
        /// 审核验证
        /// </summary>
        /// <param name="master">主表数据</param>
        /// <param name="details">明细数据</param>
        /// <param name="err">返回消息</param>
        /// <param name="focus">错误跳转焦点的位置</param>
        /// <returns>t-是否审核验证成功，f-否</returns>
        public override bool ValidateBeforeApprove(t_fm_charge_master master, IList<t_fm_charge_detail> details, ref string err, FocusHelper focus)
        {
            // Approval uses the same master check as new save, with nothing further.
            if (!this.ValidateMaster(master, ref err))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 更新保存单据
        /// </summary>
        /// <param name="master">主单信息</param>
        /// <param name="details">明细信息</param>
        /// <param name="addedDetails">新增明细</param>
        /// <param name="updatedDetails">修改明细</param>
        /// <param name="deletedDetails">删除的明细</param>
        /// <param name="err">返回消息</param>
        /// <param name="focus">焦点</param>
        /// <returns>是否成功</returns>
        public override bool ValidateBeforeUpdateSave(t_fm_charge_master master, IList<t_fm_charge_detail> details, IList<t_fm_charge_detail> addedDetails, IList<t_fm_charge_detail> updatedDetails, IList<t_fm_charge_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            if (!this.ValidateMaster(master, ref err))
            {
                return false;
            }

            // The base update checks run only after the master passes.
            bool result = base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
            return result;
        }

        /// <summary>
        /// 检验主表数据
        /// </summary>
        /// <param name="model">主表数据</param>
        /// <param name="msg">返回消息</param>
        /// <returns>是否通过</returns>
        public override bool ValidateMaster(t_fm_charge_master model, ref string msg)
        {
            // Every check runs even after one fails, and each failure adds one line. The shared
            // message variable is overwritten by each failing check before it is appended.
            StringBuilder sb = new StringBuilder();
            string message = "";
            // Both this check and CheckStock test supcust_no, so a blank supcust_no adds the line
            // 加盟店为空! twice.
            if (!this.CheckIsOrNotJMD(model.supcust_no, ref message)) sb.AppendLine(message);

            if (!this.CheckStock(model.supcust_no, ref message)) sb.AppendLine(message);

            // A missing pay_date is reported as a message before the date is checked.
            if (model.pay_date == null) sb.AppendLine("付款日期为空!");
            else if (!this.CheckPayDate((DateTime)model.pay_date, ref message)) sb.AppendLine(message);

            if (sb.Length > 0)
            {
                // msg is changed only on failure, so on success the caller's value is kept.
                msg = sb.ToString();
                return false;
            }

            return true;
        }

        /// <summary>
        /// 验证加盟店
        /// </summary>
        /// <param name="stockNo">加盟店编号</param>
        /// <param name="msg">返回消息</param>
        /// <returns>是否通过</returns>
        private bool CheckStock(string stockNo, ref string msg)
        {
            if (string.IsNullOrWhiteSpace(stockNo))
            {
                msg = "加盟店为空!";
                return false;
            }

            // The number is trimmed before the lookup, so spaces around it do not cause a "does
            // not exist" message.
            t_bd_branch_info model = this._branchSrv.GetOnlyBranch(stockNo.Trim(), 4);
            if (model == null)
            {
                msg = string.Format("加盟店【{0}】不存在!", stockNo.Trim());
                return false;
            }

            // A closed branch is refused here even though it was found.
            if (this._branchSrv.CheckIsClose(model))
            {
                msg = string.Format("仓库【{0}】已关闭，禁止发生业务!", model.branch_no);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 验证要业务发生方是加盟店，还是加盟总部和加盟商
        /// </summary>
        /// <param name="branchNo">业务发生方编号</param>
        /// <param name="msg">返回消息</param>
        /// <returns>是否通过</returns>
        private bool CheckIsOrNotJMD(string branchNo, ref string msg)
        {
            if (string.IsNullOrWhiteSpace(branchNo))
            {
                msg = "加盟店为空!";
                return false;
            }

            // A branch with trade type "1" is looked for first, and trade type "8" is tried only
            // when none is found. The lookup fails only if both are empty.
            var branchs = this._branchSrv.GetBranchNoByTradeTypes(branchNo.Trim(), "1");
            if (branchs.Count() <= 0)
            {
                branchs = this._branchSrv.GetBranchNoByTradeTypes(branchNo.Trim(), "8");
                if (branchs.Count() <= 0)
                {
                    msg = string.Format("加盟店或加盟总部/加盟商【{0}】不存在!", branchNo.Trim());
                    return false;
                }
            }

            // Only the first branch found is checked for being closed.
            if (this._branchSrv.CheckIsClose(branchs.FirstOrDefault()))
            {
                msg = string.Format("仓库【{0}】已关闭，禁止发生业务!", branchs.FirstOrDefault().branch_no);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 验证付费日期
        /// </summary>
        /// <param name="date">付款日期</param>
        /// <param name="msg">返回消息</param>
        /// <returns>是否通过</returns>
        private bool CheckPayDate(DateTime date, ref string msg)
        {
            // Only the date parts are compared. For example, a pay date of today at 00:00 passes
            // even at 10:00 today, while yesterday fails.
            DateTime strPayDate = date.Date;
            if (strPayDate.CompareTo(DateTime.Now.Date) < 0)
            {
                msg = "付款日期不能早于当前日期！";
                return false;
            }

            return true;
        }

    }
}
