using System;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// t_cus_info_ff
    /// </summary>
    public class t_cus_info_ff : BaseEntity
    {
        /// <summary>
        /// 会员卡号
        /// </summary>
        public string f_cus_code { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string f_cus_name { get; set; }

        /// <summary>
        /// 性别
        /// </summary>
        public string f_gender { get; set; }

        /// <summary>
        /// 会员等级
        /// </summary>
        public string f_cus_grade_rel { get; set; }

        /// <summary>
        /// 生日，格式：一月三十日
        /// </summary>
        public DateTime? f_birthday { get; set; }

        /// <summary>
        /// 手机
        /// </summary>
        public string f_phone { get; set; }

        /// <summary>
        /// 开卡日期
        /// </summary>
        public DateTime? f_createtime { get; set; }

        /// <summary>
        /// 积分
        /// </summary>
        public decimal? f_cus_integral { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? f_update_time { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public string f_state { get; set; }
    }
}
