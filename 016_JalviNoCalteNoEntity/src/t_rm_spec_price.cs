using System;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_rm_spec_price	
    ///
    /// </summary>
    public class t_rm_spec_price : BaseEntity
    {
        /// <summary>
        /// 流水号
        /// </summary>
        public decimal flow_no { get; set; }
        /// <summary>
        /// 机构号码
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// 特价方式
        /// </summary>
        public string special_type { get; set; }
        /// <summary>
        /// 商品编码
        /// </summary>
        public string item_no { get; set; }
        /// <summary>
        /// VIP类型
        /// </summary>
        public string vip_type { get; set; }
        /// <summary>
        /// 单据编号
        /// </summary>
        public string sheet_no { get; set; }
        /// <summary>
        /// 排序码
        /// </summary>
        public string sort_no { get; set; }
        /// <summary>
        /// 原价
        /// </summary>
        public decimal? old_price { get; set; }
        /// <summary>
        /// 特价
        /// </summary>
        public decimal? spe_price { get; set; }
        /// <summary>
        /// 折扣
        /// </summary>
        public decimal? discount { get; set; }
        /// <summary>
        /// N与限量中的一个配合
        /// </summary>
        public decimal? sale_qty { get; set; }
        /// <summary>
        /// 限量(N开头的特价)
        /// </summary>
        public decimal? limited_qty { get; set; }
        /// <summary>
        /// 已折扣数或已赠送个数
        /// </summary>
        public decimal? sold_qty { get; set; }
        /// <summary>
        /// 开始日期
        /// </summary>
        public DateTime? start_date { get; set; }
        /// <summary>
        /// 结束日期
        /// </summary>
        public DateTime? end_date { get; set; }
        /// <summary>
        /// 开始时间
        /// </summary>
        public string begin_time { get; set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        public string end_time { get; set; }
        /// <summary>
        /// 星期几
        /// </summary>
        public string week { get; set; }
        /// <summary>
        /// 折率
        /// </summary>
        public decimal? dec_rate { get; set; }
        /// <summary>
        /// 已达到的金额
        /// </summary>
        public decimal? reach_val { get; set; }
        /// <summary>
        /// 本单可加的金额
        /// </summary>
        public decimal? add_val { get; set; }
        /// <summary>
        /// 最近更新时间
        /// </summary>
        public DateTime? modify_date { get; set; }
        /// <summary>
        /// VIP金额累计达到数
        /// </summary>
        public decimal? reach_vip { get; set; }
        /// <summary>
        /// 分类优惠标志(W-选定分类用;O-排除分类用;空-整单优惠用;)
        /// </summary>
        public string cls_flag { get; set; }
        /// <summary>
        /// 分类优惠类列表(根据标志设定的类代码，方便程序处理)
        /// </summary>
        public string cls_list { get; set; }
        /// <summary>
        /// 法人标志
        /// </summary>
        public string com_flag { get; set; }
        /// <summary>
        /// 保留字段（21）
        /// </summary>
        public string Other1 { get; set; }
    }
}
