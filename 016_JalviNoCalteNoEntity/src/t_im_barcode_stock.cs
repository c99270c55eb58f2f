/*
 * Stock row per item_no, branch_no and item_barcode holding a nullable quantity with production
 * and validity dates, which Json.NET writes and reads through EvmetorDateTimeYMDConverter.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using JalviNo.CalteNo.Common;
using Newtonsoft.Json;

namespace JalviNo.CalteNo.Entity
{
	public class t_im_barcode_stock : BaseEntity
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
		/// 货号条码            
		/// </summary>
		public string item_barcode { get; set; }
		/// <summary>
		/// 库存数量            
		/// </summary>
		public decimal? stock_qty { get; set; }
		/// <summary>
		/// 有效期            
		/// </summary>
		[JsonConverter(typeof(EvmetorDateTimeYMDConverter))]
		public DateTime? valid_date { get; set; }
		/// <summary>
		/// 生产日期            
		/// </summary>
		[JsonConverter(typeof(EvmetorDateTimeYMDConverter))]
		public DateTime? produce_date { get; set; }

		/// <summary>
		/// NotMapped keeps preStock_Qty out of the database mapping, so it holds only a value set
		/// in memory and comes back null on every load.
		/// </summary>
		[NotMapped]
		public decimal? preStock_Qty { get;set; }
	}
    
}
