/*
 * String-only row model linking func_id to func_name and func_procedure.
 */
namespace JalviNo.CalteNo.Entity
{
public class t_api_func:BaseEntity
	{
		#region Model
		public string func_id{get;set;}
		public string func_name{get;set;}
		public string func_procedure{get;set;}
		#endregion Model

	}
}
