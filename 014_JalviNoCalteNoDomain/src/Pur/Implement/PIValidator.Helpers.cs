/*
 * Purchase-receipt checks shared with PIValidatorForPos. The bundle rule goes to a new
 * ROValidator, and the licence rule is a static method that takes the repository explicitly, so
 * both validators run the same query.
 */
using System.Collections.Generic;
using System.Linq;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;

namespace JalviNo.CalteNo.Domain.Pur.Implement
{
    public partial class PIValidator
    {
        /// <summary>
        /// 判断监测商品是否是捆绑商品 (same rule as ROValidator)
        /// </summary>
        private bool ValidateForCombineSta(t_pm_sheet_master master, IList<t_pm_sheet_detail> details, ref string err)
        {
            // A fresh ROValidator is built on every call; no state is carried between calls.
            return new ROValidator().ValidateForCombineSta(master, details, ref err);
        }

        /// <summary>
        /// Delegates to the static overload with this validator's repository; the master is not
        /// consulted.
        /// </summary>
        private bool ValidateForLicence(t_pm_sheet_master master, IList<t_pm_sheet_detail> details, ref string err)
        {
            return ValidateForLicence(_rep, details, ref err);
        }

        /// <summary>
        /// 证照情况检查 (PIValidator 和 PIValidatorForPos 共用): 明细填写的批文号必须已在商品批文登记表(t_bd_licence_info)中登记
        /// </summary>
        internal static bool ValidateForLicence(EvmetorRepository rep, IList<t_pm_sheet_detail> details, ref string err)
        {
            // Rows with a blank licence are skipped, so a sheet without licences always passes.
            foreach (var d in details.Where(d => !string.IsNullOrWhiteSpace(d.licence)))
            {
                var licence = d.licence.Trim();
                // Only the licence is trimmed; item_no is compared as stored. Each row costs one
                // query, and the first unregistered row stops the loop.
                if (!rep.t_bd_licence_info.Any(l => l.item_no == d.item_no && l.licence == licence))
                {
                    // err is written only on failure; a passing run leaves the caller's value as
                    // it was.
                    err = string.Format("商品[{0}]的批文号[{1}]未登记!", d.item_no, licence);
                    return false;
                }
            }
            return true;
        }
    }
}
