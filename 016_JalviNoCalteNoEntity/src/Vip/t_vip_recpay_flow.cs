/*
 * Plain data record for one t_vip_recpay_flow row that inherits whatever BaseEntity supplies and
 * adds no behavior; every member is an auto-property with no validation, so any value, including
 * null strings, is kept as set.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity.Vip
{
    /// <summary>
    /// t_vip_recpay_flow
    /// </summary>
    public class t_vip_recpay_flow : BaseEntity
    {
        public decimal flow_id { get; set; }

        public string flow_no { get; set; }

        public string voucher_no { get; set; }

        public string trans_flag { get; set; }

        public string sheet_name { get; set; }

        /// <summary>
        /// should_amt can never be null, while both already_amt fields can, so code that sums them
        /// must treat a missing value apart from zero.
        /// </summary>
        public decimal should_amt { get; set; }

        public decimal? already_amt { get; set; }

        public decimal? already_amt2 { get; set; }

        public string sale_way { get; set; }

        public string oper_id { get; set; }

        public DateTime oper_date { get; set; }

        public DateTime? acc_date { get; set; }

        public DateTime? pay_date { get; set; }

        public string paid_sheetno { get; set; }

        public string settle_flag { get; set; }

        public string card_id { get; set; }

        public string card_no { get; set; }

        public string branch_no { get; set; }

        public string sale_man { get; set; }

        public string memo { get; set; }

    }
}
