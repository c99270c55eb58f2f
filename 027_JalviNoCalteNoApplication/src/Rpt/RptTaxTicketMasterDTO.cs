/*
 * Each property name doubles as a t_rm_tax_ticket column, both in PosTaxTicketBll's insert and in
 * its query conditions. Adding or renaming a property therefore changes that SQL.
 */
using System;

namespace JalviNo.CalteNo.Application.Rpt
{
    /// <summary>
    /// 开票信息 (t_rm_tax_ticket) as the till sends and reads it (021 PosService TaxTicketCreate / TaxTicketFirstOrDefault).
    /// </summary>
    public partial class RptTaxTicketMasterDTO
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
        /// <summary>
        /// Not nullable. CreateTaxTicket refuses a ticket whose amount is 0 or less.
        /// </summary>
        public decimal amount { get; set; }
        public string card_id { get; set; }
        public string memo { get; set; }
        public string ticket_no { get; set; }
        public string ticket_code { get; set; }
        /// <summary>
        /// When this is left null, CreateTaxTicket stamps the current time.
        /// </summary>
        public DateTime? oper_date { get; set; }
        public string oper_id { get; set; }
        public string sale_man { get; set; }
    }
}
