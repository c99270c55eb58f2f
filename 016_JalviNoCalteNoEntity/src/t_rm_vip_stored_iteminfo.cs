 
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;


namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 套餐明细表实体
	/// </summary>
    public class t_rm_vip_stored_iteminfo: BaseEntity
	{
		
		
		#region Model
		/// <summary>
		/// 货品编号
		/// </summary>		
		public string item_no { get; set;}
		
		/// <summary>
		/// 方案编号
		/// </summary>		
		public string server_no { get; set;}
		
		/// <summary>
		/// 充值数量
		/// </summary>		
        public decimal? real_qty { get; set; }
        /// <summary>
        /// 售价（单据价格）
        /// </summary>		
        public decimal? valid_price { get; set; }
		
		/// <summary>
		/// 营业金额
		/// </summary>		
        public decimal? sub_amt { get; set; }
        /// <summary>
        /// 备注
        /// </summary>		
        public string memo { get; set; }
        /// <summary>
        /// 条形码
        /// </summary>		
        public string item_barcode { get; set; }

		

		#endregion Model

	}
}
