/*
 * Holds one member-card setup row as text and nullable values. It sits in MODEL.Vip rather than
 * MODEL, so code in MODEL must import that namespace to use it.
 */
using System;
using System.Collections.Generic;

namespace EVMETOR.ISHOP4.MODEL.Vip
{
    /// <summary>
    /// t_rm_vip_setup: the columns the pages read and write.
    /// </summary>
    [Serializable]
    public class t_rm_vip_setup
    {
        public string card_id { get; set; }
        public string card_type { get; set; }
        public string pass { get; set; }
        public string sale_id { get; set; }
        public DateTime? sav_end_date { get; set; }
        public DateTime? sav_start_date { get; set; }
        public decimal? vip_creditamt { get; set; }
        public DateTime? vip_end_date { get; set; }
        public string vip_sex { get; set; }
        public DateTime? vip_start_date { get; set; }
    }
}
