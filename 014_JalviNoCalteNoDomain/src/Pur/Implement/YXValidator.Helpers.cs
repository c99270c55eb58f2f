using System.Collections.Generic;
using JalviNo.CalteNo.Domain.DCM.Implement;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Domain.Pur.Implement
{
    public partial class YXValidator
    {
        /// <summary>
        /// 判断监测商品是否是捆绑商品 (same rule as the order plan, YDValidator)
        /// </summary>
        private bool ValidateForCombineSta(t_pm_sheet_master master, IList<t_pm_sheet_detail> details, ref string err)
        {
            return new YDValidator().ValidateForCombineSta(master, details, ref err);
        }

        /// <summary>
        /// 判断监测商品是否是自动加工商品 (same rule as YDValidator)
        /// </summary>
        private bool ValidateForAutoCombineSta(t_pm_sheet_master master, IList<t_pm_sheet_detail> details, ref string err)
        {
            return new YDValidator().ValidateForAutoProcess(master, details, ref err);
        }
    }
}
