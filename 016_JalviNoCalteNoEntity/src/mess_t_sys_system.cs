/*
 * String-only row model mapping a system variable id to its name and value.
 */
namespace JalviNo.CalteNo.Entity
{
public class mess_t_sys_system:BaseEntity
	{
		#region Model
		public string sys_var_id{get;set;}
		public string sys_var_name{get;set;}
		public string sys_var_value{get;set;}
		#endregion Model

	}
}
