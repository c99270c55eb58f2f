/*
 * Plain data carriers for per-item prices and for an item's nine property codes; none of them has
 * behaviour of its own.
 */
using JalviNo.CalteNo.Domain.Admin.Contract;

namespace JalviNo.CalteNo.Domain.Common.Contract
{
    public class PriceDTO
    {
        public string item_no { get; set; }
        /// <summary>
        /// 价格 VIP价格、零售价、促销价 促销价格
        /// </summary>
        public decimal price { get; set; }
    }

    /// <summary>
    /// Unlike PriceDTO, the price here is nullable, so a missing price can stay null instead of
    /// becoming 0.
    /// </summary>
    public class PriceDTON
    {
        public string item_no { get; set; }

        public decimal? price { get; set; }
    }

    public class ProCodeDTO
    {
        public string item_no { get; set; }

        public string pro_code1 { get; set; }

        public string pro_code2 { get; set; }

        public string pro_code3 { get; set; }

        public string pro_code4 { get; set; }

        public string pro_code5 { get; set; }

        public string pro_code6 { get; set; }

        public string pro_code7 { get; set; }

        public string pro_code8 { get; set; }

        public string pro_code9 { get; set; }
    }
}
