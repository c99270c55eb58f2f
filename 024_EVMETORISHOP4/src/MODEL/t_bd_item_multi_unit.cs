namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>商品多单位 (t_bd_item_multi_unit): further units an item is sold in (微店).</summary>
    public class t_bd_item_multi_unit
    {
        public string Item_No { get; set; }

        /// <summary>The item's own unit.</summary>
        public string Item_Unit { get; set; }

        public string Unit_Id { get; set; }

        public string Unit_Name { get; set; }

        public string Memo { get; set; }
    }
}
