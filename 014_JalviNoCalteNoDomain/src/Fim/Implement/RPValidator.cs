/*
 * Checks a receive/pay sheet's master record before a new save, an update save or an approval,
 * then hands over to the base sheet validator's own checks for the same step. The master check
 * confirms two things: the customer number must resolve to a customer whose accounts are not
 * frozen, and the payment method must be found in the payment table. It collects both messages
 * instead of stopping at the first. Settings read through the system-setting service can widen the
 * payment check or add a reconciliation check on detail vouchers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Domain.Fim.Contract;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.Domain.Wsm.Implement;
using JalviNo.CalteNo.Domain.Wsm.Contract;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;

namespace JalviNo.CalteNo.Domain.Fim.Implement
{
    public class RPValidator : BaseSheetValidator<t_fm_recpay_master, t_fm_recpay_detail>, IRPValidator
    {

        /// <summary>
        /// Customer lookups and the frozen-accounts test used by checkCustomer.
        /// </summary>
        private ICustomerService _cusSrv = new CustomerService();

        private EvmetorRepository _rep = new EvmetorRepository();
        /// <summary>
        /// Reads system settings by id with "0" passed as the default; both setting checks here
        /// treat only "1" as on.
        /// </summary>
        private ISysSettingService _sysSetSrv;

        public RPValidator()
        {
            _sysSetSrv = new SysSettingService();
        }
        #region IRPValidator 成员
        public override bool ValidateBeforeNewSave(JalviNo.CalteNo.Entity.t_fm_recpay_master master, IList<t_fm_recpay_detail> details, ref string err, FocusHelper focus)
        {
            // The master must pass before any base-class check runs; on failure err holds the
            // master messages and base validation is skipped.
            if (!ValidateMaster(master, ref err)) {
                return false;
            }
            bool rlt = base.ValidateBeforeNewSave(master, details, ref err, focus);
            return rlt;
            
        }
        public override bool ValidateBeforeUpdateSave(JalviNo.CalteNo.Entity.t_fm_recpay_master master, IList<t_fm_recpay_detail> details, IList<t_fm_recpay_detail> addedDetails, IList<t_fm_recpay_detail> updatedDetails, IList<t_fm_recpay_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }
            bool rlt = base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
            return rlt;

        }
        public override bool ValidateBeforeApprove(JalviNo.CalteNo.Entity.t_fm_recpay_master master, IList<t_fm_recpay_detail> details, ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }
            bool rlt = base.ValidateBeforeApprove(master, details, ref err, focus);
            return rlt;

        }
        public override bool ValidateMaster(JalviNo.CalteNo.Entity.t_fm_recpay_master master, ref string msg)
        {
            // Both checks always run, and each failure adds one line, so an empty customer number
            // plus an unknown payment method gives a two-line message.
            StringBuilder sb = new StringBuilder();  //用于叠加异常信息
            string err = "";
            // err is shared by both calls but appended only right after the call that failed, so a
            // leftover value never reaches the result.
            if (!checkCustomer(master.supcust_no, ref err))
            {
                sb.AppendLine(err);
            }
            if (!CheckPayWay(master.pay_way, ref err))
            {
                sb.AppendLine(err);
            }
            if (sb.Length > 0)
            {
                msg = sb.ToString();
                return false;
            }
            return true ;
        }
        ///<summary>
        /// 检查客户编码是否合法
        ///</summary>	
        private bool checkCustomer(string supcust_no, ref string err)
        {
            // A null or whitespace-only customer number counts as empty.
            if (string.IsNullOrEmpty(supcust_no?.Trim()))
            {
                err = "客户编号为空!";
                return false;
            }
            t_bd_supcust_info cus = _cusSrv.GetCustomer(supcust_no);
            if (cus == null)
            {
                err = string.Format("客户[{0}]不存在!", supcust_no.Trim());
                return false;
            }
            // A customer that exists is still rejected when its accounts are frozen.
            if (_cusSrv.CheckIsFrozenCapital(cus))
            {
                err = string.Format("客户【{0}】已被冻结账款，禁止发生任何业务！", cus.supcust_no);
                return false;
            }
            return true;
        }
        ///<summary>
        /// 检查付款方式是否合法
        ///</summary>	
        private bool CheckPayWay(string payway, ref string msg)
        {
            msg = string.Empty;
            // A null or whitespace-only payment method counts as empty.
            if (string.IsNullOrEmpty(payway?.Trim()))
            {
                msg = "付款方式为空！";
                return false;
            }
            // The comparison ignores case but not surrounding spaces; when setting
            // supcust_async_vip is "1", a value such as "hyk" is accepted without consulting the
            // payment table.
            if (payway.ToUpper() == "HYK" && _sysSetSrv.GetSystemValByVarId("supcust_async_vip", "0", true) == "1")
            {
                return true;
            }
            // Only payment rows whose pay_flag is "2" count, matched against the trimmed input;
            // one matching row is enough.
            var query = from e in _rep.t_bd_payment_info
                        where e.pay_flag == "2" && e.pay_way == payway.Trim()
                        select new { pay_way = e.pay_way };
            var pw = query.FirstOrDefault();
            if (pw == null)
            {
                msg = string.Format("付款方式{0}不存在或无效！", payway.Trim());
                return false;
            }
            return true;
        }
        private bool CheckRPAfterCD(t_fm_recpay_master master, IList<t_fm_recpay_detail> details, ref string msg)
        {
            // With setting cc_cd_rp off (default "0") the method returns true without touching the
            // database.
            bool cc_cd_rp = this._sysSetSrv.GetSystemValByVarId("cc_cd_rp", "0", true) == "1";
            if (cc_cd_rp)
            {
                var voucherNos = details.Select(c => c.voucher_no);
                // Collects each detail voucher that still has a flow row with check_flag "0"; for
                // example, pending vouchers A and B give a message listing "A,B".
                var rlts = from d in this._rep.t_fm_recpay_flow
                            where d.check_flag == "0" && voucherNos.Contains(d.voucher_no)
                            select new { voucher_no = d.voucher_no };
                var lst = rlts.ToList();
                if (lst != null && lst.Count > 0)
                {
                    msg = string.Format("系统设置->单据设置中已开启客户对账流程,单据[{0}]未进行对账操作,请处理！", string.Join(",", lst.Select(e => e.voucher_no).ToArray()));
                    return false;
                }
            }
            return true;
        }
        #endregion
    }
}
