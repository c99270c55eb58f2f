/*
 * Sheet header on BaseBusinessMaster that adds a supplier, a branch_list string, a memo, an audit
 * status and the stopping operator, with start, end and stop dates that stay null until set.
 */
using System;

namespace JalviNo.CalteNo.Entity
{
    public class t_pf_sheet_master : BaseBusinessMaster
    {
        public string branch_list { get; set; }

        public string supcust_no { get; set; }

        public DateTime? start_date { get; set; }

        public DateTime? end_date { get; set; }

        public DateTime? stop_date { get; set; }

        public string stop_man { get; set; }

        public string memo { get; set; }

        public string audit_status { get; set; }
    }
}
