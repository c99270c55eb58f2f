/*
 * A plain serializable property bag with no logic; the class itself does not relate low_amt to
 * high_amt.
 */
using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// t_rm_vip_set: the columns the pages read and write.
    /// </summary>
    [Serializable]
    public class t_rm_vip_set
    {
        public decimal? high_amt { get; set; }
        public string jf_type { get; set; }
        public decimal? low_amt { get; set; }
        public string memo { get; set; }
        public decimal? vip_amt { get; set; }
        public string vip_item_cls { get; set; }
        /// <summary>
        /// Unlike the nullable amounts, vip_num is a plain int, so an unset value reads as 0, not
        /// null.
        /// </summary>
        public int vip_num { get; set; }
        public string vip_type { get; set; }
    }
}
