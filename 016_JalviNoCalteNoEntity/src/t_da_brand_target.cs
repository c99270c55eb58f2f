using System;



namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    ///t_da_brand_target:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public class t_da_brand_target:BaseEntity
	{
			/// <summary>
		/// year 年份
		/// </summary>		
		public string year{get;set;}
		/// <summary>
		/// branch_no 门店代码
		/// </summary>		
		public string branch_no{get;set;}
		/// <summary>
		/// 品牌 item_brand
		/// </summary>		
		public string item_brand{get;set;}
		/// <summary>
		/// pre_total_amt 前期总业绩
		/// </summary>		
		public decimal? pre_total_amt{get;set;}
		/// <summary>
		/// pre_sale_amt 前期销售
		/// </summary>		
		public decimal? pre_sale_amt{get;set;}
		/// <summary>
		/// target_amt 指标金额
		/// </summary>		
		public decimal? target_amt{get;set;}
		/// <summary>
		/// target_type 指标类型
		/// </summary>		
		public string target_type{get;set;}
		/// <summary>
		/// jan_amt jan_amt
		/// </summary>		
		public decimal? jan_amt{get;set;}
		/// <summary>
		/// feb_amt feb_amt
		/// </summary>		
		public decimal? feb_amt{get;set;}
		/// <summary>
		/// mar_amt mar_amt
		/// </summary>		
		public decimal? mar_amt{get;set;}
		/// <summary>
		/// apr_amt apr_amt
		/// </summary>		
		public decimal? apr_amt{get;set;}
		/// <summary>
		/// may_amt may_amt
		/// </summary>		
		public decimal? may_amt{get;set;}
		/// <summary>
		/// jun_amt jun_amt
		/// </summary>		
		public decimal? jun_amt{get;set;}
		/// <summary>
		/// jul_amt jul_amt
		/// </summary>		
		public decimal? jul_amt{get;set;}
		/// <summary>
		/// aug_amt aug_amt
		/// </summary>		
		public decimal? aug_amt{get;set;}
		/// <summary>
		/// sep_amt sep_amt
		/// </summary>		
		public decimal? sep_amt{get;set;}
		/// <summary>
		/// oct_amt oct_amt
		/// </summary>		
		public decimal? oct_amt{get;set;}
		/// <summary>
		/// nov_amt nov_amt
		/// </summary>		
		public decimal? nov_amt{get;set;}
		/// <summary>
		/// dec_amt dec_amt
		/// </summary>		
		public decimal? dec_amt{get;set;}
		/// <summary>
		/// memo memo
		/// </summary>		
		public string memo{get;set;}
	}
	
}
