/*
 * Checks a buy-full-gift sheet's master record before it is saved. The master's plan_no is looked
 * up in the t_rm_vipcumalativefullgift_master table, and the save is rejected when no sheet
 * matches or when that sheet's approve_flag or p_approve_flag is not usable. New saves run only
 * this master check. Update saves run it first and then run the base class's checks on the
 * details.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Vip.Contract;
using System.Text;

namespace JalviNo.CalteNo.Domain.Bas.Implement
{
    public class ZSValidator : BaseSheetValidator<t_rm_vipmmzs_master, t_rm_vipmmzs_detail>, IZSValidator
    {

        /// <summary>
        /// Each validator instance creates its own repository, and CheckSheet uses it for the plan
        /// lookup.
        /// </summary>
        private EvmetorRepository _rep = new EvmetorRepository();

        /// <summary>
        /// Always returns true, so this validator never blocks a batch input of details and never
        /// sets err.
        /// </summary>
        public bool ValidateBeforeBatchInputDetails(Dictionary<string, object> param, ref string err)
        {
            return true;
        }
        /// <summary>
        /// Only the master is checked here. The details are not looked at, and the base class's
        /// new-save validation is not called.
        /// </summary>
        public override bool ValidateBeforeNewSave(t_rm_vipmmzs_master master, IList<t_rm_vipmmzs_detail> details, ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }
            return true;
        }

        public override bool ValidateBeforeUpdateSave
                (t_rm_vipmmzs_master master,
                IList<t_rm_vipmmzs_detail> details,
                IList<t_rm_vipmmzs_detail> addedDetails,
                IList<t_rm_vipmmzs_detail> updatedDetails,
                IList<t_rm_vipmmzs_detail> deletedDetails,
                ref string err,
                FocusHelper focus)
        {
            // The master check comes first, so the base class's detail checks run only when the
            // plan number passes.
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }
            bool result = base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails
                , deletedDetails, ref err, focus);
            return result;
        }

        #region private function

        public override bool ValidateMaster(t_rm_vipmmzs_master model, ref string msg)
        {
            // Messages are collected into sb, and msg is set only when a check failed, so on
            // success the caller's msg is left unchanged.
            StringBuilder sb = new StringBuilder();
            string errMsg = "";
            if (!CheckSheet(model.plan_no, ref errMsg))
            {
                sb.AppendLine(errMsg);
            }
            if (sb.Length > 0)
            {
                msg = sb.ToString();
                return false;
            }
            return true;
        }

        private bool CheckSheet(string plan_no, ref string msg)
        {
            // A null, empty or whitespace plan number is rejected before any database query.
            if (string.IsNullOrWhiteSpace(plan_no))
            {
                msg = "买满赠单号不能为空!";
                return false;
            }
            else
            {
                // Trimming lets " ZS001 " match the stored sheet_no "ZS001". The stored value
                // itself is not trimmed in the comparison.
                plan_no = plan_no.Trim();
            }
            t_rm_vipcumalativefullgift_master md = _rep.t_rm_vipcumalativefullgift_master
                .FirstOrDefault(x => x.sheet_no == plan_no);
            if (md == null)
            {
                msg = string.Format("买满赠单据【{0}】不存在!", plan_no);
                return false;
            }
            // approve_flag "0" and "2" are rejected. Any other value, including null, goes on to
            // the p_approve_flag check.
            if (md.approve_flag == "0")
            {
                msg = string.Format("买满赠单据【{0}】未审核，禁止发生业务!", plan_no);
                return false;
            }
            if (md.approve_flag == "2")
            {
                msg = string.Format("买满赠单据【{0}】已终止，禁止发生业务!", plan_no);
                return false;
            }
            // Only an exact "0" passes, so a null or any other value is reported as suspended.
            if (md.p_approve_flag != "0")
            {
                msg = string.Format("买满赠单据【{0}】已挂起，禁止发生业务!", plan_no);
                return false;
            }
            return true;
        }
        #endregion private function
    }
}
