/*
 * Holds the automatic-messaging settings as one flat object with no behaviour of its own: four
 * public DateTime fields for send windows, plus get/set properties, nearly all strings, for each
 * message switch and text. Anything never assigned reads as null for strings, 0 for ints and
 * DateTime.MinValue for the DateTime fields.
 */
using System;

namespace Model
{
    public class MessageInfoAuto
    {
        /// <summary>
        /// These four are plain fields, not properties, so anything that enumerates only
        /// properties, such as Type.GetProperties, skips them.
        /// </summary>
        public DateTime saveStartSendTiem;
        public DateTime saveEndSendTiem;

        /// <summary>
        /// The care window also exists as text in caretimestart and caretimeend, and this class
        /// does not convert between the two forms.
        /// </summary>
        public DateTime careStartSendTiem;
        public DateTime careEndSendTiem;


        /// <summary>
        /// Most switches and templates from here on are strings, so numeric choices and flags are
        /// stored and compared as text.
        /// </summary>
        public string card_little { get; set; }
        public string consumer_auto { get; set; }
        public string vip_sale_single { get; set; }
        public string consumer_jici { get; set; }
        
        public string jc_save { get; set; }
        public string qh_save { get; set; }
        public string th_save { get; set; }
        public string vip { get; set; }
        public string time_Start { get; set; }
        public string time_end { get; set; }
        public string vipbirthday_save { get; set; }
        public string vipbabybirthday { get; set; }
        public string acc_num { get; set; }
        public string remainderIntegral { get; set; }

        public string savecard_pay { get; set; }
        public string card_save { get; set; }
        public string jici_save { get; set; }

        public string vip_new { get; set; }
        public string gift_grant { get; set; }
        public string marking_send { get; set; }

        public string vip_giv3 { get; set; }
        public string fanli_save { get; set; }

        public string gift_overdate { get; set; }


        public string vip_grade { get; set; }
        public string clearmsg_save { get; set; }
        /// <summary>
        /// Kept as a string, so the send day is not range-checked here and any text, including
        /// empty, is accepted.
        /// </summary>
        public string saleSMS_sendTitem { get; set; }    //短信在几号发送

        public string vip_useday { get; set; }
        public string vip_iteminstructions { get; set; }
        public string daysum { get; set; }
        /// <summary>
        /// 自动发送微信信息时间 <>=7  9:55 自动按时间循环发送
        /// </summary>
        public int auto_time { get; set; }

        public string vip_bonus_points { get; set; }
        public string plusvip_save { get; set; }
        public string plusvip_overdate { get; set; }
        public string pkg_save { get; set; }
        public string vip_faPlan { get; set; }
        public string plus_vip { get; set; }
        public string plusvip_rebate { get; set; }

        /// <summary>
        /// 所有的退货条单，转换成小时为单位<1、2、3、4、5、6>开关
        /// </summary>
        public int allsalehh { get; set; }

        public string underlineOnlymsg { get; set; }
        /// <summary>
        /// The three listed options are stored as the strings "1", "2" and "3", and other text is
        /// not rejected here.
        /// </summary>
        public string OnlineGift { get; set; }       //<1线上消费 2线上消费+优惠券  3不赠送>

        public string onlineOnlymsg { get; set; }

        public string vipitem_advanceday { get; set; }

        public string vipoverdate { get; set; }
        public string vip_sav_overdate { get; set; }

        /// <summary>
        /// <线上 线下 线上线下>
        /// </summary>
        public int onlineorlinunder { get; set; }

        public string vipapp_confirm { get; set; }
        public string vipapp_cancel { get; set; }

        /// <summary>
        /// 开关
        /// </summary>
        public string ConsumptionAndStored_msg { get; set; }
        /// <summary>
        /// Raw text with no parsing, and careStartSendTiem and careEndSendTiem are not filled from
        /// it.
        /// </summary>
        public string caretimestart { get; set; }
        public string caretimeend { get; set; }
        /// <summary>
        /// 自动删除消息日期
        /// </summary>
        public int autoDelMsgDay { get; set; }
    }
}
