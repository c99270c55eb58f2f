/*
 * Detail line of a t_pc_price_flow sheet, built on BaseBusinessDetail. It stores a price_type and
 * a date and time window with a week field. It also keeps old_/new_ pairs for the main price, four
 * numbered prices, five VIP prices and eight base prices, plus discount, quantity limits and
 * dec_rate. Each pair keeps the previous and the new value side by side on the same row.
 */
namespace JalviNo.CalteNo.Entity
{
	using System;
    using JalviNo.CalteNo.Common.Attributes;
    
    public class t_pc_price_flow_detail : BaseBusinessDetail
    {
        public string price_type { get; set; }
        public Nullable<System.DateTime> start_date { get; set; }
        public Nullable<System.DateTime> end_date { get; set; }
        /// <summary>
        /// begin_time and end_time are plain strings, unlike start_date and end_date, so this class
        /// checks no time format.
        /// </summary>
        public string begin_time { get; set; }
        public string end_time { get; set; }
        public string week { get; set; }
        /// <summary>
        /// Every decimal column in this class carries Precision(16,4), except discount.
        /// </summary>
        [Precision(16,4)]
        public Nullable<decimal> old_price { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> new_price { get; set; }
        /// <summary>
        /// discount alone uses Precision(5,4), narrower than the (16,4) on every other decimal
        /// here.
        /// </summary>
        [Precision(5,4)]
        public Nullable<decimal> discount { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> buy_qty { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> limited_qty { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> stock_qty { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> dec_rate { get; set; }
        public string memo { get; set; }
        /// <summary>
        /// Each numbered price has its own old/new pair. Nothing in this class ties a pair's two
        /// values together; any such link comes from the code that fills the row.
        /// </summary>
        [Precision(16,4)]
        public Nullable<decimal> old_price1 { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> new_price1 { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> old_price2 { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> new_price2 { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> old_price3 { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> new_price3 { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> old_price4 { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> new_price4 { get; set; }
        /// <summary>
        /// The VIP pairs run from 1 to 5, the same count as the five vip_price columns on
        /// t_pc_branch_price.
        /// </summary>
        [Precision(16,4)]
        public Nullable<decimal> old_vip1 { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> new_vip1 { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> old_vip2 { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> new_vip2 { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> old_vip3 { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> new_vip3 { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> old_vip4 { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> new_vip4 { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> old_vip5 { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> new_vip5 { get; set; }
        public string group_no { get; set; }
        /// <summary>
        /// The base pairs run from 1 to 8, matching base_price1 to base_price8 on
        /// t_pc_branch_price.
        /// </summary>
        [Precision(16,4)]
        public Nullable<decimal> old_base1 { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> new_base1 { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> old_base2 { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> new_base2 { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> old_base3 { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> new_base3 { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> old_base4 { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> new_base4 { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> old_base5 { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> new_base5 { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> old_base6 { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> new_base6 { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> old_base7 { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> new_base7 { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> old_base8 { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> new_base8 { get; set; }
    }
}
