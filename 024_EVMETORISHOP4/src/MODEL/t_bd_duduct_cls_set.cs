namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>类别提成设置 (t_bd_duduct_cls_set): a branch's commission rate on an item class.</summary>
    public class t_bd_duduct_cls_set
    {
        public string branch_no { get; set; }

        public string item_clsno { get; set; }

        public decimal cls_rate { get; set; }

        public string memo { get; set; }
    }
}
