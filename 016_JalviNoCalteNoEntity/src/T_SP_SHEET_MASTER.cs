/*
 * sp sheet header on BaseBusinessMaster: branch class, pf_sheetno, nullable start, end and stop
 * dates, stop man, several flags and audit status. branch_list and branch_nos are each a single
 * string column.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    public class t_sp_sheet_master : BaseBusinessMaster
    {
        public string branch_clsno { get; set; }
        public string pf_sheetno { get; set; } 
        public DateTime? start_date { get; set; }
        public DateTime? end_date { get; set; }
        public string bc_flag { get; set; }
        public string inprice_flag { get; set; }
        public string kbinprice_flag { get; set; }
        public DateTime? stop_date { get; set; }
        public string stop_man { get; set; }
        public string audit_status { get; set; }
        public string branch_list { get; set; }
        public string branch_nos { get; set; } 
        public string stop_flag { get; set; }
    }
}
