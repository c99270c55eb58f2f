using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>提成计算记录 (t_bd_deduct_condrcd): one commission run, with the settings it ran under.</summary>
    public class t_bd_deduct_condrcd
    {
        public string deduct_no { get; set; }

        public DateTime? oper_date { get; set; }

        public string oper_id { get; set; }

        /// <summary>业务方式 (deduct_type setting).</summary>
        public string deduct_type { get; set; }

        /// <summary>特价商品优先 (deduct_priority setting).</summary>
        public string deduct_priority { get; set; }

        /// <summary>特价商品不参加 (deduct_specitem setting).</summary>
        public string deduct_specitem { get; set; }

        public string vippriceitem_join { get; set; }

        public string begin_date { get; set; }

        public string end_date { get; set; }
    }
}
