/*
 * Timer handlers that turn each store's auto-message settings into SMS sends for member events
 * such as low card balance, consumption, birthdays, upgrades, rebates, coupons and appointments.
 * Each handler reads one slash-separated setting from MessageAutoModel and acts only when its
 * first field is "1"; later fields hold a threshold and a text template. Most handlers pass the
 * work to sendMgService together with the shared IsStart flag by reference. The rebate, upgrade,
 * pending-flow and precise-marketing handlers instead read rows through DataBll, send each
 * message, then mark the row and write a log. Most handlers first return when MessageAgentModel is
 * null, and on an exception they write to ErrorLog and set IsStart to true.
 */
using System;
using System.Text;
using System.Data;
using System.Timers;
using System.Web;
using System.Net;
using System.IO;
using Model;
using WxMessageSend.BLL.Comm;
namespace BLL.ProductBLL
{
    /// <summary>
    /// Every override takes (sender, ElapsedEventArgs), so each can be attached to a
    /// System.Timers.Timer Elapsed event. All of them except SendMessageToDecisionMaker ignore both
    /// arguments.
    /// </summary>
    public class ProductEbeauty55 : SendMessingBase
    {

        #region 构造函数

        public ProductEbeauty55(Model.ProductDataInfo p) :
            base(p) //调用父类的构造方法
        {
            // The product settings go to the base constructor and are also stored in ProductModel.
            // Later handlers read SendType and OnlySendWx from it to choose between sending an SMS
            // and only recording the row.
            ProductModel = p;
        }

        #endregion
      
        /// <summary>
        /// 处理会员普通营销业务
        /// </summary>
        public override void vip_MarketingBusiness(object sender, ElapsedEventArgs e)
        {
            try
            {
                // The whole normal marketing pass runs inside DataBll. A failure is logged with
                // its message text only, and IsStart is not touched.
                DataBll.ExecVipNormalMarkRun();
            }
            catch(Exception ex)
            {
                ErrorLog.WriteErrorLog("处理会员普通营销业务报错：" + ex.Message);
            }            
        }

