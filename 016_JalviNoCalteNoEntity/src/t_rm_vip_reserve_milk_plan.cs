using System;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_rm_vip_reserve_milk_plan 会员订奶单
    /// </summary>
    public class t_rm_vip_reserve_milk_plan : BaseEntity
    {
        /// <summary>
        /// 订奶单号
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// 会员卡内码
        /// </summary>
        public string card_id { get; set; }

        /// <summary>
        /// 商品编号
        /// </summary>
        public string item_no { get; set; }

        /// <summary>
        /// 机构编号
        /// </summary>
        public string branch_no { get; set; }

        /// <summary>
        /// 单价
        /// </summary>
        public decimal unit_price { get; set; }

        /// <summary>
        /// 状态（0=正常，1=暂停，其它=退订）
        /// </summary>
        public int plan_state { get; set; }

        /// <summary>
        /// 配送日期类型
        /// </summary>
        public DeliveryType delivery_type { get; set; }

        /// <summary>
        /// 订购数量
        /// </summary>
        public int item_quantity { get; set; }

        /// <summary>
        /// 每次配送数量
        /// </summary>
        public int delivery_once_quantity { get; set; }

        /// <summary>
        /// 间隔天数
        /// </summary>
        public int interval_days { get; set; }

        /// <summary>
        /// 连续配送天数
        /// </summary>
        public int continuity_delivery_days { get; set; }

        /// <summary>
        /// 开始日期
        /// </summary>
        public DateTime begin_date { get; set; }

        /// <summary>
        /// 结束日期
        /// </summary>
        public DateTime end_date { get; set; }
    }
}
