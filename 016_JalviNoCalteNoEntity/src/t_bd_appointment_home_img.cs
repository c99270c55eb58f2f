using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 预约首页大图配置
    /// </summary>
    public class t_bd_appointment_home_img : BaseEntity
    {

        /// <summary>
		/// 图片编号
		/// </summary>
        [Key]
        [DatabaseGeneratedAttribute(DatabaseGeneratedOption.Identity)]
		public decimal img_no{get;set;}
		/// <summary>
		/// 父编号
		/// </summary>
		
		public decimal flow_id{get;set;}
		/// <summary>
		/// 图片链接
		/// </summary>
		
		public string img_url{get;set;}
		/// <summary>
		/// 排序
		/// </summary>
		
		public int sort_order{get;set;}
	}
}
