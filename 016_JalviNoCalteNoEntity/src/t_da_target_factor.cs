/*
 * Row model pairing a year_month string with an optional decimal factor and a memo.
 */
namespace JalviNo.CalteNo.Entity
{
	/// <summary>
/// 预估权重因子
/// </summary>
public class t_da_target_factor:BaseEntity
	{
		#region Model
		public string year_month{get;set;}
		public decimal? factor{get;set;}
		public string memo{get;set;}
		#endregion Model

	}
}
