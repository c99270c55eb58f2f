using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using JalviNo.CalteNo.Common.Attributes;


namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 电访记录明细
    /// </summary>
    public class t_vip_ta_flow_detail : CommunicationDetail
    {                
        /// <summary>
        /// 工单号
        /// </summary>

        public string sheet_no { get; set; }

        /// <summary>
        /// 会员卡号
        /// </summary>

        public string card_id { get; set; }



        /// <summary>
        /// 通知时间
        /// </summary>

        public DateTime? talk_date { get; set; }

        /// <summary>
        /// 电访状态
        /// </summary>

        public string talk_status { get; set; }

        /// <summary>
        /// 电访方式
        /// </summary>

        public string talk_type { get; set; }

        /// <summary>
        /// 电访结果
        /// </summary>

        public string talk_result { get; set; }
    }
}
