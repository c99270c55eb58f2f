namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_rm_tend_vip_item_info	
    ///
    /// </summary>	
    public class t_rm_tend_vip_item_info : BaseEntity
    {
        /// <summary>
        /// 卡种类型
        /// </summary>
        public string card_type { get; set; }
        /// <summary>
        /// 商品条码
        /// </summary>
        public string item_no { get; set; }
        /// <summary>
        /// 销售价
        /// </summary>
        public decimal? sale_price { get; set; }
        /// <summary>
        /// 购买数量
        /// </summary>
        public decimal? limit_qty { get; set; }
        /// <summary>
        /// 实际数量
        /// </summary>
        public decimal? real_qty { get; set; }
        /// <summary>
        /// 限制金额
        /// </summary>
        public decimal? limit_amt { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string comments { get; set; }
        /// <summary>
        /// 法人号
        /// </summary>
        public string com_flag { get; set; }
    }
}
