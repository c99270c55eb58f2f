using System;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_rm_protion_flow	
    ///
    /// </summary>
    public class t_rm_protion_flow : BaseEntity
    {
        /// <summary>
        /// 法人号码
        /// </summary>
        public decimal com_no { get; set; }
        /// <summary>
        /// 流水号
        /// </summary>
        public string flow_no { get; set; }
        /// <summary>
        /// 单据内编号
        /// </summary>
        public Int32? pro_id { get; set; }
        /// <summary>
        /// 机构号码
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// /条码
        /// </summary>
        public string item_no { get; set; }
        /// <summary>
        /// 销售数量
        /// </summary>
        public decimal? sale_qty { get; set; }
        /// <summary>
        /// 原价
        /// </summary>
        public decimal? source_price { get; set; }
        /// <summary>
        /// 特价
        /// </summary>
        public decimal? sale_price { get; set; }
        /// <summary>
        /// 折让金额
        /// </summary>
        public decimal? send_money { get; set; }
        /// <summary>
        /// 特价方式
        /// </summary>
        public string special_type { get; set; }
        /// <summary>
        /// 单据编号
        /// </summary>
        public string sheet_no { get; set; }
        /// <summary>
        /// 促销说明
        /// </summary>
        public string pro_des { get; set; }
        /// <summary>
        /// 赠品方式
        /// </summary>
        public string give_type { get; set; }
        /// <summary>
        /// 执行vip标志
        /// </summary>
        public string vip_flag { get; set; }
        /// <summary>
        /// 折率
        /// </summary>
        public decimal? dec_rate { get; set; }
        /// <summary>
        /// 卡号
        /// </summary>
        public string card_id { get; set; }
        /// <summary>
        /// 客户号
        /// </summary>
        public string card_no { get; set; }
        /// <summary>
        /// 操作员
        /// </summary>
        public string oper_id { get; set; }
        /// <summary>
        /// 操作日期
        /// </summary>
        public DateTime? oper_date { get; set; }
        /// <summary>
        /// 法人标志[0-没上传1-已上传]
        /// </summary>
        public string com_flag { get; set; }
    }
}
