using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// 短信流水: t_ms_mess_flow, one row per message sent (region "1") or waiting for the automatic sender (region "0"),
    /// with the columns the send pages and the message service (001, 023) write.
    /// </summary>
    [Serializable]
    public class t_ms_mess_flow : JalviNo.CalteNo.Entity.t_ms_mess_flow
    {
        public string cust_no { get; set; }
        public string group_no { get; set; }
        public string mobile { get; set; }
        public string oper_id { get; set; }
        public DateTime? send_date { get; set; }
        public string mess { get; set; }
        public string mess_id { get; set; }
        public string memo { get; set; }
        public string cust_name { get; set; }
        public string card_id { get; set; }
        public string wx_flag { get; set; }
    }
}
