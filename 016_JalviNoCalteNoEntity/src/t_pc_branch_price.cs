/*
 * Price entity for an item at a branch, with an optional supcust_no. It keeps price, base, sale
 * and scheme prices, five vip_price tiers and eight numbered base_price columns, along with
 * price_list, sale_flag and com_flag. Every price is nullable, so an unset tier reads null, not 0.
 */
namespace JalviNo.CalteNo.Entity
{
	using System;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class t_pc_branch_price : BaseEntity
    {
        /// <summary>
        /// Column(TypeName = "varchar") makes Entity Framework map branch_no to a varchar column
        /// instead of the default string type. item_no and supcust_no carry no such attribute and
        /// keep the default mapping.
        /// </summary>
        [Column(TypeName = "varchar")]
        public string branch_no { get; set; }
        public string item_no { get; set; }
        public string supcust_no { get; set; }
        public Nullable<decimal> price { get; set; }
        public Nullable<decimal> base_price { get; set; }
        public Nullable<decimal> sale_price { get; set; }
        public Nullable<decimal> vip_price { get; set; }
        public Nullable<decimal> scheme_price { get; set; }
        public Nullable<decimal> vip_price2 { get; set; }
        public Nullable<decimal> vip_price3 { get; set; }
        public Nullable<decimal> vip_price4 { get; set; }
        public Nullable<decimal> vip_price5 { get; set; }
        public string price_list { get; set; }
        public string sale_flag { get; set; }
        public string com_flag { get; set; }
        public Nullable<decimal> base_price1 { get; set; }
        public Nullable<decimal> base_price2 { get; set; }
        public Nullable<decimal> base_price3 { get; set; }
        public Nullable<decimal> base_price4 { get; set; }
        public Nullable<decimal> base_price5 { get; set; }
        public Nullable<decimal> base_price6 { get; set; }
        public Nullable<decimal> base_price7 { get; set; }
        public Nullable<decimal> base_price8 { get; set; }
    }
}
