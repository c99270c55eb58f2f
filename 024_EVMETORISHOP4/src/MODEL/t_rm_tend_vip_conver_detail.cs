using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// t_rm_tend_vip_conver_detail: the table's entity with the columns the pages use beyond it.
    /// </summary>
    public class t_rm_tend_vip_conver_detail : JalviNo.CalteNo.Entity.t_rm_tend_vip_conver_detail
    {
        public string comments { get; set; }
        public string item_no { get; set; }
        public decimal? num1 { get; set; }
        public decimal? old_amt { get; set; }
        public decimal? old_qty { get; set; }
        public decimal? other_amt { get; set; }
        public decimal? real_qty { get; set; }
        public decimal? sale_price { get; set; }
    }
}
