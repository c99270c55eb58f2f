/*
 * Checks a charge sheet (t_fm_charge_master with t_fm_charge_detail rows) before new save, update
 * save and approve. Each entry point first checks the master's supcust_no as a customer and only
 * runs the base sheet validation when that check passes. The customer check refuses a blank
 * number, a number the customer service cannot find, and a customer whose capital is frozen.
 */
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Fim.Contract;
using JalviNo.CalteNo.Domain.Wsm.Contract;
using JalviNo.CalteNo.Domain.Wsm.Implement;
using JalviNo.CalteNo.Entity;
using System;
using System.Collections.Generic;

namespace JalviNo.CalteNo.Domain.Fim.Implement
{
    public class FCValidator : BaseSheetValidator<t_fm_charge_master, t_fm_charge_detail>, IFCValidator
    {
        /// <summary>
        /// Created with the validator and used only by checkCustomer.
        /// </summary>
        private ICustomerService _cusSrv = new CustomerService();

        public override bool ValidateBeforeNewSave(t_fm_charge_master master, IList<t_fm_charge_detail> details, ref string err, FocusHelper focus)
        {
            if (!checkCustomer(master.supcust_no, ref err))
               return false;
            return base.ValidateBeforeNewSave(master, details,ref err, focus);

        }

        public override bool ValidateBeforeUpdateSave(t_fm_charge_master master, IList<t_fm_charge_detail> details, IList<t_fm_charge_detail> addedDetails, IList<t_fm_charge_detail> updatedDetails, IList<t_fm_charge_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            if (!checkCustomer(master.supcust_no, ref err))
                return false;
            return base.ValidateBeforeUpdateSave(master, details, addedDetails,updatedDetails,deletedDetails, ref err, focus);
        }


        public override bool ValidateBeforeApprove(t_fm_charge_master master, IList<t_fm_charge_detail> details, ref string err, FocusHelper focus)
        {
            if (!checkCustomer(master.supcust_no, ref err))
                return false;
            return base.ValidateBeforeApprove(master, details,ref err, focus);
         
        }

        private bool checkCustomer(string supcust_no,ref string err) {
            // A null, empty or blank customer number gets this message.
            if (string.IsNullOrEmpty(supcust_no?.Trim()))
            {
                err = "客户编号为空!";
                return false;
            }

            // The number is passed to the lookup untrimmed, while the not-found message shows the
            // trimmed form.
            t_bd_supcust_info customer = _cusSrv.GetCustomer(supcust_no);
            if (customer == null)
            {
                err = string.Format("客户[{0}]不存在!", supcust_no.Trim());
                return false;
            }

            // An existing customer with frozen capital is still refused; this message shows the
            // number stored on the customer record.
            if (_cusSrv.CheckIsFrozenCapital(customer))
            {
                err = string.Format("客户【{0}】已被冻结账款，禁止发生任何业务！", customer.supcust_no);
                return false;
            }
            return true;
        }
    }
}
