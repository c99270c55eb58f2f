/*
 * Reads four optional filters from a loose parameter dictionary and forwards them to
 * QueryBranchDTOs, together with paging and the total out-parameter, passing null as its first
 * argument.
 */
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;

namespace JalviNo.CalteNo.Application.Wsm
{
    public partial class SOAppService
    {
        /// <summary>
        /// 门店选择 (手机批发订单): branches under queryParams clsNo/tradeType/filterTradeType/query.
        /// </summary>
        public List<BranchDTO> MoQueryBranches(bool isArea, string areaNo, Dictionary<string, object> queryParams, int? page, int? rows, out int total)
        {
            object clsNo, tradeType, filterTradeType, query;
            // A missing key leaves its variable null, so that filter reaches QueryBranchDTOs as
            // null; a present value that is not a string makes the cast below throw
            // InvalidCastException.
            queryParams.TryGetValue("clsNo", out clsNo);
            queryParams.TryGetValue("tradeType", out tradeType);
            queryParams.TryGetValue("filterTradeType", out filterTradeType);
            queryParams.TryGetValue("query", out query);
            return QueryBranchDTOs(null, (string)clsNo, (string)tradeType, (string)filterTradeType, (string)query, page, rows, out total);
        }
    }
}
