using System;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_rm_tend_vip_info	
    ///
    /// </summary>
    public class t_rm_tend_vip_info : BaseEntity
    {
        /// <summary>
        /// 卡种类型
        /// </summary>
        public string card_id { get; set; }
        /// <summary>
        /// 客户号
        /// </summary>
        public string card_no { get; set; }
        /// <summary>
        /// 商品条码
        /// </summary>
        public string item_no { get; set; }
        /// <summary>
        /// 购买数量
        /// </summary>
        public decimal? limit_qty { get; set; }
        /// <summary>
        /// 实际数量
        /// </summary>
        public decimal? real_qty { get; set; }
        /// <summary>
        /// 销售价
        /// </summary>
        public decimal? sale_price { get; set; }
        /// <summary>
        /// 限制金额
        /// </summary>
        public decimal? limit_amt { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string comments { get; set; }
        /// <summary>
        /// 法人标志
        /// </summary>
        public string com_flag { get; set; }
        /// <summary>
        /// 版本号_开始时间
        /// </summary>
        public DateTime begin_date { get; set; }
        /// <summary>
        /// 版本号_结束时间
        /// </summary>
        public DateTime end_date { get; set; }
    }
}
