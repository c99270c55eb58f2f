using System;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity.Vip
{    
    /// <summary>
    /// 特价储值
    /// </summary>
    public class t_rm_vip_specsav : BaseEntity
    {
        /// <summary>
        /// 流水号
        /// </summary>
        public decimal flow_id { get; set; }        
        /// <summary>
        /// 会员卡号
        /// </summary>
        public string card_id { get; set; }        
        /// <summary>
        /// 总累计数量
        /// </summary>
        public decimal? acc_num { get; set; }        
        /// <summary>
        /// 实际数量
        /// </summary>
        public decimal? real_num { get; set; }        
        /// <summary>
        /// 抵扣累计数量
        /// </summary>
        public decimal? dec_num { get; set; }        
        /// <summary>
        /// 剩余可用数量
        /// </summary>
        public decimal? last_num { get; set; }        
        /// <summary>
        /// 上次赠送日期
        /// </summary>
        public DateTime? last_date { get; set; }        
        /// <summary>
        /// 操作日期
        /// </summary>
        public DateTime? oper_date { get; set; }        
        /// <summary>
        /// 参加促销活动的类型
        /// </summary>
        public string check_flag { get; set; }        
        /// <summary>
        /// 结账项目标示
        /// </summary>
        public string value_type { get; set; }        
        /// <summary>
        /// 项目集合，用来和引用ID 合并后作为特价商品引用ID
        /// </summary>
        public string check_items { get; set; }        
        /// <summary>
        /// 储值流水单号
        /// </summary>
        public string savelist_flowno { get; set; }        
        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }        
        /// <summary>
        /// 黄金类项目储值计算比率
        /// </summary>
        public string pay_rate { get; set; }        
        /// <summary>
        /// 储值专柜设置名称
        /// </summary>
        public string spec_name { get; set; }        
        /// <summary>
        /// 分期设置生效日期
        /// </summary>
        public DateTime? begin_date { get; set; }        
        /// <summary>
        /// 分期设置有效期
        /// </summary>
        public DateTime? end_date { get; set; }
    }
}
