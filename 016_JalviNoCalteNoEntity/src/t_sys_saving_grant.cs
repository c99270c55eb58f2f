/*
 * Branch grant record with a grant_type string, a nullable grant_amt, and nullable begin and end
 * dates.
 */
using System;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// The amount and both dates are nullable, so any of them can be null.
	/// </summary>
	public class t_sys_saving_grant : BaseEntity
	{
		/// <summary>SAVING_GRANT#1667-#93</summary>
		public string branch_no { get; set; }
		/// <summary>SAVING_GRANT#1667-?#1</summary>
		public string grant_type { get; set; }
		/// <summary>SAVING_GRANT#1667-总金额#93</summary>
		public decimal? grant_amt { get; set; }
		/// <summary>SAVING_GRANT#1667-#93</summary>
		public DateTime? begin_date { get; set; }
		/// <summary>SAVING_GRANT#1667-限额金额#93</summary>
		public DateTime? end_date { get; set; }

	}
}
