/*
 * Pairs an oper_id string with a menu_id string and holds nothing else.
 */
namespace JalviNo.CalteNo.Entity
{
	public class t_sys_oper_desktop : BaseEntity
	{
		/// <summary>OPER_DESKTOP#2366-#21</summary>
		public string oper_id { get; set; }
		/// <summary>OPER_DESKTOP#2366-#12</summary>
		public string menu_id { get; set; }

	}
}
