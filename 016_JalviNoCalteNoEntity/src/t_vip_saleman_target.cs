/*
 * Sales target record for a plan type, branch, time type and period. It holds total money and
 * profit targets, a salesperson id and name, a category id and name, and the modify date, modifier
 * and memo.
 */
using System;
using JalviNo.CalteNo.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// total_money and total_profit are decimal?, so an unset target reads null rather than 0.
	/// plan_time is a string, not a date.
	/// </summary>
	public class t_vip_saleman_target : BaseEntity
	{
        /// <summary>
        /// flow_id is both the Key and database-generated, so the database, not the caller, assigns
        /// it when the row is inserted.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Key]
        [Precision(16, 0)]
        /// <summary>VIP_SALEMAN_TARGET#2082-方案编号#38</summary>
        public decimal flow_id { get; set; }
		/// <summary>VIP_SALEMAN_TARGET#2082-方案类型#6</summary>
		public string plan_type { get; set; }
		/// <summary>VIP_SALEMAN_TARGET#2082-门店编号#93</summary>
		public string branch_no { get; set; }
		/// <summary>VIP_SALEMAN_TARGET#2082-门店名称#93</summary>
		public string branch_name { get; set; }
		/// <summary>VIP_SALEMAN_TARGET#2082-时间类型#6</summary>
		public string time_type { get; set; }
		/// <summary>VIP_SALEMAN_TARGET#2082-方案时间#6</summary>
		public string plan_time { get; set; }
		/// <summary>VIP_SALEMAN_TARGET#2082-总业绩#93</summary>
		public decimal? total_money { get; set; }
		/// <summary>VIP_SALEMAN_TARGET#2082-总毛利#93</summary>
		public decimal? total_profit { get; set; }
		/// <summary>VIP_SALEMAN_TARGET#2082-导购员编号#30</summary>
		public string sale_id { get; set; }
		/// <summary>VIP_SALEMAN_TARGET#2082-导购员名称#30</summary>
		public string sale_name { get; set; }
		/// <summary>VIP_SALEMAN_TARGET#2082-品类编号#40</summary>
		public string project_no { get; set; }
		/// <summary>VIP_SALEMAN_TARGET#2082-品类名称#64</summary>
		public string project_name { get; set; }
		/// <summary>VIP_SALEMAN_TARGET#2082-修改日期</summary>
		public DateTime? modify_date { get; set; }
		/// <summary>VIP_SALEMAN_TARGET#2082-操作员#22</summary>
		public string modify_id { get; set; }
		/// <summary>VIP_SALEMAN_TARGET#2082-备注#255</summary>
		public string memo { get; set; }

	}
}
