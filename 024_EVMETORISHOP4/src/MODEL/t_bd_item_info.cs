namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>商品档案 (t_bd_item_info): the entity's columns and those the item editor (商品档案录入) adds.</summary>
    public class t_bd_item_info : JalviNo.CalteNo.Entity.t_bd_item_info
    {
        /// <summary>到期预警提醒天数 (一级 &gt; 二级 &gt; 三级)</summary>
        public int? first_remind { get; set; }
        public int? second_remind { get; set; }
        public int? third_remind { get; set; }
        /// <summary>The editor's name for package_ratio (包装系数).</summary>
        public int? packge_ratio { get { return package_ratio; } set { package_ratio = value; } }
        /// <summary>重点商品 "1"/"0"</summary>
        public string is_focus { get; set; }
        /// <summary>奶粉商品, with its stage (t_rm_vip_baby_milkstage.milkstage_no)</summary>
        public bool is_milk { get; set; }
        public string milkstage_no { get; set; }
        /// <summary>高值商品 "1"/"0"</summary>
        public string is_high { get; set; }
        /// <summary>参与促销 "Y"/"N"</summary>
        public string promote_flag { get; set; }
        /// <summary>会员积分按提成比例计算 "1"/"0"</summary>
        public string vip_mark_percentage { get; set; }
    }
}
