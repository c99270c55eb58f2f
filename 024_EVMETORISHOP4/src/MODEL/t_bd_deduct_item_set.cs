namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>商品提成设置 (t_bd_deduct_item_set): a branch's commission on an item; dpfm_type 0 按比率, 1 按金额.</summary>
    public class t_bd_deduct_item_set
    {
        public string branch_no { get; set; }

        public string item_no { get; set; }

        public string dpfm_type { get; set; }

        public decimal item_rate { get; set; }

        public string memo { get; set; }
    }
}
