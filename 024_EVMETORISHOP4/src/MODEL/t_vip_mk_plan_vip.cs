using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// t_vip_mk_plan_vip: the columns the pages read and write.
    /// </summary>
    [Serializable]
    public class t_vip_mk_plan_vip
    {
        public string card_id { get; set; }
        public string plan_no { get; set; }
    }
}
