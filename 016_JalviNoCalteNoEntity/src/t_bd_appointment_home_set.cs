using JalviNo.CalteNo.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 预约首页配置
    /// </summary>
    public  class t_bd_appointment_home_set : BaseEntity
    {
        /// <summary>
		/// 序号
		/// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		[Key]
		public decimal flow_id{get;set;}

		/// <summary>
		/// 门店号
		/// </summary>
		
		public string shopid{get;set;}
    }
}
