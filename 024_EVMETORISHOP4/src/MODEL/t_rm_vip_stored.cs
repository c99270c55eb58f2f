using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// t_rm_vip_stored: the table's entity with the columns the pages use beyond it.
    /// </summary>
    public class t_rm_vip_stored : JalviNo.CalteNo.Entity.t_rm_vip_stored
    {
        public string branch_no { get; set; }
        public string card_id { get; set; }
        public string confirm_man { get; set; }
        public string cust_name { get; set; }
        public string cust_no { get; set; }
        public string oper_id { get; set; }
        public string pay_way { get; set; }
        public string sale_man { get; set; }
        public string send_flowno { get; set; }
        public string server_no { get; set; }
        public string tel_no { get; set; }
    }
}
