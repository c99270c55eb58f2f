/*
 * String-only row model of sup_flag, sup_no, sup_name and to_sup.
 */
namespace JalviNo.CalteNo.Entity
{
public class cw_t_sup_info:BaseEntity
	{
		#region Model
		public string sup_flag{get;set;}
		public string sup_no{get;set;}
		public string sup_name{get;set;}
		public string to_sup{get;set;}
		#endregion Model

	}
}
