/*
 * Row model of pbv_ name, vald and message strings, a short type and an optional counter.
 */
namespace JalviNo.CalteNo.Entity
{
public class pbcatvld:BaseEntity
	{
		#region Model
		public string pbv_name{get;set;}
		public string pbv_vald{get;set;}
		public short pbv_type{get;set;}
		public int? pbv_cntr{get;set;}
		public string pbv_msg{get;set;}
		#endregion Model

	}
}
