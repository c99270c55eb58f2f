/*
 * Holds one tax invoice issued for a sale at a branch, with the payer, the checker, the seller's
 * contact and bank details, a category, an amount, a card, an invoice number and code, and the
 * operator. amount is a non-nullable decimal that reads 0 when unset, while oper_date is nullable.
 * Id is a long with no key or identity attribute on it here.
 */
using System;

using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
 


namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    ///  t_rm_tax_ticket实体类
    /// </summary>
    public class t_rm_tax_ticket : BaseEntity
    {
        public long Id { get; set; }
        public string branch_no { get; set; }
        public string sale_flow_no { get; set; }
        public string payer { get; set; }
        public string checker { get; set; }
        public string saler_addr { get; set; }
        public string saler_tel { get; set; }
        public string saler_bank { get; set; }
        public string saler_account { get; set; }
        public string ticket_category { get; set; }
        public decimal amount { get; set; }
        public string card_id { get; set; }
        public string memo { get; set; }
        public string ticket_no { get; set; }
        public string ticket_code { get; set; }
        public DateTime? oper_date { get; set; }
        public string oper_id { get; set; }
        public string sale_man { get; set; }
    }
}
