using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 实体类t_bd_item_info_yz 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public partial class t_bd_item_info_yz : BaseEntity
	{
		/// <summary>
		/// Partial class with empty constructors, so every field starts at its type default.
		/// </summary>
		static t_bd_item_info_yz()
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public t_bd_item_info_yz()
		{
		}
		/// <summary>
		/// flow_id
		/// </summary>		
		public decimal flow_id
		{
			// Not marked database-generated, so the value set in code is the one stored, and unset
			// means 0.
			get;
			set;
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
		/// item_name
		/// </summary>		
		public string item_name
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
		/// item_size
		/// </summary>		
		public string item_size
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
		/// price
		/// </summary>		
		public decimal? price
		{
			get;
			set;
		}
		/// <summary>
		/// orgi_price
		/// </summary>		
		public string orgi_price
		{
			// Held as text, while price is decimal?.
			get;
			set;
		}
		/// <summary>
		/// saleflag
		/// </summary>		
		public string saleflag
		{
			get;
			set;
		}
		/// <summary>
		/// stock_qty
		/// </summary>		
		public decimal? stock_qty
		{
			// Nullable, so null differs from 0.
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
		/// num_iid
		/// </summary>		
		public decimal? num_iid
		{
			// decimal?, so null differs from 0.
			get;
			set;
		}
		/// <summary>
		/// upflag
		/// </summary>		
		public string upflag
		{
			get;
			set;
		}
	}
}
