/*
 * dm sheet header on BaseBusinessMaster: VIP type, start and end dates, operator, confirm and stop
 * data, audit status, pf_sheetno and jf_flag. All its dates are nullable, so any may be left
 * empty.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;

namespace JalviNo.CalteNo.Entity
{
   public class t_dm_sheet_master:BaseBusinessMaster
    {
        public string vip_type { get; set; }
        public DateTime? start_date { get; set; }
        public DateTime? end_date { get; set; }
        public string oper_man { get; set; }
        public DateTime? confirm_date { get; set; }
        public DateTime? stop_date { get; set; }
        public string stop_man { get; set; }
        public string audit_status { get; set; }
        public string pf_sheetno { get; set; }
        public string jf_flag { get; set; }
    }
}
