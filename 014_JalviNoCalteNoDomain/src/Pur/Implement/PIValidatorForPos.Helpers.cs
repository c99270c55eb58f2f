/*
 * POS purchase-receipt checks that reuse the PIValidator and ROValidator rules, so the two receipt
 * paths cannot drift apart.
 */
using System.Collections.Generic;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Domain.Pur.Implement
{
    public partial class PIValidatorForPos
    {
        /// <summary>
        /// 判断监测商品是否是捆绑商品 (same rule as ROValidator)
        /// </summary>
        private bool ValidateForCombineSta(t_pm_sheet_master master, IList<t_pm_sheet_detail> details, ref string err)
        {
            // A new ROValidator is built per call, the same as PIValidator does.
            return new ROValidator().ValidateForCombineSta(master, details, ref err);
        }

        /// <summary>
        /// 证照情况检查: 同 PIValidator
        /// </summary>
        private bool ValidateForLicence(t_pm_sheet_master master, IList<t_pm_sheet_detail> details, ref string err)
        {
            // The master is not passed on; only the rows and this validator's repository reach the
            // shared check.
            return PIValidator.ValidateForLicence(_rep, details, ref err);
        }
    }
}
