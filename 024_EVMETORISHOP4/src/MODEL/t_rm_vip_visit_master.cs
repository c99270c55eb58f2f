using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// t_rm_vip_visit_master: the table's entity with the columns the pages use beyond it.
    /// </summary>
    public class t_rm_vip_visit_master : JalviNo.CalteNo.Entity.t_rm_vip_visit_master
    {
        public int visit_cycle { get; set; }
        public int visit_state { get; set; }
        public string visit_std { get; set; }
        public string visit_subject { get; set; }
        public string visit_subjectno { get; set; }
        public string visit_typeno { get; set; }
    }
}
