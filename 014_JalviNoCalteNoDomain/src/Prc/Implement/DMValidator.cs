/*
 * Decides whether a DM sheet (a master record with detail rows) may be saved, approved, stopped or
 * deleted, returning false with a message in err when it may not. The save and approve checks
 * accept every input. The stop and delete checks start from the sheet number: they reject an empty
 * one, reload the stored master through the inherited _rep, and judge the stored approve_flag
 * rather than the caller's copy. Delete also refuses approved sheets, then defers to the base
 * class check.
 */
using System.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Prc.Contract;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.Domain.Prc.Command;
using System.Collections;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Domain.Core;

namespace JalviNo.CalteNo.Domain.Prc.Implement
{
    public class DMValidator : BaseBusinessValidator<t_dm_sheet_master, t_dm_sheet_detail>, IDMValidator
    {
        /// <summary>
        /// Accepts every sheet without looking at its arguments; err and focus are left untouched.
        /// </summary>
        public bool ValidateBeforeNewSave(t_dm_sheet_master master, IList<t_dm_sheet_detail> details, ref string err, FocusHelper focus)
        {
            return true;
        }

        public bool ValidateBeforeUpdateSave(t_dm_sheet_master master, IList<t_dm_sheet_detail> details, IList<t_dm_sheet_detail> addedDetails,
            IList<t_dm_sheet_detail> updatedDetails, IList<t_dm_sheet_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            return true;
        }

        public bool ValidateBeforeApprove(t_dm_sheet_master master, IList<t_dm_sheet_detail> details, ref string err, FocusHelper focus)
        {
            return true;
        }

        /// <summary>
        /// Stop is refused only for an empty number, a sheet no longer stored, or one whose stored
        /// flag is already "2". Any other flag, "1" included, passes.
        /// </summary>
        public virtual bool ValidateBeforeStop(t_dm_sheet_master master, IList<t_dm_sheet_detail> details, ref string err)
        {
            t_dm_sheet_master sheet;

            if (string.IsNullOrEmpty(master.sheet_no))
            {
                err = "单据号为空！";
                return false;
            }

            // Reloads by number, so a sheet deleted or stopped since the caller loaded master is
            // caught.
            sheet = _rep.Query<t_dm_sheet_master, object>(
                e => e.sheet_no == master.sheet_no, e => e.sheet_no, true).FirstOrDefault();

            if (sheet == null)
            {
                err = "单据已被删除，请刷新！";
                return false;
            }

            if (sheet.approve_flag == "2")
            {
                err = "单据已被终止，请重新打开单据！";
                return false;
            }

            return true;
        }

        public override bool ValidateBeforeDelete(string sheetNo, ref string err)
        {
            t_dm_sheet_master sheet;
            if (string.IsNullOrEmpty(sheetNo))
            {
                err = "单据号为空！";
                return false;
            }

            sheet = _rep.Query<t_dm_sheet_master, string>(
                e => e.sheet_no == sheetNo, e => e.sheet_no, true).FirstOrDefault();

            if (sheet == null)
            {
                err = "单据已被删除，请刷新！";
                return false;
            }

            // Per the messages, flag "1" blocks deletion because the sheet is approved and "2"
            // because it is stopped. A sheet that passes both checks goes on to the base class
            // rule, whose result is returned unchanged.
            if (sheet.approve_flag == "1")
            {
                err = "单据已被审核，不允许删除该单据！";
                return false;
            }

            if (sheet.approve_flag == "2")
            {
                err = "单据已被终止，不允许删除该单据！";
                return false;
            }

            return base.ValidateBeforeDelete(sheetNo, ref err);
        }

        private bool CheckSupply(string supplyNo, ref string msg)
        {
            return true;
        }
    }
}
