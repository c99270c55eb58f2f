using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 实体类t_bd_item_combsplit 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public partial class t_bd_item_combsplit : BaseEntity
	{
		/// <summary>
		/// Partial class with empty constructors, so every field starts at its type default.
		/// </summary>
		static t_bd_item_combsplit()
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public t_bd_item_combsplit()
		{
		}
		/// <summary>
		/// comb_item_no
		/// </summary>		
		public string comb_item_no
		{
			// Text, like item_no.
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
		/// item_qty
		/// </summary>		
		public decimal? item_qty
		{
			// Nullable, so a null quantity differs from 0.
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
		/// relation_px
		/// </summary>		
		public string relation_px
		{
			get;
			set;
		}
	}
}
