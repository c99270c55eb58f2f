namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>微店商品 (t_bd_item_info_weixin): an item offered in the WeChat shop, under a WeChat class.</summary>
    public class t_bd_item_info_weixin
    {
        public string item_no { get; set; }

        public string item_clsno { get; set; }

        public string item_name { get; set; }

        public string unit_no { get; set; }

        public decimal price { get; set; }

        /// <summary>菜品/商品描述.</summary>
        public string dish_desc { get; set; }
    }
}
