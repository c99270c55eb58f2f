/*
 * Checks a t_fm_recpay_master's member and payment method before a new save, an update save or an
 * approval. Each of the three entry points runs ValidateMaster first and hands over to the base
 * class only when it passes. ValidateMaster runs both CheckVip and CheckPayWay whatever the first
 * result is, so the caller gets every failure at once, one message per line. The member lookups go
 * through a VipService, and the payment query goes through an EvmetorRepository; each validator
 * instance builds both for itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Domain.Fim.Contract;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Vip.Contract;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.Domain.Vip.Implement;

namespace JalviNo.CalteNo.Domain.Fim.Implement
{
    public class RVValidator : BaseSheetValidator<t_fm_recpay_master, t_fm_recpay_detail>, IRVValidator
    {
        /// <summary>
        /// Created with the validator; CheckVip uses this service, and CheckPayWay queries payment
        /// rows through the repository below.
        /// </summary>
        IVipService _vipService = new VipService();
        EvmetorRepository _rep = new EvmetorRepository();
        public override bool ValidateBeforeNewSave(t_fm_recpay_master master, IList<t_fm_recpay_detail> details, ref string err, FocusHelper focus)
        {
            // On failure err holds the collected master messages and the base class checks never
            // run.
            if (!ValidateMaster(master, ref err))
            {
                return false;

            }
            return base.ValidateBeforeNewSave(master, details, ref err, focus);
        }

        public override bool ValidateBeforeUpdateSave(
            t_fm_recpay_master master,
            IList<t_fm_recpay_detail> details,
            IList<t_fm_recpay_detail> addedDetails,
            IList<t_fm_recpay_detail> updatedDetails,
            IList<t_fm_recpay_detail> deletedDetails,
            ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err))
            {
                return false;

            }
            // Same master gate as for a new save; the added, updated and deleted detail lists pass
            // untouched to the base class.
            return base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
        }

        public override bool ValidateBeforeApprove(t_fm_recpay_master master, IList<t_fm_recpay_detail> details, ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err))
            {
                return false;

            }
            return base.ValidateBeforeApprove(master, details, ref err, focus);
        }

        public override bool ValidateMaster(t_fm_recpay_master master, ref string msg)
        {
            StringBuilder err = new StringBuilder();
            string tmp = "";
            // tmp is shared between the checks, but CheckPayWay clears it first, and a CheckVip
            // message is only read when CheckVip returned false.
            if (!CheckVip(master.supcust_no, ref tmp))
            {
                err.AppendLine(tmp);
            }
            if (!CheckPayWay(master.pay_way, ref tmp))
            {
                err.AppendLine(tmp);
            }
            // Example: a blank supcust_no and pay_way "X" with no matching row give msg "会员ID为空!"
            // then "付款方式X不存在或无效！", each ended by a line break; on success msg keeps whatever the
            // caller passed.
            if (err.Length > 0)
            {
                msg = err.ToString();
                return false;
            }

            return true;
        }
        /// <summary>
        /// 判断会员是否存在
        /// </summary>
        /// <param name="vipId"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        private bool CheckVip(string vipId, ref string err)
        {
            // A null member number gets this message too.
            if (string.IsNullOrEmpty(vipId?.Trim()))
            {
                err = "会员ID为空!";
                return false;
            }

            // The existence test gets the number untrimmed, while the message below shows it
            // trimmed.
            if (!_vipService.IsExisits(vipId))
            {
                err = string.Format("会员[{0}]不存在!", vipId.Trim());
                return false;
            }
            // The member is fetched a second time for its card status; only "0" passes, and any
            // other value, null included, fails.
            if (_vipService.GetSingleEntity(vipId).card_status != "0")
            {
                err = string.Format("会员【{0}】卡状态异常，禁止发生任何业务！", vipId);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 检查付款方式
        /// </summary>
        /// <param name="payway"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckPayWay(string payway, ref string msg)
        {
            // Cleared first, so a passing call hands back an empty string rather than an earlier
            // message.
            msg = string.Empty;
            if (string.IsNullOrEmpty(payway?.Trim()))
            {
                msg = "付款方式为空！";
                return false;
            }
            // Only a t_bd_payment_info row with pay_flag "2" and pay_way equal to the trimmed
            // input counts. The projection serves only to test that such a row exists.
            var tmp = (from e in _rep.t_bd_payment_info where e.pay_flag == "2" && e.pay_way == payway.Trim() select new { pay_way = e.pay_way }).FirstOrDefault();
            if (tmp == null)
            {
                msg = string.Format("付款方式{0}不存在或无效！", payway.Trim());
                return false;
            }
            return true;
        }
    }
}
