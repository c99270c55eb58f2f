/*
 * Row model of selectable items: codes, description, title, value, select and change flags held as
 * strings, and an optional tab_order integer.
 */
namespace JalviNo.CalteNo.Entity
{
public class cw_t_select:BaseEntity
	{
		#region Model
		public string trans_no{get;set;}
		public string db_no{get;set;}
		public string item_code{get;set;}
		public string item_desc{get;set;}
		public string select_flag{get;set;}
		public string title{get;set;}
		public string item_value{get;set;}
		public string change_flag{get;set;}
		public int? tab_order{get;set;}
		#endregion Model

	}
}
