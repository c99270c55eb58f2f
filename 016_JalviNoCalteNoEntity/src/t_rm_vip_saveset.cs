using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_rm_vip_saveset 储值赠送方案
    /// </summary>
    public class t_rm_vip_saveset : BaseEntity
    {
        /// <summary>
        /// 流水号
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public decimal flow_id { get; set; }

        /// <summary>
        /// 方案名称
        /// </summary>
        public string spec_name { get; set; }

        /// <summary>
        /// 赠送积分方式（空或0=固定值，其它=按储值金额倍数）
        /// </summary>
        public string acc_type { get; set; }

        /// <summary>
        /// 赠送积分
        /// </summary>
        public decimal? send_acc { get; set; }

        /// <summary>
        /// 赠送次数
        /// </summary>
        public int? send_cnt { get; set; }

        /// <summary>
        /// 赠送金额
        /// </summary>
        public decimal? send_amt { get; set; }

        /// <summary>
        /// 指定商品赠送次数
        /// </summary>
        public int? send_cnt_spec { get; set; }

        /// <summary>
        /// 指定商品赠送金额
        /// </summary>
        public decimal? send_amt_spec { get; set; }

        /// <summary>
        /// 赠送券种
        /// </summary>
        public string Send_Cert_code { get; set; }

        /// <summary>
        /// 每次赠券张数
        /// </summary>
        public int? Send_cert_perqty { get; set; }

        /// <summary>
        /// 赠券次数
        /// </summary>
        public int? Send_cert_cnt { get; set; }

        /// <summary>
        /// 赠送券包
        /// </summary>
        public string send_certbag_id { get; set; }

        /// <summary>
        /// 每次赠券包数
        /// </summary>
        public int? send_certbag_perqty { get; set; }

        /// <summary>
        /// 赠券包次数
        /// </summary>
        public int? send_certbag_cnt { get; set; }

        /// <summary>
        /// 赠送商品
        /// </summary>
        public string sendg_list { get; set; }

        /// <summary>
        /// 赠送商品有效期方式（1=按天数）
        /// </summary>
        public string sendg_timetype { get; set; }

        /// <summary>
        /// 赠送商品有效天数
        /// </summary>
        public int sendg_daynum { get; set; }

        /// <summary>
        /// 赠送商品开始日期
        /// </summary>
        public DateTime? sendg_startdate { get; set; }

        /// <summary>
        /// 赠送商品结束日期
        /// </summary>
        public DateTime? sendg_enddate { get; set; }

        /// <summary>
        /// 赠送计次服务
        /// </summary>
        public string sends_list { get; set; }

        /// <summary>
        /// 赠送PLUS会员
        /// </summary>
        public string sendp_list { get; set; }
    }
}
