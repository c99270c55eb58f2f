/*
 * Negative-stock check for RO purchase sheets. It passes the branch, the rows, the purchase
 * settings and a stage that depends on whether the sheet is being saved or approved to
 * StockZeroRule.Check.
 */
using System.Collections.Generic;
using JalviNo.CalteNo.Domain.Common.Implement;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Domain.Pur.Implement
{
    public partial class ROValidator
    {
        /// <summary>
        /// 负库存控制: 保存时 PromptZero "1" 拒绝, 审核时 "2" 拒绝
        /// </summary>
        private bool ValidateWhenStockZero(bool isSave, t_pm_sheet_master master, IList<t_pm_sheet_detail> details, ref string err, DetailErrors detailErrors)
        {
            // isSave true sends stage "1" and false sends "2"; the per-row collector goes through.
            return StockZeroRule.Check(_rep, master.branch_no, details, _poSetSrv.PromptZero(), isSave ? "1" : "2", _poSetSrv.PromptZeroOnlyHQ(), ref err, detailErrors);
        }
    }
}
