/*
 * Validates t_vip_ta_flow_master sheets and their details before new save, update save and
 * approval. Each override first runs ValidateMaster, which checks the master's sale_id through
 * checkSaleman. If that fails, the override returns false with the message in err; otherwise it
 * returns the CommunicationValidator base result. checkSaleman looks the id up with a new
 * SaleManService. It rejects a blank id, an id with no match, or a salesperson whose sale_status
 * is "1".
 */
using System;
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
    public class ComRegValidator : CommunicationValidator<t_vip_ta_flow_master, t_vip_ta_flow_detail>, IComRegValidator
    {
        public override bool ValidateBeforeNewSave(t_vip_ta_flow_master master, IList<t_vip_ta_flow_detail> details, ref string err, FocusHelper focus)
        {
            // The header check comes before the base check, so an invalid salesperson stops the
            // save before any base rule runs.
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            bool ret = base.ValidateBeforeNewSave(master, details, ref err, focus);
            return ret;
        }
        public override bool ValidateBeforeUpdateSave(t_vip_ta_flow_master master, IList<t_vip_ta_flow_detail> details, IList<t_vip_ta_flow_detail> addedDetails, IList<t_vip_ta_flow_detail> updatedDetails, IList<t_vip_ta_flow_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            bool ret = base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
            return ret;
        }

        public override bool ValidateBeforeApprove(t_vip_ta_flow_master master, IList<t_vip_ta_flow_detail> details, ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            bool ret = base.ValidateBeforeApprove(master, details, ref err, focus);

            return ret;
        }

        public override bool ValidateMaster(t_vip_ta_flow_master master, ref string msg)
        {
            StringBuilder strB = new StringBuilder();
            // A local err holds checkSaleman's message, which is then added to strB with
            // AppendLine. So a failing msg ends with a line break.
            string err = "";
            if (!checkSaleman(master.sale_id, ref err))
            {
                strB.AppendLine(err);
            }

            if (strB.Length > 0)
            {
                msg = strB.ToString();
                return false;
            }
            return true;
        }


        /// <summary>
        /// 营业员校验
        /// </summary>
        /// <param name="sale_id"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        private bool checkSaleman(string sale_id, ref string err)
        {
            // Whitespace-only ids count as empty, so no lookup is made for them.
            if (string.IsNullOrWhiteSpace(sale_id))
            {
                err = "营业员为空!";
                return false;
            }
            
            var saleman = new SaleManService().QuerySaleManById(sale_id);//导购员
            if (saleman == null)
            {
                // The id is trimmed only for the message; the lookup above used it untrimmed.
                err = string.Format("营业员[{0}]不存在!", sale_id.Trim());
                return false;
            }

            // Only a status of exactly "1" blocks. Any other status, including null, passes.
            if (saleman.sale_status == "1")
            {
                err = string.Format("营业员【{0}】已禁用，禁止发生任何业务！", saleman.sale_id);
                return false;
            }
            return true;
        }
    }
}
