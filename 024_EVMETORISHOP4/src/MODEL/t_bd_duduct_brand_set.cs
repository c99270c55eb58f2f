namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>品牌提成设置 (t_bd_duduct_brand_set): a branch's commission rate on a brand.</summary>
    public class t_bd_duduct_brand_set
    {
        public string branch_no { get; set; }

        public string item_brand { get; set; }

        public decimal brand_rate { get; set; }

        public string memo { get; set; }
    }
}
