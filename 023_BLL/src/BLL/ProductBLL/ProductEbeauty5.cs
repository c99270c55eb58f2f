/*
 * Handles timed member-messaging jobs for one product. Most overrides read a '/'-separated setting
 * from MessageAutoModel and act only when its first field is "1"; the decision-maker report
 * instead stops only on "0". Most handlers pass the parsed fields and MessageAgentModel.userEnd to
 * sendMgService. The rebate, upgrade, pending-flow and decision-maker handlers instead pull rows
 * through DataBll, send by sendMessage.SendMessageByJxt or an HTTP gateway, and then write send
 * marks and logs. ProductModel.SendType and OnlySendWx choose between sending and record-only
 * paths, and caught failures are logged through ErrorLog and mostly set the shared IsStart flag.
 */
using Model;
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using WxMessageSend.DALFactory;
using WxMessageSend.IDAL;
using WxMessageSend.DAL;
using WxMessageSend.BLL.Comm;
using WxMessageSend.Model;
using JalviNo.eShop.CloudVipService;
using System.IO;
using System.Net;
using System.Web;
using WxMessageSend.BLL.Service;

namespace BLL.ProductBLL
{
    /// <summary>
    /// 卡易美发
    /// </summary>
    public class ProductEbeauty5 : SendMessingBase
    {
        /// <summary>
        /// Takes the product settings; the same object goes to the base constructor and is kept in
        /// ProductModel.
        /// </summary>
        public ProductEbeauty5(Model.ProductDataInfo p)
            : base(p)
        {
            // ProductModel's SendType and OnlySendWx are read on each tick by the rebate, upgrade,
            // new-card, gift-exchange, pending-flow and decision-maker handlers, so it must be set
            // before any of them runs.
            this.ProductModel = p;
        }

        #region 会员相关

        /// <summary>
        /// 会员（储值卡金额低于）发送方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_CardLowerAmountSend(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Two base-class gates run before the try: when either returns false the tick ends
            // with nothing sent and nothing logged, and an exception thrown by them is not caught
            // in this method.
            if (!GetMessageInfo())
                return;

            if (!isSendTime())
                return;

