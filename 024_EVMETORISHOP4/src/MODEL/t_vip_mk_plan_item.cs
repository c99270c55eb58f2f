using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// t_vip_mk_plan_item: the columns the pages read and write.
    /// </summary>
    [Serializable]
    public class t_vip_mk_plan_item
    {
        public string item_no { get; set; }
        public string plan_no { get; set; }
        public int send_num { get; set; }
    }
}
