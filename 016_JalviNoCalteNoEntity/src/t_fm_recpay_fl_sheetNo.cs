/*
 * Link row mapping an FlSheet_no to a sheet_no with an order_status, an operator id, a nullable
 * oper_date and a memo; both keys are plain strings.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using JalviNo.CalteNo.Common.Log;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
	public class t_fm_recpay_fl_sheetNo :BaseEntity
	{
		public string FlSheet_no { get; set; }
		public string sheet_no { get; set; }
		public string order_status { get; set; }
		public string oper_id { get; set; }
		public DateTime? oper_date { get; set; }
		public string memo { get; set; }
	}
}
