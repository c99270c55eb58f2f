namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_rm_tend_vip_type	
    ///
    /// </summary>
    public class t_rm_tend_vip_type : BaseEntity
    {
        /// <summary>
        /// 卡种类型
        /// </summary>
        public string type_id { get; set; }
        /// <summary>
        /// 商品条码
        /// </summary> 
        public string item_no { get; set; }
        /// <summary>
        /// 销售价
        /// </summary>
        public decimal? sale_price { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string comments { get; set; }
    }
}
