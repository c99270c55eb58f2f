/*
 * Row model giving a branch_no optional auto_ts and month_ts integers, a flag_type and a memo.
 */
namespace JalviNo.CalteNo.Entity
{
public class t_bd_branch_info_extend:BaseEntity
	{
		#region Model
		public string branch_no{get;set;}
		public int? auto_ts{get;set;}
		public int? month_ts{get;set;}
		public string flag_type{get;set;}
		/// <summary>
		/// 备注
		/// </summary>		
		public string memo{get;set;}
		#endregion Model

	}
}
