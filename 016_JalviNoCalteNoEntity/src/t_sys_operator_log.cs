/*
 * Operator action log record. It holds a database-generated flow_id, a required oper_date, the
 * operator, computer and branch, a document number, a description and memo, and a modify type,
 * modify values and table name.
 */
using JalviNo.CalteNo.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
 

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// oper_date is a non-nullable DateTime, so an instance built without setting it carries
	/// DateTime.MinValue.
	/// </summary>
	public class t_sys_operator_log : BaseEntity
	{
        /// <summary>
        /// The Identity option marks flow_id as assigned by the database when the row is inserted,
        /// not by the caller.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        /// <summary>OPERATOR_LOG#2103-流水号#20</summary>
        [Precision(20, 0)]
        public decimal flow_id { get; set; }
		/// <summary>OPERATOR_LOG#2103-操作日期</summary>
		public DateTime oper_date { get; set; }
		/// <summary>OPERATOR_LOG#2103-操作员#21</summary>
		public string oper_id { get; set; }
		/// <summary>OPERATOR_LOG#2103-电脑名称#15</summary>
		public string computer_name { get; set; }
		/// <summary>OPERATOR_LOG#2103-单据号#21</summary>
		public string trans_no { get; set; }
		/// <summary>OPERATOR_LOG#2103-分店#93</summary>
		public string branch_no { get; set; }
		/// <summary>OPERATOR_LOG#2103-说明#255</summary>
		public string description { get; set; }
		/// <summary>OPERATOR_LOG#2103-备注#60</summary>
		public string memo { get; set; }
		/// <summary>OPERATOR_LOG#2103-修改日志类别#6</summary>
		public string modify_type { get; set; }
		/// <summary>OPERATOR_LOG#2103-修改日志内容#8000</summary>
		public string modify_values { get; set; }
		/// <summary>OPERATOR_LOG#2103-操作的表名#30</summary>
		public string table_name { get; set; }

	}
}
