/*
 * Wholesale SO checks. The bundle and auto-process rules come from new RIValidator instances. The
 * negative-stock and out-of-stock checks both call StockZeroRule.Check, with values read from
 * system settings through _sysSetSrv.
 */
using System.Collections.Generic;
using JalviNo.CalteNo.Domain.Common.Implement;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Domain.Wsm.Implement
{
    public partial class SOValidator
    {
        /// <summary>
        /// 判断监测商品是否是捆绑商品 (same rule as RIValidator)
        /// </summary>
        internal bool ValidateForCombineSta(t_wm_sheet_master master, IList<t_wm_sheet_detail> details, ref string err)
        {
            // A new RIValidator is made for each call.
            return new RIValidator().ValidateForCombineSta(master, details, ref err);
        }

        /// <summary>
        /// 判断监测商品是否是自动加工商品 (same rule as RIValidator)
        /// </summary>
        internal bool ValidateForAutoProcess(t_wm_sheet_master master, IList<t_wm_sheet_detail> details, ref string err)
        {
            // Same delegation as the bundle check; no state is kept between calls.
            return new RIValidator().ValidateForAutoProcess(master, details, ref err);
        }

        /// <summary>
        /// 负库存控制 (prompt_zero): 保存时 "1" 拒绝, 审核时 "2" 拒绝
        /// </summary>
        private bool ValidateWhenStockZero(bool isSave, t_wm_sheet_master master, IList<t_wm_sheet_detail> details, ref string err, DetailErrors detailErrors)
        {
            // Both settings default to "0" when unset; isSave chooses stage "1" and otherwise "2".
            return StockZeroRule.Check(_rep, master.branch_no, details, _sysSetSrv.GetSystemValByVarId("prompt_zero", "0", true), isSave ? "1" : "2",
                _sysSetSrv.GetSystemValByVarId("prompt_zero_OnlyHQ", "0", true), ref err, detailErrors);
        }

        /// <summary>
        /// 出库量不足时是否允许审核 (wm_stock_num "1" 不允许)
        /// </summary>
        private bool UnApproveWhenOutOfStock(t_wm_sheet_master master, IList<t_wm_sheet_detail> details, ref string err, DetailErrors detailErrors)
        {
            // Defaults to "0" when the setting is missing.
            var allow = _sysSetSrv.GetSystemValByVarId("wm_stock_num", "0", true);
            // wm_stock_num "1" becomes setting "2", the same as the stage passed here; any other
            // value passes "0", and the only-HQ flag is always "0".
            return StockZeroRule.Check(_rep, master.branch_no, details, allow == "1" ? "2" : "0", "2", "0", ref err, detailErrors);
        }
    }
}
