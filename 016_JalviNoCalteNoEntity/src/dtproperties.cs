/*
 * Row model of id, optional objectid, property with string, uvalue and binary lvalue forms, and
 * version.
 */
namespace JalviNo.CalteNo.Entity
{
public class dtproperties:BaseEntity
	{
		#region Model
		public int id{get;set;}
		public int? objectid{get;set;}
		public string property{get;set;}
		public string value{get;set;}
		public string uvalue{get;set;}
		public byte[] lvalue{get;set;}
		public int version{get;set;}
		#endregion Model

	}
}
