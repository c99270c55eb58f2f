using System.Collections.Generic;
using JalviNo.CalteNo.Domain.Common.Implement;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Domain.DCM.Implement
{
    public partial class DOValidator
    {
        /// <summary>
        /// 负库存控制: 保存时 PromptZero "1" 拒绝, 审核时 "2" 拒绝 (TNValidator and TOValidator call it on a DOValidator)
        /// </summary>
        internal bool ValidateWhenStockZero(bool isSave, t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, DetailErrors detailErrors)
        {
            return StockZeroRule.Check(_rep, master.branch_no, details, _doSetSrv.PromptZero(), isSave ? "1" : "2", _doSetSrv.PromptZeroOnlyHQ(), ref err, detailErrors);
        }
    }
}
