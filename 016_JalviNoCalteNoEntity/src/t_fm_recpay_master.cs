/*
 * Recpay sheet header under BaseSheetMaster with supcust_no, settle_date, sheet_amt, payment way,
 * approval stamps, post and internal flags, warehouse dept_id, generic other1 to other3 and
 * creation stamps.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using JalviNo.CalteNo.Common.Log;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
	public class t_fm_recpay_master : BaseSheetMaster
	{
		public string supcust_no { get; set; }
		public DateTime? settle_date { get; set; }
		public decimal? sheet_amt { get; set; }
		public string is_bysheet { get; set; }
		public string pay_way { get; set; }
		public string approve_flag { get; set; }
		public string confirm_man { get; set; }
		public DateTime? work_date { get; set; }
		public string flag_post { get; set; }
        /// <summary>
        /// 是否审核过账
        /// </summary>
		public string audit_status { get { return _audit_status; } set { _audit_status = value; } }
          /// <summary>
          /// audit_status reads this public field, so each new header starts at "0" and either
          /// member can change it; a null assigned through the property replaces the default.
          /// </summary>
          public string _audit_status = "0";
      
        /// <summary>
        /// 仓库
        /// </summary>
        public string dept_id { get; set; }
		public string is_internal { get; set; }
		public string other1 { get; set; }
		public string other2 { get; set; }
		public string other3 { get; set; }
		public string com_flag { get; set; }
		public DateTime? create_date { get; set; }
		public string create_operid { get; set; }
     
    }
    
}
