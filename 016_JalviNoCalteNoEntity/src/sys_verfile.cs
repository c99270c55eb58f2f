/*
 * Row model of a stored file per system and version: name, path, size, way and zip options, and
 * raw bytes with filebodyid.
 */
namespace JalviNo.CalteNo.Entity
{
public class sys_verfile:BaseEntity
	{
		#region Model
		public string systemname{get;set;}
		public string version{get;set;}
		public string filename{get;set;}
		public string filepath{get;set;}
		public int? filesize{get;set;}
		public int? way{get;set;}
		public int? zip{get;set;}
		public int filebodyid{get;set;}
		public byte[] filebody{get;set;}
		#endregion Model

	}
}
