using System;
using System.Collections.Generic;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// t_vip_acctoamt_set: the columns the pages read and write.
    /// </summary>
    [Serializable]
    public class t_vip_acctoamt_set
    {
        public string card_type { get; set; }
        public DateTime? oper_date { get; set; }
        public string oper_id { get; set; }
        public decimal? vip_acc { get; set; }
        public decimal? vip_amt { get; set; }
    }
}
