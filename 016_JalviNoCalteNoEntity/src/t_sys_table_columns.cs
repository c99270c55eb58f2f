/*
 * Column layout per menu, table and operator. It holds a column code, order, format, text, width
 * and visibility, a print title with its font size, and a deleted-column text.
 */
namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// col_order, col_width and col_visible are strings, so sorting by col_order is textual unless
	/// converted; for example "10" sorts before "9". pagesize_title is the only int?.
	/// </summary>
	public class t_sys_table_columns : BaseEntity
	{
		/// <summary>菜单编号</summary>
		public string menu_id { get; set; }
		/// <summary>表名</summary>
		public short table_id { get; set; }
		/// <summary>操作员</summary>
		public string oper_id { get; set; }
		/// <summary>编号</summary>
		public string col_code { get; set; }
		/// <summary>列顺序</summary>
		public string col_order { get; set; }
		/// <summary>保留</summary>
		public string col_format { get; set; }
		/// <summary>保留</summary>
		public string col_txt { get; set; }
		/// <summary>保留</summary>
		public string col_width { get; set; }
		/// <summary>保留</summary>
		public string col_visible { get; set; }
		/// <summary>打印时标题</summary>
		public string print_title { get; set; }
		/// <summary>打印时标题字体大小</summary>
		public int? pagesize_title { get; set; }
		/// <summary>删除字段</summary>
		public string delcol_txt { get; set; }

	}
}
