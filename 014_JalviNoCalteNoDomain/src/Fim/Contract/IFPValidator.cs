/*
 * Declares a pre-stop check on a t_fm_supcyclecost master and its details that returns error text
 * through err.
 */
using System.Collections.Generic;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Domain.Core;

namespace JalviNo.CalteNo.Domain.Fim.Contract
{
    public interface IFPValidator
    {
        bool ValidateBeforeStop(t_fm_supcyclecost_master master, IList<t_fm_supcyclecost_detail> details, ref string err, FocusHelper focus);
    }
}