        /// <summary>
        /// 会员储值卡余额低于X元，自动发送短信提醒
        /// </summary>
        public override void vip_CardLowerAmountSend(object sender, ElapsedEventArgs e)
        {
            // Both gates run before the try block. The handler returns quietly when
            // GetMessageInfo() or isSendTime() returns false, and an exception thrown by either
            // one is not logged here.
            if (!GetMessageInfo())
            { return; }
            if(!isSendTime())
            {
                return;
            }
            try
            {
                //153/100/您好，会员卡余额已不足￥&，请及时充值。谢谢合作
                DataTable dtVip = new DataTable();
                // card_little holds enabled/threshold/template; "1/50/text" gives a threshold of
                // 50 and the template "text". An enabled setting with fewer than three fields
                // throws IndexOutOfRangeException, which the catch below logs.
                string vipcard = MessageAutoModel.card_little;//储值卡金额
                string[] arrayVipCard = vipcard.Split('/');
                if (arrayVipCard[0].ToString().Equals("1"))
                {
                    // Convert.ToInt32 throws FormatException for a non-numeric threshold such as
                    // "50.5". The catch then logs the full exception and sets IsStart.
                    int amt = Convert.ToInt32(arrayVipCard[1]);
                    string content = arrayVipCard[2].ToString();
                    // The leading 1 and the agent signature userEnd are passed through unchanged.
                    // Because IsStart goes by reference, the service itself can change the shared
                    // flag.
                    sendMgService.VipStoredCardAmtLowerSendMessage(1, amt, content, MessageAgentModel.userEnd, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员储值卡金额低于】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }

        #region 根据在店消费记录自动发送短信
        /// <summary>
        /// 根据在店消费记录自动发送短信（根据投诉号取消）
        /// 会员消费X元以上，自动发送短信提醒
        /// </summary>
        public override void vip_CheckConsumptionSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Only the agent model is checked for null. A null MessageAutoModel throws on the
                // next read, and the catch below logs that.
                if(MessageAgentModel == null)
                {
                    return;
                }
                DataTable dtVip = new DataTable();
                string vipsale = MessageAutoModel.consumer_auto;//消费金额
                string[] arrayVipSale = vipsale.Split('/');
                // vip_sale_single is true only for the exact string "1"; "0", an empty string and
                // null all give false.
                bool vip_sale_single = MessageAutoModel.vip_sale_single == "1" ? true : false;
                if (arrayVipSale[0].ToString().Equals("1"))
                {
                    int amt = Convert.ToInt32(arrayVipSale[1]);
                    string content = arrayVipSale[2].ToString();
                    // The saved send window (saveStartSendTiem to saveEndSendTiem), the
                    // single-sale switch and allsalehh are handed on unchanged. This handler makes
                    // no time check of its own.
                    sendMgService.VipConsumeAmtAboveSendMessage(1, amt, content, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, vip_sale_single, MessageAgentModel.userEnd,MessageAutoModel.allsalehh, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员消费X元以上】短信报错：" + ex.Message);
                IsStart = true;
            }
        }
        #endregion

        #region 会员计次消费X次以上，自动发送短信提醒
        /// <summary>
        /// 根据在店消费记录自动发送短信（根据投诉号取消）
        /// 会员计次消费X次以上，自动发送短信提醒
        /// </summary>
        public override void vip_GountConsumptionSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if(MessageAgentModel == null)
                {
                    return;
                }
                 DataTable dtVip = new DataTable();
                // consumer_jici uses the same enabled/number/template layout as consumer_auto.
                // Here the middle field is read as a visit count, e.g. 10 for "1/10/text".
                string vipsale = MessageAutoModel.consumer_jici;//计次次数
                string[] arrayVipSale = vipsale.Split('/');
                if (arrayVipSale[0].ToString().Equals("1"))
                {
                    int amt = Convert.ToInt32(arrayVipSale[1]);
                    string content = arrayVipSale[2].ToString();
                    //count 次数
                    sendMgService.VipTimeConsumeNumAboveSendMessage(1, amt, content, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员计次消费X次以上】短信报错：" + ex.Message);
                IsStart = true;
            }
        }
        #endregion

        /// <summary>
        /// 会员充值 生成提醒短信
        /// </summary>
        public override void vip_DepositSend(object sender, ElapsedEventArgs e)
        {
            // This handler has no try block. A malformed jc_save or a failure inside the service
            // leaves the Elapsed handler as an exception, and IsStart is left as it was.
            if (MessageAgentModel == null)
            {
                return;
            }

            DataTable dtVip = new DataTable();
            string vipjc = MessageAutoModel.jc_save;//会员计次充值
            // jc_save has only two fields, enabled/template, so the template is at index 1 rather
            // than 2. "1/text" sends "text"; a lone "1" throws on the next index.
            string[] arrayVipJc = vipjc.Split('/');
            if (arrayVipJc[0].ToString().Equals("1"))
            {
                string content = arrayVipJc[1].ToString();
                sendMgService.VipDepositSendMessage(1, content ,MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
            }

        }

        #region 会员取货
        /// <summary>
        /// Same two-field pattern as vip_DepositSend, read from qh_save. There is likewise no try
        /// block, so exceptions leave the handler without an ErrorLog entry.
        /// </summary>
        public override void vip_PickGoodsSend(object sender, ElapsedEventArgs e)
        {
            if (MessageAgentModel == null)
            {
                return;
            }

            DataTable dtVip = new DataTable();
            string vipqh = MessageAutoModel.qh_save;//会员取货
            string[] arrayVipQh = vipqh.Split('/');
            if (arrayVipQh[0].ToString().Equals("1"))
            {
                string content = arrayVipQh[1].ToString();
                sendMgService.VipPickupSendMessage(1, content,MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
            }
        }
        #endregion

        #region 会员退货
        /// <summary>
        /// Reads th_save in the same two-field layout. There is no try block here either, so this
        /// handler writes no error log.
        /// </summary>
        public override void vip_RenturnGoodsSend(object sender, ElapsedEventArgs e)
        {
            if (MessageAgentModel == null)
            {
                return;
            }

            DataTable dtVip = new DataTable();
            string vipqh = MessageAutoModel.th_save;//会员退货
            string[] arrayVipQh = vipqh.Split('/');
            if (arrayVipQh[0].ToString().Equals("1"))
            {
                string content = arrayVipQh[1].ToString();
                sendMgService.VipReturnGoodsSendMessage(1, content, MessageAutoModel.saveStartSendTiem,MessageAutoModel.saveEndSendTiem, MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
            }
        }
        #endregion
        /// <summary>
        /// 会员生日前X天，自动发送短信
        /// </summary>
        public override void vip_BirthdaySend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if(MessageAgentModel == null)
                {
                    return;
                }
                // vip holds enabled/days/template; e.g. "1/7/text" gives day = 7. The care window
                // and vipbirthday_save are passed to the service as raw strings, without being
                // parsed here.
                string vipbirthday = MessageAutoModel.vip;
                string[] arrayVipBbirthday = vipbirthday.Split('/');
                if (arrayVipBbirthday[0].ToString().Equals("1"))
                {
                    int day = Convert.ToInt32(arrayVipBbirthday[1]);
                    string caretimestart = MessageAutoModel.caretimestart;
                    string caretimeend = MessageAutoModel.caretimeend;
                    string vipbirthday_save = MessageAutoModel.vipbirthday_save;
                    string content = arrayVipBbirthday[2].ToString();
                    sendMgService.VipBirthdayFrontDaySendMessage(1, day, caretimestart, caretimeend, vipbirthday_save,content, MessageAgentModel.userEnd, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员生日前X天】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }

        #region 会员宝宝生日前X天，自动发送短信       
        /// <summary>
        /// 会员宝宝生日前X天，自动发送短信
        /// </summary>
        public override void vip_BabyBirthdaySend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if(MessageAgentModel == null)
                {
                    return;
                }
                // vipbabybirthday uses the same layout as the member birthday setting. The care
                // window and vipbirthday_save handed on are the same fields that vip_BirthdaySend
                // uses.
                string vipbirthday = MessageAutoModel.vipbabybirthday;
                string[] arrayVipBbirthday = vipbirthday.Split('/');
                if (arrayVipBbirthday[0].ToString().Equals("1"))
                {
                    int day = Convert.ToInt32(arrayVipBbirthday[1]);
                    string caretimestart = MessageAutoModel.caretimestart;
                    string caretimeend = MessageAutoModel.caretimeend;
                    string vipbirthday_save = MessageAutoModel.vipbirthday_save;
                    string content = arrayVipBbirthday[2].ToString();
                    sendMgService.BabyBirthdayFrontDaySendMessage(1, day, caretimestart, caretimeend, vipbirthday_save,content, MessageAgentModel.userEnd, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【宝宝生日前X天】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }       
        #endregion

        /// <summary>
        /// 会员积分满X分，自动发送短信提醒
        /// </summary>
        public override void vip_CumulativeIntegralSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if(MessageAgentModel == null)
                {
                    return;
                }
                DataTable dtVip = new DataTable();
                // acc_num holds enabled/points/template; "1/1000/text" gives acc = 1000 once the
                // time check below passes.
                string vipintegral = MessageAutoModel.acc_num;//积分
                string[] arrayIntegral = vipintegral.Split('/');
                string caretimestart = MessageAutoModel.caretimestart;
                string caretimeend = MessageAutoModel.caretimeend;
                // Convert.ToDateTime on a time-only value such as "08:00" yields that time on the
                // current date, so such a window applies every day. A value that includes a date
                // fixes the window to that single day.
                DateTime startcaretimestart = Convert.ToDateTime(caretimestart);
                DateTime endcaretimeend = Convert.ToDateTime(caretimeend);
                DateTime datenow = DateTime.Now;
                // Both comparisons are strict. With a window of 08:00 to 21:00, a tick at 07:59 or
                // at exactly 08:00 does nothing and one at 12:00 proceeds. The times are parsed
                // before the enable flag is read, so an unparsable time throws even when the
                // feature is off.
                if (DateTime.Compare(startcaretimestart, datenow) < 0 && DateTime.Compare(endcaretimeend, datenow) > 0)
                {
                    if (arrayIntegral[0].ToString().Equals("1"))
                    {
                        int acc = Convert.ToInt32(arrayIntegral[1]);
                        string content = arrayIntegral[2].ToString();

                        // Only the points threshold, the template and userEnd reach the service,
                        // because the window has already been applied here.
                        sendMgService.VipAccFullSendMessage(1, acc, content, MessageAgentModel.userEnd, ref IsStart);
                    }
                }              
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员积分满X分】短信报错：" + ex.Message);
                IsStart = true;
            }
        }



        /// <summary>
        /// 会员剩余积分满X分，自动发送短信提醒
        /// </summary>
        public override void vip_SurplusIntegralSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if(MessageAgentModel == null)
                {
                    return;
                }
                DataTable dtVip = new DataTable();
                string vipintegral = MessageAutoModel.remainderIntegral;//积分
                string[] arrayIntegral = vipintegral.Split('/');
                // Unlike vip_CumulativeIntegralSend, this handler does not check the care window
                // locally. It hands caretimestart and caretimeend to the service as strings.
                if (arrayIntegral[0].Equals("1"))
                {
                    int acc = Convert.ToInt32(arrayIntegral[1]);
                    string content = arrayIntegral[2].ToString();

                    sendMgService.VipResidualAccEqualsSendMessage(1, acc, content, MessageAgentModel.userEnd, MessageAutoModel.caretimestart, MessageAutoModel.caretimeend, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员剩余积分满X分】短信报错：" + ex.Message);
                IsStart = true;
            }
        }

        /// <summary>
        /// 储值卡充值自动发送短信提醒
        /// </summary>
        public override void vip_RechargeSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if(MessageAgentModel == null)
                {
                    return;
                }
                // card_save holds enabled/template, so "1/text" sends "text" with the saved send
                // window and allsalehh.
                string card_save = MessageAutoModel.card_save;
                string[] array_save = card_save.Split('/');
                if (array_save[0].ToString().Equals("1"))
                {
                    string content = array_save[1].ToString();                  
                    sendMgService.StoredCardRechargeSendMessage(1, content, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【储值卡充值】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }

        #region PLUS会员购买提醒
        /// <summary>
        /// PLUS会员购买自动发送短信提醒
        /// </summary>
        public override void PlusVipBuySendMessage(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Both the agent check and isSendTime() run inside the try block here, so any
                // exception they throw is logged and sets IsStart.
                if (MessageAgentModel == null)
                {
                    return;
                }
                if (!isSendTime())
                {
                    return;
                }
                // Splitting MessageAutoModel.plusvip_save directly throws NullReferenceException
                // when the setting is null; the catch logs it with the full stack.
                string[] plusvip_save = MessageAutoModel.plusvip_save.Split('/');
                if (plusvip_save[0].ToString().Equals("1"))
                {
                    string content = plusvip_save[1].ToString();
                    sendMgService.PlusVipBuySendMessage(1, content, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("处理PLUS会员购买提醒业务报错：" + ex.ToString());
                IsStart = true;
            }
        }
        #endregion

        #region PLUS会员到期前X天提醒
        /// <summary>
        /// PLUS会员到期前X天，自动发送短信提醒
        /// </summary>
        public override void PlusVipFrontDaySendMessage(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                {
                    return;
                }
                // plusvip_overdate holds enabled/days/template; "1/3/text" passes day = 3 with the
                // care window strings.
                string[] plusvip_overdate = MessageAutoModel.plusvip_overdate.Split('/');
                if (plusvip_overdate[0].ToString().Equals("1"))
                {
                    int day = Convert.ToInt32(plusvip_overdate[1]);
                    string content = plusvip_overdate[2].ToString();
                    sendMgService.PlusVipFrontDaySendMessage(1, day, MessageAutoModel.caretimestart, MessageAutoModel.caretimeend, content, MessageAgentModel.userEnd, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("处理PLUS会员到期提醒业务报错：" + ex.ToString());
                IsStart = true;
            }
        }
        #endregion

        #region 会员新发卡短信提醒(卡类型为金卡/银卡)

        /// <summary>
        /// 会员新发卡短信提醒(卡类型为金卡/银卡)
        /// </summary>
        public override void vip_NewEstablish(object sender, ElapsedEventArgs e)
        {
            try
            {
                if(MessageAgentModel == null)
                {
                    return;
                }
                DataTable dtvipnew = new DataTable();
                string vip_new = MessageAutoModel.vip_new;
                string[] arrayVipNew = vip_new.Split('/');
                // A new-card message is queued only when the feature is enabled and SendType is
                // not "1". With SendType "1", nothing happens for new cards.
                if (arrayVipNew[0].ToString().Equals("1") && ProductModel.SendType != "1")
                {
                    string content = arrayVipNew[1].ToString();
                    // Today's date in yyyy-MM-dd form is joined with the stored care times, so a
                    // caretimestart of "09:00" becomes 09:00 today. The window is not checked
                    // here; both ends go to the service as DateTime values.
                    string caretimestartstr = DateTime.Now.ToString("yyyy-MM-dd");
                    DateTime caretimestart = Convert.ToDateTime(caretimestartstr + " " + MessageAutoModel.caretimestart);
                    DateTime caretimeend = Convert.ToDateTime(caretimestartstr + " " + MessageAutoModel.caretimeend);
                    //拼凑请求格式    插入会员详情表 待发送短信
                    sendMgService.VipNewHairpinSendMessage(1, content, caretimestart, caretimeend, MessageAgentModel.userEnd, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员新发卡】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }


        #endregion
        #region 赠送优惠券提醒
        /// <summary>
        /// 赠送优惠券提醒
        /// gift_grant 1备注短信
        /// onlineorlinunder 0表示：线下发送短信；1表示：线上发送短信
        /// </summary>
        public override void vip_CouponSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if(MessageAgentModel == null)
                {
                    return;
                }
                // gift_grant holds enabled/template and an optional third field listing coupon
                // ids.
                string vip_gift = MessageAutoModel.gift_grant;
                string[] arrayVipGift = vip_gift.Split('/');
                string quanids = "0";//为优惠券表示类型 0表示全部 如果逗号隔开的那么如下
                // A two-field setting leaves quanids at "0". "1/text/3,5" sets it to "3,5", which
                // is passed on together with onlineorlinunder.
                if (arrayVipGift.Length >= 3)
                {
                    quanids = arrayVipGift[2].ToString();
                }
                if (arrayVipGift[0].ToString().Equals("1"))
                {
                    string content = arrayVipGift[1].ToString();
                    sendMgService.GiftCouponSendMessage(1, content, MessageAgentModel.userEnd, MessageAutoModel.onlineorlinunder, quanids, ref IsStart);
                    
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【优惠券发送】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }
        #endregion

        #region 会员积分营销赠送

        /// <summary>
        /// 会员积分营销赠送和储值卡赠送 会发送短信
        /// </summary>
        public override void vip_MarkingGivemoney(object sender, ElapsedEventArgs e)
        {

            // This handler has no try block, so a bad marking_send or a failure in the service
            // escapes it. The service call here takes no ref IsStart.
            if(MessageAgentModel == null)
            {
                return;
            }
            DataTable dtvipintegler = new DataTable();
            string vip_integler = MessageAutoModel.marking_send;
            string[] arrayVipGivemoney = vip_integler.Split('/');
            if (arrayVipGivemoney[0].ToString().Equals("1"))
            {
                string content = arrayVipGivemoney[1].ToString();
                // The send window is passed as DateTime.ToString() text, whose format follows the
                // current culture. In this service's argument order the template comes before
                // allsalehh.
                sendMgService.vip_MarkingGivemoney(MessageAutoModel.saveStartSendTiem.ToString(), MessageAutoModel.saveEndSendTiem.ToString(), content, MessageAutoModel.allsalehh,MessageAgentModel.userEnd);
            }
        }
        #endregion

        #region 会员兑换礼品发送短信提醒
        /// <summary>
        /// 会员兑换礼品发送短信提醒(以积分形式)
        /// </summary>
        public override void vip_GiftExchangeSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if(MessageAgentModel == null)
                {
                    return;
                }
                DataTable dtvipnew = new DataTable();
                // vip_giv3 holds enabled/template for the points gift-exchange message.
                string vip_new = MessageAutoModel.vip_giv3;
                string[] arrayVipNew = vip_new.Split('/');
                // As with new cards, SendType "1" suppresses this message entirely.
                if (arrayVipNew[0].ToString().Equals("1") && ProductModel.SendType != "1")
                {
                    string content = arrayVipNew[1].ToString();                    
                    sendMgService.GiftBlankingSendMessage(1, content, MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员积分冲减】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }
        #endregion
        #region 会员返利发送短信提醒
        /// <summary>
        /// 会员返利发送短信提醒
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_RevaluationRebateSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if(MessageAgentModel == null)
                {
                    return;
                }
                DataTable dtEbeauty = new DataTable();
                // fanli_save holds enabled/template; index 1 is the template filled in for each
                // row below.
                string ebeauty = MessageAutoModel.fanli_save;//会员返利
                string[] arrayEbeauty = ebeauty.Split('/');
                if (arrayEbeauty[0].ToString().Equals("1") && ProductModel.SendType != "1")
                {
                    //查询返利发送短信的待发列表并发送
                    dtEbeauty = DataBll.GetObjpoAllListfanli(MessageAutoModel.saveStartSendTiem.ToString(), MessageAutoModel.saveEndSendTiem.ToString(), MessageAutoModel.allsalehh);
                    // Rows are handled one at a time. A blank mobile, an empty filled-in message
                    // or a failed duplicate check each skip only that row.
                    for (int i = 0; i < dtEbeauty.Rows.Count; i++)
                    {
                        string smg1 = dtEbeauty.Rows[i]["mobile"].ToString();
                        // Trim means a mobile made only of spaces is skipped like an empty one.
                        if (smg1.Trim() == "")
                        {
                            continue;
                        }

                        String flow_no = dtEbeauty.Rows[i]["flow_no"].ToString();
                        String card_id = dtEbeauty.Rows[i]["card_id"].ToString();
                        string mess = dtEbeauty.Rows[i]["mess"].ToString();

                        // SetParamtes fills the template for this mobile, flow_no and card_id. An
                        // empty result skips the row without any log.
                        string SendMessage = DataBll.SetParamtes(arrayEbeauty[1].ToString(), smg1, flow_no, card_id, 0, "", "");
                        if (string.IsNullOrEmpty(SendMessage))
                        { continue; }
                        // oper_date is converted outside the inner try. A DBNull or unparsable
                        // value reaches the outer catch, which ends the loop for all remaining
                        // rows.
                        DateTime oper_date = Convert.ToDateTime(dtEbeauty.Rows[i]["oper_date"]);


                        //验证此条短信是否存在
                        if (!DataBll.GetfanliGrantFromMess(card_id, flow_no, oper_date, mess))
                        { continue; }
                        // The inner try keeps one failing send from stopping the other rows. When
                        // OnlySendWx is set, SendType is "2" and IsOpenID reports a bound member,
                        // the row is skipped with no update at all.
                        try
                        {
                            //会员只能微信数据，并且以微信发送为主，过滤掉绑定的会员数据
                            if (ProductModel.OnlySendWx && ProductModel.SendType == "2" && DataBll.IsOpenID(card_id))
                            {

                            }
                            //单独短信
                            else if (ProductModel.SendType == "0" || ProductModel.SendType == "2")
                            {
                                // SendType "0" and "2" both reach this SMS branch. For "2", it
                                // covers unbound members, and every member when OnlySendWx is off.
                                string status = string.Empty;
                                if (sendMessage.SendMessageByJxt(SendMessage, smg1, out status))
                                {
                                    // The row is marked by card_id and flow_id (not flow_no) with
                                    // the sent text. The log then stores the message followed by
                                    // userEnd, under the rebate log type.
                                    DataBll.UpdateStatus1(dtEbeauty.Rows[i]["card_id"].ToString(), dtEbeauty.Rows[i]["flow_id"].ToString(), SendMessage);
                                    DataBll.InsertLog((SendMessage + MessageAgentModel.userEnd).ToString(), smg1, "会员返利自动发送", dtEbeauty.Rows[i]["vip_name"].ToString(), dtEbeauty.Rows[i]["card_id"].ToString());
                                }
                                else
                                {
                                    // On a gateway failure the status text from SendMessageByJxt
                                    // is logged, IsStart is set and the row stays unmarked.
                                    ErrorLog.WriteErrorLog("发送【会员返利】短信给运营商时报错：" + status);
                                    IsStart = true;
                                }
                            }
                            else if (ProductModel.SendType == "1" && ProductModel.OnlySendWx)//只发送微信和指发送微信的情况下
                            {
                                DataBll.UpdateStatus1(dtEbeauty.Rows[i]["card_id"].ToString(), dtEbeauty.Rows[i]["flow_id"].ToString(), SendMessage);
                            }
                        }
                        catch (Exception ex)
                        {

                            // Exceptions from sending, marking or logging one row end up here, and
                            // the loop goes on with the next row.
                            ErrorLog.WriteErrorLog("发送【会员返利】短信给运营商时报错：" + ex.Message);
                            IsStart = true;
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
        #endregion

        #region 会员礼券还有N天到期，自动发送短信提醒
        /// <summary>
        /// 会员礼券还有N天到期，自动发送短信提醒
        /// </summary>
        public override void vip_VoucherDaySend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if(MessageAgentModel == null)
                {
                    return;
                }
                DataTable dtEbeauty = new DataTable();
                // gift_overdate holds enabled/days/template.
                string vipxye = MessageAutoModel.gift_overdate;//礼券还有N天到期
                string[] arrayVipOverdate = vipxye.Split('/');
                if (arrayVipOverdate[0].ToString().Equals("1"))
                {
                    // An empty days field gives 0 instead of throwing, but a non-numeric one still
                    // throws. The template at index 2 and the care window strings go straight to
                    // the service.
                    int days =string.IsNullOrEmpty(arrayVipOverdate[1])?0: Convert.ToInt32(arrayVipOverdate[1]);                   
                    sendMgService.vip_VoucherDaySend(MessageAutoModel.caretimestart, MessageAutoModel.caretimeend, arrayVipOverdate[2], days, MessageAgentModel.userEnd);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员礼券还有N天到期，自动发送短信提醒】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }
        #endregion

        #region 会员升级自动发送短信（此方法第一次消费发送短信，第二次不发送短信，需要存储每个会员卡当前的等级，当此方法发生改变时才进行发送短信）
        /// <summary>
        /// 会员升级自动发送短信
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_UpgradeSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if(MessageAgentModel == null)
                {
                    return;
                }
                DataTable dtVip = new DataTable();
                // vip_grade holds enabled/template; index 1 is filled in for each upgraded member.
                string Ebeauty = MessageAutoModel.vip_grade;//会员升级
                string[] arrayEbeauty = Ebeauty.Split('/');
                string caretimestart = MessageAutoModel.caretimestart;
                string caretimeend = MessageAutoModel.caretimeend;
                DateTime startcaretimestart = Convert.ToDateTime(caretimestart);
                DateTime endcaretimeend = Convert.ToDateTime(caretimeend);
                DateTime datenow = DateTime.Now;
                // This handler returns unless now lies strictly inside the care window. For
                // example, at exactly the end time it returns. It is the same test as in
                // vip_CumulativeIntegralSend, written as an early exit.
                if (DateTime.Compare(startcaretimestart, datenow) >= 0 || DateTime.Compare(endcaretimeend, datenow) <= 0)
                {
                    return;
                }
                if (arrayEbeauty[0].ToString().Equals("1"))
                {

                    //查询会员升级的待发列表并发送
                    dtVip = DataBll.GetVipUpgradeList(MessageAutoModel.saveStartSendTiem.ToString(), MessageAutoModel.saveEndSendTiem.ToString(), MessageAutoModel.allsalehh);
                    for (int i = 0; i < dtVip.Rows.Count; i++)
                    {
                        string smg1 = dtVip.Rows[i]["mobile"].ToString();
                        // flow_id is kept as smgflow_id for the breakpoint record and for the
                        // error messages that name the failed row.
                        string smgflow_id = dtVip.Rows[i]["flow_id"].ToString();
                        if (smg1.Trim() == "")
                        {
                            continue;
                        }
                        String card_id = dtVip.Rows[i]["card_id"].ToString();
                        // flow_no is passed as an empty string. The duplicate check below uses
                        // only card_id and oper_date.
                        string SendMessage = DataBll.SetParamtes(arrayEbeauty[1].ToString(), smg1, "",card_id, 0, "", "");
                        if (string.IsNullOrEmpty(SendMessage))
                        { continue; }

                        // oper_date is read before the inner try, so a DBNull here ends the whole
                        // loop through the outer catch.
                        DateTime oper_date = Convert.ToDateTime(dtVip.Rows[i]["oper_date"]);
                        //验证此条短信是否存在
                        if (!DataBll.GetVipUpgradeGrantFromMess(card_id, oper_date))
                        { continue; }
                        // Three SendType values are handled. "0" sends an SMS, "2" sends one
                        // unless OnlySendWx is set and the member is bound, and "1" only records
                        // the upgrade. Any other value does nothing for the row.
                        try
                        {
                            //会员只能微信数据，并且以微信发送为主，过滤掉绑定的会员数据
                            if (ProductModel.SendType == "0")
                            {
                                string status = string.Empty;
                                //发送短信提醒
                                if (sendMessage.SendMessageByJxt(SendMessage, smg1, out status))
                                {
                                    // A successful send writes three things in order: the upgrade
                                    // record with GlobalVar.Send_flag_wx, a breakpoint entry for
                                    // t_rm_vipupgrade_record, and a send log.
                                    DataBll.InsertNewVipUpgrade(dtVip.Rows[i]["card_id"].ToString(), dtVip.Rows[i]["branch_no"].ToString(), oper_date, GlobalVar.Send_flag_wx, SendMessage);
                                    DataBll.Putmess_t_sys_breakpoint("t_rm_vipupgrade_record", smgflow_id, "会员升级", "0");//插入记录到通知部门
                                    DataBll.InsertLog((SendMessage + MessageAgentModel.userEnd).ToString(), smg1, "会员升级自动发送", dtVip.Rows[i]["vip_name"].ToString(), dtVip.Rows[i]["card_id"].ToString());
                                }
                                else
                                {
                                    // If ErrorTimerCanllbak is set, it gets a Stop message naming
                                    // _myTimer, the send is tried up to three more times, and then
                                    // it gets a Start message. For example, fail, fail, success
                                    // ends the loop with num = 3 and thansuccess true. With no
                                    // callback, no retry is made and thansuccess stays false.
                                    bool thansuccess = false;
                                    if (ErrorTimerCanllbak != null)
                                    {
                                        ErrorTimerCanllbak.GetMessing("短信发送失败:失败短信为t_rm_vipupgrade_record表中" + smgflow_id + "的项,开始重新发送", "_myTimer", "Stop");
                                        int num = 0;
                                        while (!thansuccess && num < 3)
                                        {
                                            thansuccess = sendMessage.SendMessageByJxt(SendMessage, smg1, out status);
                                            num++;
                                        }
                                        string thanSucc = thansuccess ? "成功" : "失败";
                                        ErrorTimerCanllbak.GetMessing("重新发送短信" + thanSucc + ":" + thanSucc + "短信为t_rm_vipupgrade_record表中" + smgflow_id + "的项", "_myTimer", "Start");
                                    }
                                    if (!thansuccess)
                                    {
                                        // When every attempt fails, only the status of the last
                                        // attempt is logged, and IsStart is not changed in this
                                        // branch.
                                        ErrorLog.WriteErrorLog("发送【会员升级】短信给运营商时报错：" + status);
                                    }
                                    else
                                    {
                                        // On a successful retry, the upgrade record and the
                                        // breakpoint entry are written. No send log is stored on
                                        // this path, as in the SendType "2" branch.
                                        DataBll.InsertNewVipUpgrade(dtVip.Rows[i]["card_id"].ToString(), dtVip.Rows[i]["branch_no"].ToString(), oper_date, GlobalVar.Send_flag_wx, SendMessage);
                                        DataBll.Putmess_t_sys_breakpoint("t_rm_vipupgrade_record", smgflow_id, "会员升级", "0");//插入记录到通知部门
                                    }
                                }
                            }
                            else if (ProductModel.SendType == "2")
                            {
                                // IsOpenID is queried once per row and used both for the send
                                // decision and for the flag that is stored.
                                bool isopenid = DataBll.IsOpenID(card_id);//为true表示 此条会员为绑定的微信会员
                                // sendFlag stays "0" for a bound member and becomes "2" for an
                                // unbound one. For example, an unbound member reached by SMS is
                                // recorded with "2".
                                string sendFlag = "0";//发送标志 不含1 0：表示发送标志不明确 2：表示短信微信均有发送
                                if (!isopenid)
                                {
                                    sendFlag = "2";
                                }
                                // The condition reduces to !OnlySendWx || !isopenid: an SMS goes
                                // out unless the setting is WeChat-only and the member is bound.
                                if (!ProductModel.OnlySendWx || (ProductModel.OnlySendWx && !isopenid))
                                {
                                    string status = string.Empty;
                                    //发送短信提醒
                                    if (sendMessage.SendMessageByJxt(SendMessage, smg1, out status))
                                    {
                                        DataBll.InsertNewVipUpgrade(dtVip.Rows[i]["card_id"].ToString(), dtVip.Rows[i]["branch_no"].ToString(), oper_date, sendFlag, SendMessage);
                                        DataBll.Putmess_t_sys_breakpoint("t_rm_vipupgrade_record", smgflow_id, "会员升级", "0");//插入记录到通知部门
                                        DataBll.InsertLog((SendMessage + MessageAgentModel.userEnd).ToString(), smg1, "会员升级自动发送", dtVip.Rows[i]["vip_name"].ToString(), dtVip.Rows[i]["card_id"].ToString());
                                    }
                                    else
                                    {
                                        // Same stop, retry-up-to-three and restart sequence as the
                                        // SendType "0" branch. Here a final failure also sets
                                        // IsStart.
                                        bool thansuccess = false;
                                        if (ErrorTimerCanllbak != null)
                                        {
                                            ErrorTimerCanllbak.GetMessing("短信发送失败:失败短信为t_rm_vipupgrade_record表中" + smgflow_id + "的项,开始重新发送", "_myTimer", "Stop");
                                            int num = 0;
                                            while (!thansuccess && num < 3)
                                            {
                                                thansuccess = sendMessage.SendMessageByJxt(SendMessage, smg1, out status);
                                                num++;
                                            }
                                            string thanSucc = thansuccess ? "成功" : "失败";
                                            ErrorTimerCanllbak.GetMessing("重新发送短信" + thanSucc + ":" + thanSucc + "短信为t_rm_vipupgrade_record表中" + smgflow_id + "的项", "_myTimer", "Start");
                                        }
                                        if (!thansuccess)
                                        {
                                            ErrorLog.WriteErrorLog("发送【会员升级】短信给运营商时报错：" + status);
                                            IsStart = true;
                                        }
                                        else
                                        {
                                            // A successful retry stores sendFlag rather than
                                            // Send_flag_wx, together with the breakpoint entry and
                                            // no send log.
                                            DataBll.InsertNewVipUpgrade(dtVip.Rows[i]["card_id"].ToString(), dtVip.Rows[i]["branch_no"].ToString(), oper_date, sendFlag, SendMessage);
                                            DataBll.Putmess_t_sys_breakpoint("t_rm_vipupgrade_record", smgflow_id, "会员升级", "0");//插入记录到通知部门
                                        }
                                    }
                                }
                                else if (ProductModel.OnlySendWx && isopenid)
                                {
                                    // A bound member under WeChat-only is recorded with sendFlag
                                    // "0" plus a breakpoint entry. That member gets no SMS and no
                                    // send log.
                                    DataBll.InsertNewVipUpgrade(dtVip.Rows[i]["card_id"].ToString(), dtVip.Rows[i]["branch_no"].ToString(), oper_date, sendFlag, SendMessage);
                                    DataBll.Putmess_t_sys_breakpoint("t_rm_vipupgrade_record", smgflow_id, "会员升级", "0");//插入记录到通知部门
                                }
                            }
                            else if (ProductModel.SendType == "1")
                            {
                                // SendType "1" records each upgrade with flag "0" plus a
                                // breakpoint entry, and sends nothing.
                                DataBll.InsertNewVipUpgrade(dtVip.Rows[i]["card_id"].ToString(), dtVip.Rows[i]["branch_no"].ToString(), oper_date, "0", SendMessage);
                                DataBll.Putmess_t_sys_breakpoint("t_rm_vipupgrade_record", smgflow_id, "会员升级", "0");//插入记录到通知部门
                            }
                        }
                        catch (Exception ex)
                        {
                            ErrorLog.WriteErrorLog("发送【会员升级】短信给运营商时报错：" + ex.ToString());
                            IsStart = true;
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
        #endregion

        #region 定时清理发送记录
        /// <summary>
        /// 定时清理发送记录
        /// </summary>
        public override void Timing_Clearance(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // clearmsg_save holds enabled/number; the integer at index 1 is passed to both the
                // query and the delete below.
                string clearmsg_save = MessageAutoModel.clearmsg_save;//清理发送记录              
                string[] arrayClearmsg = clearmsg_save.Split('/');
                if (arrayClearmsg[0].ToString().Equals("1"))
                {
                    DateTime saveStartSendTiem = MessageAutoModel.saveStartSendTiem;
                    DateTime saveEndSendTiem = MessageAutoModel.saveEndSendTiem;
                    DateTime datenow = DateTime.Now;
                    // saveStartSendTiem and saveEndSendTiem are already DateTime values and are
                    // compared as they are, without being moved to today's date. Both bounds are
                    // strict.
                    if (DateTime.Compare(saveStartSendTiem, datenow) < 0 && DateTime.Compare(saveEndSendTiem, datenow) > 0)
                    {
                        DataTable dtClearMsgList = DataBll.GetVipMsgAllList(Convert.ToInt32(arrayClearmsg[1]));
                        // The delete runs only when the query returns at least one row; an empty
                        // result leaves the table alone.
                        if (dtClearMsgList.Rows.Count > 0)
                        {
                            DataBll.DeleteVipMsgAllList(Convert.ToInt32(arrayClearmsg[1]));
                        }

                    }

                }

                // This second cleanup runs on every tick, whatever the clearmsg_save flag or the
                // time window.
                DataTable dt = DataBll.GetFlowMsgAllList();
                if (dt.Rows.Count > 0)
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
        #endregion

        #region 会员购买的商品根据推算使用天数，提前N天自动发送短信提醒
        /// <summary>
        /// 会员购买的商品根据推算使用天数，提前N天自动发送短信提醒
        /// </summary>
        public override void vip_PurchaseItemDaySend(object sender, ElapsedEventArgs e)
        {
            // The agent check and isSendTime() run before the try block, so any exception they
            // throw is not logged here.
            if (MessageAgentModel == null)
            {
                return;
            }
            if (!isSendTime())
            {
                return;
            }
            string  SaleitemSaveTime = MessageAutoModel.saleSMS_sendTitem;//延长短信营销发送时间
            string[] saleSaveTimeArray = SaleitemSaveTime.Split('/');
            string SaleStartSendTiem = saleSaveTimeArray[0];
            string SaletimeendTiem = saleSaveTimeArray[1];
            DateTime saveStartSendTiem = Convert.ToDateTime(SaleStartSendTiem);
            DateTime saveEndSendTiem = Convert.ToDateTime(SaletimeendTiem);
            DateTime datenowTime = DateTime.Now;
            saveStartSendTiem = new DateTime(datenowTime.Year, datenowTime.Month, datenowTime.Day, saveStartSendTiem.Hour, saveStartSendTiem.Minute, saveStartSendTiem.Second);//将数据库最早时间和晚上时间改变成当前时间
            saveEndSendTiem = new DateTime(datenowTime.Year, datenowTime.Month, datenowTime.Day, saveEndSendTiem.Hour, saveEndSendTiem.Minute, saveEndSendTiem.Second);
            string messageSend = MessageAgentModel.messageSend;
            string userid = MessageAgentModel.userId;
            string userpwd = MessageAgentModel.userPwd;
            string userend = string.IsNullOrEmpty(MessageAgentModel.userEnd) ? MessageAgentModel.userEnd : "[" + MessageAgentModel.userEnd + "]";
            string linkref = MessageAgentModel.linkRef;
            string linkid = MessageAgentModel.linkID;
            try
            {
                // A start entry with a millisecond timestamp is written to the main_run log each
                // time the handler gets past the two gates.
                ErrorLog.WriteOtherLog("main_run", string.Format("会员购买的商品根据推算使用天数，提前N天自动发送短信提醒 ...... 时间:{0}" + Environment.NewLine, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")));
                DataTable dtVip = new DataTable();
                string vipitem_advanceday = MessageAutoModel.vipitem_advanceday; 
                string[] arrayVipitem_advanceday = vipitem_advanceday.Split('/');

                // Only the flag and the text at index 2 of vipitem_advanceday are used; the middle
                // field is not read here.
                if (arrayVipitem_advanceday[0].ToString().Equals("1"))//1表示真，0表示假
                {
                    // The care window strings, the template, allsalehh and userEnd are handed on
                    // unchanged; this service call takes no ref IsStart.
                    sendMgService.vip_PurchaseItemDaySend(MessageAutoModel.caretimestart,MessageAutoModel.caretimeend, arrayVipitem_advanceday[2].ToString(), MessageAutoModel.allsalehh, MessageAgentModel.userEnd);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员购买的商品根据推算使用天数，提前N天自动发送短信提醒】短信报错：" + ex.ToString());
                // On failure this handler restarts _myTimer rather than setting IsStart.
                _myTimer.Start();
            }
        }
        #endregion

        #region 会员买单后自动发送商品使用说明短信提醒
        public override void vip_sendMessageToCustomerPartVipItemInstructions(object sender, ElapsedEventArgs e)
        {
            string errorLogName = "会员买单后自动发送商品使用说明短信提醒";
            try
            {
                // A start entry is written to main_run on every tick, before the IsVafunc19on()
                // check.
                ErrorLog.WriteOtherLog("main_run", string.Format("{1} ...... 时间:{0}" + Environment.NewLine, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), errorLogName));
                //判断营销功能是否已开启
                if (!IsVafunc19on())
                {
                    // When IsVafunc19on() returns false, only this note is logged and nothing else
                    // runs.
                    ErrorLog.WriteOtherLog("main_run", string.Format("营销功能未开启"));
                    return;
                }
                DataTable dtVip = new DataTable();
                string vip_iteminstructions = MessageAutoModel.vip_iteminstructions;
                string[] arrayvip_iteminstructions = vip_iteminstructions.Split('/');
                // vip_iteminstructions holds enabled/template; index 1 is the template passed on.
                if (arrayvip_iteminstructions[0].ToString().Equals("1"))//1表示真，0表示假
                {
                    //拼凑请求格式    插入会员详情表 待发送短信
                    string content = arrayvip_iteminstructions[1].ToString();
                    // Only the send window as text, allsalehh and the template go to the service.
                    // This handler does not need MessageAgentModel.
                    sendMgService.vip_sendMessageToCustomerPartVipItemInstructions(MessageAutoModel.saveStartSendTiem.ToString(), MessageAutoModel.saveEndSendTiem.ToString(),MessageAutoModel.allsalehh, content);
                }
            }
            catch (Exception ex)
            {
                // Errors are written only as a stack trace, to a log named after the feature, and
                // IsStart is not changed.
                ErrorLog.WriteOtherLog(errorLogName, ex.StackTrace);
            }
        }
        #endregion
        #region 已经插入的待发短信发送
        /// <summary>
        /// 已经插入的待发短信发送
        /// vip_MsgSend中待发送信息发送
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void SpecialInfo(object sender, ElapsedEventArgs e)
        {
            try
            {                
                // Pending messages are sent only when SendType is not "1" and an agent model
                // exists; otherwise the tick does nothing.
                if (ProductModel.SendType != "1" && MessageAgentModel!=null)
                {
                    DataTable SendInfo = new DataTable();
                    // Each returned row needs mobile, mess and flow_id columns. Rows are sent one
                    // by one, each with its own HTTP request.
                    SendInfo = DataBll.GetWaitForSendFlow();
                    foreach (DataRow dr in SendInfo.Rows)
                    {
                        string WebRequestUrl = "";
                        string mobile = dr["mobile"].ToString();
                        string smg = dr["mess"].ToString();
                        // The cast needs flow_id to be a decimal value. A DBNull or another type
                        // throws outside the per-row try, so the outer catch ends the loop for the
                        // remaining rows.
                        decimal flow_id = (decimal)dr["flow_id"];
                        if (MessageAgentModel.messageSend.Equals("吉信通"))
                        {
                            // Every field is URL-encoded with GB2312 for this gateway, and the
                            // current time is appended as the filter value. The three gateway
                            // names get a URL from linkRef; any other gateway gets an empty URL,
                            // so WebRequest.Create throws and the per-row catch logs it.
                            WebRequestUrl = MessageAgentModel.linkRef + "id=" + HttpUtility.UrlEncode(MessageAgentModel.userId, System.Text.Encoding.GetEncoding("gb2312")) + "&pwd=" + HttpUtility.UrlEncode(MessageAgentModel.userPwd, System.Text.Encoding.GetEncoding("gb2312")) + "&to=" + HttpUtility.UrlEncode(mobile, System.Text.Encoding.GetEncoding("gb2312")) + "&content=" + HttpUtility.UrlEncode(smg, System.Text.Encoding.GetEncoding("gb2312")) + "&time=&filter=" + DateTime.Now.ToString();
                        }
                        else if (MessageAgentModel.messageSend.Equals("三三得玖"))
                        {
                            // For the second gateway name, the user name is linkID and userId
                            // joined by a colon, the password is sent as is, from is fixed at 001,
                            // and only the message text is URL-encoded.
                            WebRequestUrl = MessageAgentModel.linkRef + "username=" + MessageAgentModel.linkID + ":" + MessageAgentModel.userId + "&password=" + MessageAgentModel.userPwd + "&from=001&to=" + mobile + "&content=" + HttpUtility.UrlEncode(smg, System.Text.Encoding.GetEncoding("gb2312")) + "&presendTime=";
                        }
                        else if (MessageAgentModel.messageSend.Equals("快易通"))
                        {
                            // For the third gateway name, userId is sent as sn, and pwd is the
                            // GetMd5 result of userId followed by userPwd. The mobile number is
                            // sent without encoding.
                            WebRequestUrl = MessageAgentModel.linkRef + "sn=" + MessageAgentModel.userId + "&pwd=" + EncryptAndDecrypt.GetMd5(MessageAgentModel.userId + MessageAgentModel.userPwd) + "&mobile=" + mobile + "&content=" + HttpUtility.UrlEncode(smg, System.Text.Encoding.GetEncoding("gb2312")) + "&ext=&rrid=&stime=";
                        }
                        else
                        {
                            WebRequestUrl = "";
                        }
                        try
                        {
                            // The whole reply is read and split on '/', and only its first piece
                            // is examined.
                            WebRequest request = WebRequest.Create(WebRequestUrl);
                            string[] statusStr;
                            using (WebResponse response = request.GetResponse())
                            using (Stream dataStream = response.GetResponseStream())
                            using (StreamReader reader = new StreamReader(dataStream))
                            {
                                statusStr = reader.ReadToEnd().Split('/');
                            }
                            // tryStatusSucess set to true means the reply was not accepted. For
                            // the second gateway that is a first piece not starting with "OK:";
                            // for the others it is a first piece that is not an integer. Such rows
                            // are skipped with no log and stay pending.
                            int retStatusInt = 0;
                            bool tryStatusSucess = false;
                            if (MessageAgentModel.messageSend.Equals("三三得玖"))
                            {
                                tryStatusSucess = !statusStr[0].StartsWith("OK:");//返回OK: 表示发送成功 参考文档
                                if (!tryStatusSucess) retStatusInt = 200;
                            }
                            else
                            {
                                tryStatusSucess = !int.TryParse(statusStr[0], out retStatusInt);
                            }
                            if (tryStatusSucess)
                            {
                                continue;
                            }
                            // Each gateway has its own success code: 200 is set locally after an
                            // OK: reply, the third gateway needs 1, and the first needs 0. For
                            // example, a first-gateway reply of "0/..." marks flow_id as sent,
                            // while "-1" leaves it pending.
                            if (MessageAgentModel.messageSend.Equals("三三得玖"))
                            {
                                if (retStatusInt == 200) DataBll.UpdateSendFlag(flow_id); //更改发送状态
                            }
                            else if (MessageAgentModel.messageSend.Equals("快易通"))
                            {
                                if (retStatusInt == 1) DataBll.UpdateSendFlag(flow_id); //更改发送状态
                            }
                            else
                            {
                                if (retStatusInt == 0) DataBll.UpdateSendFlag(flow_id); //更改发送状态
                            }
                        }
                        catch (Exception ex)
                        {
                            // Only the link address and the exception message are logged. The row
                            // stays unmarked, the loop continues and IsStart is not set.
                            ErrorLog.WriteErrorLog("发送【待发送短信】给运营商时报错，短信地址【" + MessageAgentModel.linkRef + "】：" + ex.Message);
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
        #endregion

        #region 精准营销-营销文本信息自动发送器
        /// <summary>
        /// 精准营销-营销文本信息自动发送器
        /// vip_SendMessageInfo里的待发送信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_AccurateMarking(object sender, ElapsedEventArgs e)
        {

            try
            {
                // The query is filtered by allsalehh. A null or empty table ends the tick without
                // doing anything.
                DataTable dt_sendMessage = DataBll.GetMkSendContent(MessageAutoModel.allsalehh);
                if (dt_sendMessage != null && dt_sendMessage.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt_sendMessage.Rows)
                    {
                        string mobile = dr["mobile"].ToString();//会员手机号
                        string card_id = dr["card_id"].ToString();//会员卡号
                        string flow_id = dr["flow_id"].ToString();//发送记录流水号
                        // Missing DataRow fields hold DBNull, whose ToString() also gives an empty
                        // string, so vip_name, content and plan_no end up as strings either way.
                        string vip_name = (dr["vip_name"] == null ? "" : dr["vip_name"]).ToString();
                        if (mobile.Trim() == "")
                        {
                            continue;
                        }
                        // Rows for bound members under WeChat-only SendType "2", and every row
                        // when SendType is "1", fall through without being sent or marked.
                        string content = (dr["mess"] == null ? "" : dr["mess"]).ToString();//发送内容
                        string plan_no = (dr["plan_no"] == null ? "" : dr["plan_no"]).ToString();//营销方案编号

                        //会员只能微信数据，并且以微信发送为主，过滤掉绑定的会员数据
                        if (ProductModel.OnlySendWx && ProductModel.SendType == "2" && DataBll.IsOpenID(card_id))
                        {

                        }
                        //单独短信
                        else if (ProductModel.SendType == "0" || ProductModel.SendType == "2")
                        {
                            // Each row has its own try, so one failure does not stop the batch.
                            // Failures here are only logged and leave IsStart unchanged.
                            try
                            {
                                string status = string.Empty;
                                if (sendMessage.SendMessageByJxt(content, mobile, out status))
                                {
                                    // The row is marked by card_id and flow_id with the sent text.
                                    // The log then stores the text followed by userEnd.
                                    DataBll.UpdateStatus1(card_id, flow_id, content);
                                    DataBll.InsertLog((content + MessageAgentModel.userEnd).ToString(), mobile, "精准营销短信文本自动发送", vip_name, card_id);
                                }
                                else
                                {
                                    // A gateway failure logs the returned status; the row is not
                                    // marked.
                                    ErrorLog.WriteErrorLog("发送精准营销短信通知错误：" + status);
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
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送精准营销-营销文本信息错误：" + ex.ToString());
                IsStart = true;
            }
        }

        #endregion

        public override void SendMessageToDecisionMaker(object sender, ElapsedEventArgs e)
        {
            // No behaviour of its own: both arguments are forwarded to the base implementation.
            base.SendMessageToDecisionMaker(sender, e);
        }

        public override void SendMessageToLsMark(object sender, ElapsedEventArgs e)
        {
            // The note is written to the ls_mark_run log before the run starts, so it appears even
            // when the run then fails.
            ErrorLog.WriteOtherLog("ls_mark_run", string.Format("准备处理券使用营销方案业务 " + Environment.NewLine));
            try
            {
                DataBll.ExecVipLsMarkRun();//新营销方案
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("处理券使用营销方案业务报错：" + ex.Message);
                // This handler sets IsStratLa on failure, not IsStart.
                IsStratLa = true;
            }
        }

        #region 会员分销提成计算后，推荐人产生提成提醒
        /// <summary>
        /// 会员分销提成计算后，推荐人产生提成提醒
        /// </summary>
        public override void SendMessageVipFaPlan(object sender, ElapsedEventArgs e)
        {
            try
            {
                if(MessageAgentModel == null)
                {
                    return;
                }
                // vip_faPlan holds enabled/template. As with other row-based notices, SendType "1"
                // suppresses the message.
                string vip_faPlan = MessageAutoModel.vip_faPlan;
                string[] arrayVipFaPlan = vip_faPlan.Split('/');
                if (arrayVipFaPlan[0].ToString().Equals("1") && ProductModel.SendType != "1")
                {
                    string content = arrayVipFaPlan[1].ToString();                  
                    sendMgService.VipFaPlanSendMessage(1, content, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员分销提成计算后，推荐人产生提成提醒】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }
        #endregion

        #region 处理优惠券会员积分奖励业务
        /// <summary>
        /// 发送会员积分奖励提醒
        /// </summary>
        public override void VipBonusPointsSendMessage(object sender, ElapsedEventArgs e)
        {
            try
            {
                if(MessageAgentModel == null)
                {
                    return;
                }
                // vip_bonus_points holds enabled/template; "1/text" passes "text" with the saved
                // send window and allsalehh.
                string[] vip_bonus_points = MessageAutoModel.vip_bonus_points.Split('/');
                if (vip_bonus_points[0].ToString().Equals("1"))
                {
                    string content = vip_bonus_points[1].ToString();
                    sendMgService.VipBonusPointsSendMessage(1, content, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("处理券会员积分奖励业务报错：" + ex.ToString());
                IsStart = true;
            }
        }
        #endregion
        #region 预约成功的客人发送短信

        /// <summary>
        /// 预约成功的客人发送短信
        /// </summary>
        public override void vip_AppointmentSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if(MessageAgentModel == null)
                {
                    return;
                }
                // Confirmation and cancellation are separate switches and both can run in one
                // tick. If the first call throws, the cancellation call is skipped for that tick.
                string vipapp_confirm = MessageAutoModel.vipapp_confirm;
                string[] arrayvipapp_confirm = vipapp_confirm.Split('/');
                if (arrayvipapp_confirm[0].ToString().Equals("1"))
                {
                   
                    // No text is read from either setting; the service gets only the window, the
                    // type code ("2" for confirm, "3" for cancel) and userEnd.
                    sendMgService.VipAppointmentSendMessage(1, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, "2", MessageAgentModel.userEnd, ref IsStart);
                }

                string vipapp_cancel = MessageAutoModel.vipapp_cancel;
                string[] arrayvipapp_cancel = vipapp_cancel.Split('/');
                if (arrayvipapp_cancel[0].ToString().Equals("1"))
                {
                    sendMgService.VipAppointmentSendMessage(1, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, "3", MessageAgentModel.userEnd, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【预约】短信报错：" + ex.Message);
                IsStart = true;
            }
        }
        #endregion

        #region 会员生日前X天，自动发送短信

        public override void vip_PlusBirthdaySend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if(MessageAgentModel == null)
                {
                    return;
                }
               //生日
                DataTable dtVip = new DataTable();
                // plus_vip is read like the birthday setting, but only the template at index 2 is
                // passed; the days field at index 1 is not read here.
                string vipbirthday = MessageAutoModel.plus_vip;
                string[] arrayVipBbirthday = vipbirthday.Split('/');
                if (arrayVipBbirthday[0].ToString().Equals("1"))
                {
                    sendMgService.vip_PlusBirthdaySend(MessageAutoModel.caretimestart, MessageAutoModel.caretimeend, arrayVipBbirthday[2].ToString(), MessageAutoModel.allsalehh, MessageAgentModel.userEnd);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员生日前X天】短信报错：" + ex.Message);
                IsStart = true;
            }
        }
        /// <summary>
        /// 生成短信过期短信
        /// </summary>
        public override void vip_OverdaySend(object sender, ElapsedEventArgs e)
        {
            try
            {
               
                
                //过期
                if (MessageAgentModel == null)
                {
                    return;
                }
                // Like vip_OverdaySend's sibling vip_SavOverdaySend, this handler also requires
                // isSendTime() before reading its setting.
                if (!isSendTime())
                {
                    return;
                }
                string vipoverdate = MessageAutoModel.vipoverdate;
                string[] arrayvipoverdate = vipoverdate.Split('/');


                if (arrayvipoverdate[0].ToString().Equals("1"))
                {
                    // vipoverdate is enabled/?/template; only the flag and the template at index 2
                    // are used, together with the care window, allsalehh and userEnd.
                    sendMgService.vip_OverdaySend(MessageAutoModel.caretimestart, MessageAutoModel.caretimeend, arrayvipoverdate[2], MessageAutoModel.allsalehh, MessageAgentModel.userEnd);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员积分有效期还有N天到期，自动发送短信提醒】短信报错：" + ex.ToString());
                IsStart = true;
            }
            
        }
        public override void vip_SavOverdaySend(object sender, ElapsedEventArgs e)
        {
            try
            {
                //过期
                if (MessageAgentModel == null)
                {
                    return;
                }
                if (!isSendTime())
                {
                    return;
                }
                string vip_sav_overdate = MessageAutoModel.vip_sav_overdate;
                string[] arrayvip_sav_overdate = vip_sav_overdate.Split('/');

                if (arrayvip_sav_overdate[0].ToString().Equals("1"))
                {
                    // vip_sav_overdate uses the same layout as vipoverdate and goes to a separate
                    // stored-value expiry service with the same arguments.
                    sendMgService.vip_SavOverdaySend(MessageAutoModel.caretimestart, MessageAutoModel.caretimeend, arrayvip_sav_overdate[2], MessageAutoModel.allsalehh, MessageAgentModel.userEnd);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员储值有效期还有N天到期，自动发送短信提醒】短信报错：" + ex.ToString());
                IsStart = true;
            }

        }
        #endregion

        #region 会员买计次包充值发送短信提醒
        /// <summary>
        /// 会员买计次包充值发送短信提醒
        /// </summary>
        public override void VipJiciPackageRechargeSendMessage(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                {
                    return;
                }
                // pkg_save holds enabled/template for package top-ups.
                string[] pkg_save = MessageAutoModel.pkg_save.Split('/');
                if (pkg_save[0].ToString().Equals("1"))
                {
                    string content = pkg_save[1].ToString();                    
                    // The template goes to the service with the saved send window, userEnd and
                    // allsalehh, and IsStart by reference.
                    sendMgService.VipJiciPackageRechargeSendMessage(1, content, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("处理会员计次套餐充值提醒业务报错：" + ex.ToString());
                IsStart = true;
            }
        }
        #endregion
        #region 计次充值
        /// <summary>
        /// 计次充值
        /// </summary>
        public override void vip_CountRechargeSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if(MessageAgentModel == null)
                {
                    return;
                }
                DataTable dtVip = new DataTable();
                // jici_save holds enabled/template. It is sent through
                // VipConsumeRechargeSendMessage, which differs from the jc_save deposit service
                // used by vip_DepositSend.
                string card_jici_sav = MessageAutoModel.jici_save;
                string[] array_jici_sav= card_jici_sav.Split('/');
                if (array_jici_sav[0].ToString().Equals("1"))
                {
                    string content = array_jici_sav[1].ToString();                   
                    sendMgService.VipConsumeRechargeSendMessage(1, content, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【计次充值】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }
        #endregion

    }
}
