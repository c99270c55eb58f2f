using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// t_rm_vip_areaset: the columns the pages read and write.
    /// </summary>
    [Serializable]
    public class t_rm_vip_areaset
    {
        public string area_no { get; set; }
        public string branch_no { get; set; }
        public string chain_mode { get; set; }
        public string oper_id { get; set; }
    }
}
