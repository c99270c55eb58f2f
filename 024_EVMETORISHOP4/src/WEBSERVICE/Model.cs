using System;

namespace EVMETOR.ISHOP4.WEBSERVICE.Model
{
    /// <summary>
    /// 客至送货单 line (t_rm_salecust_send): one item of an order the till takes for delivery (InsertCSFlow), posted
    /// as JSON or SOAP; the till downloads the open ones (GetCSOrderNewDetail by store, pay flag, receipt), marks the
    /// order done (UpdateCSFlow by sheet_no) and sets a line's gift flag (CusSend_Update).
    /// </summary>
    public class t_rm_salecust_send
    {
        public decimal flow_id { get; set; }
        public string sheet_no { get; set; }
        public string flow_no { get; set; }
        public string branch_no { get; set; }
        public string cust_name { get; set; }
        public string cust_tel { get; set; }
        public string cust_addr { get; set; }
        public string item_no { get; set; }
        public decimal? sale_qty { get; set; }
        public decimal? sale_price { get; set; }
        public string gift_flag { get; set; }
        public string pay_flag { get; set; }
        public string send_flag { get; set; }
        public string oper_id { get; set; }
        public DateTime? oper_date { get; set; }
    }

    /// <summary>
    /// 会员资料 as the POS web service carries it: the model of the same table (EVMETOR.ISHOP4.MODEL.t_rm_vip_info).
    /// </summary>
    // the SOAP services carry the entity, the page model and this one: each t_rm_vip_info keeps an XML type name of its own
    [System.Xml.Serialization.XmlType("t_rm_vip_info_ws")]
    public class t_rm_vip_info : EVMETOR.ISHOP4.MODEL.t_rm_vip_info
    {
    }
}
