using System;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 尿布尺码设定
    /// </summary>
    public class t_rm_vip_baby_diapersize : BaseEntity
    {

        #region Model
        /// <summary>
        /// Maps a weight range to a diaper size.
        /// </summary>
        public t_rm_vip_baby_diapersize() { }

        /// <summary>
        /// 尿布尺码编码
        /// </summary>		
        public string diapersize_no { get; set; }

        /// <summary>
        /// 尿布尺码描述
        /// </summary>		
        public string diapersize_name { get; set; }

        /// <summary>
        /// 起始体重值
        /// </summary>		
        public int start_weight { get; set; }

        /// <summary>
        /// 截至体重值
        /// </summary>		
        public int end_weight { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>		
        public string oper_id { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>		
        public DateTime oper_date { get; set; }

        #endregion Model
    }
}
