/*
 * Extends the generic sheet validator for t_pc_price_flow master and detail sheets with a
 * batch-input precheck and a per-branch PXPriceDTO lookup for many items.
 */
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Entity;
using System.Collections.Generic;

namespace JalviNo.CalteNo.Domain.Bas.Contract
{
    public interface IPXValidator : ISheetValidator<t_pc_price_flow_master, t_pc_price_flow_detail>
    {
        bool ValidateBeforeBatchInputDetails(Dictionary<string, object> param, ref string msg);

        List<PXPriceDTO> GetPXPriceList(List<string> itemNos, string branchNo);
    }
}
