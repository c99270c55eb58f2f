/*
 * Header row of an fl sheet: sheet_no and trans_no keys, branch and Customer_no, a begin and end
 * date span, return_type, vaild_date, and operator, approval and modification stamps, with every
 * date nullable.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using JalviNo.CalteNo.Common.Log;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// Serializable lets .NET serializers that require the attribute handle this type; all its
	/// members are strings and nullable DateTimes.
	/// </summary>
	[Serializable]
	public class t_fm_recpay_fl_master :BaseEntity
	{
		public string sheet_no { get; set; }
		public string trans_no { get; set; }
		public string sheet_type { get; set; }
		public string branch_no { get; set; }
		public string Customer_no { get; set; }
		public DateTime? begin_date { get; set; }
		public DateTime? end_date { get; set; }
		public string return_type { get; set; }
		public string code { get; set; }
		public DateTime? vaild_date { get; set; }
		public string use_type { get; set; }
		public string approve_flag { get; set; }
		public string order_status { get; set; }
		public string oper_id { get; set; }
		public DateTime? oper_date { get; set; }
		public string confirm_man { get; set; }
		public DateTime? work_date { get; set; }
		public DateTime? modified_date { get; set; }
		public string modified_id { get; set; }
		public string memo { get; set; }
	}
}
