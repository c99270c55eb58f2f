/*
 * Carries one item's price set as nullable decimals, keyed by item_no. Each of the 17 price
 * properties has an old_-prefixed counterpart of the same name: five unnumbered pairs, eight
 * numbered base_price tiers and four numbered vip_price tiers. There is no logic, so pairing and
 * filling the values is left to the code that uses it.
 */
namespace JalviNo.CalteNo.Domain.Bas.Contract
{
    public class PXPriceDTO
    {
        /// <summary>
        /// item_no is the only string property; every other property is a nullable decimal.
        /// </summary>
        public string item_no { get; set; }
        public decimal? price { get; set; }
        /// <summary>
        /// A null on either side of a pair stays null, since nothing here substitutes zero.
        /// </summary>
        public decimal? old_price { get; set; }
        public decimal? base_price { get; set; }
        public decimal? old_base_price { get; set; }
        public decimal? vip_price { get; set; }
        public decimal? old_vip_price { get; set; }
        public decimal? sale_price { get; set; }
        public decimal? old_sale_price { get; set; }
        public decimal? scheme_price { get; set; }
        public decimal? old_scheme_price { get; set; }
        public decimal? base_price1 { get; set; }
        public decimal? base_price2 { get; set; }
        public decimal? base_price3 { get; set; }
        public decimal? base_price4 { get; set; }
        public decimal? base_price5 { get; set; }
        public decimal? base_price6 { get; set; }
        public decimal? base_price7 { get; set; }
        public decimal? base_price8 { get; set; }
        /// <summary>
        /// vip tier numbering starts at 2, next to the unnumbered vip_price.
        /// </summary>
        public decimal? vip_price2 { get; set; }
        public decimal? vip_price3 { get; set; }
        public decimal? vip_price4 { get; set; }
        public decimal? vip_price5 { get; set; }

        /// <summary>
        /// The old_ numbered tiers match the current tiers above one for one and in the same order.
        /// </summary>
        public decimal? old_base_price1 { get; set; }
        public decimal? old_base_price2 { get; set; }
        public decimal? old_base_price3 { get; set; }
        public decimal? old_base_price4 { get; set; }
        public decimal? old_base_price5 { get; set; }
        public decimal? old_base_price6 { get; set; }
        public decimal? old_base_price7 { get; set; }
        public decimal? old_base_price8 { get; set; }
        public decimal? old_vip_price2 { get; set; }
        public decimal? old_vip_price3 { get; set; }
        public decimal? old_vip_price4 { get; set; }
        public decimal? old_vip_price5 { get; set; }
    }
}
