/*
 * Stock-zero check run when a POS delivery sheet is approved. It passes the branch and rows to
 * StockZeroRule.Check with the delivery settings and the stage value "2".
 */
using System.Collections.Generic;
using JalviNo.CalteNo.Domain.Common.Implement;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Domain.DCM.Implement
{
    public partial class DOValidatorForPos
    {
        /// <summary>
        /// 单据上审时判断库存是否为0
        /// </summary>
        protected virtual bool ValidateWhenStockZero(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err)
        {
            // Null is passed as the row-error collector, so err is the only outlet here.
            return StockZeroRule.Check(_rep, master.branch_no, details, _doSetSrv.PromptZero(), "2", _doSetSrv.PromptZeroOnlyHQ(), ref err, null);
        }
    }
}
