using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// Branch stock per item with moving average cost. min_qty and max_qty are non-nullable and
	/// default to 0.
	/// </summary>
	public class t_im_branch_stock : BaseEntity
	{
        /// <summary>
        /// 商品编码 
        /// </summary>
        public string item_no { get; set; }
        /// <summary>
        /// 组织编码            
        /// </summary>
        public string branch_no { get; set; }
		/// <summary>
		/// 门店库存数量Key中是这个名字            
		/// </summary>
		public decimal? stock_qty { get; set; }
		/// <summary>
		/// 路上累计数量            
		/// </summary>
		public decimal? route_qty { get; set; }
		/// <summary>
		/// 移动加权平均成本            
		/// </summary>
		public decimal? avg_cost { get; set; }
		/// <summary>
		/// 累积成本额            
		/// </summary>
		public decimal? cost_amt { get; set; }
		/// <summary>
		/// 最近一次进价            
		/// </summary>
		public decimal? last_inprice { get; set; }
		/// <summary>
		/// 最近一次基价Key中2个是这个名字            
		/// </summary>
		public decimal? last_baseprice { get; set; }
		/// <summary>
		/// 最小订货批量            
		/// </summary>
		public decimal min_qty { get; set; }
		/// <summary>
		/// 最大订货批量            
		/// </summary>
		public decimal max_qty { get; set; }
		/// <summary>
		/// 未操作单据数量总和            
		/// </summary>
		public decimal? acc_qty { get; set; }
		///   <summary>
		///  录入日期            
		///   </summary>
		public DateTime? oper_date { get; set; }
		/// <summary>
		/// Flag with no values defined here.
		/// </summary>
		public string com_flag { get; set; }
	}
    
}
