/*
 * One line of a Youzan trade, as plain data. Every quantity and amount is a nullable decimal, so a
 * field missing from the source stays null.
 */
using System;

namespace YZApi
{
    /// <summary>
    /// 有赞订单明细: outer_item_id is our item number.
    /// </summary>
    [Serializable]
    public class Order
    {
        public string outer_item_id { get; set; }
        public decimal? num { get; set; }
        public decimal? price { get; set; }
        public decimal? total_fee { get; set; }
        public decimal? discount_fee { get; set; }
        public decimal? payment { get; set; }
    }
}
