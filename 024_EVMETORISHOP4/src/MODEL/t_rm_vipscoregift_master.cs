/*
 * Holds a score-gift sheet header: sheet number, branch list, member type, range flag, approval,
 * confirmation and stop stamps, and the validity dates. It repeats every column of
 * t_rm_vipscorerule_master and adds buy_amt, gift_score and gift_type, so a change to the shared
 * columns belongs in both classes.
 */
using System;
using System.Collections.Generic;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// t_rm_vipscoregift_master: the columns the pages read and write.
    /// </summary>
    [Serializable]
    public class t_rm_vipscoregift_master
    {
        public string approve_flag { get; set; }
        public DateTime? begin_date { get; set; }
        public string branch_list { get; set; }
        /// <summary>
        /// buy_amt and gift_score are nullable decimals, so null means unset, not zero.
        /// </summary>
        public decimal? buy_amt { get; set; }
        public DateTime? confirm_date { get; set; }
        public string confirm_man { get; set; }
        public DateTime? end_date { get; set; }
        public decimal? gift_score { get; set; }
        public string gift_type { get; set; }
        public string oper_branch { get; set; }
        public DateTime? oper_date { get; set; }
        public string oper_man { get; set; }
        public string range_flag { get; set; }
        public string sheet_memo { get; set; }
        public string sheet_no { get; set; }
        public DateTime? stop_date { get; set; }
        public string stop_man { get; set; }
        public string vip_type { get; set; }
    }
}
