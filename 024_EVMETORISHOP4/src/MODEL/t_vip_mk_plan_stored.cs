using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// t_vip_mk_plan_stored: the columns the pages read and write.
    /// </summary>
    [Serializable]
    public class t_vip_mk_plan_stored
    {
        public string plan_no { get; set; }
        public decimal? consume_amt { get; set; }
        public int? consume_count { get; set; }
        public string server_name { get; set; }
        public string server_no { get; set; }
        public string stored_flag { get; set; }
        public int? valid_days { get; set; }
    }
}
