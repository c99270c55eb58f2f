/*
 * Row model of pbf_ name and frmt strings, a short type and an optional counter.
 */
namespace JalviNo.CalteNo.Entity
{
public class pbcatfmt:BaseEntity
	{
		#region Model
		public string pbf_name{get;set;}
		public string pbf_frmt{get;set;}
		public short pbf_type{get;set;}
		public int? pbf_cntr{get;set;}
		#endregion Model

	}
}
