/*
 * Plan detail record linking a plan_no to an item by item type and number. It also holds a stop
 * flag, three spare text columns and three spare num columns.
 */
using JalviNo.CalteNo.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// num1 to num3 are strings despite their names, so any numeric use needs the caller to parse
	/// them.
	/// </summary>
	public class t_vip_consume_plan_detail : BaseEntity
	{
        /// <summary>
        /// flow_id is the key and the database assigns it on insert. Column(Order = 0) gives it the
        /// first position in column order, and the summary below applies to it as well.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Precision(16, 0)]
        [Key]
        /// <summary>VIP_CONSUME_PLAN_DETAIL#2094-流水ID#38</summary>
        [Column(Order = 0)]
        public decimal flow_id { get; set; }
		/// <summary>VIP_CONSUME_PLAN_DETAIL#2094-方案编号#38</summary>
		public string plan_no { get; set; }
		/// <summary>VIP_CONSUME_PLAN_DETAIL#2094-对象类型(1商品类型，2会员类型)#6</summary>
		public string item_type { get; set; }
		/// <summary>VIP_CONSUME_PLAN_DETAIL#2094-商品编号#15</summary>
		public string item_no { get; set; }
		/// <summary>VIP_CONSUME_PLAN_DETAIL#2094-暂停标记#1</summary>
		public string stop_flag { get; set; }
		/// <summary>VIP_CONSUME_PLAN_DETAIL#2094-备用1#32</summary>
		public string other1 { get; set; }
		/// <summary>VIP_CONSUME_PLAN_DETAIL#2094-备用2#32</summary>
		public string other2 { get; set; }
		/// <summary>VIP_CONSUME_PLAN_DETAIL#2094-备用3#32</summary>
		public string other3 { get; set; }
		/// <summary>VIP_CONSUME_PLAN_DETAIL#2094-备用数值1#15</summary>
		public string num1 { get; set; }
		/// <summary>VIP_CONSUME_PLAN_DETAIL#2094-备用数值2#15</summary>
		public string num2 { get; set; }
		/// <summary>VIP_CONSUME_PLAN_DETAIL#2094-备用数值3#15</summary>
		public string num3 { get; set; }

	}
}
