using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// t_rm_vip_visit_detail: the columns the pages read and write.
    /// </summary>
    [Serializable]
    public class t_rm_vip_visit_detail
    {
        public string visit_detail { get; set; }
        public string visit_detailno { get; set; }
        public string visit_stdt { get; set; }
        public string visit_subjectno { get; set; }
    }
}
