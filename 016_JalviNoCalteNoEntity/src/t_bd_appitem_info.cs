using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 实体类t_bd_appitem_info 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public partial class t_bd_appitem_info : BaseEntity
	{
		/// <summary>
		/// Partial class with empty constructors, so every price, rate and date starts null. Most
		/// columns share names with t_bd_item_info, but several types and counts differ, as noted
		/// below.
		/// </summary>
		static t_bd_appitem_info()
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public t_bd_appitem_info()
		{
		}
		/// <summary>
		/// item_no
		/// </summary>		
		public string item_no
		{
			get;
			set;
		}
		/// <summary>
		/// item_subno
		/// </summary>		
		public string item_subno
		{
			get;
			set;
		}
		/// <summary>
		/// item_name
		/// </summary>		
		public string item_name
		{
			get;
			set;
		}
		/// <summary>
		/// item_subname
		/// </summary>		
		public string item_subname
		{
			get;
			set;
		}
		/// <summary>
		/// item_clsno
		/// </summary>		
		public string item_clsno
		{
			get;
			set;
		}
		/// <summary>
		/// item_brand
		/// </summary>		
		public string item_brand
		{
			get;
			set;
		}
		/// <summary>
		/// item_brandname
		/// </summary>		
		public string item_brandname
		{
			get;
			set;
		}
		/// <summary>
		/// unit_no
		/// </summary>		
		public string unit_no
		{
			get;
			set;
		}
		/// <summary>
		/// item_size
		/// </summary>		
		public string item_size
		{
			get;
			set;
		}
		/// <summary>
		/// product_area
		/// </summary>		
		public string product_area
		{
			get;
			set;
		}
		/// <summary>
		/// price
		/// </summary>		
		public decimal? price
		{
			// Nullable here but non-nullable in t_bd_item_info. Copying across needs
			// price.GetValueOrDefault(), which turns null into 0.
			get;
			set;
		}
		/// <summary>
		/// base_price
		/// </summary>		
		public decimal? base_price
		{
			// Same as price: nullable here and non-nullable in t_bd_item_info.
			get;
			set;
		}
		/// <summary>
		/// sale_price
		/// </summary>		
		public decimal? sale_price
		{
			get;
			set;
		}
		/// <summary>
		/// combine_sta
		/// </summary>		
		public string combine_sta
		{
			get;
			set;
		}
		/// <summary>
		/// status
		/// </summary>		
		public string status
		{
			get;
			set;
		}
		/// <summary>
		/// display_flag
		/// </summary>		
		public string display_flag
		{
			get;
			set;
		}
		/// <summary>
		/// other1
		/// </summary>		
		public string other1
		{
			get;
			set;
		}
		/// <summary>
		/// other2
		/// </summary>		
		public string other2
		{
			get;
			set;
		}
		/// <summary>
		/// other3
		/// </summary>		
		public string other3
		{
			get;
			set;
		}
		/// <summary>
		/// num1
		/// </summary>		
		public decimal? num1
		{
			get;
			set;
		}
		/// <summary>
		/// num2
		/// </summary>		
		public decimal? num2
		{
			get;
			set;
		}
		/// <summary>
		/// num3
		/// </summary>		
		public decimal? num3
		{
			get;
			set;
		}
		/// <summary>
		/// po_cycle
		/// </summary>		
		public int? po_cycle
		{
			// int? here but short? in t_bd_item_info, so copying across needs a narrowing cast.
			// Values above 32767 do not fit a short.
			get;
			set;
		}
		/// <summary>
		/// so_cycle
		/// </summary>		
		public int? so_cycle
		{
			// int? here and short? in t_bd_item_info, so the same narrowing applies.
			get;
			set;
		}
		/// <summary>
		/// automin_flag
		/// </summary>		
		public string automin_flag
		{
			get;
			set;
		}
		/// <summary>
		/// en_dis
		/// </summary>		
		public string en_dis
		{
			get;
			set;
		}
		/// <summary>
		/// direct
		/// </summary>		
		public string direct
		{
			get;
			set;
		}
		/// <summary>
		/// change_price
		/// </summary>		
		public string change_price
		{
			get;
			set;
		}
		/// <summary>
		/// purchase_tax
		/// </summary>		
		public decimal? purchase_tax
		{
			get;
			set;
		}
		/// <summary>
		/// sale_tax
		/// </summary>		
		public decimal? sale_tax
		{
			get;
			set;
		}
		/// <summary>
		/// purchase_spec
		/// </summary>		
		public decimal? purchase_spec
		{
			get;
			set;
		}
		/// <summary>
		/// shipment_spec
		/// </summary>		
		public decimal? shipment_spec
		{
			get;
			set;
		}
		/// <summary>
		/// item_supcust
		/// </summary>		
		public string item_supcust
		{
			get;
			set;
		}
		/// <summary>
		/// main_supcust
		/// </summary>		
		public string main_supcust
		{
			get;
			set;
		}
		/// <summary>
		/// lose_rate
		/// </summary>		
		public decimal? lose_rate
		{
			// Nullable, so null and 0 are different states.
			get;
			set;
		}
		/// <summary>
		/// item_sup_flag
		/// </summary>		
		public string item_sup_flag
		{
			get;
			set;
		}
		/// <summary>
		/// item_stock
		/// </summary>		
		public string item_stock
		{
			get;
			set;
		}
		/// <summary>
		/// item_counter
		/// </summary>		
		public string item_counter
		{
			get;
			set;
		}
		/// <summary>
		/// sup_ly_rate
		/// </summary>		
		public decimal? sup_ly_rate
		{
			// Named sup_ly_rate here, while t_bd_item_info carries sup_rate instead, so the two do
			// not map by name.
			get;
			set;
		}
		/// <summary>
		/// build_date
		/// </summary>		
		public DateTime? build_date
		{
			// Nullable, like modify_date below. It is null when no date is recorded.
			get;
			set;
		}
		/// <summary>
		/// modify_date
		/// </summary>		
		public DateTime? modify_date
		{
			get;
			set;
		}
		/// <summary>
		/// stop_date
		/// </summary>		
		public DateTime? stop_date
		{
			// Nullable. A missing stop date is held as null, not as a sentinel date.
			get;
			set;
		}
		/// <summary>
		/// return_rate
		/// </summary>		
		public decimal? return_rate
		{
			get;
			set;
		}
		/// <summary>
		/// abc
		/// </summary>		
		public string abc
		{
			get;
			set;
		}
		/// <summary>
		/// branch_price
		/// </summary>		
		public string branch_price
		{
			get;
			set;
		}
		/// <summary>
		/// item_rem
		/// </summary>		
		public string item_rem
		{
			get;
			set;
		}
		/// <summary>
		/// vip_price
		/// </summary>		
		public decimal? vip_price
		{
			// Only vip_price exists here, whereas t_bd_item_info also has vip_price2 to
			// vip_price5.
			get;
			set;
		}
		/// <summary>
		/// sale_min_price
		/// </summary>		
		public decimal? sale_min_price
		{
			get;
			set;
		}
		/// <summary>
		/// base_price1
		/// </summary>		
		public decimal? base_price1
		{
			// Three numbered base_price columns exist here, against eight in t_bd_item_info.
			get;
			set;
		}
		/// <summary>
		/// base_price2
		/// </summary>		
		public decimal? base_price2
		{
			get;
			set;
		}
		/// <summary>
		/// base_price3
		/// </summary>		
		public decimal? base_price3
		{
			get;
			set;
		}
		/// <summary>
		/// branch_no
		/// </summary>		
		public string branch_no
		{
			get;
			set;
		}
		/// <summary>
		/// cost_compute
		/// </summary>		
		public string cost_compute
		{
			get;
			set;
		}
		/// <summary>
		/// com_flag
		/// </summary>		
		public string com_flag
		{
			get;
			set;
		}
		/// <summary>
		/// vip_acc_flag
		/// </summary>		
		public string vip_acc_flag
		{
			get;
			set;
		}
		/// <summary>
		/// vip_acc_num
		/// </summary>		
		public decimal? vip_acc_num
		{
			get;
			set;
		}
		/// <summary>
		/// approve_flag
		/// </summary>		
		public string approve_flag
		{
			get;
			set;
		}
		/// <summary>
		/// oper_id
		/// </summary>		
		public string oper_id
		{
			get;
			set;
		}
		/// <summary>
		/// oper_date
		/// </summary>		
		public DateTime? oper_date
		{
			get;
			set;
		}
		/// <summary>
		/// pro_code1
		/// </summary>		
		public string pro_code1
		{
			// Six pro_code columns exist here, while t_bd_item_info has nine, so pro_code7 to
			// pro_code9 have no counterpart in this record.
			get;
			set;
		}
		/// <summary>
		/// pro_code2
		/// </summary>		
		public string pro_code2
		{
			get;
			set;
		}
		/// <summary>
		/// pro_code3
		/// </summary>		
		public string pro_code3
		{
			get;
			set;
		}
		/// <summary>
		/// pro_code4
		/// </summary>		
		public string pro_code4
		{
			get;
			set;
		}
		/// <summary>
		/// pro_code5
		/// </summary>		
		public string pro_code5
		{
			get;
			set;
		}
		/// <summary>
		/// pro_code6
		/// </summary>		
		public string pro_code6
		{
			get;
			set;
		}
		/// <summary>
		/// en_gift
		/// </summary>		
		public string en_gift
		{
			get;
			set;
		}
		/// <summary>
		/// app_branch_no
		/// </summary>		
		public string app_branch_no
		{
			// Text, like branch_no.
			get;
			set;
		}
		/// <summary>
		/// measure_flag
		/// </summary>		
		public string measure_flag
		{
			get;
			set;
		}
		/// <summary>
		/// base_sn_flag
		/// </summary>		
		public string base_sn_flag
		{
			get;
			set;
		}
		/// <summary>
		/// sale_flag
		/// </summary>		
		public string sale_flag
		{
			get;
			set;
		}
		/// <summary>
		/// valid_days
		/// </summary>		
		public decimal? valid_days
		{
			// decimal?, matching t_bd_item_info.valid_days, so fractional values can be stored.
			get;
			set;
		}
		/// <summary>
		/// scheme_price
		/// </summary>		
		public decimal? scheme_price
		{
			get;
			set;
		}
		/// <summary>
		/// dpfm_type
		/// </summary>		
		public string dpfm_type
		{
			get;
			set;
		}
		/// <summary>
		/// modify_oper_id
		/// </summary>		
		public string modify_oper_id
		{
			get;
			set;
		}
		/// <summary>
		/// memo
		/// </summary>		
		public string memo
		{
			get;
			set;
		}
		/// <summary>
		/// item_picture
		/// </summary>		
		public string item_picture
		{
			get;
			set;
		}
		/// <summary>
		/// stock_type
		/// </summary>		
		public string stock_type
		{
			// Held as text, as in t_bd_item_info.
			get;
			set;
		}
	}
}
