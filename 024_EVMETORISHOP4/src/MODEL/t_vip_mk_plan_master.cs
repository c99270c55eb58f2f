using System;
using System.Collections.Generic;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.MODEL.Vip
{
    /// <summary>
    /// t_vip_mk_plan_master: the table's entity with the columns the pages use beyond it.
    /// </summary>
    [Serializable]
    public class t_vip_mk_plan_master : JalviNo.CalteNo.Entity.t_vip_mk_plan_master
    {
        public string Cert_code { get; set; }
        public List<t_vip_mk_plan_cert> certs { get; set; }
        public string confirm_name { get; set; }
        public List<t_vip_mk_plan_item> items { get; set; }
        public string oper_name { get; set; }
        public string Plan_type { get; set; }
        public DateTime? Send_begin_date { get; set; }
        public DateTime? Send_end_date { get; set; }
        public string stop_manname { get; set; }
        public List<t_vip_mk_plan_stored> storeds { get; set; }
        public List<t_vip_mk_plan_vip> vips { get; set; }

        /// <summary>
        /// A copy to edit, the page's saved state left as it was.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
