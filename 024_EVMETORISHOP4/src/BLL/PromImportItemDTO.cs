/*
 * One row read from a promotion import file. The item's identity and its listed prices are kept as
 * text, as read. The promotion figures, such as special price, discount, limits and amounts, are
 * decimals. canRepeat lets the same item be imported more than once.
 */
namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 促销导入明细: one row of an imported promotion file, before it goes into the guide's grids.
    /// </summary>
    public class PromImportItemDTO
    {
        public string item_no { get; set; }
        public string item_subno { get; set; }
        public string item_name { get; set; }
        public string unit_no { get; set; }
        public string in_price { get; set; }
        public string sale_price { get; set; }
        public string vip_price { get; set; }
        public string group_no { get; set; }
        /// <summary>
        /// Decimal members are 0 unless the import sets them, so a 0 here can mean either an empty
        /// cell or a real zero.
        /// </summary>
        public decimal spec_price { get; set; }
        public decimal discount { get; set; }
        public decimal qty { get; set; }
        public decimal full_qty { get; set; }
        public decimal full_amt { get; set; }
        public decimal add_amt { get; set; }
        public decimal limit_qty { get; set; }
        public decimal limit_amt { get; set; }
        public decimal pay_amt { get; set; }
        public decimal reduce_amt { get; set; }
        public decimal send_amt { get; set; }
        /// <summary>同一商品可重复导入</summary>
        public bool canRepeat { get; set; }
    }
}
