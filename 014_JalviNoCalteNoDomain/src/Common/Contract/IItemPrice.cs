using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Entity;
using System.Collections.Generic;

namespace JalviNo.CalteNo.Domain.Common.Contract
{
    /// <summary>
    /// Price and stock lookups for a single item.
    /// </summary>
    public interface IItemPrice
    {
        /// <summary>
        /// 加载商品零售价格，成本价等
        /// </summary>
        /// <param name="itemNo"></param>
        /// <param name="branchNo"></param>
        /// <param name="supplyNo"></param>
        /// <returns></returns>
        Dictionary<PriceGrantType, decimal?> LoadPrice(string itemNo, string branchNo, string supplyNo);

        /// <summary>
        /// 计算库存数量
        /// </summary>
        /// <param name="itemNO"></param>
        /// <param name="branchNO"></param>
        /// <returns></returns>
        decimal GetStockQty(string itemNO, string branchNO);
    }
}
