/*
 * Column settings for a print template. Each holds a field name and title, hidden state, order,
 * width, content and header alignment, a formatter string and a sum flag. It also records creator,
 * modifier and their dates, with page_id matching the property name in t_sys_print_template.
 */
using System;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// The types are mixed. hidden and is_sum are strings rather than bools. orderIndex and width
	/// are int?, so null differs from 0. temp_no is a non-nullable decimal that starts at 0.
	/// </summary>
	public class t_sys_print_column_setting : BaseEntity
	{
		/// <summary>PRINT_COLUMN_SETTING#3869-序号</summary>
		public decimal temp_no { get; set; }
		/// <summary>PRINT_COLUMN_SETTING#3869-字段名#100</summary>
		public string field { get; set; }
		/// <summary>PRINT_COLUMN_SETTING#3869-字段标题#200</summary>
		public string title { get; set; }
		/// <summary>PRINT_COLUMN_SETTING#3869-操作员#18</summary>
		public string oper_id { get; set; }
		/// <summary>PRINT_COLUMN_SETTING#3869-修改操作员#18</summary>
		public string modify_id { get; set; }
		/// <summary>PRINT_COLUMN_SETTING#3869-操作日期</summary>
		public DateTime? create_date { get; set; }
		/// <summary>PRINT_COLUMN_SETTING#3869-修改日期</summary>
		public DateTime? modify_date { get; set; }
		/// <summary>PRINT_COLUMN_SETTING#3869-隐藏#5</summary>
		public string hidden { get; set; }
		/// <summary>PRINT_COLUMN_SETTING#3869-字段顺序</summary>
		public int? orderIndex { get; set; }
		/// <summary>PRINT_COLUMN_SETTING#3869-字段宽度</summary>
		public int? width { get; set; }
		/// <summary>PRINT_COLUMN_SETTING#3869-内容对齐方式#30</summary>
		public string align { get; set; }
		/// <summary>PRINT_COLUMN_SETTING#3869-标题对齐方式#30</summary>
		public string halign { get; set; }
		/// <summary>PRINT_COLUMN_SETTING#3869-格式化#2000</summary>
		public string formatter { get; set; }
		/// <summary>PRINT_COLUMN_SETTING#3869-打印模板编号</summary>
		public string page_id { get; set; }
		/// <summary>PRINT_COLUMN_SETTING#3869-是否合计</summary>
		public string is_sum { get; set; }

	}
}
