/*
 * Row model of pbe_-prefixed fields; pbe_type and pbe_seqn are required shorts, pbe_cntr and
 * pbe_flag optional integers.
 */
namespace JalviNo.CalteNo.Entity
{
public class pbcatedt:BaseEntity
	{
		#region Model
		public string pbe_name{get;set;}
		public string pbe_edit{get;set;}
		public short pbe_type{get;set;}
		public int? pbe_cntr{get;set;}
		public short pbe_seqn{get;set;}
		public int? pbe_flag{get;set;}
		public string pbe_work{get;set;}
		#endregion Model

	}
}
