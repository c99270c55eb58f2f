/*
 * Per-operator data permission record: oper_id, data_type, data_no, data_grant and other, all
 * strings.
 */
namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// Uses the oper_id property name of t_sys_operator, which also has its own data_grant string.
	/// </summary>
	public class t_sys_oper_data_grant : BaseEntity
	{
		/// <summary>OPER_DATA_GRANT#2426-操作员#21</summary>
		public string oper_id { get; set; }
		/// <summary>OPER_DATA_GRANT#2426-数据类型#1</summary>
		public string data_type { get; set; }
		/// <summary>OPER_DATA_GRANT#2426-数据编号#15</summary>
		public string data_no { get; set; }
		/// <summary>OPER_DATA_GRANT#2426-数据权限#1</summary>
		public string data_grant { get; set; }
		/// <summary>OPER_DATA_GRANT#2426-其他保留#10</summary>
		public string other { get; set; }

	}
}
