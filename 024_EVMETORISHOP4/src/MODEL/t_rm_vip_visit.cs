/*
 * Extends the shared member-visit entity with the visit's card, branch, operator, way, status,
 * content and satisfaction, and holds visit_type with visit_typeno and visit_subject with
 * visit_subjectno as separate strings that are set independently.
 */
using System;
using System.Collections.Generic;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// t_rm_vip_visit: the table's entity with the columns the pages use beyond it.
    /// </summary>
    public class t_rm_vip_visit : JalviNo.CalteNo.Entity.t_rm_vip_visit
    {
        public string branch_no { get; set; }
        public string card_id { get; set; }
        public string com_flag { get; set; }
        public string flow_no { get; set; }
        public string satisfaction_degree { get; set; }
        public string visit_content { get; set; }
        /// <summary>
        /// visit_date is the only nullable value; every other column is text.
        /// </summary>
        public DateTime? visit_date { get; set; }
        public string visit_oper_id { get; set; }
        public string visit_status { get; set; }
        public string visit_subject { get; set; }
        public string visit_subjectno { get; set; }
        public string visit_type { get; set; }
        public string visit_typeno { get; set; }
        public string visit_way { get; set; }
    }
}
