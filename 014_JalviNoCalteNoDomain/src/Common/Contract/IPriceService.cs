/*
 * Declares bulk price lookups that each take a list of item numbers plus branch or counterparty
 * context and return one list of DTOs.
 */
using System.Collections.Generic;

namespace JalviNo.CalteNo.Domain.Common.Contract
{
    /// <summary>
    /// 商品价格查询服务
    /// </summary>
    public interface IPriceService
    {
        /// <summary>
        /// Takes destination, source and login branch numbers; the New variant below has exactly
        /// the same signature.
        /// </summary>
        List<PriceDTO> GetSchemePriceList(List<string> itemNos, string toBranchNo, string fromBranchNo, string loginBranchNo);

        List<PriceDTO> GetSchemePriceListNew(List<string> itemNos, string toBranchNo, string fromBranchNo, string loginBranchNo);

        List<PriceDTO> GetValidPriceList(List<string> itemNos, string supplyNo, string branchNo);

        /// <summary>
        /// Unlike its supply-and-branch sibling above, this lookup returns PriceDTON rather than
        /// PriceDTO.
        /// </summary>
        List<PriceDTON> GetPFPriceList(List<string> itemNos, string supplyNo, string branchNo);

        List<PriceDTO> GetBasePriceList(List<string> itemNos, string customerNo, string branchNo);

        List<PriceDTO> GetItemPriceBase(List<string> itemNos, string branchNo, string accLevel);

        List<PriceDTO> GetAvgCost(List<string> itemNos, string branchNo);

        List<PriceDTO> GetAvgCost2(List<string> itemNos, string branchNo);

        /// <summary>
        /// The only lookup here that needs no branch; it returns ProCodeDTO entries.
        /// </summary>
        List<ProCodeDTO> GetProcodeName(List<string> itemNos);
    }
}
