/*
 * Detail line of a t_im sheet, built on BaseBusinessDetail. It adds order and large quantities,
 * several prices, tax, dates, three free text slots (other1 to other3) and three free number slots
 * (num1 to num3). send_qty and come_num start at zero instead of null.
 */
namespace JalviNo.CalteNo.Entity
{
	using System;
    using JalviNo.CalteNo.Common.Attributes;
    
    public class t_im_sheet_detail : BaseBusinessDetail
    {
        /// <summary>
        /// Precision(16,4) from JalviNo.CalteNo.Common.Attributes sits only on the four quantity
        /// columns. The price, tax and num columns carry no such attribute.
        /// </summary>
        [Precision(16,4)]
        public Nullable<decimal> order_qty { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> large_qty { get; set; }
        public Nullable<decimal> orgi_price { get; set; }
        public Nullable<decimal> valid_price { get; set; }
        public Nullable<decimal> sale_price { get; set; }
        public Nullable<decimal> tax { get; set; }
        public Nullable<System.DateTime> valid_date { get; set; }
        public string other1 { get; set; }
        public string other2 { get; set; }
        public string other3 { get; set; }
        public Nullable<decimal> num1 { get; set; }
        public Nullable<decimal> num2 { get; set; }
        public Nullable<decimal> num3 { get; set; }
        public string memo { get; set; }
        public string item_barcode { get; set; }
        public Nullable<System.DateTime> produce_date { get; set; }
        public string db_no { get; set; }
        [Precision(16,4)]
        public Nullable<decimal> send_qty { get { return _send_qty; } set { _send_qty = value; } }
        [Precision(16,4)]
        public Nullable<decimal> come_num { get { return _come_num; } set { _come_num = value; } }

        /// <summary>
        /// The (decimal)0 initialisers make a freshly built line report 0 for send_qty and
        /// come_num. The setters still accept null, which replaces that default.
        /// </summary>
        private Nullable<decimal> _send_qty = (decimal)0;
        private Nullable<decimal> _come_num = (decimal)0;
    }
}
