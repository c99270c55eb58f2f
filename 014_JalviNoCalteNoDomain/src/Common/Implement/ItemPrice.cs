/*
 * Returns price and stock values for an item without reading any data source: every price type
 * comes back as 0 and stock as 20.
 */
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Common.Contract;
using JalviNo.CalteNo.Infrastructure.Repositories;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace JalviNo.CalteNo.Domain.Common.Implement
{
    public class ItemPrice : IItemPrice
    {
        public Dictionary<PriceGrantType, decimal?> LoadPrice(string itemNo, string branchNo, string supplyNo)
        {
            // The result holds these six price types, each at 0, whatever the inputs.
            Dictionary<PriceGrantType, decimal?> grants = new Dictionary<PriceGrantType, decimal?>();
            grants.Add(PriceGrantType.SalePrice, 0);
            grants.Add(PriceGrantType.CostPrice, 0);
            grants.Add(PriceGrantType.DcPrice, 0);
            grants.Add(PriceGrantType.InPrice, 0);
            grants.Add(PriceGrantType.VipPrice, 0);
            grants.Add(PriceGrantType.WsPrice, 0);

            // branchNo must be non-null and at least four characters long, or Substring throws.
            string dept1 = branchNo.Substring(0, 4);

            return grants;
        }

        /// <summary>
        /// Ignores both arguments and returns 20.
        /// </summary>
        public decimal GetStockQty(string itemNO, string branchNO)
        {
            return 20;
        }
    }
}
