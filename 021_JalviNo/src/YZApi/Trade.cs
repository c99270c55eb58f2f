/*
 * Holds one Youzan trade: buyer, receiver and shipping text, fees and payment, the main
 * timestamps, and its lines in orders. It has no behaviour. Every amount and time is nullable, so
 * a field missing from the source stays null instead of turning into zero or a default date.
 */
using System;

namespace YZApi
{
    /// <summary>
    /// 有赞订单 (tid = the shop's order number) with its lines.
    /// </summary>
    [Serializable]
    public class Trade
    {
        public string tid { get; set; }
        public string status { get; set; }
        public string buyer_id { get; set; }
        public string buyer_nick { get; set; }
        public string buyer_message { get; set; }
        public string trade_memo { get; set; }
        public string receiver_name { get; set; }
        public string receiver_address { get; set; }
        public string receiver_zip { get; set; }
        public string receiver_mobile { get; set; }
        public string feedback { get; set; }
        public string shipping_type { get; set; }
        public decimal? post_fee { get; set; }
        public decimal? total_fee { get; set; }
        public decimal? discount_fee { get; set; }
        public decimal? payment { get; set; }
        public string pay_type { get; set; }
        public DateTime? created { get; set; }
        public DateTime? pay_time { get; set; }
        public DateTime? consign_time { get; set; }
        public DateTime? sign_time { get; set; }
        /// <summary>
        /// Null when the source carries no lines, so readers should check it before they loop over
        /// it.
        /// </summary>
        public Order[] orders { get; set; }
    }
}
