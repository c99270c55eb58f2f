/*
 * Validates payment sheets, each a master row with detail rows, before a new save, an update save
 * or approval, and returns false with a message in err at the first check that fails. Every entry
 * point runs the master check first, which looks the payment way up in the payment-info table.
 * Update and approve then run the reconciliation check. The base class's validation runs last, and
 * only when the earlier checks pass. All lookups go through the one repository instance this
 * validator holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalviNo.CalteNo.Domain.Fim.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.Domain.Core;

namespace JalviNo.CalteNo.Domain.Fim.Implement
{
    /// <summary>
    /// 付款单校验者
    /// </summary>
    public class FBValidator : BaseSheetValidator<t_fm_recpay_ft_master, t_fm_recpay_ft_detail>, ICPValidator
    {
        /// <summary>
        /// One repository per validator instance, shared by the payment-way lookup and the
        /// reconciliation check.
        /// </summary>
        private EvmetorRepository _rep = new EvmetorRepository();

        /// <summary>
        /// New saves skip the reconciliation check that update and approve run, so only the master
        /// check and the base checks apply here.
        /// </summary>
        public override bool ValidateBeforeNewSave(t_fm_recpay_ft_master master, IList<t_fm_recpay_ft_detail> details, ref string err, FocusHelper focus)
        {
            // 主表验证
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            // 基类验证
            if (!base.ValidateBeforeNewSave(master, details, ref err, focus))
            {
                return false;
            }

            return true;
        }

        public override bool ValidateBeforeUpdateSave(t_fm_recpay_ft_master master, IList<t_fm_recpay_ft_detail> details,
            IList<t_fm_recpay_ft_detail> addedDetails, IList<t_fm_recpay_ft_detail> updatedDetails, IList<t_fm_recpay_ft_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            // 主表验证
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            // 供应商对账流程验证
            if (!CheckCPAfterDP(master, details, ref err))
            {
                return false;
            }

            // 基类验证
            if (!base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus))
            {
                return false;
            }

            return true;
        }

        public override bool ValidateBeforeApprove(t_fm_recpay_ft_master master, IList<t_fm_recpay_ft_detail> details, ref string err, FocusHelper focus)
        {
            // 主表验证
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            // 供应商对账流程验证
            if (!CheckCPAfterDP(master, details, ref err))
            {
                return false;
            }

            // 基类验证
            if (!base.ValidateBeforeApprove(master, details, ref err, focus))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 主表验证
        /// </summary>
        /// <param name="master"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override bool ValidateMaster(t_fm_recpay_ft_master master, ref string msg)
        {
            // A failed check appends its message as a line; msg is assigned only on failure, so on
            // success the caller's string is left unchanged.
            StringBuilder sb = new StringBuilder();
            string err = "";

            // 付款方式验证
            if (!CheckPayWay(master.pay_way, ref err))
            {
                sb.AppendLine(err);
            }

            if (sb.Length > 0)
            {
                msg = sb.ToString();
                return false;
            }

            return true;
        }

        /// <summary>
        /// 付款方式验证
        /// </summary>
        /// <param name="payway"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckPayWay(string payway, ref string msg)
        {
            // Cleared first so that on success the caller does not see a message left over from an
            // earlier call.
            msg = string.Empty;

            // A null payway, or a value of only spaces, counts as empty.
            if (string.IsNullOrEmpty(payway?.Trim()))
            {
                msg = "付款方式为空！";
                return false;
            }

            // Only entries whose pay_flag is "2" qualify, and the stored pay_way is compared with
            // the trimmed input: " 01 " matches a row whose pay_way is "01", but not a row stored
            // as " 01".
            var rec = _rep.t_bd_payment_info.FirstOrDefault(e => e.pay_flag == "2" && e.pay_way == payway.Trim());
            if (rec == null)
            {
                msg = string.Format("付款方式{0}不存在或无效！", payway.Trim());
                return false;
            }

            return true;
        }

        /// <summary>
        /// 开启供应商对账流程后单据未对账
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckCPAfterDP(t_fm_recpay_ft_master master, IList<t_fm_recpay_ft_detail> details, ref string msg)
        {
            bool isChecked  = false;
            IEnumerable<t_fm_recpay_ft_detail> ieDetail;
            var setting = _rep.t_sys_system.FirstOrDefault(e => e.sys_var_id == "gx_dp_cp"); // 供应商对账选项设置
            // A missing setting row is treated the same as any value other than "1":
            // reconciliation is off and the check passes.
            isChecked = (setting != null) ? (setting.sys_var_value == "1") : false;
            if (isChecked) // 对账已开启
            {
                // Joins each detail to every flow row with the same voucher_no that is still
                // unconfirmed, so a detail with two such flow rows is selected twice and its
                // voucher number repeats in the message.
                ieDetail = (from d in details
                            from rec in _rep.t_fm_recpay_flow
                            where d.voucher_no == rec.voucher_no && rec.check_flag == "0" // 单据未对账确认
                            select d);
                if (ieDetail.Any())
                {
                    // Lists the matched voucher numbers comma-separated, e.g. "[V1,V2]", so the
                    // user sees every unreconciled voucher at once.
                    msg = string.Format("系统设置->单据设置中已开启供应商对账流程,单据[{0}]未进行对账操作,请处理！", string.Join(",", ieDetail.Select(e => e.voucher_no).ToArray()));
                    return false;
                }
            }

            return true;
        }
    }
}
