using System;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_rm_vip_info 会员档案
    /// </summary>
    public class t_rm_vip_info : BaseEntity
    {
        /// <summary>
        /// 会员卡内码
        /// </summary>
        [Key]
        public string card_id { get; set; }

        /// <summary>
        /// 会员卡号
        /// </summary>
        public string card_no { get; set; }

        /// <summary>
        /// 会员等级
        /// </summary>
        public string card_type { get; set; }

        /// <summary>
        /// 会员姓名
        /// </summary>
        public string vip_name { get; set; }

        /// <summary>
        /// 手机
        /// </summary>
        public string mobile { get; set; }

        /// <summary>
        /// 生日
        /// </summary>
        public DateTime? birthday { get; set; }

        /// <summary>
        /// 生日类型（0=公历 1=农历）
        /// </summary>
        public string bth_flag { get; set; }

        /// <summary>
        /// 储值余额（加密存放）
        /// </summary>
        public string residual_amt { get; set; }

        /// <summary>
        /// 卡状态（0=正常）
        /// </summary>
        public string card_status { get; set; }

        /// <summary>
        /// 累计积分
        /// </summary>
        public decimal? acc_num { get; set; }

        /// <summary>
        /// 已扣积分
        /// </summary>
        public decimal? dec_num { get; set; }

        /// <summary>
        /// 导购员
        /// </summary>
        public string sale_id { get; set; }
    }
}
