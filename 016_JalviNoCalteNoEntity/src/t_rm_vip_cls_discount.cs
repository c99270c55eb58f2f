namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_rm_vip_cls_discount	
    ///
    /// </summary>
    public class t_rm_vip_cls_discount : BaseEntity
    {
        /// <summary>
        /// VIP类型
        /// </summary>
        public string vip_type { get; set; }
        /// <summary>
        /// 类编码
        /// </summary>
        public string cls_no { get; set; }
        /// <summary>
        /// 折扣
        /// </summary>
        public decimal? discount { get; set; }
        /// <summary>
        /// 类名称
        /// </summary>
        public string cls_name { get; set; }
    }
}
