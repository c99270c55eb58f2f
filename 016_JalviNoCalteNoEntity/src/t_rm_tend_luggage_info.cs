using System;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_rm_tend_luggage_info	
    ///
    /// </summary>
    public class t_rm_tend_luggage_info : BaseEntity
    {
        /// <summary>
        /// 法人号码
        /// </summary>
        public decimal com_no { get; set; }
        /// <summary>
        /// 单据号
        /// </summary>
        public string flow_no { get; set; }
        /// <summary>
        /// 卡号
        /// </summary>
        public string card_no { get; set; }
        /// <summary>
        /// 流水号
        /// </summary>
        public decimal flow_id { get; set; }
        /// <summary>
        /// 商场编号
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// 商品条码
        /// </summary>
        public string item_no { get; set; }
        /// <summary>
        /// 商品数量
        /// </summary>
        public decimal? limit_qty { get; set; }
        /// <summary>
        /// 预约日期
        /// </summary>
        public decimal? real_qty { get; set; }
        /// <summary>
        /// 操作日期
        /// </summary>
        public DateTime? oper_date { get; set; }
        /// <summary>
        /// 销售方式
        /// </summary>
        public string sell_way { get; set; }
        /// <summary>
        /// 操作人
        /// </summary>
        public string oper_id { get; set; }
        /// <summary>
        /// 联系人
        /// </summary>
        public string cust_name { get; set; }
        /// <summary>
        /// 放在哪儿
        /// </summary>
        public string cust_tel { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }
        /// <summary>
        /// 联系时间
        /// </summary>
        public string other1 { get; set; }
        /// <summary>
        /// 约定内容
        /// </summary>
        public string other2 { get; set; }
        /// <summary>
        /// 法人标志
        /// </summary>
        public string com_flag { get; set; }
        /// <summary>
        /// Salesperson, the same column that t_rm_saleflow and t_rm_tend_consume_detail document as
        /// the salesperson. It is a string code, not a number. sale_price below is nullable, so a
        /// record with no price reads as null rather than 0.
        /// </summary>
        public string sale_man { get; set; }
        /// <summary>
        /// 是否已经出库
        /// </summary>
        public string stock_flag { get; set; }
        /// <summary>
        /// 销售价
        /// </summary>
        public decimal? sale_price { get; set; }
    }
}
