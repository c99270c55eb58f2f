/*
 * Print template record: a database-generated flow_id, a page_id, name and type, creator and
 * modifier ids, print and display content strings, a setting string, a default flag, and create
 * and modify dates.
 */
using System;
using JalviNo.CalteNo.Common.Attributes;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// isDefault is a string, not a bool, and page_id shares its name with
	/// t_sys_print_column_setting.
	/// </summary>
	public class t_sys_print_template : BaseEntity
	{
        /// <summary>
        /// The Identity option marks flow_id as assigned by the database on insert rather than by
        /// the caller.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        /// <summary>PRINT_TEMPLATE#3213-</summary>
        public decimal flow_id { get; set; }
		/// <summary>PRINT_TEMPLATE#3213-打印模板编号</summary>
		public string page_id { get; set; }
		/// <summary>PRINT_TEMPLATE#3213-模板名称#50</summary>
		public string temp_name { get; set; }
		/// <summary>PRINT_TEMPLATE#3213-模板分类#6</summary>
		public string temp_type { get; set; }
		/// <summary>PRINT_TEMPLATE#3213-操作员#18</summary>
		public string oper_id { get; set; }
		/// <summary>PRINT_TEMPLATE#3213-修改操作员#18</summary>
		public string modify_id { get; set; }
		/// <summary>PRINT_TEMPLATE#3213-打印模板内容</summary>
		public string temp_content_print { get; set; }
		/// <summary>PRINT_TEMPLATE#3213-展示模板内容#4000</summary>
		public string temp_content_display { get; set; }
		/// <summary>PRINT_TEMPLATE#3213-属性#2000</summary>
		public string setting { get; set; }
		/// <summary>PRINT_TEMPLATE#3213-是否默认模板#1</summary>
		public string isDefault { get; set; }
		/// <summary>PRINT_TEMPLATE#3213-建档日期</summary>
		public DateTime? create_date { get; set; }
		/// <summary>PRINT_TEMPLATE#3213-修改日期</summary>
		public DateTime? modify_date { get; set; }

	}
}
