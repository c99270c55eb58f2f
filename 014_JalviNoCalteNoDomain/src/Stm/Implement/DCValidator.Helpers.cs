/*
 * Negative-stock check for DC stock sheets at approval. It passes the branch, the rows, the
 * settings read through _poSetSrv and the stage value "2" to StockZeroRule.Check.
 */
using System.Collections.Generic;
using JalviNo.CalteNo.Domain.Common.Implement;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Domain.Stm.Implement
{
    public partial class DCValidator
    {
        /// <summary>
        /// 校验是否允许负库存出库
        /// </summary>
        protected virtual bool ValidateWhenStockZero(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, DetailErrors detailErrors)
        {
            // The per-row error collector is passed through together with err.
            return StockZeroRule.Check(_rep, master.branch_no, details, _poSetSrv.PromptZero(), "2", _poSetSrv.PromptZeroOnlyHQ(), ref err, detailErrors);
        }
    }
}
