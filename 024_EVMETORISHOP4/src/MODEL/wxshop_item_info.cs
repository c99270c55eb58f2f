namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>An item as the item editor pushes it to the online shop (微商城, PushItemInfo), sent as JSON.</summary>
    public class wxshop_item_info
    {
        public string item_no { get; set; }
        public string item_name { get; set; }
        public string item_subno { get; set; }
        public decimal? item_oldprice { get; set; }
        public decimal? item_price { get; set; }
        public decimal? item_mprice { get; set; }
        public string brandno { get; set; }
        public string branch_no { get; set; }
        public string item_spec { get; set; }
        public string item_unit { get; set; }
        public string overitemtype { get; set; }
        public string type_no { get; set; }
        public string type_name { get; set; }
    }
}
