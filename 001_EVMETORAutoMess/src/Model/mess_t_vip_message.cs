using System;

namespace EVMETOR.AutoMess.Model
{
    /// <summary>
    /// One member message row. Amounts are nullable decimals, so "no value" and zero stay distinct.
    /// </summary>
    public class mess_t_vip_message
    {
        /// <summary>
        /// The property initialisers set send_flag to "0", oper_date to local time at construction,
        /// and change_amt to 0. Other amounts, and all other strings, start null.
        /// </summary>
        public mess_t_vip_message()
        { }
        #region Model
        /// <summary>
        /// 流水号
        /// </summary>
        public decimal flow_id { get; set; }

        /// <summary>
        /// 短信类型
        /// </summary>
        public string mess_type { get; set; }
        /// <summary>
        /// 发送标志
        /// </summary>
        public string send_flag { get; set; } = "0";

        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime? oper_date { get; set; } = DateTime.Now;

        /// <summary>
        /// 门店编号
        /// </summary>
        public string branch_no { get; set; }

        /// <summary>
        /// 会员卡号
        /// </summary>
        public string card_id { get; set; }

        /// <summary>
        /// 会员卡类型
        /// </summary>
        public string card_type { get; set; }

        /// <summary>
        /// 转入会员卡号
        /// </summary>
        public string to_card_type { get; set; }

        /// <summary>
        /// 转出卡号
        /// </summary>
        public string father_card { get; set; }

        /// <summary>
        /// 赠送积分
        /// </summary>
        public decimal? giv_acc_num { get; set; }

        /// <summary>
        /// 操作类型
        /// </summary>
        public string oper_type { get; set; }

        /// <summary>
        /// 找零金额
        /// </summary>
        public decimal? change_amt { get; set; } = 0;

        /// <summary>
        /// 储值余额
        /// </summary>
        public decimal? savelist_amt { get; set; }

        /// <summary>
        /// 单据号
        /// </summary>
        public string flow_no { get; set; }

        /// <summary>
        /// 货号
        /// </summary>
        public string item_no { get; set; }

        /// <summary>
        /// 本次积分
        /// </summary>
        public decimal? acc_num { get; set; }

        /// <summary>
        /// 成交金额
        /// </summary>
        public decimal? flow_amt { get; set; }

        /// <summary>
        /// 发送年份
        /// </summary>
        public string send_year { get; set; }

        /// <summary>
        /// 发送月日
        /// </summary>
        public string send_date { get; set; }

        /// <summary>
        /// 会员卡号前4后4用*去中间表示
        /// </summary>
        public string card_little { get; set; }

        
        /// <summary>
        /// 发送标记-微信
        /// </summary>
        public string send_flag_wx { get; set; }

        /// <summary>
        /// 微信消息内容
        /// </summary>
        public string mess { get; set; }
        #endregion Model

    }
}
