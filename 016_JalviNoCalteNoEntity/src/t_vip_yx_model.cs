using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{   
    /// <summary>
    /// 通知模版
    /// </summary>
    public class t_vip_yx_model:BaseEntity 
    {
        /// <summary>
        /// 模版编号
        /// </summary>
        [Key]
        public string model_no { get; set; }
        /// <summary>
        /// 模版名称
        /// </summary>
        public string model_name { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }
        /// <summary>
        /// 通知方式
        /// </summary>
         public t_vip_yx_model_talk_type talk_type { get; set; }
         /// <summary>
         /// 通知内容
         /// </summary>
         public string talk_content { get; set; }
         /// <summary>
        /// 状态
        /// </summary>
         public t_vip_yx_model_status status { get; set; }
         /// <summary>
        /// 有效期
        /// </summary>
         public int vaild_days { get; set; }
    }
}
