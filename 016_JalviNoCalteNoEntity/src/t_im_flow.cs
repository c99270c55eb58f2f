/*
 * Maps one t_im_flow row keyed by a database-generated flow_id. Besides the key, it records a
 * voucher, an item, a branch_no/d_branch_no pair, quantities, several prices and amounts, rates
 * and flags. Every other column is a string or a nullable value, so this class requires nothing
 * but the key.
 */
namespace JalviNo.CalteNo.Entity
{
	using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class t_im_flow : BaseEntity
    {
        /// <summary>
        /// Identity plus Key makes flow_id the primary key, and Entity Framework expects the
        /// database to generate its value on insert. A value set here before saving is not used,
        /// and after a save the property holds the generated number. Column(Order = 0) puts it
        /// first wherever key columns are ordered.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Key]
        [Column(Order = 0)]
        public decimal flow_id { get; set; }
        public string voucher_no { get; set; }
        public Nullable<System.DateTime> oper_date { get; set; }
        public string item_no { get; set; }
        public Nullable<decimal> real_qty { get; set; }
        public Nullable<decimal> price { get; set; }
        public Nullable<decimal> sale_price { get; set; }
        public Nullable<decimal> sheet_amt { get; set; }
        public string branch_no { get; set; }
        public string d_branch_no { get; set; }
        public string trans_no { get; set; }
        public string db_no { get; set; }
        public Nullable<decimal> pre_qnty { get; set; }
        public Nullable<decimal> cost_price { get; set; }
        public string supcust_no { get; set; }
        public string sale_way { get; set; }
        public string oper_id { get; set; }
        public Nullable<System.DateTime> valid_date { get; set; }
        public Nullable<System.DateTime> acc_date { get; set; }
        public string pay_flag { get; set; }
        public string sup_sale_way { get; set; }
        public Nullable<decimal> sup_ly_rate { get; set; }
        public Nullable<decimal> profit_amt { get; set; }
        public string pos_id { get; set; }
        public string memo { get; set; }
        public Nullable<System.DateTime> sale_date { get; set; }
        public string dpfm_type { get; set; }
        public string order_man { get; set; }
        public Nullable<decimal> return_rate { get; set; }
        public Nullable<decimal> cls_rate { get; set; }
        public Nullable<decimal> brand_rate { get; set; }
        public Nullable<decimal> inPrice { get; set; }
        public string com_flag { get; set; }
        public Nullable<decimal> pre_qnty_ret { get; set; }
        public Nullable<System.DateTime> upload_date { get; set; }
        public string batch_flag { get; set; }
    }
}
