namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_rm_sale_present	
    ///
    /// </summary>
    public class t_rm_sale_present : BaseEntity
    {
        /// <summary>
        /// id值(和pkid值一样)
        /// </summary>
        public decimal pkid { get; set; }
        /// <summary>
        /// 单号
        /// </summary>
        public string flow_no { get; set; }
        /// <summary>
        /// 营业法人
        /// </summary>
        public decimal? com_no { get; set; }
        /// <summary>
        /// 赠品法人
        /// </summary>
        public decimal? pz_com_no { get; set; }
    }
}
