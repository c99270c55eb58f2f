using System;
using System.Collections.Generic;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// t_rm_vip_saveset: the table's entity with the columns the pages use beyond it.
    /// </summary>
    public class t_rm_vip_saveset : JalviNo.CalteNo.Entity.t_rm_vip_saveset
    {
        /// <summary>A rule gives no goods, count plans or PLUS plans until they are set: its lists are empty, not NULL (the recharge splits them).</summary>
        public t_rm_vip_saveset()
        {
            sendg_list = sends_list = sendp_list = "";
        }

        public DateTime? begin_date { get; set; }
        public string branch_no { get; set; }
        public string card_type { get; set; }
        public decimal? end_amt { get; set; }
        public DateTime? end_date { get; set; }
        public string memo { get; set; }
        public decimal? Send_Cert_Amt { get; set; }
        public string Send_Cert_Name { get; set; }
        public string send_certbag_name { get; set; }
        public string show_wx_flag { get; set; }
        public decimal? start_amt { get; set; }
        public string viptype_list { get; set; }
    }
}
