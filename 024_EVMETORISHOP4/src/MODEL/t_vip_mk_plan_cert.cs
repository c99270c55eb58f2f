using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// t_vip_mk_plan_cert: the table's entity with the columns the pages use beyond it.
    /// </summary>
    [Serializable]
    public class t_vip_mk_plan_cert : JalviNo.CalteNo.Entity.t_vip_mk_plan_cert
    {
        public decimal? cert_amt { get; set; }
        public string cert_type { get; set; }
    }
}
