using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// Stock check record line. m_qty is stored, not computed from c_qty and f_qty.
	/// </summary>
	public class t_im_checkrecord_detail : BaseSheetDetail
	{
		/// <summary>
		/// 商品编码            
		/// </summary>
		public string item_no { get; set; }
		/// <summary>
		/// 收银数量            
		/// </summary>
		public decimal? c_qty { get; set; }
		/// <summary>
		/// 实时库存数量            
		/// </summary>
		public decimal? f_qty { get; set; }
		/// <summary>
		/// 相差数量            
		/// </summary>
		public decimal? m_qty { get; set; }
		/// <summary>
		/// 货号条码            
		/// </summary>
		public string item_barcode { get; set; }
	}
    
}
