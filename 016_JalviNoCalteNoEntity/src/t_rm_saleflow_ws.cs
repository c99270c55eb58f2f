using System;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_rm_saleflow_ws	
    ///
    /// </summary>
    public class t_rm_saleflow_ws : BaseEntity
    {
        /// <summary>
        /// 法人号码
        /// </summary>
        public decimal com_no { get; set; }
        /// <summary>
        /// 销售单号
        /// </summary>
        public string flow_no { get; set; }
        /// <summary>
        /// 销售流水号
        /// </summary>
        public decimal flow_id { get; set; }
        /// <summary>
        /// 营业场所编码
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// 商品编码
        /// </summary>
        public string item_no { get; set; }
        /// <summary>
        /// 销售数量
        /// </summary>
        public decimal? sale_qnty { get; set; }
        /// <summary>
        /// 原价
        /// </summary>
        public decimal? source_price { get; set; }
        /// <summary>
        /// 成交价
        /// </summary>
        public decimal? sale_price { get; set; }
        /// <summary>
        /// 折扣
        /// </summary>
        public decimal? discount { get; set; }
        /// <summary>
        /// 交易金额
        /// </summary>
        public decimal? sale_money { get; set; }
        /// <summary>
        /// 销售方式
        /// </summary>
        public string sell_way { get; set; }
        /// <summary>
        /// 操作员
        /// </summary>
        public string oper_id { get; set; }
        /// <summary>
        /// 营业员
        /// </summary>
        public string sale_man { get; set; }
        /// <summary>
        /// 销售员提成
        /// </summary>
        public decimal? sale_rate { get; set; }
        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime? oper_date { get; set; }
        /// <summary>
        /// 发出机器组号
        /// </summary>
        public string shift_no { get; set; }
        /// <summary>
        /// 商品标识
        /// </summary>
        public string item_flag { get; set; }
        /// <summary>
        /// 特价方式
        /// </summary>
        public string spec_flag { get; set; }
        /// <summary>
        /// 优惠金额
        /// </summary>
        public decimal? pref_amt { get; set; }
        /// <summary>
        /// 会员价
        /// </summary>
        public decimal? vip_price { get; set; }
        /// <summary>
        /// 进价
        /// </summary>
        public decimal? in_price { get; set; }
        /// <summary>
        /// 成本价
        /// </summary>
        public decimal? cost_price { get; set; }
        /// <summary>
        /// 交易积分
        /// </summary>
        public decimal? acc_num { get; set; }
        /// <summary>
        /// 折率
        /// </summary>
        public decimal? dec_rate { get; set; }
        /// <summary>
        /// 卡编号
        /// </summary>
        public string card_id { get; set; }
        /// <summary>
        /// VIP卡号
        /// </summary>
        public string card_no { get; set; }
        /// <summary>
        /// 单据内编号
        /// </summary>
        public Int32? pro_id { get; set; }
        /// <summary>
        /// 上传标志.0-未上传1-已上传
        /// </summary>
        public string com_flag { get; set; }
        /// <summary>
        /// 机器号
        /// </summary>
        public string pos_id { get; set; }
        /// <summary>
        /// 备注 
        /// </summary>
        public string memo { get; set; }
        /// <summary>
        /// Plan number, as on t_rm_saleflow. This web copy matches t_rm_saleflow_temp column for
        /// column, in the same order, except that it has no item_sn, so a serial number on a sale
        /// line has no field here. A line without a plan leaves this null. The non-nullable flow_id
        /// and com_no read as 0 when unset, so a 0 in them cannot be told apart from a value that
        /// was never assigned.
        /// </summary>
        public string plan_no { get; set; }
        /// <summary>
        /// 交易积分(会员储值)
        /// </summary>
        public decimal? vip_acc { get; set; }
    }
}
