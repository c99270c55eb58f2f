using System;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_rm_vip_good	
    ///
    /// </summary>
    public class t_rm_vip_good : BaseEntity
    {
        /// <summary>
        /// 分店
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// 商品
        /// </summary>
        public string item_no { get; set; }
        /// <summary>
        /// 赠送数量(0为不赠送 大于0位赠送数量)
        /// </summary>
        public Int16? vg_num { get; set; }
        /// <summary>
        /// 消耗VIP数金额
        /// </summary>
        public decimal? vg_vip_num { get; set; }
        /// <summary>
        /// 开始日期
        /// </summary>
        public DateTime vg_bdate { get; set; }
        /// <summary>
        /// 结束日期
        /// </summary>
        public DateTime vg_edate { get; set; }
        /// <summary>
        /// VIP等级限额数-当此值小于0时走VIP数赠送
        /// </summary>
        public decimal? vg_limit_num { get; set; }
        /// <summary>
        /// 操作人员
        /// </summary>
        public string oper_id { get; set; }
        /// <summary>
        /// 操作日期
        /// </summary>
        public DateTime? oper_date { get; set; }
        /// <summary>
        /// 1:无分店Vip、所有分店默认打折设置在一张卡上 0:有分店、卡号列表在wvip_cardno指定
        /// </summary>
        public string branch_flag { get; set; }
        /// <summary>
        /// Nullable int, unlike vg_num, which is Int16?. A value above 32767 fits here but not in
        /// vg_num. Null when not set, while the non-nullable vg_bdate and vg_edate read as
        /// DateTime.MinValue when unset.
        /// </summary>
        public int? vip_limit_qty { get; set; }
    }
}
