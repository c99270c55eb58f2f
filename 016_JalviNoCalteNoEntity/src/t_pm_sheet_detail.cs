/*
 * Detail line of a t_pm sheet, built on BaseBusinessDetail. Eight properties use backing fields
 * preset to 0, so a new line reports 0 for the order, large, send and order_send quantities,
 * come_num, orgi_price, valid_price and sale_price. tax and the dates stay null, and package_ratio
 * lives only in memory.
 */
namespace JalviNo.CalteNo.Entity
{
	using System;
    using System.ComponentModel.DataAnnotations.Schema;
    using JalviNo.CalteNo.Common.Attributes;
    
    public class t_pm_sheet_detail : BaseBusinessDetail
    {
        [Precision(16,4)]
        public Nullable<decimal> order_qty { get { return _order_qty; } set { _order_qty = value; } }
        [Precision(16,4)]
        public Nullable<decimal> large_qty { get { return _large_qty; } set { _large_qty = value; } }
        [Precision(16,4)]
        public Nullable<decimal> send_qty { get { return _send_qty; } set { _send_qty = value; } }
        public Nullable<decimal> orgi_price { get { return _orgi_price; } set { _orgi_price = value; } }
        public Nullable<decimal> valid_price { get { return _valid_price; } set { _valid_price = value; } }
        /// <summary>
        /// tax has no backing field, so unlike the prices around it a new line holds null here.
        /// </summary>
        public Nullable<decimal> tax { get; set; }
        public Nullable<decimal> sale_price { get { return _sale_price; } set { _sale_price = value; } }
        public Nullable<decimal> come_num { get { return _come_num; } set { _come_num = value; } }
        public string memo { get; set; }
        public string other1 { get; set; }
        public Nullable<System.DateTime> produce_date { get; set; }
        public Nullable<System.DateTime> valid_date { get; set; }
        public string licence { get; set; }
        public string item_barcode { get; set; }
        /// <summary>
        /// NotMapped leaves package_ratio out of the table mapping. It is never saved, and it is
        /// null on each object Entity Framework loads until code sets it.
        /// </summary>
        [NotMapped]
        public Nullable<int> package_ratio { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> order_send_qty { get { return _order_send_qty; } set { _order_send_qty = value; } }


        /// <summary>
        /// (decimal)0 makes each of these fields start at 0 rather than null. A setter given null
        /// still stores null.
        /// </summary>
        private Nullable<decimal> _large_qty = (decimal)0;
        private Nullable<decimal> _send_qty = (decimal)0;
        private Nullable<decimal> _order_qty =(decimal)0;
        private Nullable<decimal> _orgi_price = (decimal)0;
        private Nullable<decimal> _valid_price = (decimal)0;
        private Nullable<decimal> _sale_price = (decimal)0;
        private Nullable<decimal> _come_num =(decimal)0;
        private Nullable<decimal> _order_send_qty = (decimal)0;
    }
}
