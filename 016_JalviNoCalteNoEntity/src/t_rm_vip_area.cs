namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_rm_vip_area	
    ///
    /// </summary>
    public class t_rm_vip_area : BaseEntity
    {
        /// <summary>
        /// 卡号
        /// </summary>
        public string vip_card_id { get; set; }
        /// <summary>
        /// 地区
        /// </summary>
        public string area_id { get; set; }
    }
}
