using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// Stocktaking line holding the counted, rechecked and book quantities together with the batch
	/// dates.
	/// </summary>
	public class t_im_check_detail : BaseSheetDetail
	{
        /// <summary>
        /// 商品编码
        /// </summary>
        public string item_no { get; set; }
		/// <summary>
		/// Count date of this line, separate from the header dates.
		/// </summary>
		public DateTime? check_date { get; set; }
		/// <summary>
		/// 进价            
		/// </summary>
		public decimal? in_price { get; set; }
		/// <summary>
		/// 零售价            
		/// </summary>
		public decimal? sale_price { get; set; }
		/// <summary>
		/// 盘点数量            
		/// </summary>
		public decimal? real_qty { get; set; }
		/// <summary>
		/// 复盘数量            
		/// </summary>
		public decimal? recheck_qty { get; set; }
		/// <summary>
		/// 备注            
		/// </summary>
		public string memo { get; set; }
		/// <summary>
		/// 货号条码            
		/// </summary>
		public string item_barcode { get; set; }
		/// <summary>
		/// 生产日期            
		/// </summary>
		public DateTime? produce_date { get; set; }
		/// <summary>
		/// 有效期            
		/// </summary>
		public DateTime? valid_date { get; set; }
		/// <summary>
		/// 库存数量            
		/// </summary>
		public decimal? stock_qty { get; set; }
	}
    
}
