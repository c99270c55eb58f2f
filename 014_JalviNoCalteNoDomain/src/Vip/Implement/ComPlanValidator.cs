/*
 * Validates t_vip_gt_plan_master sheets and their details before new save, update save and
 * approval. Each of the three overrides runs ValidateMaster first and, if it fails, returns false
 * with the message left in err. Only a header that passes reaches the CommunicationValidator base
 * check, whose result is returned unchanged. ValidateMaster gathers messages in a StringBuilder
 * and fails only when that builder holds text.
 */
using System.Collections.Generic;
using System.Text;
using JalviNo.CalteNo.Domain.Vip.Command;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.Domain.Vip.Contract;
using JalviNo.CalteNo.Domain.Core;

namespace JalviNo.CalteNo.Domain.Vip.Implement
{
    public class ComPlanValidator : CommunicationValidator<t_vip_gt_plan_master, t_vip_gt_plan_detail>, IComRegValidator
    {
        public override bool ValidateBeforeNewSave(t_vip_gt_plan_master master, IList<t_vip_gt_plan_detail> details, ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            // The base check runs only after the header has passed. This method returns
            // what the base call reports.
            bool ret = base.ValidateBeforeNewSave(master, details, ref err, focus);
            return ret;
        }
        public override bool ValidateBeforeUpdateSave(t_vip_gt_plan_master master, IList<t_vip_gt_plan_detail> details, IList<t_vip_gt_plan_detail> addedDetails, IList<t_vip_gt_plan_detail> updatedDetails, IList<t_vip_gt_plan_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            // The order matches the new-save path: the header check runs before the base check
            // receives the full, added, updated and deleted detail lists.
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            bool ret = base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
            return ret;
        }

        public override bool ValidateBeforeApprove(t_vip_gt_plan_master master, IList<t_vip_gt_plan_detail> details, ref string err, FocusHelper focus)
        {
            // Approval is gated by the same header check, so a sheet with a failing header never
            // reaches the base approval rule.
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            bool ret = base.ValidateBeforeApprove(master, details, ref err, focus);
            return ret;
        }

        public override bool ValidateMaster(t_vip_gt_plan_master master, ref string msg)
        {
            StringBuilder strB = new StringBuilder();

            // msg is written only on failure, so on success the caller's earlier value stays as it
            // was.
            if (strB.Length > 0)
            {
                msg = strB.ToString();
                return false;
            }
            return true;
        }
    }
}