            try
            {
                DataTable dt = new DataTable();
                string strX = MessageAutoModel.card_little;
                // card_little is read as flag/shiduan/text; for example "1/30/Your balance is low"
                // gives str[0] "1", shiduan 30 and the message text. An enabled setting with fewer
                // than three parts makes str[1] or str[2] throw, which lands in the catch below.
                string[] str = strX.Split('/');
                //是否开启
                if (str[0].ToString().Equals("1"))
                {
                    // Convert.ToInt32 throws on a non-numeric second field such as "abc", and on
                    // an empty one as well, so such settings end in the catch rather than sending
                    // with a default value.
                    int shiduan = Convert.ToInt32(str[1]);
                    string message = str[2].ToString();

                    //新会员（储值卡金额低于）发送方法
                    sendMgService.VipStoredCardAmtLowerSendMessage(1, shiduan, message, MessageAgentModel.userEnd, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                // ex.ToString() keeps the stack trace in the error log; several handlers below log
                // only ex.Message.
                ErrorLog.WriteErrorLog("发送【会员储值卡金额低于】短信报错：" + ex.ToString());
                // IsStart is set to true after a caught failure; the same field is handed by ref
                // to the sendMgService calls, so the service can change it during a send as well.
                IsStart = true;
            }
        }

        /// <summary>
        /// 会员消费发送方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_CheckConsumptionSend(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // With no MessageAgentModel loaded the tick returns silently; every send call
                // below reads MessageAgentModel.userEnd as its signature argument.
                if (MessageAgentModel == null)
                    return;

                DataTable dt = new DataTable();
                string conSumXY = MessageAutoModel.consumer_auto;
                string[] str = conSumXY.Split('/');
                // isSinglesum is true only for the exact string "1"; any other value, including
                // empty or null, gives false without an exception.
                bool isSinglesum = MessageAutoModel.vip_sale_single == "1" ? true : false;
                //是否开启
                if (str[0].ToString().Equals("1"))
                {
                    // consumer_auto follows flag/shiduan/text, so "1/100/text" gives shiduan 100.
                    // The saveStartSendTiem..saveEndSendTiem window and allsalehh are passed to
                    // the service unchanged.
                    int shiduan = Convert.ToInt32(str[1]);
                    string message = str[2].ToString();

                    //新发送方法
                    sendMgService.VipConsumeAmtAboveSendMessage(1, shiduan, message, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, isSinglesum, MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员消费X元以上】短信报错：" + ex.Message);
                IsStart = true;
            }
        }

        /// <summary>
        /// 会员计次消费发送方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_GountConsumptionSend(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                    return;

                DataTable dt = new DataTable();
                string counSum = MessageAutoModel.consumer_jici;
                // consumer_jici uses the same three-part flag/shiduan/text layout as
                // consumer_auto; the call below differs from the consumption one only by having no
                // single-sale flag.
                string[] str = counSum.Split('/');
                //是否开启
                if (str[0].ToString().Equals("1"))
                {
                    int shiduan = Convert.ToInt32(str[1]);
                    string message = str[2].ToString();

                    //新发送方法
                    sendMgService.VipTimeConsumeNumAboveSendMessage(1, shiduan, message, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员计次消费X次以上】短信报错：" + ex.Message);
                IsStart = true;
            }
        }

        /// <summary>
        /// 会员寄存发送方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_DepositSend(object sender, System.Timers.ElapsedEventArgs e)
        {
            // This handler has no try block, so an exception from the split, the indexing or the
            // service call leaves the method and IsStart is not set.
            if (MessageAgentModel == null)
                return;

            DataTable dt = new DataTable();
            string custom = MessageAutoModel.jc_save;
            // jc_save has only two parts, flag/text, so "1/Your deposit is stored" sends that
            // text; an enabled lone "1" throws on str[1].
            string[] str = custom.Split('/');
            //是否开启
            if (str[0].ToString().Equals("1"))
            {
                string message = str[1].ToString();

                //新发送方法
                sendMgService.VipDepositSendMessage(1, message, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
            }
        }


        /// <summary>
        /// 会员提货发送方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_PickGoodsSend(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Like the deposit handler, this one has no try block, so failures escape and IsStart
            // stays unchanged here.
            if (MessageAgentModel == null)
                return;

            DataTable dt = new DataTable();
            string pick = MessageAutoModel.qh_save;
            // qh_save uses the two-part flag/text layout.
            string[] str = pick.Split('/');
            //是否开启
            if (str[0].ToString().Equals("1"))
            {
                string message = str[1].ToString();

                //新发送方法
                sendMgService.VipPickupSendMessage(1, message, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
            }
        }

        /// <summary>
        /// 会员退货发送方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_RenturnGoodsSend(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (MessageAgentModel == null)
                return;

            DataTable dt = new DataTable();
            string sendSetX = MessageAutoModel.th_save;
            // th_save uses the two-part flag/text layout; the handler otherwise mirrors the
            // deposit and pickup ones, including the lack of a try block.
            string[] str = sendSetX.Split('/');
            //是否开启
            if (str[0].ToString().Equals("1"))
            {
                string message = str[1].ToString();

                //新发送方法
                sendMgService.VipReturnGoodsSendMessage(1, message, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
            }
        }


        #region 会员生日前X天发送方法
        /// <summary>
        /// 会员生日前X天发送方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_BirthdaySend(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                    return;

                string vipbirthday = MessageAutoModel.vip;
                // vip is read as flag/qian/text; for "1/7/Happy birthday" qian is 7 and the text
                // is str[2]. The care window caretimestart..caretimeend is passed on as strings
                // without being parsed here.
                string[] str = vipbirthday.Split('/');
                //是否开启
                if (str[0].ToString().Equals("1"))
                {
                    int qian = Convert.ToInt32(str[1]);
                    string begintime = MessageAutoModel.caretimestart;
                    string endtime = MessageAutoModel.caretimeend;
                    // saveobj comes from vipbirthday_save and is handed to the service untouched.
                    string saveobj = MessageAutoModel.vipbirthday_save;
                    string content = str[2].ToString();

                    //新发送方法
                    sendMgService.VipBirthdayFrontDaySendMessage(1, qian, begintime, endtime, saveobj, content, MessageAgentModel.userEnd, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员生日前X天】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }
        #endregion 会员生日前X天发送方法

        #region 宝宝生日前X天发送方法
        /// <summary>
        /// 宝宝生日前X天发送方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_BabyBirthdaySend(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                    return;

                string sendBabySet = MessageAutoModel.vipbabybirthday;
                // vipbabybirthday uses the same flag/qian/text layout as the member birthday
                // setting.
                string[] str = sendBabySet.Split('/');
                //是否开启
                if (str[0].ToString().Equals("1"))
                {
                    int qian = Convert.ToInt32(str[1]);
                    string begintime = MessageAutoModel.caretimestart;
                    string endtime = MessageAutoModel.caretimeend;
                    // Reads the same vipbirthday_save value as the member birthday handler, so
                    // changing that setting affects both sends.
                    string saveobj = MessageAutoModel.vipbirthday_save;
                    string content = str[2].ToString();

                    //新发送方法
                    sendMgService.BabyBirthdayFrontDaySendMessage(1, qian, begintime, endtime, saveobj, content, MessageAgentModel.userEnd, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【宝宝生日前X天】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }
        #endregion 宝宝生日前X天发送方法

        /// <summary>
        /// 会员积分满X分发送方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_CumulativeIntegralSend(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                    return;

                DataTable dt = new DataTable();
                string accNum = MessageAutoModel.acc_num;
                string[] str = accNum.Split('/');
                string begintime = MessageAutoModel.caretimestart;
                string endtime = MessageAutoModel.caretimeend;
                // If caretimestart holds only a time of day, Convert.ToDateTime places it on
                // today's date. A value it cannot parse throws here, before the enabled flag is
                // even checked, and lands in the catch.
                DateTime begintimeTime = Convert.ToDateTime(begintime);
                DateTime endtimeTime = Convert.ToDateTime(endtime);
                DateTime NowTime = DateTime.Now;
                // Ends the tick unless begin < now < end, with both bounds excluded. With 08:00
                // and 21:00, a tick at 07:59 or exactly at 21:00 returns, while one at 12:00
                // continues. A window whose end is earlier than its start never lets a tick
                // through.
                if (!(DateTime.Compare(begintimeTime, NowTime) < 0 && DateTime.Compare(endtimeTime, NowTime) > 0))
                {
                    return;
                }
                //是否开启
                if (str[0].ToString().Equals("1"))
                {
                    // acc_num is flag/jifen/text; "1/500/text" gives jifen 500 for the service.
                    int jifen = Convert.ToInt32(str[1]);
                    string content = str[2].ToString();

                    //新发送方法
                    sendMgService.VipAccFullSendMessage(1, jifen, content, MessageAgentModel.userEnd, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员积分满X分】短信报错：" + ex.Message);
                IsStart = true;
            }
        }

        /// <summary>
        /// 会员剩余积分发送方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_SurplusIntegralSend(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                    return;

                DataTable dt = new DataTable();
                string intergralX = MessageAutoModel.remainderIntegral;
                // remainderIntegral is flag/jifens/text. Unlike the full-points handler, the care
                // window is not checked here but passed to the service as strings.
                string[] str = intergralX.Split('/');

                //是否开启
                if (str[0].Equals("1"))
                {
                    int jifens = Convert.ToInt32(str[1]);
                    string content = str[2].ToString();

                    //新发送方法
                    sendMgService.VipResidualAccEqualsSendMessage(1, jifens, content, MessageAgentModel.userEnd, MessageAutoModel.caretimestart, MessageAutoModel.caretimeend, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员剩余积分满X分】短信报错：" + ex.Message);
                IsStart = true;
            }
        }

        /// <summary>
        /// 储值卡消费发送方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_CardConsumptionSend(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                    return;

                DataTable dt = new DataTable();
                string setparm = MessageAutoModel.savecard_pay;
                // savecard_pay is flag/text; only its enabled flag decides whether anything is
                // sent.
                string[] str = setparm.Split('/');
                //是否开启
                if (str[0].ToString().Equals("1"))
                {
                    string sendConumSet = MessageAutoModel.consumer_auto;
                    // The threshold comes from consumer_auto, the consumption handler's setting,
                    // not from savecard_pay. shiduan stays -1 when consumer_auto has no second
                    // field, becomes 0 when that field is not a number, and is the parsed value
                    // otherwise. So "1" gives -1, "1/abc/x" gives 0 and "1/50.5/x" gives 50.5.
                    string[] settings = sendConumSet.Split('/');
                    double shiduan = -1;
                    if (settings.Length>1)
                    {
                        double setdatatemp = 0;
                        bool isnumber = Double.TryParse(settings[1], out setdatatemp);
                        if (isnumber)
                        {
                            shiduan = Convert.ToDouble(settings[1]);
                        }
                        else
                        {
                            shiduan = 0;
                        }
                    }
                    // The message text is str[1] of savecard_pay; ConsumptionAndStored_msg is
                    // passed beside it without being read here.
                    string message = str[1].ToString();

                    //发送新的
                    sendMgService.StoredCardConsumeSendMessage(1, message, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, MessageAgentModel.userEnd, MessageAutoModel.allsalehh, MessageAutoModel.ConsumptionAndStored_msg, shiduan, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【储值卡消费】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }
        /// <summary>
        /// 储值卡充值发送方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_RechargeSend(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                    return;

                string svave = MessageAutoModel.card_save;
                // card_save is flag/text; a missing text part throws into the catch.
                string[] str = svave.Split('/');

                //是否开启
                if (str[0].ToString().Equals("1"))
                {
                    string message = str[1].ToString();

                    //发送新的
                    sendMgService.StoredCardRechargeSendMessage(1, message, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【储值卡充值】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }

        /// <summary>
        /// 计次充值发送方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_CountRechargeSend(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                    return;

                DataTable dt = new DataTable();
                string count = MessageAutoModel.jici_save;
                // jici_save is flag/text, read the same way as card_save.
                string[] str = count.Split('/');

                //是否开启
                if (str[0].ToString().Equals("1"))
                {
                    string message = str[1].ToString();

                    //发送新的
                    sendMgService.VipConsumeRechargeSendMessage(1, message, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【计次充值】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }

        #region 会员新发卡
        /// <summary>
        /// 会员新发卡
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_NewEstablish(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                    return;

                DataTable dt = new DataTable();
                string vipNew = MessageAutoModel.vip_new;
                // vip_new is flag/text; sending is skipped when ProductModel.SendType is "1", even
                // with the flag on.
                string[] str = vipNew.Split('/');

                //是否开启
                if (str[0].ToString().Equals("1") && ProductModel.SendType != "1")
                {
                    //发送新的
                    string msgModel = str[1].ToString();
                    // The care times are joined to today's date text, so with caretimestart
                    // "08:00" and caretimeend "20:00" the service receives 08:00 and 20:00 today.
                    // A care time that is not a time, or that already contains a date, makes
                    // Convert.ToDateTime throw into the catch.
                    string nowDate = System.DateTime.Now.ToString("yyyy-MM-dd");
                    DateTime beginTime = System.Convert.ToDateTime(nowDate + " " + MessageAutoModel.caretimestart);
                    DateTime endTime = System.Convert.ToDateTime(nowDate + " " + MessageAutoModel.caretimeend);
                    sendMgService.VipNewHairpinSendMessage(1, msgModel, beginTime, endTime, MessageAgentModel.userEnd, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员新发卡】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }
        #endregion 会员新发卡

        /// <summary>
        /// 优惠券发送方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_CouponSend(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                    return;

                string gift = MessageAutoModel.gift_grant;
                string[] str = gift.Split('/');
                // gift_grant is flag/text with an optional third part. onlink defaults to "0", so
                // "1/text" passes "0" and "1/text/1" passes "1"; onlineorlinunder is passed beside
                // it unchanged.
                string onlink = "0";
                if (str.Length>=3)
                {
                    onlink = str[2].ToString();
                }

                //是否开启
                if (str[0].ToString().Equals("1"))
                {
                    string message = str[1].ToString();

                    //发送新的
                    sendMgService.GiftCouponSendMessage(1, message, MessageAgentModel.userEnd, MessageAutoModel.onlineorlinunder, onlink, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【优惠券发送】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }

        /// <summary>
        /// 标记赠送金额
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_MarkingGivemoney(object sender, System.Timers.ElapsedEventArgs e)
        {
            // No try block: any exception, including one from a marking_send with too few parts,
            // leaves the method without logging or setting IsStart.
            if (MessageAgentModel == null)
                return;

            DataTable dt = new DataTable();
            string vip = MessageAutoModel.marking_send;
            string[] str = vip.Split('/');
            //是否开启
            if (str[0].ToString().Equals("1"))
            {
                string message = str[1].ToString();

                // This service call takes no IsStart reference, and the window bounds go over as
                // DateTime.ToString() text, whose format follows the current culture.
                sendMgService.vip_MarkingGivemoney(MessageAutoModel.saveStartSendTiem.ToString(), MessageAutoModel.saveEndSendTiem.ToString(), message, MessageAutoModel.allsalehh, MessageAgentModel.userEnd);
            }
        }

        /// <summary>
        /// 赠送礼品兑换发送
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_GiftExchangeSend(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                    return;

                DataTable dt = new DataTable();
                string gift = MessageAutoModel.vip_giv3;
                // vip_giv3 is flag/text; as with new-card sends, SendType "1" suppresses the call.
                string[] str = gift.Split('/');

                //是否开启
                if (str[0].ToString().Equals("1") && ProductModel.SendType != "1")
                {
                    //发送新的
                    string message = str[1].ToString();
                    sendMgService.GiftBlankingSendMessage(1, message, MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员积分冲减】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }

        #region 会员返利自动发送方法
        /// <summary>
        /// 会员返利自动发送方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_RevaluationRebateSend(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                    return;

                DataTable dt = new DataTable();
                string fanli = MessageAutoModel.fanli_save;
                // fanli_save is flag/template; str[1] is the template that DataBll.SetParamtes
                // fills for each row.
                string[] str = fanli.Split('/');

                //是否开启
                if (str[0].ToString().Equals("1") && ProductModel.SendType != "1")
                {
                    // Rows come from the save window and allsalehh and supply mobile, flow_no,
                    // card_id, mess, oper_date, flow_id and vip_name. A missing column read before
                    // the inner try ends the whole tick in the outer catch.
                    dt = DataBll.GetObjpoAllListfanli(MessageAutoModel.saveStartSendTiem.ToString(), MessageAutoModel.saveEndSendTiem.ToString(), MessageAutoModel.allsalehh);
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string phone = dt.Rows[i]["mobile"].ToString();
                        // Rows with a blank or whitespace-only mobile are skipped without any
                        // status change.
                        if (phone.Trim() == "")
                        {
                            continue;
                        }
                        else
                        {
                            string flow = dt.Rows[i]["flow_no"].ToString();
                            string card_id = dt.Rows[i]["card_id"].ToString();
                            string setparm = dt.Rows[i]["mess"].ToString();
                            // The template is filled with the row's phone, flow_no and card_id; an
                            // empty result means there is no text, and the row is skipped without
                            // being marked.
                            string message = DataBll.SetParamtes(str[1].ToString(), phone, flow, card_id, 0, "", "");
                            if (string.IsNullOrEmpty(message))
                            {
                                continue;
                            }

                            //判断时间的准确性
                            DateTime logdate = System.Convert.ToDateTime(dt.Rows[i]["oper_date"]);
                            // oper_date must convert to DateTime, or the outer catch ends the
                            // tick. GetfanliGrantFromMess then gets card_id, flow_no, that time
                            // and the row's mess value, and a false result skips the row before
                            // any send.
                            if (!DataBll.GetfanliGrantFromMess(card_id, flow, logdate, setparm))
                            {
                                continue;
                            }

                            try
                            {
                                // The SMS block is skipped only when OnlySendWx is true, SendType
                                // is "2" and the card has an OpenID. Because the || chain stops at
                                // the first true term, IsOpenID is queried only in that case; for
                                // example, OnlySendWx false enters the block without calling it.
                                if (!ProductModel.OnlySendWx || !(ProductModel.SendType == "2") || !DataBll.IsOpenID(card_id))
                                {
                                    // SendType "0" and "2" send by SMS here; other values fall
                                    // through to the next branch.
                                    if (ProductModel.SendType == "0" || ProductModel.SendType == "2")
                                    {
                                        string returnMes = string.Empty;
                                        if (sendMessage.SendMessageByJxt(message, phone, out returnMes))
                                        {
                                            // On a successful send the row is marked through
                                            // UpdateStatus1 with the final text, then a log entry
                                            // is written with the signature appended to that text.
                                            DataBll.UpdateStatus1(dt.Rows[i]["card_id"].ToString(), dt.Rows[i]["flow_id"].ToString(), message);
                                            DataBll.InsertLog((message + MessageAgentModel.userEnd).ToString(), phone, "会员返利自动发送", dt.Rows[i]["vip_name"].ToString(), dt.Rows[i]["card_id"].ToString());
                                        }
                                        else
                                        {

                                            ErrorLog.WriteErrorLog("发送【会员返利】短信给运营商时报错：" + returnMes);
                                            // For SendType "0" a failed send leaves the row
                                            // unmarked and logs the gateway's return text; for "2"
                                            // the mark after this block still runs.
                                            IsStart = true;
                                        }
                                    }
                                    else if (ProductModel.SendType == "1" && ProductModel.OnlySendWx)
                                    {
                                        DataBll.UpdateStatus1(dt.Rows[i]["card_id"].ToString(), dt.Rows[i]["flow_id"].ToString(), message);
                                    }
                                }
                                // Runs after the SMS block for SendType "1" or "2". With "2" the
                                // row is marked whether the SMS returned success or failure or was
                                // skipped for a card with an OpenID.
                                if (ProductModel.SendType == "1" || ProductModel.SendType == "2")
                                {
                                    DataBll.UpdateStatus1(dt.Rows[i]["card_id"].ToString(), dt.Rows[i]["flow_id"].ToString(), message);
                                }
                            }
                            catch (Exception ex)
                            {
                                ErrorLog.WriteErrorLog("发送【会员返利】短信给运营商时报错：" + ex.Message);
                                IsStart = true;
                                // An exception for one row is logged and the loop moves on to the
                                // next row; earlier rows keep the marks already written.
                                continue;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员返利】短信报错：" + ex.Message);
                IsStart = true;
            }
        }
        #endregion 会员返利自动发送方法

        /// <summary>
        /// 会员礼券还有N天到期，自动发送短信提醒
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_VoucherDaySend(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                    return;

                DataTable dt = new DataTable();
                string gift = MessageAutoModel.gift_overdate;
                string[] str = gift.Split('/');
                //是否开启
                if (str[0].ToString().Equals("1"))
                {
                    // gift_overdate is flag/shiduan/text. An empty second field gives 0, so
                    // "1//text" sends with shiduan 0, while a non-numeric one throws into the
                    // catch.
                    int shiduan = string.IsNullOrEmpty(str[1]) ? 0 : Convert.ToInt32(str[1]);

                    // No IsStart reference is passed here, so this method only learns of a service
                    // failure if it throws.
                    sendMgService.vip_VoucherDaySend(MessageAutoModel.caretimestart, MessageAutoModel.caretimeend, str[2], shiduan, MessageAgentModel.userEnd);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员礼券还有N天到期，自动发送短信提醒】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }

        #region 会员升级
        /// <summary>
        /// 会员升级
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_UpgradeSend(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                    return;

                DataTable dt = new DataTable();
                string vup = MessageAutoModel.vip_grade;
                string[] str = vup.Split('/');
                string begintime = MessageAutoModel.caretimestart;
                string endtime = MessageAutoModel.caretimeend;
                DateTime begintimeTime = Convert.ToDateTime(begintime);
                DateTime endtimeTime = Convert.ToDateTime(endtime);
                DateTime NowTime = DateTime.Now;
                // The upgrade handler checks the care window before the enabled flag, using the
                // same strict begin < now < end test as the full-points handler.
                if (!(DateTime.Compare(begintimeTime, NowTime) < 0 && DateTime.Compare(endtimeTime, NowTime) > 0))
                {
                    return;
                }

                //是否开启
                if (str[0].ToString().Equals("1"))
                {
                    // Candidate rows come from the save window and allsalehh; the columns used are
                    // mobile, flow_id, card_id, oper_date, branch_no and vip_name.
                    dt = DataBll.GetVipUpgradeList(MessageAutoModel.saveStartSendTiem.ToString(), MessageAutoModel.saveEndSendTiem.ToString(), MessageAutoModel.allsalehh);
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string phone = dt.Rows[i]["mobile"].ToString();
                        string flow = dt.Rows[i]["flow_id"].ToString();
                        // A blank mobile skips the row. flow_id, read just before this test, is
                        // later the id passed with "t_rm_vipupgrade_record" to
                        // Putmess_t_sys_breakpoint.
                        if (phone.Trim() == "")
                        {
                            continue;
                        }
                        else
                        {
                            string card_id = dt.Rows[i]["card_id"].ToString();

                            //获取信息
                            string message = DataBll.SetParamtes(str[1].ToString(), phone, "", card_id, 0, "", "");
                            // Unlike the rebate handler, no flow number is given to SetParamtes,
                            // only phone and card_id; an empty filled text skips the row.
                            if (string.IsNullOrEmpty(message))
                            {
                                continue;
                            }

                            DateTime logdate = System.Convert.ToDateTime(dt.Rows[i]["oper_date"]);
                            // A false result from GetVipUpgradeGrantFromMess for this card and
                            // oper_date skips the row before any send or record.
                            if (!DataBll.GetVipUpgradeGrantFromMess(card_id, logdate))
                            {
                                continue;
                            }



                            try
                            {
                                string returnMes = string.Empty;
                                // SendType "0" sends by SMS only, "2" decides per card from its
                                // OpenID and OnlySendWx, and "1" only records; any other value
                                // does nothing for the row.
                                if (ProductModel.SendType == "0")
                                {
                                    if (sendMessage.SendMessageByJxt(message, phone, out returnMes))
                                    {
                                        // After a successful send the upgrade record is inserted
                                        // first, then the flow id goes through
                                        // Putmess_t_sys_breakpoint, then the send log; in this
                                        // branch the record uses GlobalVar.Send_flag_wx as its
                                        // flag.
                                        DataBll.InsertNewVipUpgrade(dt.Rows[i]["card_id"].ToString(), dt.Rows[i]["branch_no"].ToString(), logdate, GlobalVar.Send_flag_wx, message);
                                        //成功后把短信id粗线入库
                                        DataBll.Putmess_t_sys_breakpoint("t_rm_vipupgrade_record", flow, "会员升级", "0");
                                        DataBll.InsertLog((message + MessageAgentModel.userEnd).ToString(), phone, "会员升级自动发送", dt.Rows[i]["vip_name"].ToString(), dt.Rows[i]["card_id"].ToString());
                                    }
                                    else
                                    {
                                        //失败后再次发送短信
                                        bool result = false;
                                        // The retry runs only when ErrorTimerCanllbak is set;
                                        // without it result stays false and the failure is just
                                        // logged below.
                                        if (this.ErrorTimerCanllbak != null)
                                        {
                                            // The callback receives the report text with
                                            // "_myTimer" and "Stop" before the retries and with
                                            // "Start" after them, so the two calls bracket the
                                            // retry loop.
                                            this.ErrorTimerCanllbak.GetMessing("短信发送失败:失败短信为t_rm_vipupgrade_record表中" + flow + "的项,开始重新发送", "_myTimer", "Stop");
                                            // Up to three more attempts, stopping at the first
                                            // success. If the first retry fails and the second
                                            // succeeds, j ends at 1 and result is true; with the
                                            // original attempt that makes at most four sends for
                                            // one row.
                                            for (int j = 0; !result && j < 3; j++)
                                                result = sendMessage.SendMessageByJxt(message, phone, out returnMes);

                                            string aa;
                                            if (result)
                                            {
                                                aa = "成功";
                                            }
                                            else
                                            {
                                                aa = "失败";
                                            }
                                            // aa is "成功" or "失败" depending on result, and it
                                            // appears twice in the report text.
                                            this.ErrorTimerCanllbak.GetMessing("重新发送短信" + aa + ":" + aa + "短信为t_rm_vipupgrade_record表中" + flow + "的项", "_myTimer", "Start");
                                        }

                                        if (!result)
                                        {
                                            ErrorLog.WriteErrorLog("发送【会员升级】短信给运营商时报错：" + returnMes);
                                        }
                                        else
                                        {
                                            // A retry success records the upgrade and writes the
                                            // breakpoint, the same two writes as a first-try
                                            // success.
                                            DataBll.InsertNewVipUpgrade(dt.Rows[i]["card_id"].ToString(), dt.Rows[i]["branch_no"].ToString(), logdate, GlobalVar.Send_flag_wx, message);
                                            //成功后把短信id粗线入库
                                            DataBll.Putmess_t_sys_breakpoint("t_rm_vipupgrade_record", flow, "会员升级", "0");
                                        }
                                    }
                                }
                                else if (ProductModel.SendType == "2")//二真合一 微信发送优先
                                {
                                    // sendFlag is "0" when the card has an OpenID and "2" when it
                                    // does not; in this branch that value, not
                                    // GlobalVar.Send_flag_wx, goes into the upgrade record.
                                    bool hasOpenID = DataBll.IsOpenID(card_id);
                                    string sendFlag = "0";
                                    if (!hasOpenID)
                                    {
                                        sendFlag = "2";
                                    }
                                    // SMS is sent unless OnlySendWx is on and the card has an
                                    // OpenID; for example, OnlySendWx false with an OpenID still
                                    // sends SMS and records flag "0".
                                    if (!ProductModel.OnlySendWx || !hasOpenID)
                                    {
                                        if (sendMessage.SendMessageByJxt(message, phone, out returnMes))
                                        {
                                            DataBll.InsertNewVipUpgrade(dt.Rows[i]["card_id"].ToString(), dt.Rows[i]["branch_no"].ToString(), logdate, sendFlag, message);

                                            //成功后把短信id粗线入库
                                            DataBll.Putmess_t_sys_breakpoint("t_rm_vipupgrade_record", flow, "会员升级", "0");

                                            DataBll.InsertLog((message + MessageAgentModel.userEnd).ToString(), phone, "会员升级自动发送", dt.Rows[i]["vip_name"].ToString(), dt.Rows[i]["card_id"].ToString());
                                        }
                                        else
                                        {
                                            //失败后再次发送短信
                                            bool result = false;
                                            if (this.ErrorTimerCanllbak != null)
                                            {
                                                this.ErrorTimerCanllbak.GetMessing("短信发送失败:失败短信为t_rm_vipupgrade_record表中" + flow + "的项,开始重新发送", "_myTimer", "Stop");
                                                for (int j = 0; !result && j < 3; j++)
                                                    result = sendMessage.SendMessageByJxt(message, phone, out returnMes);

                                                string aa;
                                                if (result)
                                                {
                                                    aa = "成功";
                                                }
                                                else
                                                {
                                                    aa = "失败";
                                                }
                                                this.ErrorTimerCanllbak.GetMessing("重新发送短信" + aa + ":" + aa + "短信为t_rm_vipupgrade_record表中" + flow + "的项", "_myTimer", "Start");
                                            }

                                            if (!result)
                                            {
                                                ErrorLog.WriteErrorLog("发送【会员升级】短信给运营商时报错：" + returnMes);
                                                IsStart = true;
                                            }
                                            else
                                            {
                                                //成功后把短信id粗线入库
                                                DataBll.InsertNewVipUpgrade(dt.Rows[i]["card_id"].ToString(), dt.Rows[i]["branch_no"].ToString(), logdate, sendFlag, message);
                                                DataBll.Putmess_t_sys_breakpoint("t_rm_vipupgrade_record", flow, "会员升级", "0");
                                            }
                                        }
                                    }
                                    else if (ProductModel.OnlySendWx && hasOpenID)
                                    {
                                        // With OnlySendWx on and an OpenID present no SMS is sent;
                                        // the record and breakpoint are written with sendFlag "0".
                                        DataBll.InsertNewVipUpgrade(dt.Rows[i]["card_id"].ToString(), dt.Rows[i]["branch_no"].ToString(), logdate, sendFlag, message);
                                        //成功后把短信id粗线入库
                                        DataBll.Putmess_t_sys_breakpoint("t_rm_vipupgrade_record", flow, "会员升级", "0");
                                    }
                                }
                                else if (ProductModel.SendType == "1")
                                {
                                    // SendType "1" records the upgrade with flag "0" and writes
                                    // the breakpoint without any SMS call.
                                    DataBll.InsertNewVipUpgrade(dt.Rows[i]["card_id"].ToString(), dt.Rows[i]["branch_no"].ToString(), logdate, "0", message);
                                    //成功后把短信id粗线入库
                                    DataBll.Putmess_t_sys_breakpoint("t_rm_vipupgrade_record", flow, "会员升级", "0");
                                }


                            }
                            catch (Exception ex)
                            {
                                ErrorLog.WriteErrorLog("发送【会员升级】短信给运营商时报错：" + ex.ToString());
                                IsStart = true;
                                // A failure on one row is logged with its stack trace, and the
                                // loop continues with the next row.
                                continue;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员升级】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }
        #endregion 会员升级

        /// <summary>
        /// 自动清除短信记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Timing_Clearance(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                string clear = MessageAutoModel.clearmsg_save;
                // clearmsg_save is flag/number. The number is converted to int for both
                // GetVipMsgAllList and DeleteVipMsgAllList, and a non-numeric value throws into
                // the catch.
                string[] str = clear.Split('/');
                //是否开启
                if (str[0].ToString().Equals("1"))
                {
                    DateTime BeginTime = MessageAutoModel.saveStartSendTiem;
                    DateTime EndTime = MessageAutoModel.saveEndSendTiem;
                    DateTime now = System.DateTime.Now;
                    // Member message cleanup runs only when now lies strictly between
                    // saveStartSendTiem and saveEndSendTiem, and the delete is issued only when
                    // the query found at least one row.
                    if (System.DateTime.Compare(BeginTime, now) < 0 && System.DateTime.Compare(EndTime, now) > 0)
                    {
                        DataTable dtMsgAllList = DataBll.GetVipMsgAllList(System.Convert.ToInt32(str[1]));
                        if (dtMsgAllList.Rows.Count > 0)
                        {
                            DataBll.DeleteVipMsgAllList(System.Convert.ToInt32(str[1]));
                        }
                    }
                }
                // The flow-message cleanup sits outside the enabled check, so it runs on every
                // tick that reaches this line whatever clearmsg_save says, and again deletes only
                // when rows exist.
                DataTable dtFlowMsgAllList = DataBll.GetFlowMsgAllList();
                if (dtFlowMsgAllList.Rows.Count > 0)
                {
                    DataBll.DeleteFlowMsgAllList();
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("自动清除短信记录报错：" + ex.ToString());
                IsStart = true;
            }
        }

        /// <summary>
        /// 会员购买的商品根据推算使用天数，提前N天自动发送短信提醒
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_PurchaseItemDaySend(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (MessageAgentModel == null)
                return;

            // Both gates return before anything is logged. The window parsing below also runs
            // outside the try, so an exception from it is not caught in this method.
            if (!isSendTime())
                return;

            #region 发送

            string sendSet = MessageAutoModel.saleSMS_sendTitem;
            // saleSMS_sendTitem is begin/end, for example "09:00/18:00"; a value without a '/'
            // throws on sendTimes[1].
            string[] sendTimes = sendSet.Split('/');
            string timebegin = sendTimes[0]; string timeend = sendTimes[1];
            DateTime begintime = Convert.ToDateTime(timebegin);
            DateTime endtime = Convert.ToDateTime(timeend);
            DateTime now = System.DateTime.Now;
            // Only the time of day is kept and moved onto today's date, so "09:00/18:00" gives
            // 09:00 and 18:00 today, whatever date the parsed values carried.
            begintime = new DateTime(now.Year, now.Month, now.Day, begintime.Hour, begintime.Minute, begintime.Second);
            endtime = new DateTime(now.Year, now.Month, now.Day, endtime.Hour, endtime.Minute, endtime.Second);
            string messageSend = MessageAgentModel.messageSend;//通道
            string siteOrgID = MessageAgentModel.userId;//网关账户
            string siteOrgPWD = MessageAgentModel.userPwd;//网关密码
            // A non-empty signature is wrapped in square brackets, so "Shop" becomes "[Shop]"; an
            // empty or null one is kept as it is.
            string siteUserEnd = string.IsNullOrEmpty(MessageAgentModel.userEnd) ? MessageAgentModel.userEnd : "[" + MessageAgentModel.userEnd + "]";//签名
            string linkRef = MessageAgentModel.linkRef;//URL前缀
            string linkID = MessageAgentModel.linkID;

            try
            {
                // Each tick that passes the gates leaves a main_run entry with a millisecond
                // timestamp.
                ErrorLog.WriteOtherLog("main_run", string.Format("会员购买的商品根据推算使用天数，提前N天自动发送短信提醒 ...... 时间:{0}" + Environment.NewLine, System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")));
                DataTable dt = new DataTable();
                string itemTime = MessageAutoModel.vipitem_advanceday;
                // vipitem_advanceday is split into at least three parts. Only the flag and str[2]
                // are read, but the second field must still be present for str[2] to exist.
                string[] str = itemTime.Split('/');

                //是否开启
                if (str[0].ToString().Equals("1"))
                {
                    //发送新的
                    sendMgService.vip_PurchaseItemDaySend(MessageAutoModel.caretimestart, MessageAutoModel.caretimeend, str[2].ToString(), MessageAutoModel.allsalehh, MessageAgentModel.userEnd);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员购买的商品根据推算使用天数，提前N天自动发送短信提醒】短信报错：" + ex.ToString());
                // This catch restarts _myTimer directly instead of setting IsStart.
                _myTimer.Start();
            }
            #endregion
        }
        #region 会员买单后自动发送商品使用说明短信提醒
        /// <summary>
        /// 会员买单后自动发送商品使用说明短信提醒
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_sendMessageToCustomerPartVipItemInstructions(object sender, System.Timers.ElapsedEventArgs e)
        {
            string methodName = "会员买单后自动发送商品使用说明短信提醒";
            try
            {
                // The handler name and a millisecond timestamp are logged before any check, so
                // each tick leaves a main_run entry even when the feature is off.
                ErrorLog.WriteOtherLog("main_run", string.Format("{1} ...... 时间:{0}" + Environment.NewLine, System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), methodName));

                // When IsVafunc19on returns false, a note goes to main_run and the handler stops
                // before reading vip_iteminstructions; this handler has no MessageAgentModel
                // check.
                if (!IsVafunc19on())
                {
                    ErrorLog.WriteOtherLog("main_run", string.Format("营销功能未开启"));
                    return;
                }
                DataTable dt = new DataTable();
                string sendSet = MessageAutoModel.vip_iteminstructions;
                // vip_iteminstructions is flag/text; the window bounds go to the service as
                // DateTime.ToString() text.
                string[] str = sendSet.Split('/');
                //是否开启
                if (str[0].ToString().Equals("1"))
                {
                    // 获取短信内容
                    string Content = str[1].ToString();

                    //发送新的
                    sendMgService.vip_sendMessageToCustomerPartVipItemInstructions(MessageAutoModel.saveStartSendTiem.ToString(), MessageAutoModel.saveEndSendTiem.ToString(), MessageAutoModel.allsalehh, Content);
                }
            }
            catch (Exception ex)
            {
                // Only the stack trace is written, to a log named after the handler, and IsStart
                // is not changed.
                ErrorLog.WriteOtherLog(methodName, ex.StackTrace);
            }
        }
        #endregion
        /// <summary>
        /// 待发送短信(营销功能专用)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void SpecialInfo(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // Nothing is sent when SendType is "1"; the whole pending-flow pass runs only for
                // other values.
                if (ProductModel.SendType != "1")
                {
                    if (MessageAgentModel == null)
                        return;

                    DataTable dt = new DataTable();
                    //待发送的营销功能短信
                    dt = DataBll.GetWaitForSendFlow();

                    // Each pending row supplies mobile, mess (the text sent) and flow_id. Rows
                    // that do not get a success code stay unmarked and are not retried within this
                    // tick.
                    foreach (DataRow dr in dt.Rows)
                    {
                        string SEND_URL = "";
                        string phone = dr["mobile"].ToString();
                        string flow = dr["mess"].ToString();
                        // flow_id is unboxed as decimal, so the column must hold a decimal. Any
                        // other type, or DBNull, throws outside the per-row try and ends the whole
                        // pass in the outer catch, leaving later rows unsent.
                        decimal flow_id = (decimal)dr["flow_id"];
                        if (MessageAgentModel.messageSend.Equals("吉信通"))
                        {
                            // Each query value is URL-encoded as gb2312 before it is appended.
                            // The three gateway names get a URL from linkRef; any other gateway
                            // leaves it empty and the request below fails into the per-row catch.
                            SEND_URL = MessageAgentModel.linkRef + "id=" + HttpUtility.UrlEncode(MessageAgentModel.userId, Encoding.GetEncoding("gb2312")) + "&pwd=" + HttpUtility.UrlEncode(MessageAgentModel.userPwd, Encoding.GetEncoding("gb2312")) + "&to=" + HttpUtility.UrlEncode(phone, Encoding.GetEncoding("gb2312")) + "&content=" + HttpUtility.UrlEncode(flow, Encoding.GetEncoding("gb2312")) + "&time=&filter=" + System.DateTime.Now.ToString();
                        }
                        else if (MessageAgentModel.messageSend.Equals("三三得玖"))
                        {
                            // For this gateway the username is linkID and userId joined by ':',
                            // the password is sent as is, and only the content is gb2312-encoded.
                            SEND_URL = MessageAgentModel.linkRef + "username=" + MessageAgentModel.linkID + ":" + MessageAgentModel.userId + "&password=" + MessageAgentModel.userPwd + "&from=001&to=" + phone + "&content=" + HttpUtility.UrlEncode(flow, Encoding.GetEncoding("gb2312")) + "&presendTime=";
                        }
                        else if (MessageAgentModel.messageSend.Equals("快易通"))
                        {
                            // This gateway receives userId as sn and, as pwd, the result of
                            // EncryptAndDecrypt.GetMd5 over userId followed by userPwd; only the
                            // content is gb2312-encoded.
                            SEND_URL = MessageAgentModel.linkRef + "sn=" + MessageAgentModel.userId + "&pwd=" + EncryptAndDecrypt.GetMd5(MessageAgentModel.userId + MessageAgentModel.userPwd) + "&mobile=" + phone + "&content=" + HttpUtility.UrlEncode(flow, Encoding.GetEncoding("gb2312")) + "&ext=&rrid=&stime=";
                        }
                        else
                        {
                            SEND_URL = "";
                        }

                        #region 网关发送
                        try
                        {
                            //创建一个HTTP请求
                            WebRequest webRequest = WebRequest.Create(SEND_URL);
                            //获取响应
                            WebResponse webResponse = webRequest.GetResponse();
                            Stream stream = webResponse.GetResponseStream();
                            //获取响应内容
                            StreamReader streamReader = new StreamReader(stream);
                            // The whole response body is read, then the reader and response are
                            // closed before the result is examined.
                            string result3 = streamReader.ReadToEnd();
                            streamReader.Close();
                            webResponse.Close();
                            //发送情况
                            string[] reArr = result3.Split('/');
                            int rr = 0;
                            bool current = false;
                            if (MessageAgentModel.messageSend.Equals("三三得玖"))
                            {
                                current = reArr[0].StartsWith("OK:") ? false : true;
                                if (!current)
                                    rr = 200;
                            }
                            else
                                current = !(int.TryParse(reArr[0], out rr));
                            // An unaccepted or non-numeric reply skips the row silently: it is not
                            // marked and nothing is logged.
                            if (current)
                            {
                                continue;
                            }
                            else
                            {
                                // Success codes differ by gateway: 200 (set above) for the second,
                                // 1 for the third and 0 for the remaining case. For example, a
                                // reply "1/..." from the first gateway parses to 1 but is not 0,
                                // so the row stays unmarked.
                                if (MessageAgentModel.messageSend.Equals("三三得玖"))
                                {
                                    if (rr == 200)
                                        DataBll.UpdateSendFlag(flow_id);
                                }
                                else
                                {
                                    if (MessageAgentModel.messageSend.Equals("快易通"))
                                    {
                                        if (rr == 1)
                                            DataBll.UpdateSendFlag(flow_id);
                                    }
                                    else
                                    {
                                        if (rr == 0)
                                            DataBll.UpdateSendFlag(flow_id);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // The log shows linkRef, not the full URL; the row is left unmarked
                            // and the loop goes on.
                            ErrorLog.WriteErrorLog("发送【待发送短信】给运营商时报错，短信地址【" + MessageAgentModel.linkRef + "】：" + ex.Message);
                            continue;
                        }
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【待发送短信】短信报错：" + ex.Message);
                IsStart = true;
            }
        }

        /// <summary>
        /// 发送决策者
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void SendMessageToDecisionMaker(object sender, System.Timers.ElapsedEventArgs e)
        {
            DataTable dt = new DataTable();
            string daysum = MessageAutoModel.daysum;
            // daysum is read as str[0] flag, str[1] time, str[2] group mobile and str[3] branch
            // mode. With str[1] "18:30" and str[3] "1", the branch reports and the group report
            // are built during the 18:30 minute; no try block wraps this method.
            string[] str = daysum.Split('/');

            // Only "0" stops here; any other first value lets the report go on, and str[0] is
            // checked for "1" again later just for the group SMS.
            if (str[0] == "0")
                return;

            if (string.IsNullOrEmpty(daysum))
            {
                return;
            }
            else
            {
                if (str.Length == 0 || string.IsNullOrEmpty(str[0]))
                {
                    return;
                }
                else
                {
                    // Only the hour and minute of the configured time are compared with now, so
                    // the report fires on any tick within that minute. With "18:30", a tick at
                    // 18:30:05 runs and one at 18:31:00 does not; a tick interval under a minute
                    // can run it more than once in that minute.
                    DateTime time = System.Convert.ToDateTime(str[1].ToString().Trim());
                    string hour = time.ToString("HH");
                    string minute = time.ToString("mm");
                    DateTime now = DateTime.Now;

                    if (Convert.ToInt32(hour) == Convert.ToInt32(now.Hour) && Convert.ToInt32(minute) == Convert.ToInt32(now.Minute))
                    {
                        ErrorLog.WriteOtherLog("JugleInfo", "执行时间：" + now.ToString() + "\r\n");

                        DataTable dtSettings = new DataTable();
                        //查询数据库短信权限
                        if (this.ProductModel.SendType == "0")
                        {
                            // SendType picks the recipient settings query. A value other than "0",
                            // "1" or "2" leaves dtSettings empty, so no branch report is sent,
                            // though the group report can still run.
                            dtSettings = DataBll.GetNoteRmp();
                        }
                        else if (this.ProductModel.SendType == "1")
                        {
                            dtSettings = DataBll.GetWxrmp();
                        }
                        else if (this.ProductModel.SendType == "2")
                        {
                            dtSettings = DataBll.GetWxAndSmsrmp();
                        }
                        // str[3] is read whenever the minute matches, so daysum then needs at
                        // least four parts; with fewer, the IndexOutOfRangeException is not caught
                        // in this method.
                        if (str[3] == "1")//发送给选择的区域及门店
                        {
                            List<string> branchNos = new List<string>();
                            foreach (DataRow dr in dtSettings.Rows)
                            {
                                DataTable dtsend = new DataTable();
                                // Each settings row is typed by column 0: "总部" adds "ALL", "区域"
                                // expands the area in column 2 into its branch numbers, and
                                // anything else uses the branch number in column 3. Column 1 is
                                // the SMS number, and column 4 is the value passed to IsSendWeiXin
                                // and InsertJugleWX.
                                if (dr[0].ToString().Equals("总部"))
                                {
                                    branchNos.Add("ALL");
                                }
                                else if (dr[0].ToString().Equals("区域"))
                                {
                                    if (!string.IsNullOrEmpty(dr[2].ToString()))
                                    {
                                        DataTable branchTable = DataBll.GetBranchByArea(dr[2].ToString());
                                        if (branchTable != null && branchTable.Rows.Count > 0)
                                        {
                                            foreach (DataRow item in branchTable.Rows)
                                            {
                                                branchNos.Add(item[0].ToString());
                                            }
                                        }
                                        else
                                        {
                                            // Every continue in this chain happens before anything
                                            // is added for the row, so skipping the Clear at the
                                            // end carries no branches into the next row.
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(dr[3].ToString()))
                                        branchNos.Add(dr[3].ToString());
                                    else
                                        continue;
                                }
                                //获取指定门店的发送情况
                                dtsend = DataBll.GetSaleData(branchNos);
                                //发送告知
                                string retunMessage = "";
                                // GetSaleData is queried with this row's branch list; an empty or
                                // null result becomes the fixed no-business text.
                                if (dtsend == null || dtsend.Rows.Count < 1)
                                {
                                    retunMessage = "今天没有营业。";
                                }
                                else
                                {
                                    for (int i = 0; i <= dtsend.Rows.Count - 1; i++)
                                    {
                                        // Each result row appends amount, cost and margin from
                                        // columns 0, 1 and 2 with no separator between rows, so
                                        // two rows give two sentences run together.
                                        retunMessage = retunMessage + "总销售金额为：" + dtsend.Rows[i][0].ToString() + "，总销售成本为：" + dtsend.Rows[i][1].ToString() + "，总销售毛利为：" + dtsend.Rows[i][2].ToString();
                                    }
                                }

                                // The two send_type tests are independent: with "0" only the SMS
                                // block runs, with "1" only the Wx block, and with any other
                                // value, such as "2", both. The Wx record is inserted only when
                                // IsSendWeiXin returns false for now and the column-4 value.
                                if (SIGfunc.GetSysParm("send_type", "0") != "0")
                                {
                                    if (!DataBll.IsSendWeiXin(now, dr[4].ToString()))
                                    {
                                        DataBll.InsertJugleWX(dr[4].ToString(), "K", retunMessage, dr[3].ToString());
                                    }
                                }

                                if (SIGfunc.GetSysParm("send_type", "0") != "1")
                                {
                                    try
                                    {
                                        string returnMes = string.Empty;
                                        // A false return is not logged. Only a successful send or
                                        // an exception creates a log entry, and the exception
                                        // entry has the error text appended.
                                        if (sendMessage.SendMessageByJxt(retunMessage, dr[1].ToString(), out returnMes))
                                        { DataBll.InsertLog(retunMessage, dr[1].ToString(), "每日营业情况自动发送", "决策者"); }
                                    }
                                    catch (Exception ex)
                                    { DataBll.InsertLog(retunMessage + "错误" + ex.ToString(), dr[1].ToString(), "每日营业情况自动发送", "决策者"); }
                                }
                                // Empties the list so the next settings row queries only its own
                                // branches.
                                branchNos.Clear();
                            }
                        }
                        //发送给集团
                        if (!string.IsNullOrEmpty(str[2].ToString()))
                        {
                            DataTable dtJtSend = new DataTable();
                            List<string> groupBranchNos = new List<string>();
                            // Whatever str[3] is, the group report covers "ALL" branches and runs
                            // when str[2] holds a mobile.
                            groupBranchNos.Add("ALL");
                            dtJtSend = DataBll.GetSaleData(groupBranchNos);
                            string retunMessage = "";
                            if (dtJtSend == null || dtJtSend.Rows.Count < 1)
                            {
                                retunMessage = "今天没有营业。";
                            }
                            else
                            {
                                for (int i = 0; i <= dtJtSend.Rows.Count - 1; i++)
                                {
                                    retunMessage = retunMessage + "总销售金额为：" + dtJtSend.Rows[i][0].ToString() + "，总销售成本为：" + dtJtSend.Rows[i][1].ToString() + "，总销售毛利为：" + dtJtSend.Rows[i][2].ToString();
                                }
                            }
                            if (SIGfunc.GetSysParm("send_type", "0") != "0")
                            {
                                // The Wx record for the group is keyed by the card id that
                                // SIGfunc.GetCardIDByMobile looks up from the group mobile.
                                string cardid = SIGfunc.GetCardIDByMobile(str[2]);
                                if (!DataBll.IsSendWeiXin(now, cardid))
                                {
                                    DataBll.InsertJugleWX(cardid, "K", retunMessage);
                                }
                            }
                            if (SIGfunc.GetSysParm("send_type", "0") != "1")
                            {
                                // Unlike the branch reports, the group SMS also needs str[0] to be
                                // exactly "1".
                                if (str[0].ToString().Equals("1"))
                                {
                                    try
                                    {
                                        string returnMes = string.Empty;
                                        if (sendMessage.SendMessageByJxt(retunMessage, str[2].ToString(), out  returnMes))
                                        { DataBll.InsertLog(retunMessage, str[2].ToString(), "每日营业情况自动发送", "决策者"); }
                                    }
                                    catch (Exception ex)
                                    {
                                        DataBll.InsertLog(retunMessage + "错误" + ex.ToString(), str[2].ToString(), "每日营业情况自动发送", "决策者");
                                        // Only this catch sets IsStartju; the branch-report catch
                                        // above logs without touching it.
                                        IsStartju = true;
                                    }
                                }
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// 会员积分有效期还有N天到期，自动发送短信提醒
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_OverdaySend(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                    return;

                // isSendTime is checked inside the try here, so an exception from it is logged,
                // unlike in the low-balance handler where it runs before the try.
                if (!isSendTime())
                    return;

                string vip = MessageAutoModel.vipoverdate;
                // vipoverdate is split into at least three parts. Only the flag and the text in
                // str[2] are used, while the care window and allsalehh go to the service
                // unchanged.
                string[] str = vip.Split('/');
                //是否开启
                if (str[0].ToString().Equals("1"))
                {
                    //发送新的
                    sendMgService.vip_OverdaySend(MessageAutoModel.caretimestart, MessageAutoModel.caretimeend, str[2], MessageAutoModel.allsalehh, MessageAgentModel.userEnd);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员积分有效期还有N天到期，自动发送短信提醒】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }

        /// <summary>
        ///  会员储值有效期还有N天到期，自动发送短信提醒
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_SavOverdaySend(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                    return;

                if (!isSendTime())
                    return;

                string vip = MessageAutoModel.vip_sav_overdate;
                // vip_sav_overdate has the same layout as vipoverdate, with str[2] as the text.
                string[] str = vip.Split('/');
                //是否开启
                if (str[0].ToString().Equals("1"))
                {
                    //发送新的
                    sendMgService.vip_SavOverdaySend(MessageAutoModel.caretimestart, MessageAutoModel.caretimeend, str[2], MessageAutoModel.allsalehh, MessageAgentModel.userEnd);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员储值有效期还有N天到期，自动发送短信提醒】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }
        #endregion 会员相关
    }
}
