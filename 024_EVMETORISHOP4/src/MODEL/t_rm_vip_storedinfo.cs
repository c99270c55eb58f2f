/*
 * Extends the shared stored-value entity with the columns the pages use: costs, dates, branch
 * limits, send and stop flags, and server and service ids. Amounts and dates are nullable, but the
 * counts and limits are plain ints that read 0 when unset.
 */
using System;
using System.Collections.Generic;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// t_rm_vip_storedinfo: the table's entity with the columns the pages use beyond it.
    /// </summary>
    public class t_rm_vip_storedinfo : JalviNo.CalteNo.Entity.t_rm_vip_storedinfo
    {
        /// <summary>
        /// _server_name and server_name are two independent properties; a value set on one is not
        /// seen through the other.
        /// </summary>
        public string _server_name { get; set; }
        public DateTime? begin_date { get; set; }
        public string begin_flag { get; set; }
        public int bonus_type { get; set; }
        public decimal? bonus_value { get; set; }
        public string branch_no { get; set; }
        public decimal? consum_amt { get; set; }
        public int consum_count { get; set; }
        public decimal? cost_amt { get; set; }
        public string demo_flag { get; set; }
        public string dpfm_type { get; set; }
        public DateTime? end_date { get; set; }
        public string gift_sheet_no { get; set; }
        public string is_sync_online { get; set; }
        public string limit_sendbranch { get; set; }
        public int limit_use_day { get; set; }
        public int limit_use_month { get; set; }
        public string limit_usebranch { get; set; }
        public string memo { get; set; }
        public string old_branch_no { get; set; }
        public DateTime? oper_date { get; set; }
        public string oper_id { get; set; }
        public DateTime? oper_lastdate { get; set; }
        public string oper_lastid { get; set; }
        public decimal? return_rate { get; set; }
        public int send_count { get; set; }
        public string send_flag { get; set; }
        public string server_id { get; set; }
        public string server_name { get; set; }
        public string service_id { get; set; }
        public decimal? single_cost_amt { get; set; }
        public string stop_flag { get; set; }
        public string stored_flag { get; set; }
        /// <summary>
        /// valid_days is the one nullable int, so an unset value stays null while limit_use_day and
        /// limit_use_month fall to 0.
        /// </summary>
        public int? valid_days { get; set; }
    }
}
