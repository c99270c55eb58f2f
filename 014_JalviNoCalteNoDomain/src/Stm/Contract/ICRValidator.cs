/*
 * Extends the sheet validator for t_im_check master and detail sheets with a parameter-dictionary
 * precheck before batch detail input.
 */
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Entity;
using System.Collections.Generic;

namespace JalviNo.CalteNo.Domain.Stm.Contract
{
    public interface ICRValidator : ISheetValidator<t_im_check_master, t_im_check_detail>
    {
        bool ValidateBeforeBatchInputDetails(Dictionary<string, object> param, ref string msg);
    }
}
