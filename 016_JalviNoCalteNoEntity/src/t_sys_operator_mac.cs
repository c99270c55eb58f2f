/*
 * Links an oper_id to a mac_addr, the same property name that t_sys_mac uses.
 */
namespace JalviNo.CalteNo.Entity
{
	public class t_sys_operator_mac : BaseEntity
	{
		/// <summary>OPERATOR_MAC#3892-操作员#21</summary>
		public string oper_id { get; set; }
		/// <summary>OPERATOR_MAC#3892-MAC标识</summary>
		public string mac_addr { get; set; }

	}
}
