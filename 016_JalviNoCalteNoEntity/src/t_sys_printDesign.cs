/*
 * Print layout entry for a form, table and operator: a column name, a default flag, and head and
 * page-sum display strings.
 */
using System;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// table_id is a non-nullable short and reads 0 when unset, whereas default_flag is an int? and
	/// oper_date a nullable DateTime.
	/// </summary>
	public class t_sys_printDesign : BaseEntity
	{
		/// <summary>printDesign#3212-#20</summary>
		public string frm_id { get; set; }
		/// <summary>printDesign#3212-</summary>
		public short table_id { get; set; }
		/// <summary>printDesign#3212-操作员</summary>
		public string oper_id { get; set; }
		/// <summary>printDesign#3212-</summary>
		public DateTime? oper_date { get; set; }
		/// <summary>printDesign#3212-#20</summary>
		public string col_name { get; set; }
		/// <summary>printDesign#3212-</summary>
		public int? default_flag { get; set; }
		/// <summary>printDesign#3212-#120</summary>
		public string display_head { get; set; }
		/// <summary>printDesign#3212-#120</summary>
		public string display_pagesum { get; set; }

	}
}
