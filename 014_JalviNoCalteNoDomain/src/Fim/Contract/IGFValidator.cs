/*
 * Declares a pre-stop check on a rebate master and its details that returns error text through
 * err.
 */
using System.Collections.Generic;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Domain.Fim.Contract
{
    public interface IGFValidator
    {
        bool ValidateBeforeStop(t_fm_rebate_master master, IList<t_fm_rebate_detail> details, ref string err);
    }
}
