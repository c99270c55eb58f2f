/*
 * Checks a t_fm_recpay_master's counterpart branch and payment method before a new save, an update
 * save or an approval. Each entry point runs ValidateMaster first and calls the base class only
 * when it succeeds. ValidateMaster runs checkCustomer and CheckPayWay unconditionally and joins
 * their failures, line by line, into one message. checkCustomer resolves supcust_no through a
 * BranchService and rejects a missing or closed branch, while CheckPayWay queries payment rows
 * through an EvmetorRepository. Each instance builds both objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Domain.Fim.Contract;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.Bas.Implement;
using JalviNo.CalteNo.Infrastructure.Repositories;

namespace JalviNo.CalteNo.Domain.Fim.Implement
{
    public class ZPValidator : BaseSheetValidator<t_fm_recpay_master, t_fm_recpay_detail>, IZPValidator
    {
        /// <summary>
        /// A BranchService; checkCustomer resolves supcust_no to a branch through it, so the
        /// counterpart checked here is a branch, not a member.
        /// </summary>
        IBranchService _cusSrv = new BranchService();
        EvmetorRepository _rep = new EvmetorRepository();

        public override bool ValidateBeforeNewSave(t_fm_recpay_master master, IList<t_fm_recpay_detail> details, ref string err, FocusHelper focus)
        {
            // A master failure returns at once with err set, and the base class checks are
            // skipped.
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
            // The detail change lists reach the base class only after the master has passed.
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
            // Both checks run regardless of each other. Reusing tmp does no harm, because each
            // failing check writes its own message before that message is appended.
            if (!checkCustomer(master.supcust_no, ref tmp))
            {
                err.AppendLine(tmp);
            }
            if (!CheckPayWay(master.pay_way, ref tmp))
            {
                err.AppendLine(tmp);
            }
            // Example: a closed branch and an empty pay_way give two lines, the closed-branch
            // message and then "付款方式为空！"; when both checks pass, msg is not touched.
            if (err.Length > 0)
            {
                msg = err.ToString();
                return false;
            }

            return true;
        }
        /// <summary>
        /// 加盟店判断
        /// </summary>
        /// <returns></returns>
        private bool checkCustomer(string supcust_no, ref string err)
        {

            // A null or blank store number fails with this message.
            if (string.IsNullOrEmpty((supcust_no ?? "").Trim()))
            {
                err = "加盟店编号为空!";
                return false;
            }

            // The lookup uses the untrimmed number, while the not-found message trims it.
            var s = _cusSrv.GetBranchInfo(supcust_no);
            if (s == null)
            {
                err = string.Format("加盟店[{0}]不存在!", supcust_no.Trim());
                return false;
            }
            // A branch that exists but is closed fails, and the message shows the branch_no from
            // the record.
            if (_cusSrv.CheckIsClose(s))
            {
                err = string.Format("加盟店【{0}】已关闭，禁止发生任何业务！", s.branch_no);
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
            // Clearing msg means a passing call hands back an empty string, not an earlier
            // message.
            msg = string.Empty;
            if (string.IsNullOrEmpty(payway?.Trim()))
            {
                msg = "付款方式为空！";
                return false;
            }

            // A match needs pay_flag "2" and pay_way equal to the trimmed input. Only whether a
            // row exists matters, so the anonymous projection is never read.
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
