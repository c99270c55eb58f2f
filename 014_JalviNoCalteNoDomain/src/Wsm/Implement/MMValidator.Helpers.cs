/*
 * MM wholesale sheets reuse RIValidator's bundle rule through a new instance per call.
 */
using System.Collections.Generic;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Domain.Wsm.Implement
{
    public partial class MMValidator
    {
        /// <summary>
        /// 判断监测商品是否是捆绑商品 (same rule as RIValidator)
        /// </summary>
        internal bool ValidateForCombineSta(t_wm_sheet_master master, IList<t_wm_sheet_detail> details, ref string err)
        {
            // The MM master and rows are handed over unchanged.
            return new RIValidator().ValidateForCombineSta(master, details, ref err);
        }
    }
}
