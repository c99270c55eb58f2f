using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// t_rm_vip_good: the table's entity with the columns the pages use beyond it.
    /// </summary>
    public class t_rm_vip_good : JalviNo.CalteNo.Entity.t_rm_vip_good
    {
        public decimal? flow_id { get; set; }
        public string item_barcode { get; set; }
        public string produce_date { get; set; }
        public string valid_date { get; set; }
        public string vg_type { get; set; }
        public decimal? vg_vip_cash { get; set; }
    }
}
