/*
 * Plain data row of card, flow number, date, branch and operator values, with no BaseEntity base
 * class.
 */
using System;

namespace JalviNo.CalteNo.Entity
{
    public class t_rm_vip_acclist_temp
    {
        public string card_id { get; set; }
        public string flow_no { get; set; }
        public DateTime ope_date { get; set; }
        public string branch_no { get; set; }
        public string oper_id { get; set; }
    }
}
