/*
 * Accepts t_vip_birthday_plan_master sheets without checks: both the new-save and update-save
 * methods return true without reading the master, the details or the message.
 */
using System.Collections.Generic;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.Domain.Vip.Contract;
using JalviNo.CalteNo.Domain.Core;

namespace JalviNo.CalteNo.Domain.Vip.Implement
{
    public class VBValidator : IVBValidator
    {
        public bool ValidateBeforeNewSave(t_vip_birthday_plan_master master, List<t_vip_birthday_plan_detail> details, ref string message)
        {
            return true;
        }

        public bool ValidateBeforeUpdateSave(t_vip_birthday_plan_master master, List<t_vip_birthday_plan_detail> details, ref string message)
        {
            return true;
        }


    }
}
