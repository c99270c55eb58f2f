/*
 * String-only row model of system class, item, value and memo.
 */
namespace JalviNo.CalteNo.Entity
{
public class cw_t_system:BaseEntity
	{
		#region Model
		public string sys_cls{get;set;}
		public string sys_item{get;set;}
		public string sys_value{get;set;}
		public string memo{get;set;}
		#endregion Model

	}
}
