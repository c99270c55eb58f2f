using System.Collections.Generic;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Domain.Stm.Implement
{
    public partial class PCValidator
    {
        /// <summary>
        /// 淘汰商品检查: true = 没有淘汰商品 (the base check answers true when it finds one)
        /// </summary>
        private bool CheckValidateItemNo(t_pc_price_flow_master master, IList<t_pc_price_flow_detail> details, ref string err, FocusHelper focus)
        {
            return !base.CheckValidateItemNo(master.branch_no, details, ref err, focus);
        }
    }
}
