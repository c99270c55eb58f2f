/*
 * Data record that carries the same flow_id, flow_no, card, branch and sale_man fields as
 * t_vip_recpay_flow, deriving from BaseEntity with no logic.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity.Vip
{
    /// <summary>
    /// t_vip_recpay_master
    /// </summary>
    public class t_vip_recpay_master : BaseEntity
    {
        public decimal flow_id { get; set; }

        public string flow_no { get; set; }

        public decimal should_amt { get; set; }

        /// <summary>
        /// Unlike the flow record, both already amounts here are non-nullable and start at 0.
        /// </summary>
        public decimal already_amt { get; set; }

        public decimal already_amt2 { get; set; }

        public string oper_id { get; set; }

        public DateTime oper_date { get; set; }

        /// <summary>
        /// Held as a free string, not as the approve_flag enum.
        /// </summary>
        public string approve_flag { get; set; }

        public string card_id { get; set; }

        public string card_no { get; set; }

        public string branch_no { get; set; }

        public string sale_man { get; set; }

        public string memo { get; set; }

    }
}
