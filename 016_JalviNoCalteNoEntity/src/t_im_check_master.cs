/*
 * Check sheet header under BaseSheetMaster with check_no, branch, range, dup_process, approval
 * stamps, check_cls, total amount and voucher; unlike the check init header, it declares no
 * audit_status default.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	public class t_im_check_master : BaseSheetMaster
	{
		public string check_no { get; set; }
		public string branch_no { get; set; }
		public string oper_range { get; set; }
		public string dup_process { get; set; }
		public string confirm_man { get; set; }
		public DateTime? work_date { get; set; }
		public string approve_flag { get; set; }
		public string check_cls { get; set; }
		public decimal? sheet_amt { get; set; }
		public string com_flag { get; set; }
		public string voucher_no { get; set; }
	}
    
}
