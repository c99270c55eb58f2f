using System;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 宝宝体重表
    /// </summary>
    public class t_rm_vip_baby_weight:BaseEntity
    {

        #region Model
        /// <summary>
        /// Reference weight range for a given sex and month of age.
        /// </summary>
        public t_rm_vip_baby_weight() { }

        /// <summary>
        /// 体重编码
        /// </summary>		
	    public string weight_no {get;set;}

        /// <summary>
        /// 宝宝性别
        /// </summary>		
	    public string baby_sex {get;set;}

        /// <summary>
        /// 宝宝月份
        /// </summary>		
	    public int baby_month {get;set;}

        /// <summary>
        /// 起始体重值
        /// </summary>		
	    public decimal start_weight {get;set;}

        /// <summary>
        /// 截至体重值
        /// </summary>		
	    public decimal end_weight {get;set;}

        /// <summary>
        /// 中位数
        /// </summary>		
	    public decimal middle_weight {get;set;}

        /// <summary>
        /// 创建人
        /// </summary>		
	    public string oper_id {get;set;}

        /// <summary>
        /// 创建时间
        /// </summary>		
	    public DateTime? oper_date {get;set;}
		#endregion Model

	}
}
