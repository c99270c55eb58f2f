using System;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_rm_vip_good_flow	
    ///
    /// </summary>
    public class t_rm_vip_good_flow : BaseEntity
    {
        /// <summary>
        /// 流水号
        /// </summary>
        public decimal flow_no { get; set; }
        /// <summary>
        /// 分店
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// 卡号
        /// </summary>
        public string card_id { get; set; }
        /// <summary>
        /// Vip号
        /// </summary>
        public string vip_no { get; set; }
        /// <summary>
        /// 商品条码(若为服饰动态由 型号 色号 尺寸组成 数据来源t_rm_item_info)(手机化系统需要添加上品牌编码,哈哈哈哈)
        /// </summary>
        public string item_no { get; set; }
        /// <summary>
        /// 赠送数量
        /// </summary>
        public Int16? item_num { get; set; }
        /// <summary>
        /// 赠送数量所消耗的VIP数
        /// </summary>
        public decimal? vip_num { get; set; }
        /// <summary>
        /// 操作员
        /// </summary>
        public string oper_id { get; set; }
        /// <summary>
        /// 操作日期
        /// </summary>
        public DateTime? oper_date { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }
        /// <summary>
        /// 上传标志(0-上传1-已上传2-不上传)
        /// </summary>
        public string com_flag { get; set; }
    }
}
