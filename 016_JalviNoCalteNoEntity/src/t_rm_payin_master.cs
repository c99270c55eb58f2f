/*
 * Extends BaseSheetMaster with one t_rm_payin_master record's branch, cashier and date details and
 * several nullable decimal totals. It also holds an audit_status that starts with a value instead
 * of null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	public class t_rm_payin_master:BaseSheetMaster
	{
		 public string branch_no{get;set;}
		 public DateTime? selldate{get;set;}
		 public string approve_flag{get;set;}
		 public DateTime? payin_date{get;set;}
		 public decimal? sheet_amt{get;set;}
		 public string casher_id{get;set;}
		 public string cashier_name{get;set;}
		 public string confirm_man{get;set;}
		 public DateTime? work_date{get;set;}
		 public string posid{get;set;}
		 /// <summary>
		 /// cheque, ccard, fcard, gcert, oncd and opay are stored independently; sheet_amt is not
		 /// computed from them in this class.
		 /// </summary>
		 public decimal? cheque{get;set;}
		 public decimal? ccard{get;set;}
		 public decimal? fcard{get;set;}
		 public decimal? gcert{get;set;}
		 public decimal? oncd{get;set;}
		 public decimal? opay{get;set;}
		 public string other1{get;set;}
		 public string other2{get;set;}
		 public string other3{get;set;}
		 public decimal? num1{get;set;}
		 public decimal? num2{get;set;}
		 public string com_flag{get;set;}
		 public DateTime? create_date{get;set;}
		 public string create_operid{get;set;}
		 public string create_branch{get;set;}
	     /// <summary>
	     /// _audit_status is public and backs audit_status, so writing either one changes what the
	     /// other reads. It starts as "0", so a new instance reports null here only after null is
	     /// assigned.
	     /// </summary>
	     public string _audit_status = "0";
		 public string audit_status { get { return _audit_status; } set { _audit_status = value; } }
	}
}
