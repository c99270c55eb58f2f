using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// t_rm_vip_visit_cls: the columns the pages read and write.
    /// </summary>
    [Serializable]
    public class t_rm_vip_visit_cls
    {
        public string visit_type { get; set; }
        public string visit_typeno { get; set; }
    }
}
