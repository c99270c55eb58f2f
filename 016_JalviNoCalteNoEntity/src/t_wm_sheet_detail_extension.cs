using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// Per-line delivery details for a sales sheet, keyed back to the line through flow_id. flow_id
    /// has precision 14,0, so whole numbers only, at most 14 digits.
    /// </summary>
    public class t_wm_sheet_detail_extension : BaseEntity
    {
        /// <summary>
        /// 流水号
        /// </summary>
        [Precision(14, 0)]
        public decimal flow_id { get; set; }
        
        /// <summary>
        /// 会员卡号
        /// </summary>
        public string vip_card_id { get; set; }

        /// <summary>
        /// 会员姓名
        /// </summary>
        public string vip_name { get; set; }

        /// <summary>
        /// 会员地址
        /// </summary>
        public string vip_address { get; set; }

        /// <summary>
        /// 配送时间名
        /// </summary>
        public string delivery_time_name { get; set; }

        /// <summary>
        /// 配送时间
        /// </summary>
        public DeliveryTime delivery_time { get; set; }

        /// <summary>
        /// 区域编码
        /// </summary>
        public string area_id { get; set; }

        /// <summary>
        /// 区域名称
        /// </summary>
        public string area_name { get; set; }

        /// <summary>
        /// 配送计划ID
        /// </summary>
        public int plan_id { get; set; }

        /// <summary>
        /// 已配送
        /// </summary>
        public bool is_paid { get; set; }
    }
}
