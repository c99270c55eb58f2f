/*
 * Exception record for a plan: plan_no, an item type and number, three spare text columns and
 * three spare num columns.
 */
using JalviNo.CalteNo.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// Has the same properties as t_vip_consume_plan_detail except stop_flag, and num1 to num3 are
	/// strings here as well.
	/// </summary>
	public class t_vip_consume_plan_except : BaseEntity
	{
        /// <summary>
        /// Key and Identity mark flow_id as the primary key, whose value the database assigns when
        /// the row is inserted.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Precision(16, 0)]
        [Key]
        [Column(Order = 0)]
        /// <summary>VIP_CONSUME_PLAN_EXCEPT#2090-流水ID#38</summary>
        public decimal flow_id { get; set; }
		/// <summary>VIP_CONSUME_PLAN_EXCEPT#2090-方案编号#38</summary>
		public string plan_no { get; set; }
		/// <summary>VIP_CONSUME_PLAN_EXCEPT#2090-对象类型(1商品类型，2会员类型)#6</summary>
		public string item_type { get; set; }
		/// <summary>VIP_CONSUME_PLAN_EXCEPT#2090-商品编号#15</summary>
		public string item_no { get; set; }
		/// <summary>VIP_CONSUME_PLAN_EXCEPT#2090-备用#32</summary>
		public string other1 { get; set; }
		/// <summary>VIP_CONSUME_PLAN_EXCEPT#2090-备用#32</summary>
		public string other2 { get; set; }
		/// <summary>VIP_CONSUME_PLAN_EXCEPT#2090-备用#32</summary>
		public string other3 { get; set; }
		/// <summary>VIP_CONSUME_PLAN_EXCEPT#2090-备用#15</summary>
		public string num1 { get; set; }
		/// <summary>VIP_CONSUME_PLAN_EXCEPT#2090-备用#15</summary>
		public string num2 { get; set; }
		/// <summary>VIP_CONSUME_PLAN_EXCEPT#2090-备用#15</summary>
		public string num3 { get; set; }

	}
}
