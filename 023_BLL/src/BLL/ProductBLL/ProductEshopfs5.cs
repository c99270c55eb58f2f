/*
 * Runs the scheduled member-messaging jobs. Each public handler has a System.Timers Elapsed
 * signature, reads one feature setting from MessageAutoModel, and acts only when that setting's
 * first '/'-separated field is "1". Most handlers pass the parsed threshold and template text to
 * sendMgService with ref IsStart. The rebate, upgrade, pending-queue and precise-marketing
 * handlers instead read rows from DataBll, send each SMS through sendMessage and then mark the
 * row. ProductModel.SendType picks the channel: "0" sends SMS, "1" takes the WeChat path without
 * SMS, and "2" does both. Failures are logged, and most of them set IsStart or IsStartju to true.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Timers;
using System.Web;
using System.Windows.Forms;
using BLL.ProductBLL;
using DAL.DAL;
using Model;
using JalviNo.eShop.CloudVIpService.CloudVIpService;
using WxMessageSend.BLL.Comm;
using JalviNo.eShop.CloudVIpService;
using JalviNo.eShop.CloudVIpService.CloudVIpService.BLL;

namespace BLL.ProductBLL
{
    /// <summary>
    /// Overrides the job hooks of SendMessingBase. DataBll, sendMgService, sendMessage,
    /// MessageAutoModel, MessageAgentModel, IsStart, IsStartju, _myTimer and ErrorTimerCanllbak all
    /// come from that base, so the handlers below share them.
    /// </summary>
    public class ProductEshopfs5 : SendMessingBase
    {
        /// <summary>
        /// Hands the product settings to the base constructor, then keeps the same object in
        /// ProductModel, whose SendType and OnlySendWx decide the channel in the handlers below.
        /// </summary>
        public ProductEshopfs5(ProductDataInfo p)
            : base(p)
        {
            ProductModel = p;
        }
        /// <summary>
        /// Runs the general member marketing job through DataBll with no settings check of its own.
        /// A failure is logged, but unlike most handlers here, IsStart is left unchanged.
        /// </summary>
        public override void vip_MarketingBusiness(object sender, ElapsedEventArgs e)
        {
            try
            {
                DataBll.ExecVipNormalMarkRun();
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("处理会员普通营销业务报错：" + ex.Message);
            }
        }
        //会员储值卡金额低于X元自动发送短信提醒
        public override void vip_CardLowerAmountSend(Object sender, ElapsedEventArgs e)
        {
            // Both guards run before the try block. When GetMessageInfo or isSendTime returns
            // false, the tick ends silently, without logging or touching IsStart.
            if (!GetMessageInfo()) return;
            if (!isSendTime()) return;
            try
            {
                DataTable dbMessInfo = new DataTable();
                // card_little is read as flag/amount/text. For "1/50/Balance low" the job is on,
                // sendAmt is 50 and mess is "Balance low". Split cuts at every '/', so a template
                // that contains a slash keeps only its first part. An enabled value with fewer
                // than three fields throws IndexOutOfRangeException inside the try, where it is
                // logged.
                string[] Card_little = MessageAutoModel.card_little.Split('/');

                //获取会员储值卡金额低于X元自动发送短信提醒是否选择
                if (Card_little[0].ToString().Equals("1"))
                {
                    // Convert.ToInt32 accepts only a whole number here. "50.5" or an empty field
                    // throws FormatException, which the catch logs with the full exception text
                    // before setting IsStart.
                    int sendAmt = Convert.ToInt32(Card_little[1]);
                    string mess = Card_little[2].ToString();
                    //获取会员储值卡金额低于X元自动发送短信提醒
                    sendMgService.VipStoredCardAmtLowerSendMessage(1, sendAmt, mess, MessageAgentModel.userEnd, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员储值卡金额低于】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }
        //会员消费X元以上自动发送短信提醒
        public override void vip_CheckConsumptionSend(Object sender, ElapsedEventArgs e)
        {
            try
            {
                // Unlike the card-balance job, this one has no GetMessageInfo or isSendTime guard.
                // The only gate is a non-null MessageAgentModel.
                if (MessageAgentModel == null) return;
                DataTable dbMessInfo = new DataTable();
                //消费X元以上发送短信的数据
                string Consume_auto = MessageAutoModel.consumer_auto;
                // consumer_auto is flag/amount/text, so "1/200/Thanks" passes ConsModel 200 and
                // mess "Thanks". The save window from saveStartSendTiem to saveEndSendTiem and
                // allsalehh are passed through to the service unchanged.
                string[] ConsumeAutos = Consume_auto.Split('/');
                // vip_sale_single must be exactly "1" to turn on isSendAloneSale. Any other value,
                // including null or "01", leaves it false.
                bool isSendAloneSale = MessageAutoModel.vip_sale_single == "1" ? true : false;
                //获取会员消费X元以上自动发送短信提醒是否选择
                if (ConsumeAutos[0].ToString().Equals("1"))
                {
                    int ConsModel = Convert.ToInt32(ConsumeAutos[1]);
                    string mess = ConsumeAutos[2].ToString();
                    //获取会员消费X元以上自动发送短信提醒
                    sendMgService.VipConsumeAmtAboveSendMessage(1, ConsModel, mess,
                        MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, isSendAloneSale,
                        MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员消费X元以上】短信报错：" + ex.Message);
                IsStart = true;
            }
        }
        //会员计次消费X次以上自动发送短信提醒
        public override void vip_GountConsumptionSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null) return;
                DataTable dbMessInfo = new DataTable();
                //计次消费X次以上发送短信的数据
                string Consume_jici = MessageAutoModel.consumer_jici;
                // consumer_jici uses the same flag/number/text layout, here with a count
                // threshold: "1/5/text" passes 5. Unlike the amount job, no single-sale flag is
                // passed.
                string[] ConsumeAutos = Consume_jici.Split('/');
                //获取会员计次消费X次以上自动发送短信提醒是否选择
                if (ConsumeAutos[0].ToString().Equals("1"))
                {
                    int ConsModel = Convert.ToInt32(ConsumeAutos[1]);
                    string mess = ConsumeAutos[2].ToString();
                    //获取会员计次消费X次以上自动发送短信提醒
                    sendMgService.VipTimeConsumeNumAboveSendMessage(1, ConsModel, mess,
                        MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem,
                        MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员计次消费X次以上】短信报错：" + ex.Message);
                IsStart = true;
            }
        }
        //会员缴费自动发送短信提醒
        public override void vip_DepositSend(object sender, ElapsedEventArgs e)
        {
            // This handler has no try block, so an exception from Split, an index or the service
            // is neither logged nor reflected in IsStart by this method. jc_save has two fields,
            // flag/text, so "1/Thanks" sends with mess "Thanks".
            if (MessageAgentModel == null) return;
            DataTable dbMessInfo = new DataTable();
            string jc_save = MessageAutoModel.jc_save;
            string[] jc_saves = jc_save.Split('/');
            if (jc_saves[0].ToString().Equals("1"))
            {
                string mess = jc_saves[1].ToString();
                sendMgService.VipDepositSendMessage(1, mess,
                    MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem,
                    MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
            }
        }
        //会员取货完成自动发送短信提醒
        public override void vip_PickGoodsSend(object sender, ElapsedEventArgs e)
        {
            // Same two-field flag/text layout as the deposit job, read from qh_save. Like that
            // job, it has no try block, so errors are not logged or flagged here.
            if (MessageAgentModel == null) return;
            DataTable dbMessInfo = new DataTable();
            string qh_save = MessageAutoModel.qh_save;
            string[] qh_saves = qh_save.Split('/');
            if (qh_saves[0].ToString().Equals("1"))
            {
                string mess = qh_saves[1].ToString();
                sendMgService.VipPickupSendMessage(1, mess,
                    MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem,
                    MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
            }

        }
        //会员退货自动发送短信提醒
        public override void vip_RenturnGoodsSend(object sender, ElapsedEventArgs e)
        {
            // Returned-goods reminders read flag/text from th_save and likewise run without a try
            // block.
            if (MessageAgentModel == null) return;
            DataTable dbMessInfo = new DataTable();
            string th_save = MessageAutoModel.th_save;
            string[] th_saves = th_save.Split('/');
            if (th_saves[0].ToString().Equals("1"))
            {
                string mess = th_saves[1].ToString();
                sendMgService.VipReturnGoodsSendMessage(1, mess,
                    MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem,
                    MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
            }
        }
        //会员生日前X天发送短信
        public override void vip_BirthdaySend(Object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null) return;
                string vip = MessageAutoModel.vip;
                // vip is flag/days/text: "1/3/Happy birthday" asks the service for birthdays 3
                // days ahead with mess "Happy birthday". caretimestart and caretimeend are passed
                // as raw strings, and vipbirthday_save goes through as the times argument.
                string[] vips = vip.Split('/');
                if (vips[0].ToString().Equals("1"))
                {
                    int days = Convert.ToInt32(vips[1]);
                    string bdmsgstart = MessageAutoModel.caretimestart;
                    string bdmsgend = MessageAutoModel.caretimeend;
                    string times = MessageAutoModel.vipbirthday_save;
                    string mess = vips[2].ToString();
                    sendMgService.VipBirthdayFrontDaySendMessage(1, days, bdmsgstart, bdmsgend, times, mess, MessageAgentModel.userEnd, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                WxMessageSend.BLL.Comm.ErrorLog.WriteErrorLog("发送【会员生日前X天】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }
        //宝宝生日前X天发送短信
        public override void vip_BabyBirthdaySend(Object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null) return;
                // Baby birthdays reuse the member-birthday care window and vipbirthday_save but
                // take their flag/days/text from vipbabybirthday.
                string vip = MessageAutoModel.vipbabybirthday;
                string[] vips = vip.Split('/');
                if (vips[0].ToString().Equals("1"))
                {
                    int days = Convert.ToInt32(vips[1]);
                    string bdmsgstart = MessageAutoModel.caretimestart;
                    string bdmsgend = MessageAutoModel.caretimeend;
                    string times = MessageAutoModel.vipbirthday_save;
                    string mess = vips[2].ToString();
                    sendMgService.BabyBirthdayFrontDaySendMessage(1, days, bdmsgstart, bdmsgend, times, mess, MessageAgentModel.userEnd, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【宝宝生日前X天】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }
        //会员积分累计满X分发送短信
        public override void vip_CumulativeIntegralSend(Object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null) return;
                DataTable dbMessInfo = new DataTable();
                string acc_num = MessageAutoModel.acc_num;
                string[] acc_nums = acc_num.Split('/');
                string timestart = MessageAutoModel.caretimestart;
                string timeend = MessageAutoModel.caretimeend;
                // The care window is parsed before the enabled flag is read, so an unparsable
                // value throws into the catch even when the job is off. A value holding only a
                // time is parsed onto today's date by Convert.ToDateTime.
                DateTime startTimes = Convert.ToDateTime(timestart);
                DateTime endTimes = Convert.ToDateTime(timeend);
                DateTime dtNow = DateTime.Now;
                // Both comparisons are strict. With a window of 08:00 to 20:00 the job runs at
                // 08:00:01, but not at exactly 08:00 or 20:00. acc_num is then flag/points/text,
                // so "1/1000/text" passes 1000.
                if (DateTime.Compare(startTimes, dtNow) < 0 && DateTime.Compare(endTimes, dtNow) > 0)
                {
                    if (acc_nums[0].ToString().Equals("1"))
                    {
                        int num = Convert.ToInt32(acc_nums[1]);
                        string mess = acc_nums[2].ToString();
                        sendMgService.VipAccFullSendMessage(1, num, mess, MessageAgentModel.userEnd, ref IsStart);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员积分满X分】短信报错：" + ex.Message);
                IsStart = true;
            }
        }
        //会员积分满X分发送短信
        public override void vip_SurplusIntegralSend(Object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null) return;
                DataTable dbMessInfo = new DataTable();
                string accs = MessageAutoModel.remainderIntegral;
                string[] acc = accs.Split('/');
                string timestart = MessageAutoModel.caretimestart;
                string timeend = MessageAutoModel.caretimeend;
                DateTime startTimes = Convert.ToDateTime(timestart);
                DateTime endTimes = Convert.ToDateTime(timeend);
                DateTime dtNow = DateTime.Now;
                // This is the negated form of the window test above: the tick returns unless start
                // < now < end, so the boundary instants are excluded here too. Unlike the
                // accumulated-points job, the raw window strings are also passed on to the
                // service.
                if (DateTime.Compare(startTimes, dtNow) >= 0 || DateTime.Compare(endTimes, dtNow) <= 0)
                    return;
                if (acc[0].Equals("1"))
                {
                    int num = Convert.ToInt32(acc[1]);
                    string mess = acc[2].ToString();
                    sendMgService.VipResidualAccEqualsSendMessage(1, num, mess,
                    MessageAgentModel.userEnd, MessageAutoModel.caretimestart, MessageAutoModel.caretimeend, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员剩余积分满X分】短信报错：" + ex.Message);
                IsStart = true;
            }
        }
        //储值卡充值自动发送短信提醒
        public override void vip_RechargeSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null) return;
                //储值卡充值的数据获取
                string card_save = MessageAutoModel.card_save;
                // card_save holds flag/text. The text is the only template field, and the save
                // window and allsalehh go to the service unchanged.
                string[] card_saves = card_save.Split('/');
                //获取储值卡充值的内容
                if (card_saves[0].ToString().Equals("1"))
                {
                    string mess = card_saves[1].ToString();
                    sendMgService.StoredCardRechargeSendMessage(1, mess,
                        MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem,
                        MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【储值卡充值】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }
        //计次充值自动发送短信提醒
        public override void vip_CountRechargeSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null) return;
                DataTable dbMessInfo = new DataTable();
                string jici_save = MessageAutoModel.jici_save;
                // jici_save uses the same two-field flag/text layout as the stored-card recharge
                // job.
                string[] jici_saves = jici_save.Split('/');
                if (jici_saves[0].ToString().Equals("1"))
                {
                    string mess = jici_saves[1].ToString();
                    sendMgService.VipConsumeRechargeSendMessage(1, mess,
                        MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem,
                        MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【计次充值】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }
        //会员新发卡发送短信
        public override void vip_NewEstablish(Object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null) return;
                DataTable dbMessInfo = new DataTable();
                //新会员发送编辑的内容
                string vip_new = MessageAutoModel.vip_new;
                // vip_new is flag/text. The job sends nothing when SendType is "1", the
                // WeChat-only path.
                string[] vip_news = vip_new.Split('/');
                //新会员发送编辑的内容是否选中
                if (vip_news[0].ToString().Equals("1"))
                {
                    if (ProductModel.SendType != "1")
                    {
                        //获取新会员发送编辑的内容
                        string newmsg = vip_news[1].ToString();
                        // Today's yyyy-MM-dd is joined with caretimestart and caretimeend, so
                        // those settings must be plain times such as "08:00". Otherwise
                        // Convert.ToDateTime throws and the catch sets IsStart. The service
                        // receives DateTime values, not strings.
                        string strGiveDate = DateTime.Now.ToString("yyyy-MM-dd");
                        string starttime = strGiveDate + " " + MessageAutoModel.caretimestart;
                        string endtime = strGiveDate + " " + MessageAutoModel.caretimeend;
                        DateTime gstarttime = Convert.ToDateTime(starttime);
                        DateTime gendtime = Convert.ToDateTime(endtime);
                        sendMgService.VipNewHairpinSendMessage(1, newmsg, gstarttime, gendtime, MessageAgentModel.userEnd, ref IsStart);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员新发卡】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }
        //优惠券发送短信
        public override void vip_CouponSend(Object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null) return;
                //优惠券发送编辑的内容
                string gift_grant = MessageAutoModel.gift_grant;
                // gift_grant is flag/text. send_flag is fixed at "0" for every call, and
                // onlineorlinunder is passed through unchanged.
                string[] gift_grants = gift_grant.Split('/');
                //优惠券发送编辑的内容是否选中
                string send_flag = "0";
                if (gift_grants[0].ToString().Equals("1"))
                {
                    string sendCoupon = gift_grants[1].ToString();
                    //获取优惠券发送短信
                    sendMgService.GiftCouponSendMessage(1, sendCoupon, MessageAgentModel.userEnd, MessageAutoModel.onlineorlinunder, send_flag, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【优惠券发送】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }
        //会员积分赠送时发送短信
        public override void vip_MarkingGivemoney(Object sender, ElapsedEventArgs e)
        {
            // There is no try block, and the service call takes no ref IsStart, so this job never
            // sets IsStart. marking_send is flag/text. The save window is passed as
            // DateTime.ToString() text, which follows the current culture's format.
            if (MessageAgentModel == null) return;
            DataTable dbMessInfo = new DataTable();
            string marking_send = MessageAutoModel.marking_send;
            string[] marking_sends = marking_send.Split('/');
            if (marking_sends[0].ToString().Equals("1"))
            {
                string mess = marking_sends[1].ToString();
                sendMgService.vip_MarkingGivemoney(MessageAutoModel.saveStartSendTiem.ToString(), MessageAutoModel.saveEndSendTiem.ToString(),
                    mess, MessageAutoModel.allsalehh, MessageAgentModel.userEnd);
            }

        }
        //会员兑换礼品时发送短信
        public override void vip_GiftExchangeSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null) return;
                DataTable dbMessInfo = new DataTable();
                //会员兑换的编辑内容
                string vip_giv3 = MessageAutoModel.vip_giv3;
                // vip_giv3 is flag/text, and the job is skipped when SendType is "1".
                string[] vip_giv3s = vip_giv3.Split('/');
                //会员兑换的编辑内容是否选中
                if (vip_giv3s[0].ToString().Equals("1"))
                {
                    if (ProductModel.SendType != "1")
                    {
                        //获取会员兑换的编辑内容
                        string exchgift_mess = vip_giv3s[1].ToString();
                        sendMgService.GiftBlankingSendMessage(1, exchgift_mess, MessageAgentModel.userEnd,
                            MessageAutoModel.allsalehh, ref IsStart);
                    }
                }

            }
            catch (Exception ex)
            {
                WxMessageSend.BLL.Comm.ErrorLog.WriteErrorLog("发送【会员积分冲减】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }
        //会员返利发送短信
        public override void vip_RevaluationRebateSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null) return;
                DataTable dt = new DataTable();
                // fanli_save is flag/text. When SendType is not "1", GetObjpoAllListfanli supplies
                // the rows for the save window and allsalehh. Each row is handled in its own try,
                // so one failed row does not stop the loop.
                string str = MessageAutoModel.fanli_save;
                string[] strs = str.Split('/');
                if (strs[0].ToString().Equals("1"))
                {
                    if (ProductModel.SendType != "1")
                    {
                        string strmess = strs[1].ToString();
                        dt = DataBll.GetObjpoAllListfanli(MessageAutoModel.saveStartSendTiem.ToString(), MessageAutoModel.saveEndSendTiem.ToString(), MessageAutoModel.allsalehh);
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string mobile = dt.Rows[i]["mobile"].ToString();
                            // Rows with a blank or whitespace-only mobile are skipped before any
                            // database work.
                            if (mobile.Trim() == "") continue;
                            string billNo = dt.Rows[i]["flow_no"].ToString();
                            string cardId = dt.Rows[i]["card_id"].ToString();
                            string queryContent = dt.Rows[i]["mess"].ToString();
                            // SetParamtes fills the template for this mobile, flow number and
                            // card. An empty result skips the row without marking it.
                            string strNewMess = DataBll.SetParamtes(strmess, mobile, billNo, cardId, 0, "", "");
                            if (string.IsNullOrEmpty(strNewMess))
                            {
                                continue;
                            }
                            // oper_date must convert to a DateTime. A DBNull or bad value throws
                            // outside the per-row try, so the outer catch ends the whole loop and
                            // sets IsStart.
                            DateTime dbOperDate = Convert.ToDateTime(dt.Rows[i]["oper_date"]);
                            //V21.3.4社区微信消息返利发送验证过滤
                            if (!DataBll.GetfanliGrantFromMess(cardId, billNo, dbOperDate, queryContent))
                                continue;
                            try
                            {
                                // SMS is attempted unless all three of these hold: OnlySendWx is
                                // set, SendType is "2", and the card has an OpenID. For example,
                                // SendType "2" with OnlySendWx true and a bound OpenID skips SMS
                                // and goes straight to the status update below. The same card with
                                // OnlySendWx false also gets an SMS.
                                if (!ProductModel.OnlySendWx || !(ProductModel.SendType == "2") || !DataBll.IsOpenID(cardId))
                                {
                                    if (ProductModel.SendType == "0" || ProductModel.SendType == "2")
                                    {
                                        string str1 = string.Empty;
                                        // On success the row's status is updated with the sent
                                        // text, and a log entry is written with userEnd appended
                                        // to the text. On failure the provider error is logged and
                                        // IsStart is set, and the row is not marked in this
                                        // branch.
                                        if (sendMessage.SendMessageByJxt(strNewMess, mobile, out str1))
                                        {
                                            DataBll.UpdateStatus1(dt.Rows[i]["card_id"].ToString(), dt.Rows[i]["flow_id"].ToString(), strNewMess);
                                            DataBll.InsertLog((strNewMess + MessageAgentModel.userEnd).ToString(), mobile, "会员返利自动发送", dt.Rows[i]["vip_name"].ToString(), dt.Rows[i]["card_id"].ToString());
                                        }
                                        else
                                        {
                                            WxMessageSend.BLL.Comm.ErrorLog.WriteErrorLog("发送【会员返利】短信给运营商时报错：" + str1);
                                            IsStart = true;
                                        }
                                    }
                                    else if (ProductModel.SendType == "1" && ProductModel.OnlySendWx)
                                    {
                                        DataBll.UpdateStatus1(dt.Rows[i]["card_id"].ToString(), dt.Rows[i]["flow_id"].ToString(), strNewMess);
                                    }
                                }
                                // For SendType "2" this update runs whether or not an SMS went out
                                // above, so the row is marked after a WeChat-only skip and after
                                // an SMS failure alike. For "0", only the success branch marks it.
                                if (ProductModel.SendType == "1" || ProductModel.SendType == "2")
                                {
                                    DataBll.UpdateStatus1(dt.Rows[i]["card_id"].ToString(), dt.Rows[i]["flow_id"].ToString(), strNewMess);
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure in one row is logged and sets IsStart, then the loop
                                // moves on to the next row.
                                WxMessageSend.BLL.Comm.ErrorLog.WriteErrorLog("发送【会员返利】短信给运营商时报错：" + ex.Message);
                                IsStart = true;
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
        //会员礼券还有N天到期时发送短信
        public override void vip_VoucherDaySend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null) return;
                DataTable dbMessInfo = new DataTable();
                string gift_overdate = MessageAutoModel.gift_overdate;
                string[] gift_overdates = gift_overdate.Split('/');
                if (gift_overdates[0].ToString().Equals("1"))
                {
                    // gift_overdate is flag/days/text. An empty days field becomes 0 instead of
                    // throwing, so "1//text" passes 0. The service gets the care window strings,
                    // the text, the days and userEnd, but no ref IsStart.
                    int days = string.IsNullOrEmpty(gift_overdates[1]) ? 0 : Convert.ToInt32(gift_overdates[1]);
                    sendMgService.vip_VoucherDaySend(MessageAutoModel.caretimestart, MessageAutoModel.caretimeend,
                        gift_overdates[2], days, MessageAgentModel.userEnd);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员礼券还有N天到期，自动发送短信提醒】短信报错：" + ex.ToString());
                IsStart = true;
            }

        }
        //会员升级发送短信
        public override void vip_UpgradeSend(Object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null) return;
                DataTable dbMessInfo = new DataTable();
                string upgrades = MessageAutoModel.vip_grade;
                //会员升级编辑数据库
                string[] upgrade = upgrades.Split('/');
                string timestart = MessageAutoModel.caretimestart;
                string timeend = MessageAutoModel.caretimeend;
                // The window is parsed and tested before the flag, with strict bounds: the job
                // returns at or before caretimestart and at or after caretimeend.
                DateTime startTimes = Convert.ToDateTime(timestart);
                DateTime endTimes = Convert.ToDateTime(timeend);
                DateTime dtNow = DateTime.Now;
                if (DateTime.Compare(startTimes, dtNow) >= 0 || DateTime.Compare(endTimes, dtNow) <= 0)
                    return;
                if (upgrade[0].ToString().Equals("1"))
                {
                    // Fetches upgrade rows for the save window and allsalehh. Each row is
                    // processed separately below, inside its own try.
                    dbMessInfo = DataBll.GetVipUpgradeList(MessageAutoModel.saveStartSendTiem.ToString(),
                        MessageAutoModel.saveEndSendTiem.ToString(), MessageAutoModel.allsalehh);
                    for (int i = 0; i < dbMessInfo.Rows.Count; i++)
                    {
                        string mobile = dbMessInfo.Rows[i]["mobile"].ToString();
                        string strFlowId = dbMessInfo.Rows[i]["flow_id"].ToString();//增加此字段是为了出错时修改下载数据的状态使用
                        if (mobile.Trim() == "") continue;
                        string cardId = dbMessInfo.Rows[i]["card_id"].ToString();
                        // upgrade[1] is the template. SetParamtes fills it for the mobile and card
                        // with an empty bill number, and an empty result skips the row.
                        string mess = DataBll.SetParamtes(upgrade[1].ToString(), mobile, "", cardId, 0, "", "");
                        if (string.IsNullOrEmpty(mess))
                        {
                            continue;
                        }
                        // As in the rebate job, oper_date is converted outside the per-row try. A
                        // bad value there ends the loop through the outer catch, which sets
                        // IsStart.
                        DateTime dbOperDate = Convert.ToDateTime(dbMessInfo.Rows[i]["oper_date"]);
                        //V21.5.4会员升级短信重发
                        if (!DataBll.GetVipUpgradeGrantFromMess(cardId, dbOperDate))
                            continue;
                        try
                        {
                            string strerr = string.Empty;
                            // SendType "0" sends SMS only. The record stores
                            // Model.GlobalVar.Send_flag_wx as its flag, not the per-card flag
                            // computed in the "2" branch.
                            if (ProductModel.SendType == "0")
                            {
                                // A success on the first try stores the upgrade record, writes the
                                // breakpoint for this flow_id under t_rm_vipupgrade_record, and
                                // logs the text with userEnd appended.
                                if (sendMessage.SendMessageByJxt(mess, mobile, out strerr))
                                {
                                    DataBll.InsertNewVipUpgrade(dbMessInfo.Rows[i]["card_id"].ToString(),
                                        dbMessInfo.Rows[i]["branch_no"].ToString(), dbOperDate, Model.GlobalVar.Send_flag_wx, mess);

                                    DataBll.Putmess_t_sys_breakpoint("t_rm_vipupgrade_record", strFlowId, "会员升级", "0");
                                    DataBll.InsertLog((mess + MessageAgentModel.userEnd).ToString(), mobile, "会员升级自动发送",
                                        dbMessInfo.Rows[i]["vip_name"].ToString(), dbMessInfo.Rows[i]["card_id"].ToString());
                                }
                                else
                                {
                                    bool IsResult = false;
                                    // Retries need ErrorTimerCanllbak. When it is null, IsResult
                                    // stays false and no retry is made. Otherwise the callback is
                                    // told to stop _myTimer, up to three more sends are tried, and
                                    // the callback is told to start _myTimer again with the
                                    // outcome. A failure on the first retry followed by success on
                                    // the second gives count 2 and IsResult true, so there are at
                                    // most four attempts in all.
                                    if (ErrorTimerCanllbak != null)
                                    {
                                        ErrorTimerCanllbak.GetMessing("短信发送失败:失败短信为t_rm_vipupgrade_record表中" + strFlowId + "的项,开始重新发送", "_myTimer", "Stop");
                                        int count = 0;
                                        while (!IsResult && count < 3)
                                        {
                                            IsResult = sendMessage.SendMessageByJxt(mess, mobile, out strerr);
                                            count++;
                                        }
                                        string IsRestate = IsResult ? "成功" : "失败";
                                        ErrorTimerCanllbak.GetMessing("重新发送短信" + IsRestate + ":" + IsRestate + "短信为t_rm_vipupgrade_record表中" + strFlowId + "的项", "_myTimer", "Start");
                                    }
                                    // A success after retry stores the upgrade record and
                                    // advances the breakpoint. No send log is written in this
                                    // branch, and a final failure here does not set IsStart.
                                    if (!IsResult)
                                    {
                                        WxMessageSend.BLL.Comm.ErrorLog.WriteErrorLog("发送【会员升级】短信给运营商时报错：" + strerr);
                                    }
                                    else
                                    {
                                        DataBll.InsertNewVipUpgrade(dbMessInfo.Rows[i]["card_id"].ToString(),
                                            dbMessInfo.Rows[i]["branch_no"].ToString(), dbOperDate, Model.GlobalVar.Send_flag_wx, mess);
                                        DataBll.Putmess_t_sys_breakpoint("t_rm_vipupgrade_record", strFlowId, "会员升级", "0");
                                    }
                                }
                            }
                            else if (ProductModel.SendType == "2")
                            {
                                // strSendFlag records the channel: "0" when the card has an OpenID
                                // and "2" when it does not.
                                bool IsOpenID = DataBll.IsOpenID(cardId);
                                string strSendFlag = "0";
                                if (!IsOpenID)
                                {
                                    strSendFlag = "2";
                                }
                                // The condition reduces to !OnlySendWx || !IsOpenID, so SMS is
                                // sent unless WeChat-only is set and the card has an OpenID. For
                                // example, OnlySendWx true with IsOpenID false gives true, so an
                                // SMS goes out and is recorded with flag "2".
                                if (!ProductModel.OnlySendWx || !(!ProductModel.OnlySendWx || IsOpenID))
                                {
                                    if (sendMessage.SendMessageByJxt(mess, mobile, out strerr))
                                    {
                                        DataBll.InsertNewVipUpgrade(dbMessInfo.Rows[i]["card_id"].ToString(),
                                            dbMessInfo.Rows[i]["branch_no"].ToString(), dbOperDate, strSendFlag, mess);

                                        DataBll.Putmess_t_sys_breakpoint("t_rm_vipupgrade_record", strFlowId, "会员升级", "0");
                                        DataBll.InsertLog((mess + MessageAgentModel.userEnd).ToString(), mobile, "会员升级自动发送",
                                            dbMessInfo.Rows[i]["vip_name"].ToString(), dbMessInfo.Rows[i]["card_id"].ToString());
                                    }
                                    else
                                    {
                                        // Same retry as in the SendType "0" branch, except that a
                                        // final failure here also sets IsStart, and the success
                                        // paths store strSendFlag.
                                        bool IsResult = false;
                                        if (ErrorTimerCanllbak != null)
                                        {
                                            ErrorTimerCanllbak.GetMessing("短信发送失败:失败短信为t_rm_vipupgrade_record表中" + strFlowId + "的项,开始重新发送", "_myTimer", "Stop");
                                            int count = 0;
                                            while (!IsResult && count < 3)
                                            {
                                                IsResult = sendMessage.SendMessageByJxt(mess, mobile, out strerr);
                                                count++;
                                            }
                                            string IsRestate = IsResult ? "成功" : "失败";
                                            ErrorTimerCanllbak.GetMessing("重新发送短信" + IsRestate + ":" + IsRestate + "短信为t_rm_vipupgrade_record表中" + strFlowId + "的项", "_myTimer", "Start");
                                        }
                                        if (!IsResult)
                                        {
                                            WxMessageSend.BLL.Comm.ErrorLog.WriteErrorLog("发送【会员升级】短信给运营商时报错：" + strerr);
                                            IsStart = true;
                                        }
                                        else
                                        {
                                            DataBll.InsertNewVipUpgrade(dbMessInfo.Rows[i]["card_id"].ToString(),
                                                dbMessInfo.Rows[i]["branch_no"].ToString(), dbOperDate, strSendFlag, mess);

                                            DataBll.Putmess_t_sys_breakpoint("t_rm_vipupgrade_record", strFlowId, "会员升级", "0");
                                        }
                                    }
                                }
                                else if (!(!ProductModel.OnlySendWx || !IsOpenID))
                                {
                                    DataBll.InsertNewVipUpgrade(dbMessInfo.Rows[i]["card_id"].ToString(),
                                        dbMessInfo.Rows[i]["branch_no"].ToString(), dbOperDate, strSendFlag, mess);
                                    DataBll.Putmess_t_sys_breakpoint("t_rm_vipupgrade_record", strFlowId, "会员升级", "0");
                                }
                            }
                            else if (ProductModel.SendType == "1")
                            {
                                // SendType "1" sends no SMS. The record is stored with flag "0"
                                // and the breakpoint is written.
                                DataBll.InsertNewVipUpgrade(dbMessInfo.Rows[i]["card_id"].ToString(),
                                        dbMessInfo.Rows[i]["branch_no"].ToString(), dbOperDate, "0", mess);
                                DataBll.Putmess_t_sys_breakpoint("t_rm_vipupgrade_record", strFlowId, "会员升级", "0");
                            }
                        }
                        catch (Exception ex)
                        {
                            // A per-row failure is logged with the full exception text and sets
                            // IsStart, and the loop continues with the next row.
                            WxMessageSend.BLL.Comm.ErrorLog.WriteErrorLog("发送【会员升级】短信给运营商时报错：" + ex.ToString());
                            IsStart = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WxMessageSend.BLL.Comm.ErrorLog.WriteErrorLog("发送【会员升级】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }
        //定时清理短信记录
        public override void Timing_Clearance(object sender, ElapsedEventArgs e)
        {
            try
            {
                // clearmsg_save is flag/number. Member-message clearing runs only when the flag is
                // on and the current time lies strictly inside the save window.
                string clearmsg_save = MessageAutoModel.clearmsg_save;
                //清理会员消息记录数据库
                string[] clearmsg_saves = clearmsg_save.Split('/');
                //清楚的会员消息表
                if (clearmsg_saves[0].ToString().Equals("1"))
                {
                    DateTime saveStartSendTiem = MessageAutoModel.saveStartSendTiem;
                    DateTime saveEndSendTiem = MessageAutoModel.saveEndSendTiem;
                    DateTime dtNow = DateTime.Now;
                    if (DateTime.Compare(saveStartSendTiem, dtNow) < 0 && DateTime.Compare(saveEndSendTiem, dtNow) > 0)
                    {
                        // The number from clearmsg_saves[1] is passed to both the query and the
                        // delete. The delete runs only when the query returned at least one row.
                        DataTable dbMessInfo = DataBll.GetVipMsgAllList(Convert.ToInt32(clearmsg_saves[1]));
                        if (dbMessInfo.Rows.Count > 0)
                        {
                            DataBll.DeleteVipMsgAllList(Convert.ToInt32(clearmsg_saves[1]));
                        }
                    }
                }
                //清理流水表短信记录
                DataTable dbMessInfo1 = DataBll.GetFlowMsgAllList();
                if (dbMessInfo1.Rows.Count > 0)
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

        //会员购买的商品根据推算使用天数，提前N天自动发送短信提醒
        //获取会员购买的商品根据推算使用天数信息，符合要求时发送短信进行提醒
        public override void vip_PurchaseItemDaySend(object sender, ElapsedEventArgs e)
        {
            // These guards and the parse of saleSMS_sendTitem run outside the try. The two
            // '/'-separated times are moved onto today's date, keeping only hour, minute and
            // second, so a stored "08:30:00" becomes today at 08:30:00.
            if (MessageAgentModel == null) return;
            if (!isSendTime()) return;
            string timeInfo = MessageAutoModel.saleSMS_sendTitem;
            string[] timelist = timeInfo.Split('/');
            string starttime = timelist[0];
            string endtime = timelist[1];
            DateTime starttime1 = Convert.ToDateTime(starttime);
            DateTime endtime1 = Convert.ToDateTime(endtime);
            DateTime todaytime = DateTime.Now;
            starttime1 = new DateTime(todaytime.Year, todaytime.Month, todaytime.Day, starttime1.Hour, starttime1.Minute, starttime1.Second);
            endtime1 = new DateTime(todaytime.Year, todaytime.Month, todaytime.Day, endtime1.Hour, endtime1.Minute, endtime1.Second);
            string msgURL = MessageAgentModel.messageSend;
            string userId = MessageAgentModel.userId;
            string userPwd = MessageAgentModel.userPwd;
            //20.17.2.6会员短信配置签名与门店结束语前后顺序不一致
            string userEnd = string.IsNullOrEmpty(MessageAgentModel.userEnd) ? MessageAgentModel.userEnd : "[" + MessageAgentModel.userEnd + "]";
            string linkref = MessageAgentModel.linkRef;
            string linkid = MessageAgentModel.linkID;
            try
            {
                // A progress line goes to the main_run log before the enabled flag is read, so it
                // appears whether or not the job is on.
                ErrorLog.WriteOtherLog("main_run", string.Format("会员购买的商品根据推算使用天数，提前N天自动发送短信提醒 ...... 时间:{0}" + Environment.NewLine, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")));
                DataTable dbMessInfo = new DataTable();
                //会会员购买的商品根据推算使用天数发送短信的数据
                string products = MessageAutoModel.vipitem_advanceday;
                // vipitem_advanceday is split on '/', and only fields 0 and 2 are used. The middle
                // field is not passed to the service.
                string[] products1 = products.Split('/');
                //会员购买的商品根据推算使用天数发送短信的数据是否点击开关
                if (products1[0].ToString().Equals("1"))
                {
                    sendMgService.vip_PurchaseItemDaySend(MessageAutoModel.caretimestart, MessageAutoModel.caretimeend,
                        products1[2].ToString(), MessageAutoModel.allsalehh, MessageAgentModel.userEnd);
                }
            }
            catch (Exception ex)
            {
                // On error this handler restarts _myTimer and returns, instead of setting IsStart
                // as the other handlers do.
                ErrorLog.WriteErrorLog("发送【会员购买的商品根据推算使用天数，提前N天自动发送短信提醒】短信报错：" + ex.ToString());
                _myTimer.Start();
                return;
            }
        }

        //会员买单后发送商品使用说明短信提醒
        public override void vip_sendMessageToCustomerPartVipItemInstructions(object sender, ElapsedEventArgs e)
        {
            // strMarketName labels the progress entry in main_run. On error it also names the log
            // that receives only the stack trace.
            string strMarketName = "会员买单后自动发送商品使用说明短信提醒";
            try
            {
                ErrorLog.WriteOtherLog("main_run",
                           string.Format("{1} ...... 时间:{0}" + Environment.NewLine, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), strMarketName));
                // IsVafunc19on gates the whole job. When it returns false, a note goes to main_run
                // and nothing is sent.
                if (!IsVafunc19on())
                {
                    ErrorLog.WriteOtherLog("main_run", string.Format("营销功能未开启"));
                    return;
                }
                DataTable dbMessInfo = new DataTable();
                string vip_iteminstructions = MessageAutoModel.vip_iteminstructions;
                string[] vip_iteminstructionS = vip_iteminstructions.Split('/');
                // vip_iteminstructions is flag/text. The text, the save window as
                // culture-formatted strings, and allsalehh go to the service.
                if (vip_iteminstructionS[0].ToString().Equals("1"))
                {
                    string iteminstructionmess = vip_iteminstructionS[1].ToString();
                    sendMgService.vip_sendMessageToCustomerPartVipItemInstructions(MessageAutoModel.saveStartSendTiem.ToString(),
                        MessageAutoModel.saveEndSendTiem.ToString(), MessageAutoModel.allsalehh, iteminstructionmess);
                }

            }
            catch (Exception ex)
            {
                // This catch records only the stack trace, not the message, and does not set
                // IsStart.
                ErrorLog.WriteOtherLog(strMarketName, ex.StackTrace);
            }
        }
        //未发送信息处理、小额支付密码验证信息处理、小额支付提现申请提醒消息处理
        public override void SpecialInfo(Object sender, ElapsedEventArgs e)
        {
            try
            {
                // Resends the rows returned by GetWaitForSendFlow directly over HTTP. Nothing runs
                // when SendType is "1" or MessageAgentModel is null.
                if (ProductModel.SendType != "1")
                {
                    if (MessageAgentModel != null)
                    {
                        //查询待发送的短信
                        DataTable dtSendFalg = new DataTable();
                        dtSendFalg = DataBll.GetWaitForSendFlow();
                        foreach (DataRow row in dtSendFalg.Rows)
                        {
                            string msgURL = "", strMobile = row["mobile"].ToString(), strMessage = row["mess"].ToString();
                            // The unboxing cast needs flow_id to be stored as decimal. Any other
                            // boxed type throws outside the per-row try, so the outer catch ends
                            // the loop for every remaining row and sets IsStart.
                            decimal FlowId = (decimal)row["flow_id"];
                            //吉信通处理
                            if (MessageAgentModel.messageSend.Equals("吉信通"))
                            {
                                // Each value is URL-encoded in GB2312 for this provider, and
                                // filter carries the current time.
                                msgURL = MessageAgentModel.linkRef +
                                         "id=" + HttpUtility.UrlEncode(MessageAgentModel.userId, Encoding.GetEncoding("gb2312")) +
                                         "&pwd=" + HttpUtility.UrlEncode(MessageAgentModel.userPwd, Encoding.GetEncoding("gb2312")) +
                                         "&to=" + HttpUtility.UrlEncode(strMobile, Encoding.GetEncoding("gb2312")) +
                                         "&content=" + HttpUtility.UrlEncode(strMessage, Encoding.GetEncoding("gb2312")) +
                                         "&time=" + "&filter=" + System.DateTime.Now.ToString();
                            }
                            else if (MessageAgentModel.messageSend.Equals("三三得玖"))
                            {
                                // For this provider the account is linkID and userId joined by
                                // ':', userPwd and the mobile are appended unencoded, and only the
                                // content is GB2312 URL-encoded.
                                msgURL = MessageAgentModel.linkRef +
                                         "username=" + MessageAgentModel.linkID + ":" + MessageAgentModel.userId +
                                         "&password=" + MessageAgentModel.userPwd +
                                         "&from=001&to=" + strMobile +
                                         "&content=" + HttpUtility.UrlEncode(strMessage, Encoding.GetEncoding("gb2312")) +
                                         "&presendTime=";
                            }
                            else if (MessageAgentModel.messageSend.Equals("快易通"))
                            {
                                // For this provider pwd is EncryptAndDecrypt.GetMd5 of userId
                                // followed by userPwd, and again only the content is GB2312
                                // URL-encoded.
                                msgURL = MessageAgentModel.linkRef +
                                         "sn=" + MessageAgentModel.userId +
                                         "&pwd=" + EncryptAndDecrypt.GetMd5(MessageAgentModel.userId + MessageAgentModel.userPwd) +
                                         "&mobile=" + strMobile +
                                         "&content=" + HttpUtility.UrlEncode(strMessage, Encoding.GetEncoding("gb2312")) +
                                         "&ext=&rrid=&stime=";
                            }
                            else
                            {
                                // An unrecognised messageSend value gives an empty URL.
                                // WebRequest.Create then throws, the inner catch logs it, and the
                                // row is not marked sent.
                                msgURL = "";
                            }
                            try
                            {
                                // The response body is read in full and split on '/', and only the
                                // first piece is examined.
                                WebRequest wReq = WebRequest.Create(msgURL);
                                string[] resultInfo;
                                using (WebResponse wResp = wReq.GetResponse())
                                using (Stream s = wResp.GetResponseStream())
                                using (StreamReader sr = new StreamReader(s))
                                {
                                    resultInfo = sr.ReadToEnd().Split('/');
                                }
                                int resultNum = 0;
                                bool IsResult;
                                if (MessageAgentModel.messageSend.Equals("三三得玖"))
                                {
                                    // IsResult is true when the reply is not understood, and the
                                    // row is then skipped. For this provider a reply starting with
                                    // "OK:" counts as success and sets resultNum to 200. Every
                                    // other provider's first piece must parse as an int.
                                    IsResult = !resultInfo[0].StartsWith("OK:");
                                    if (!IsResult)
                                        resultNum = 200;
                                }
                                else
                                {
                                    IsResult = !int.TryParse(resultInfo[0], out resultNum);
                                }
                                if (IsResult)
                                    continue;
                                // Success codes differ by provider: 200 for the "OK:" provider, 1
                                // for the MD5 provider, and 0 for the rest. A reply "0/..." to the
                                // GB2312-id provider marks the flow. A reply "-2" parses but is
                                // not 0, so the row is left unmarked and nothing is logged.
                                if (MessageAgentModel.messageSend.Equals("三三得玖"))
                                {
                                    if (resultNum == 200)
                                        DataBll.UpdateSendFlag(FlowId);
                                }
                                else if (MessageAgentModel.messageSend.Equals("快易通"))
                                {
                                    if (resultNum == 1)
                                        DataBll.UpdateSendFlag(FlowId);
                                }
                                else
                                {
                                    if (resultNum == 0)
                                        DataBll.UpdateSendFlag(FlowId);
                                }
                            }
                            catch (Exception ex)
                            {
                                // The GB2312-encoded password in the URL is replaced with
                                // asterisks before logging, so the log does not hold the
                                // credential. With no password set, the URL is logged as is.
                                // The 快易通 URL carries only an MD5 of account and password,
                                // which is not replaced.
                                string logURL = string.IsNullOrEmpty(MessageAgentModel.userPwd) ? msgURL
                                    : msgURL.Replace(HttpUtility.UrlEncode(MessageAgentModel.userPwd, Encoding.GetEncoding("gb2312")), "******");
                                ErrorLog.WriteErrorLog("发送【待发送短信】给运营商时报错，短信地址【" + logURL + "】：" + ex.Message);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【待发送短信】短信报错：" + ex.Message);
                IsStart = true;
            }
        }

        //会员扫描移动支付码成功后，发送一条决策者信息
        private void MobilePaymentToDecisionMakerSendMessage()
        {
            // Runs only when SendType is not "1". Today's mobile-payment notices are fetched using
            // 00:00:00 and 23:59:59 bounds built as formatted strings.
            if (ProductModel.SendType != "1")
            {
                //获取会员扫描移动支付码成功后，发送一条决策者信息列表
                DataTable dataTable = DataBll.GetMobilePayMess(System.DateTime.Now.ToString("yyyy-MM-dd 00:00:00"), System.DateTime.Now.ToString("yyyy-MM-dd 23:59:59"));
                string strContent = string.Empty;
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    // The text of the first row is sent to every row's mobile, and the other rows'
                    // mess values are not used. With no rows the loop does nothing.
                    strContent = dataTable.Rows[0]["mess"].ToString();
                }
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    try
                    {
                        string strMobile = dataRow["mobile"].ToString();
                        string strCardId = dataRow["card_id"].ToString();
                        string strErrMess = string.Empty;
                        // A success updates that row's flow and writes a log entry labelled for
                        // the decision-maker. A false return is neither logged nor flagged.
                        if (sendMessage.SendMessageByJxt(strContent, strMobile, out strErrMess))
                        {
                            DataBll.Eshop5UpdateMobilePayMessDuanXin(strCardId, dataRow["flow_id"].ToString());
                            DataBll.InsertLog(strContent, strMobile, "修改移动支付设置后自动发送", "决策者");
                        }
                    }
                    catch (Exception ex)
                    {
                        // The catch reads the mobile by column position 1 rather than by name,
                        // logs the error with the content, and sets IsStartju.
                        DataBll.InsertLog(strContent + "错误" + ex.ToString(), dataRow[1].ToString(), "修改移动支付设置后自动发送", "决策者");
                        IsStartju = true;
                    }
                }
            }
        }

        //获取门店
        private List<string> GetSendBranchNos(DataRow row)
        {
            List<string> SendBranchNos = new List<string>();

            // row[0] is the branch level, row[2] the area branch number and row[3] a single branch
            // number.
            string BranchLevel = row[0].ToString();

            switch (BranchLevel)
            {
                case "总部":
                    // "总部" collects the first column of every row from GetEffectiveBranchNos. A
                    // null or empty table gives an empty list.
                    DataTable dtBranchNos = DataBll.GetEffectiveBranchNos();

                    if (dtBranchNos != null && dtBranchNos.Rows.Count > 0)
                    {
                        foreach (DataRow drBranchNos in dtBranchNos.Rows)
                        {
                            SendBranchNos.Add(drBranchNos[0].ToString());
                        }
                    }
                    break;
                case "区域":
                    // "区域" needs a non-empty row[2]. The branches of that area come from
                    // GetBranchByAreaBranchNo, first column only.
                    if (!string.IsNullOrEmpty(row[2].ToString()))
                    {
                        DataTable dtBranchByArea = DataBll.GetBranchByAreaBranchNo(row[2].ToString());
                        if (dtBranchByArea != null && dtBranchByArea.Rows.Count > 0)
                        {
                            foreach (DataRow drBranchByArea in dtBranchByArea.Rows)
                            {
                                SendBranchNos.Add(drBranchByArea[0].ToString());
                            }
                        }
                    }
                    break;
                default:
                    // Any other level adds row[3] on its own when it is not empty, so the list
                    // holds zero or one entry.
                    if (!string.IsNullOrEmpty(row[3].ToString()))
                    {
                        SendBranchNos.Add(row[3].ToString());
                    }
                    break;
            }
            return SendBranchNos;
        }

        //构造决策者信息内容
        private void ConstructionContent(DataTable dbMessInfo, bool isSendDetailSaleData, ref string Content)
        {
            try
            {
                // Content is passed by ref and only appended to, so the caller's starting text
                // stays as a prefix. A null or empty table replaces it with the fixed no-business
                // sentence.
                if (dbMessInfo == null || dbMessInfo.Rows.Count < 1)
                    Content = "今天没有营业。";
                else
                {
                    if (!isSendDetailSaleData)
                    {
                        // In the summary form, columns 0, 1 and 2 become sales, cost and gross
                        // profit, and each row ends with ';'. A row (100, 60, 40) appends the
                        // three labelled values 100, 60 and 40 followed by ';'.
                        for (int i = 0; i <= dbMessInfo.Rows.Count - 1; i++)
                        {
                            Content += "总销售金额为：" + dbMessInfo.Rows[i][0].ToString() + "，总销售成本为：" + dbMessInfo.Rows[i][1].ToString() + "，总销售毛利为：" + dbMessInfo.Rows[i][2].ToString() + ";";
                        }
                    }
                    else
                    {
                        // In the detail form, column 1 is written in brackets as the row label,
                        // then columns 2, 3 and 4 follow as sales, cost and gross profit.
                        for (int i = 0; i <= dbMessInfo.Rows.Count - 1; i++)
                        {
                            Content += "[" + dbMessInfo.Rows[i][1] + "]" + "总销售金额为：" + dbMessInfo.Rows[i][2].ToString() + "，总销售成本为：" + dbMessInfo.Rows[i][3].ToString() + "，总销售毛利为：" + dbMessInfo.Rows[i][4].ToString() + ";";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure keeps whatever Content already holds, logs the message and sets
                // IsStartju.
                ErrorLog.WriteErrorLog("构造决策者信息内容失败：" + ex.Message);
                IsStartju = true;
            }
        }

        //根据门店向该门店的下的管理员，导购，决策者发送信息
        private void SendMessagePolicyDecision(DateTime NowTime, string CardId, string Content,
            string BranchNo, string Tel, string Tel2)
        {
            try
            {
                // Any SendType except "0" takes the WeChat path. A record is inserted unless
                // IsSendWeiXin already reports one for this time and card.
                if (ProductModel.SendType != "0")
                {
                    //微信
                    //发送信息
                    if (!DataBll.IsSendWeiXin(NowTime, CardId))
                    {
                        DataBll.Eshop5InsertJugleWX(CardId, "K", Content, BranchNo);
                    }
                }
                // Any SendType except "1" sends SMS, skipped when IsSendDuanXinJueCe already finds
                // this content for the time and card. SendType "0" sends to Tel, and every other
                // type sends to Tel2.
                if (ProductModel.SendType != "1")
                {
                    string strErrMess = string.Empty;
                    if (!DataBll.IsSendDuanXinJueCe(NowTime, CardId, Content))
                    {
                        // Only a successful send inserts the SMS record, with flag "0", and writes
                        // the log. A false return leaves no record, so a later tick can try again.
                        if (sendMessage.SendMessageByJxt(Content, ProductModel.SendType == "0" ? Tel : Tel2, out strErrMess))
                        {
                            //短信
                            DataBll.Eshop5InsertJugleDuanXin(CardId, "K", Content, BranchNo, NowTime, "0");
                            DataBll.InsertLog(Content, Tel, "每日营业情况自动发送", "决策者");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged together with the content and sets IsStartju, and the
                // SMS step is skipped if the WeChat step threw.
                DataBll.InsertLog(Content + "错误" + ex.ToString(), Tel, "每日营业情况自动发送", "决策者");
                IsStartju = true;
            }
        }

        //根据门店向该门店的下的管理员，导购，决策者发送信息
        private void SendMessagePolicyDecisionMicro(bool IsChecked, DateTime NowTime, string Mobile, string Content)
        {
            try
            {
                if (ProductModel.SendType != "0")
                {
                    //微信
                    //发送信息
                    string CardId = SIGfunc.GetCardIDByMobile(Mobile);
                    if (!DataBll.IsSendWeiXin(NowTime, CardId))
                    {
                        DataBll.Eshop5InsertJugleWX(CardId, "K", Content);
                    }
                }
                if (ProductModel.SendType != "1")
                {
                    // SMS goes out only when IsChecked. Unlike SendMessagePolicyDecision, no
                    // earlier-send check is made and no SMS record is inserted, only the log.
                    if (IsChecked)
                    {
                        string strErrMess = string.Empty;
                        if (sendMessage.SendMessageByJxt(Content, Mobile, out strErrMess))
                        {
                            //短信
                            DataBll.InsertLog(Content, Mobile, "每日营业情况自动发送", "决策者");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DataBll.InsertLog(Content + "错误" + ex.ToString(), Mobile, "每日营业情况自动发送", "决策者");
                IsStartju = true;
            }
        }

        #region 20.0.3最好微信技术对接会员短信
        //会员绑定发送积分奖励短信
        public override void VipBonusPointsSendMessage(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null) return;
                // vip_bonus_points is flag/text, and this job has no GetMessageInfo or isSendTime
                // guard.
                string[] strRewards = MessageAutoModel.vip_bonus_points.Split('/');
                if (strRewards[0].ToString().Equals("1"))
                {
                    string mess = strRewards[1].ToString();
                    sendMgService.VipBonusPointsSendMessage(1, mess,
                        MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem,
                        MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                WxMessageSend.BLL.Comm.ErrorLog.WriteErrorLog("处理券会员积分奖励业务报错：" + ex.ToString());
                IsStart = true;
            }
        }

        //PLUS会员购买自动发送短信提醒
        public override void PlusVipBuySendMessage(Object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null) return;
                // PLUS purchase reminders also require isSendTime, which is checked after the
                // agent null test.
                if (!isSendTime()) return;
                string[] vipBuyContents = MessageAutoModel.plusvip_save.Split('/');
                if (vipBuyContents[0].ToString().Equals("1"))
                {
                    string mess = vipBuyContents[1].ToString();
                    sendMgService.PlusVipBuySendMessage(1, mess,
                        MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem,
                        MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                WxMessageSend.BLL.Comm.ErrorLog.WriteErrorLog("处理PLUS会员购买提醒业务报错：" + ex.ToString());
                IsStart = true;
            }
        }
        //PLUS会员到期前X天发送短信
        public override void PlusVipFrontDaySendMessage(Object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null) return;
                // plusvip_overdate is flag/days/text, so "1/7/text" passes 7 days along with the
                // raw care window strings.
                string[] vipOveragedates = MessageAutoModel.plusvip_overdate.Split('/');
                if (vipOveragedates[0].ToString().Equals("1"))
                {
                    int days = Convert.ToInt32(vipOveragedates[1]);
                    string mess = vipOveragedates[2].ToString();
                    sendMgService.PlusVipFrontDaySendMessage(1, days, MessageAutoModel.caretimestart, MessageAutoModel.caretimeend, mess, MessageAgentModel.userEnd, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                WxMessageSend.BLL.Comm.ErrorLog.WriteErrorLog("处理PLUS会员到期提醒业务报错：" + ex.ToString());
                IsStart = true;
            }
        }
        //PLUS会员生日前X天发送短信
        public override void vip_PlusBirthdaySend(Object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null) return;
                DataTable dbMessInfo = new DataTable();
                string vip = MessageAutoModel.plus_vip;
                // plus_vip is split on '/', and only fields 0 and 2 are used. The service gets no
                // ref IsStart.
                string[] vips = vip.Split('/');
                if (vips[0].ToString().Equals("1"))
                {
                    sendMgService.vip_PlusBirthdaySend(MessageAutoModel.caretimestart, MessageAutoModel.caretimeend,
                        vips[2].ToString(), MessageAutoModel.allsalehh, MessageAgentModel.userEnd);
                }
            }
            catch (Exception ex)
            {
                WxMessageSend.BLL.Comm.ErrorLog.WriteErrorLog("发送【会员生日前X天】短信报错：" + ex.Message);
                IsStart = true;
            }
        }
        //PLUS返利发送短信
        public override void vip_PlusRebateSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null) return;
                DataTable dt = new DataTable();
                string str = MessageAutoModel.plusvip_rebate;
                // plusvip_rebate is flag/text. Unlike the other save-window jobs, allsalehh is not
                // passed to the service.
                string[] strs = str.Split('/');
                if (strs[0].ToString().Equals("1"))
                {
                    string strmess = strs[1].ToString();
                    sendMgService.PlusRebateSendMessage(1, strmess,
                        MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem,
                        MessageAgentModel.userEnd, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                WxMessageSend.BLL.Comm.ErrorLog.WriteErrorLog("发送【PLUS会员购物返利】短信报错：" + ex.Message);
                IsStart = true;
            }
        }
        #endregion 最好微信技术对接会员短信


        //会员积分过期前N天提醒
        public override void vip_OverdaySend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null) return;
                if (!isSendTime()) return;
                string overdate = MessageAutoModel.vipoverdate;
                // vipoverdate is split on '/', and only fields 0 and 2 are used. The call takes no
                // ref IsStart, so only the catch sets it.
                string[] overdates = overdate.Split('/');
                if (overdates[0].ToString().Equals("1"))
                {
                    sendMgService.vip_OverdaySend(MessageAutoModel.caretimestart, MessageAutoModel.caretimeend,
                        overdates[2], MessageAutoModel.allsalehh, MessageAgentModel.userEnd);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员积分有效期还有N天到期，自动发送短信提醒】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }


        //会员性有效期过期前N天提醒
        public override void vip_SavOverdaySend(object sender, ElapsedEventArgs e)
        {

            try
            {
                if (MessageAgentModel == null) return;
                if (!isSendTime()) return;
                string overdate = MessageAutoModel.vip_sav_overdate;
                // vip_sav_overdate follows the same layout as the points-expiry job, with only
                // fields 0 and 2 used.
                string[] overdates = overdate.Split('/');
                if (overdates[0].ToString().Equals("1"))
                {
                    sendMgService.vip_SavOverdaySend(MessageAutoModel.caretimestart, MessageAutoModel.caretimeend,
                        overdates[2], MessageAutoModel.allsalehh, MessageAgentModel.userEnd);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员储值有效期还有N天到期，自动发送短信提醒】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }
        //精准营销文本短信
        public override void vip_AccurateMarking(object sender, ElapsedEventArgs e)
        {
            try
            {
                // There is no enabled-flag check: every row that GetMkSendContent returns for
                // allsalehh is considered.
                DataTable dt = DataBll.GetMkSendContent(MessageAutoModel.allsalehh);
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        string mobile = dr["mobile"].ToString();
                        string cardId = dr["card_id"].ToString();
                        string floew = dr["flow_id"].ToString();
                        // The DataRow indexer gives DBNull rather than null for empty cells, and
                        // DBNull.ToString() is empty, so these columns read as "" either way.
                        string vipName = (dr["vip_name"] == null ? "" : dr["vip_name"]).ToString();
                        if (mobile.Trim() == "") continue;
                        string content = (dr["mess"] == null ? "" : dr["mess"]).ToString();
                        string plan_no = (dr["plan_no"] == null ? "" : dr["plan_no"]).ToString();
                        // Same channel rule as the rebate job: SMS is skipped only when OnlySendWx
                        // is on, SendType is "2" and the card has an OpenID. Rows under SendType
                        // "1" are left untouched.
                        if (!ProductModel.OnlySendWx || !(ProductModel.SendType == "2") || !DataBll.IsOpenID(cardId))
                        {
                            if (ProductModel.SendType == "0" || ProductModel.SendType == "2")
                            {
                                try
                                {
                                    string strerr = string.Empty;
                                    // Success marks the row and logs the content with userEnd
                                    // appended. A failure is logged but does not set IsStart, and
                                    // this code leaves the row unmarked.
                                    if (sendMessage.SendMessageByJxt(content, mobile, out strerr))
                                    {
                                        DataBll.UpdateStatus1(cardId, floew, content);
                                        DataBll.InsertLog((content + MessageAgentModel.userEnd).ToString(), mobile, "精准营销短信文本自动发送", vipName, cardId);
                                    }
                                    else
                                    {
                                        WxMessageSend.BLL.Comm.ErrorLog.WriteErrorLog("发送精准营销短信通知错误：" + strerr);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    ErrorLog.WriteErrorLog("精准营销文本短信错误：" + ex.ToString());
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送精准营销-营销文本信息错误：" + ex.ToString());
                IsStart = true;
            }
        }
    }
}
