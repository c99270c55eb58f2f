/*
 * Combines the business and sheet validators for t_im_sheet master and detail types. It adds a
 * per-branch check over details that returns problems through err.
 */
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Entity;
using System.Collections.Generic;

namespace JalviNo.CalteNo.Domain.Stm.Contract
{
    /// <summary> <para>描述: 其它入库业务规则</para>
    /// </summary>
    public interface IOOValidator : IBusinessValidator<t_im_sheet_master, t_im_sheet_detail>, ISheetValidator<t_im_sheet_master, t_im_sheet_detail>
    {
        bool ValidateWhenStockZero(string branch_no, IList<t_im_sheet_detail> details, ref string err);
    }
}
