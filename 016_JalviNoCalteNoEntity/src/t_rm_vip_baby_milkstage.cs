using System;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 奶粉段位设定
    /// </summary>
    public class t_rm_vip_baby_milkstage : BaseEntity
    {
        #region Model
        /// <summary>
        /// Maps an age range in months to a milk formula stage.
        /// </summary>
        public t_rm_vip_baby_milkstage() { }

        /// <summary>
        /// 奶粉段设定编码
        /// </summary>		
        public string milkstage_no { get; set; }

        /// <summary>
        /// 奶粉段设定描述
        /// </summary>		
        public string milkstage_name { get; set; }

        /// <summary>
        /// 起始月份
        /// </summary>		
        public int start_month { get; set; }

        /// <summary>
        /// 截至月份
        /// </summary>		
        public int end_month { get; set; }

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
