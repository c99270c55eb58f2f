/*
 * Record per sheet id and branch holding two nullable decimal values, a nullable last_time and a
 * spare other1 string.
 */
using System;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// sheet_value and temp_value are decimal?, so null is distinct from a stored 0.
	/// </summary>
	public class t_sys_sheetno_flow : BaseEntity
	{
		/// <summary>SHEETNO_FLOW#1675-单据编号#10</summary>
		public string sheet_id { get; set; }
		/// <summary>SHEETNO_FLOW#1675-门店编号#93</summary>
		public string branch_no { get; set; }
		/// <summary>SHEETNO_FLOW#1675-实际编号种子#38</summary>
		public decimal? sheet_value { get; set; }
		/// <summary>SHEETNO_FLOW#1675-&#25312;?#38</summary>
		public decimal? temp_value { get; set; }
		/// <summary>SHEETNO_FLOW#1675-?#93</summary>
		public DateTime? last_time { get; set; }
		/// <summary>SHEETNO_FLOW#1675-其他用途#30</summary>
		public string other1 { get; set; }

	}
}
