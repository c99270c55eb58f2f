using System;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_rm_tend_consume_detail	
    ///
    /// </summary>
    public class t_rm_tend_consume_detail : BaseEntity
    {
        /// <summary>
        /// 流水号
        /// </summary>
        public decimal flow_id { get; set; }
        /// <summary>
        /// 门店
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// 单据号
        /// </summary>
        public string flow_no { get; set; }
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
        public decimal? real_qty { get; set; }
        /// <summary>
        /// 销售价格
        /// </summary>
        public decimal? sale_price { get; set; }
        /// <summary>
        /// 剩余数量
        /// </summary>
        public decimal? remain_qty { get; set; }
        /// <summary>
        /// 剩余金额
        /// </summary>
        public decimal? remain_amt { get; set; }
        /// <summary>
        /// 操作员ID
        /// </summary>
        public string oper_id { get; set; }
        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime? oper_date { get; set; }
        /// <summary>
        /// 营业员
        /// </summary>
        public string sale_man { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string comments { get; set; }
        /// <summary>
        /// 法人标志
        /// </summary>
        public string com_flag { get; set; }
    }
}
