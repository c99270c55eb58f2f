using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 实体类t_bd_item_info 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public partial class t_bd_item_info : BaseEntity
	{
		/// <summary>
		/// Partial class with empty constructors, so every field starts at its type default. price
		/// and base_price are non-nullable, so an unset value is saved as 0, not null.
		/// </summary>
		static t_bd_item_info()
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public t_bd_item_info()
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
		/// price
		/// </summary>		
		public decimal price
		{
			// Non-nullable, unlike t_bd_appitem_info.price. A null from there has to be mapped,
			// for example with price ?? 0, before assigning.
			get;
			set;
		}
		/// <summary>
		/// base_price
		/// </summary>		
		public decimal base_price
		{
			// Non-nullable as well, so an unset value is saved as 0.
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
		/// vip_price
		/// </summary>		
		public decimal? vip_price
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
		/// measure_flag
		/// </summary>		
		public string measure_flag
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
		/// sale_flag
		/// </summary>		
		public string sale_flag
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
		/// po_cycle
		/// </summary>		
		public short? po_cycle
		{
			// short?, so values run from -32768 to 32767. t_bd_appitem_info.po_cycle is int? and
			// needs a narrowing cast to fit.
			get;
			set;
		}
		/// <summary>
		/// so_cycle
		/// </summary>		
		public short? so_cycle
		{
			// Same short? range as po_cycle. t_bd_appitem_info holds it as int?.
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
		/// en_gift
		/// </summary>		
		public string en_gift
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
		/// en_dis
		/// </summary>		
		public string en_dis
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
		/// item_com
		/// </summary>		
		public string item_com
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
		/// item_sup_flag
		/// </summary>		
		public string item_sup_flag
		{
			get;
			set;
		}
		/// <summary>
		/// sup_rate
		/// </summary>		
		public decimal? sup_rate
		{
			// Named sup_rate here, while t_bd_appitem_info has sup_ly_rate instead.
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
		/// build_date
		/// </summary>		
		public DateTime? build_date
		{
			get;
			set;
		}
		/// <summary>
		/// modify_date
		/// </summary>		
		public DateTime? modify_date
		{
			// Nullable, like build_date and stop_date. Each is null when no date is recorded.
			get;
			set;
		}
		/// <summary>
		/// stop_date
		/// </summary>		
		public DateTime? stop_date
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
		/// item_rem
		/// </summary>		
		public string item_rem
		{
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
		/// dpfm_type
		/// </summary>		
		public string dpfm_type
		{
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
		/// update_date
		/// </summary>		
		public string update_date
		{
			// Held as text, while modify_date is DateTime?, so it is not read or compared as a
			// date.
			get;
			set;
		}
		/// <summary>
		/// pro_code1
		/// </summary>		
		public string pro_code1
		{
			// Nine pro_code columns exist here, while t_bd_appitem_info has only six.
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
		/// pro_code7
		/// </summary>		
		public string pro_code7
		{
			get;
			set;
		}
		/// <summary>
		/// pro_code8
		/// </summary>		
		public string pro_code8
		{
			get;
			set;
		}
		/// <summary>
		/// pro_code9
		/// </summary>		
		public string pro_code9
		{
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
		/// vip_price2
		/// </summary>		
		public decimal? vip_price2
		{
			// vip_price2 to vip_price5 exist only here. t_bd_appitem_info has vip_price alone.
			get;
			set;
		}
		/// <summary>
		/// vip_price3
		/// </summary>		
		public decimal? vip_price3
		{
			get;
			set;
		}
		/// <summary>
		/// vip_price4
		/// </summary>		
		public decimal? vip_price4
		{
			get;
			set;
		}
		/// <summary>
		/// vip_price5
		/// </summary>		
		public decimal? vip_price5
		{
			get;
			set;
		}
		/// <summary>
		/// valid_days
		/// </summary>		
		public decimal? valid_days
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
		/// picture_type
		/// </summary>		
		public string picture_type
		{
			get;
			set;
		}
		/// <summary>
		/// base_price1
		/// </summary>		
		public decimal? base_price1
		{
			// Eight numbered base_price columns exist here, against three in t_bd_appitem_info.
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
		/// base_price4
		/// </summary>		
		public decimal? base_price4
		{
			get;
			set;
		}
		/// <summary>
		/// base_price5
		/// </summary>		
		public decimal? base_price5
		{
			get;
			set;
		}
		/// <summary>
		/// base_price6
		/// </summary>		
		public decimal? base_price6
		{
			get;
			set;
		}
		/// <summary>
		/// base_price7
		/// </summary>		
		public decimal? base_price7
		{
			get;
			set;
		}
		/// <summary>
		/// base_price8
		/// </summary>		
		public decimal? base_price8
		{
			get;
			set;
		}
		/// <summary>
		/// new_oper_id
		/// </summary>		
		public string new_oper_id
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
		/// base_sn_flag
		/// </summary>		
		public string base_sn_flag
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
		/// used_days
		/// </summary>		
		public short? used_days
		{
			// short?, like not_sale_days, so values above 32767 do not fit.
			get;
			set;
		}
		/// <summary>
		/// try_flag
		/// </summary>		
		public string try_flag
		{
			get;
			set;
		}
		/// <summary>
		/// stock_type
		/// </summary>		
		public string stock_type
		{
			get;
			set;
		}
		/// <summary>
		/// not_sale_days
		/// </summary>		
		public short? not_sale_days
		{
			get;
			set;
		}
		/// <summary>
		/// package_ratio
		/// </summary>		
		public int? package_ratio
		{
			// int?, so null differs from 0.
			get;
			set;
		}
		/// <summary>
		/// item_day_clear
		/// </summary>		
		public string item_day_clear
		{
			get;
			set;
		}
		/// <summary>
		/// item_englishname
		/// </summary>		
		public string item_englishname
		{
			get;
			set;
		}
		/// <summary>
		/// net_flag
		/// </summary>		
		public string net_flag
		{
			get;
			set;
		}
	}
}
