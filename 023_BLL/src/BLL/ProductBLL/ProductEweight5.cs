/*
 * Runs the scheduled SMS and monitoring jobs for one product variant, through overrides that all
 * have the (sender, ElapsedEventArgs) signature of a System.Timers Elapsed handler. Most SMS
 * handlers follow one path: read a slash-separated setting from MessageAutoModel, go on only when
 * its first field is "1", parse the other fields, and pass them to a sendMgService method together
 * with MessageAgentModel.userEnd and, in most cases, the inherited IsStart flag by reference.
 * UploadMonitorMessage works differently: it looks at the current clock hour and starts a thread
 * that uploads collector rows, deletes expired trace records or uploads base parameters, using
 * DataBll and SmartHttp. Most handlers catch failures and write them to ErrorLog instead of
 * rethrowing, and many of them also set IsStart back to true.
 */
using System;
using System.Data;
using System.Security.Cryptography;
using System.Timers;
using WxMessageSend.Comm;

namespace BLL.ProductBLL
{
    /// <summary>
    /// Overrides the SendMessingBase handlers with this variant's own choice of setting field,
    /// send-service method and extra gates. MessageAutoModel, MessageAgentModel, sendMgService,
    /// IsStart, _myTimer and ProductModel are all used here but declared in the base class, so
    /// every handler shares them.
    /// </summary>
    public class ProductEweight5 : SendMessingBase
    {
        /// <summary>
        /// Passes the product data to the base constructor and also stores it in ProductModel.
        /// vip_GiftExchangeSend and SendMessageVipFaPlan later read ProductModel.SendType and skip
        /// sending when it equals "1".
        /// </summary>
        public ProductEweight5(Model.ProductDataInfo p) : base(p)
        {
            ProductModel = p;
        }

        /// <summary>
        /// 处理会员营销业务
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_MarketingBusiness(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Hands the whole normal marketing run to DataBll.ExecVipNormalMarkRun. An
                // exception is logged with ex.Message only, so its stack trace is lost, and the
                // handler still returns normally.
                DataBll.ExecVipNormalMarkRun();
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("处理会员普通营销业务报错：" + ex.Message);
                return;
            }
        }
       
        /// <summary>
        /// 上传监测消息到服务器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void UploadMonitorMessage(object sender, ElapsedEventArgs e)
        {            
            //调度器
            System.Threading.Thread thread;
            // Picks the work by local clock hour only: hour 1 uploads collector data, hour 3
            // deletes expired trace records, hour 4 uploads base parameters, and any other hour
            // does nothing. For example, a tick at 01:30 starts UploadTheMessage and nothing else.
            // Each tick that falls inside a matching hour starts another thread, so the number of
            // runs per night depends on the timer interval.
            if (DateTime.Now.Hour == 1)  //凌晨执行
            {
                // Each job gets its own thread so the Elapsed callback returns at once. A new
                // Thread is a foreground thread by default, so a running upload keeps the process
                // alive until it finishes.
                thread = new System.Threading.Thread(new System.Threading.ThreadStart(UploadTheMessage));
                thread.Start();

            }
            if (DateTime.Now.Hour == 3)  //凌晨执行
            {
                thread = new System.Threading.Thread(new System.Threading.ThreadStart(DeleteTheOldMessage));
                thread.Start();
            }
            if (DateTime.Now.Hour == 4)  //凌晨执行
            {
                thread = new System.Threading.Thread(new System.Threading.ThreadStart(UploadBaseMess));
                thread.Start();
            }
        }
        /// <summary>
        ///上传基础数据
        /// </summary>
        private void UploadBaseMess()
        {
            try
            {
                System.Data.DataTable dt = new DataTable();
                //获取采集器列
                dt = DataBll.GetParamMeterDT("eShop5小象称重管理系统");
                // Nothing is posted when the table is null or has no rows, and nothing is logged
                // in that case either.
                if (dt != null && dt.Rows.Count > 0)
                {
                    //上传数据
                    for (int i = 0; i < 3; i++)
                    {
                        // Makes up to three attempts. Each attempt rebuilds the same URL and JSON,
                        // posts once, logs the reply and stops at the first reply that is not
                        // empty. Replies of empty, empty, non-empty mean three posts; three empty
                        // replies end the loop with no further action. An exception from Post
                        // jumps straight to the catch, so it is not retried.
                        string url = Model.GlobalVar.MonitorUrl + "/api/reportdog";

                        //参数序列化
                        JsonSerializeHelper jh = new JsonSerializeHelper();
                        //序列化
                        string json = jh.Serialize(dt);
                        // Removes every '[' and ']' character from the serialized text before
                        // posting. UploadTheMessage sends its JSON without this change.
                        json = json.Replace("[", "");
                        json = json.Replace("]", "");
                        string result = SmartHttp.Post(url, json);
                        // The reply is logged on every attempt, including an empty one, so failed
                        // attempts can be counted in the error log.
                        ErrorLog.WriteErrorLog("监测执行上传基础返回..." + result);
                        if (!string.IsNullOrEmpty(result))
                        {
                            break;
                        }
                    }

                }
            }
            catch(Exception ex)
            {
                // Logs the full ToString with its stack trace. This runs on a thread created with
                // no other handler, and an unhandled exception on such a thread would end the
                // process.
                ErrorLog.WriteErrorLog("监测运行失败情况..." + ex.ToString());
            }                           

           
        }
        /// <summary>
        /// 上传数据
        /// </summary>
        private void UploadTheMessage()
        {
            try
            {
                System.Data.DataTable dt = new DataTable();
                //获取采集器列
                dt = DataBll.GetUpLoadInfo();
                if (dt != null && dt.Rows.Count > 0)
                {
                    //上传数据
                    for (int i=0; i<3; i++)
                    {
                        // Uses the same three-attempt loop as UploadBaseMess but posts to
                        // /api/report. The JSON goes out exactly as serialized, and the replies
                        // are not logged.
                        string url = Model.GlobalVar.MonitorUrl + "/api/report";
                        //参数序列化
                        JsonSerializeHelper jh = new JsonSerializeHelper();
                        //序列化
                        string json = jh.Serialize(dt);
                        string result = SmartHttp.Post(url, json);
                        if (!string.IsNullOrEmpty(result))
                        {
                            break;
                        }
                    }
                   
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("监测运行失败情况..." + ex.ToString());
            }          
        }
        /// <summary>
        /// 删除监测守护过期数据
        /// </summary>
        private void DeleteTheOldMessage()
        {
            try
            {
                // Runs when UploadMonitorMessage sees hour 3. Which rows count as expired is
                // decided inside DataBll.DelTraceLogAsExpire.
                DataBll.DelTraceLogAsExpire();
            }
            catch(Exception ex)
            {
                ErrorLog.WriteErrorLog("监测运行失败情况..." + ex.ToString());
            }
        }
        #region 重写父类方法
        /// <summary>
        /// 预售货短信发送通知（一天一次）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_VoucherDaySend(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Returns quietly when MessageAgentModel is null, because the send call below
                // reads userEnd from it.
                if (MessageAgentModel == null)
                    return;                

                System.Data.DataTable dt = new DataTable();
                string MesSendTitem=MessageAutoModel.gift_overdate;
                // gift_overdate is read as flag/days/content, for example "1/7/text": field 0
                // turns it on, field 1 is a day count and field 2 is the message text. With fewer
                // than three fields the indexing throws, and the catch logs it.
                string[] arrMesSendTitem = MesSendTitem.Split('/');
                
                    if (arrMesSendTitem[0].ToString().Equals("1"))    //是否启用
                    {
                        //发送短信
                        int GivOutTime2 = string.IsNullOrEmpty(arrMesSendTitem[1]) ? 0 : Convert.ToInt32(arrMesSendTitem[1]);
                        sendMgService.vip_VoucherDaySend(MessageAutoModel.caretimestart, MessageAutoModel.caretimeend, arrMesSendTitem[2], GivOutTime2, MessageAgentModel.userEnd);                        
                    }
                                   
                   
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员礼券还有N天到期，自动发送短信提醒】短信报错：" + ex.ToString());
                // On failure sets the inherited IsStart flag to true; most send calls in this
                // class receive this same flag by reference.
                IsStart = true;
            }
        }
        /// <summary>
        /// 会员储值卡余额低于某金额发送短信（执行时间为每天上午9:00～下午9:00）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_CardLowerAmountSend(object sender, ElapsedEventArgs e)
        {
            // This handler is gated differently from the others. GetMessageInfo() and isSendTime()
            // must both return true before card_little is read, and both calls are outside the
            // try, so an exception from either is not caught here.
            if (!GetMessageInfo())
            {
                return;
            }
            //不是发送时间时直接返回
            if (!isSendTime())
            {
                return;
            }
            try
            {
                System.Data.DataTable dt = new DataTable();
                string MesSendConsumer = MessageAutoModel.card_little;
                string[] arrMesSendConsumer = MesSendConsumer.Split('/');

                if (arrMesSendConsumer[0].ToString().Equals("1"))   //是否启用
                {
                    // card_little is read as flag/amount/content, so "1/50/text" passes a
                    // threshold of 50 and the text. The amount must be a whole-number string;
                    // "50.5" throws FormatException, which the catch logs.
                    int conPrice = Convert.ToInt32(arrMesSendConsumer[1]);
                    string expirecontent = arrMesSendConsumer[2].ToString();

                    sendMgService.VipStoredCardAmtLowerSendMessage(1, conPrice, expirecontent, MessageAgentModel.userEnd, ref IsStart);
                }

            }
            catch (Exception ex)
            {
                // This catch only logs; unlike most handlers here, it leaves IsStart unchanged.
                ErrorLog.WriteErrorLog("发送【会员储值卡金额低于】短信报错：" + ex.ToString());
            }
        }
        /// <summary>
        /// 会员宝宝生日前X天短信发送通知（执行时间为每天上午9:00～下午9:00）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_BabyBirthdaySend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                    return;                

                string MesSendProductNoOld = MessageAutoModel.vipbabybirthday;
                string[] arrMesSendProductNoOld = MesSendProductNoOld.Split('/');

                if (arrMesSendProductNoOld[0].ToString().Equals("1"))    //是否启用
                {

                    // vipbabybirthday is read as flag/days/content, so "1/3/text" passes 3 days.
                    // caretimestart, caretimeend and vipbirthday_save are passed to the service as
                    // they are.
                    int outTime3 = Convert.ToInt32(arrMesSendProductNoOld[1]);
                    string caretimestart = MessageAutoModel.caretimestart;
                    string caretimeend = MessageAutoModel.caretimeend;
                    string vipbirthday_save = MessageAutoModel.vipbirthday_save;
                    string content = arrMesSendProductNoOld[2].ToString();
                    sendMgService.BabyBirthdayFrontDaySendMessage(1, outTime3, caretimestart, caretimeend, vipbirthday_save, content, MessageAgentModel.userEnd, ref IsStart);

                }

            }
            catch (Exception ex)
            {
                // Logs only; IsStart is not reset on this path, while vip_BirthdaySend below does
                // reset it.
                ErrorLog.WriteErrorLog("发送【宝宝生日前X天】短信报错：" + ex.ToString());
            }
        }
        /// <summary>
        /// 会员生日前X天短信发送通知（执行时间为每天上午9:00～下午9:00）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_BirthdaySend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                    return;                

                // Follows the same layout and parsing as vip_BabyBirthdaySend, but reads the vip
                // setting and calls the member birthday send method.
                string MesSendProductNoOld = MessageAutoModel.vip;
                string[] arrMesSendProductNoOld = MesSendProductNoOld.Split('/');

                if (arrMesSendProductNoOld[0].ToString().Equals("1"))    //是否启用
                {

                    int outTime3 = Convert.ToInt32(arrMesSendProductNoOld[1]);
                    string caretimestart = MessageAutoModel.caretimestart;
                    string caretimeend = MessageAutoModel.caretimeend;
                    string vipbirthday_save = MessageAutoModel.vipbirthday_save;
                    string content = arrMesSendProductNoOld[2].ToString();
                    sendMgService.VipBirthdayFrontDaySendMessage(1, outTime3, caretimestart, caretimeend, vipbirthday_save, content, MessageAgentModel.userEnd, ref IsStart);

                }

            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员生日前X天】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }

        /// <summary>
        /// 会员消费X元以上短信发送通知（执行时间为每天上午9:00～下午9:00）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_CheckConsumptionSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                    return;               

                System.Data.DataTable dt = new DataTable();
                string MesSendConsumer = MessageAutoModel.consumer_auto;
                string[] arrMesSendConsumer = MesSendConsumer.Split('/');

                //是否单笔合并（从商品类型那里取值）
                var IsSingle = MessageAutoModel.vip_sale_single == "1" ? true : false;                


                if (arrMesSendConsumer[0].ToString().Equals("1"))   //是否启用
                {
                    int conPrice = Convert.ToInt32(arrMesSendConsumer[1]);
                    string expirecontent = arrMesSendConsumer[2].ToString();

                    // Passes the threshold from field 1, the text from field 2, the
                    // saveStartSendTiem/saveEndSendTiem window, the single-sale flag, the
                    // recipient and allsalehh. For example, "1/200/text" means a threshold of 200.
                    sendMgService.VipConsumeAmtAboveSendMessage(1, conPrice, expirecontent, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, IsSingle, MessageAgentModel.userEnd,MessageAutoModel.allsalehh, ref IsStart);

                }
                        
          }
            catch (Exception ex)
            {
                // Logs ex.Message only, so the stack trace is not kept for this handler.
                ErrorLog.WriteErrorLog("发送【会员消费X元以上】短信报错：" + ex.Message);
                IsStart = true;
            }
        }

        /// <summary>
        /// 会员积分满X分短信发送通知（执行时间为每天上午9:00～下午9:00）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_CumulativeIntegralSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                    return;
                System.Data.DataTable dt = new DataTable();
                string MesSendConsumerIntegram = MessageAutoModel.acc_num;
                string[] arrMesSendConsumerIntegram = MesSendConsumerIntegram.Split('/');

                //取高会员消费记录发送短信时间
                var caretime = MessageAutoModel.caretimestart;
                var cencaretime = MessageAutoModel.caretimeend;
                // Convert.ToDateTime on a time-only string such as "09:00" gives that time on
                // today's date, so the window moves forward each day on its own.
                DateTime startTime = Convert.ToDateTime(caretime);
                DateTime endTime = Convert.ToDateTime(cencaretime);
                DateTime nowTime = DateTime.Now;
                // Both comparisons are strict. With "09:00" and "21:00", a tick at 12:00 sends,
                // while ticks at exactly 09:00, exactly 21:00 or outside that range skip without
                // logging. An unparsable time throws here, before the enabled flag is checked.
                if (DateTime.Compare(startTime, nowTime) < 0 && DateTime.Compare(endTime, nowTime) > 0)
                {
                    if (arrMesSendConsumerIntegram[0].ToString().Equals("1"))    //是否启用
                    {
                        // acc_num is read as flag/points/content, so "1/1000/text" passes 1000 as
                        // the points threshold.
                        int accNum = Convert.ToInt32(arrMesSendConsumerIntegram[1]);
                        string expirecontent = arrMesSendConsumerIntegram[2].ToString();

                        sendMgService.VipAccFullSendMessage(1, accNum, expirecontent, MessageAgentModel.userEnd, ref IsStart);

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
        /// 会员剩余积分满X分短信发送通知（执行时间为每天上午9:00～下午9:00）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_SurplusIntegralSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                    return;                

                System.Data.DataTable dt = new DataTable();
                string MesSendConsumerIntegram = MessageAutoModel.remainderIntegral;
                string[] arrMesSendConsumerIntegram = MesSendConsumerIntegram.Split('/');
                // Unlike vip_CumulativeIntegralSend, this handler does not check the care window
                // itself; it passes caretimestart and caretimeend to the send call as strings.
                var caretime = MessageAutoModel.caretimestart;
                var cencaretime = MessageAutoModel.caretimeend;

                // Field 0 is compared directly, without ToString; for a string array the result is
                // the same.
                if (arrMesSendConsumerIntegram[0].Equals("1"))    //是否启用
                {
                    int accNum = Convert.ToInt32(arrMesSendConsumerIntegram[1]);
                    string expirecontent = arrMesSendConsumerIntegram[2].ToString();

                    sendMgService.VipResidualAccEqualsSendMessage(1, accNum, expirecontent, MessageAgentModel.userEnd, caretime, cencaretime, ref IsStart);

                }

            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员剩余积分满X分】短信报错：" + ex.Message);
                IsStart = true;
            }
        }
        /// <summary>
        ///审核单子（会员积分冲减的日志）发送短信通知（一天一次）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_GiftExchangeSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                    return;              

                //取会员积分冲减的日志
                System.Data.DataTable dt = new DataTable();
                string MesSendConsumer = MessageAutoModel.vip_giv3;
                string[] arrMesSendConsumer = MesSendConsumer.Split('/');

                   // vip_giv3 is read as flag/text. Sending also needs ProductModel.SendType to be
                   // something other than "1", so with SendType "1" even an enabled setting sends
                   // nothing.
                   if (arrMesSendConsumer[0].ToString().Equals("1") && ProductModel.SendType != "1")   //是否启用
                    {
                        // Only field 1 is used as the send argument; any later fields are ignored.
                        string comGivOffset = arrMesSendConsumer[1].ToString();

                    sendMgService.GiftBlankingSendMessage(1, comGivOffset, MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
                }
                   

            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员积分冲减】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }

        /// <summary>
        /// 会员储值卡充值发送通知（执行时间为每天上午9:00～下午9:00）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_RechargeSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                    return;
                //取储值卡充值情	
                string MesSendConsumerIntegram = MessageAutoModel.card_save;
                string[] arrMesSendConsumerIntegram = MesSendConsumerIntegram.Split('/');

                if (arrMesSendConsumerIntegram[0].ToString().Equals("1"))    //是否启用
                {
                    // card_save holds only flag/text. Field 1 is the message content and no number
                    // is parsed, so a non-numeric value cannot fail here.
                    string expirecontent = arrMesSendConsumerIntegram[1].ToString();

                    sendMgService.StoredCardRechargeSendMessage(1, expirecontent, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);

                }

            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【储值卡充值】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }
        /// <summary>
        /// 会员赠券发送通知（执行时间为每天上午9:00～下午9:00）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_CouponSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                    return;
                string MesSendProductNo = MessageAutoModel.gift_grant;
                string[] arrMesSendProductNo = MesSendProductNo.Split('/');
                // mestpye defaults to "0" and takes field 2 only when the setting has at least
                // three fields: "1/10" gives "0" and "1/10/2" gives "2". Field 1 is still
                // required, so a lone "1" throws at the next index.
                string mestpye = "0";
                if (arrMesSendProductNo.Length >= 3)
                {
                    mestpye = arrMesSendProductNo[2].ToString();
                }
                // Any exception in this handler, including that index failure, is caught and
                // dropped with no log entry and no change to IsStart.
                if (arrMesSendProductNo[0].ToString().Equals("1"))    //是否启用
                    {
                        string comPrice = arrMesSendProductNo[1].ToString();

                    sendMgService.GiftCouponSendMessage(1, comPrice, MessageAgentModel.userEnd, MessageAutoModel.onlineorlinunder, mestpye,ref IsStart);

                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 新发卡发送通知（执行时间为每天上午9:00～下午9:00）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_NewEstablish(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                    return;
                
                System.Data.DataTable dt = new DataTable();
                string MesSendProductNoNew = MessageAutoModel.vip_new;
                // vip_new is read as flag/text; field 1 is the content passed to the send call.
                string[] arrMesSendProductNoNew = MesSendProductNoNew.Split('/');

                if (arrMesSendProductNoNew[0].ToString().Equals("1"))    //是否启用
                {
                    string comSendProductNoNew = arrMesSendProductNoNew[1].ToString();


                    // Builds the window from today's date, formatted yyyy-MM-dd, plus a space and
                    // caretimestart or caretimeend, for example today plus " 09:00". The send call
                    // receives full DateTime values, not the raw strings.
                    string today = DateTime.Now.ToString("yyyy-MM-dd");
                    DateTime startDate = Convert.ToDateTime(today + " " + MessageAutoModel.caretimestart);
                    // If caretimeend cannot be parsed once joined to the date text,
                    // Convert.ToDateTime throws, and the catch logs it and sets IsStart.
                    DateTime endDate = Convert.ToDateTime(today + " " + MessageAutoModel.caretimeend);
                    sendMgService.VipNewHairpinSendMessage(1, comSendProductNoNew, startDate, endDate,MessageAgentModel.userEnd, ref IsStart);

                }

            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员新发卡】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }
       

        /// <summary>
        /// 券会员积分奖励提醒发送通知（执行时间为每天上午9:00～下午9:00）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void VipBonusPointsSendMessage(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                    return;
                // vip_bonus_points is read as flag/text and sent with the
                // saveStartSendTiem/saveEndSendTiem window, the recipient and allsalehh.
                string MesSendProductNo = MessageAutoModel.vip_bonus_points;
                string[] arrMesSendProductNo = MesSendProductNo.Split('/');

                if (arrMesSendProductNo[0].ToString().Equals("1"))    //是否启用
                {
                    string comPrice = arrMesSendProductNo[1].ToString();

                    sendMgService.VipBonusPointsSendMessage(1, comPrice, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("处理券会员积分奖励业务报错：" + ex.ToString());
                IsStart = true;
            }
        }

        /// <summary>
        /// 券会员购买提醒发送通知（执行时间为每天上午9:00～下午9:00）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void PlusVipBuySendMessage(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                    return;

                //不是发送时间时直接返回
                if (!isSendTime())
                {
                    return;
                }


                // plusvip_save is read as flag/text; field 1 goes out with the save window, the
                // recipient and allsalehh.
                string MesSendProductNo = MessageAutoModel.plusvip_save;
                string[] arrMesSendProductNo = MesSendProductNo.Split('/');

                if (arrMesSendProductNo[0].ToString().Equals("1"))    //是否启用
                {
                    string comPrice = arrMesSendProductNo[1].ToString();

                    sendMgService.PlusVipBuySendMessage(1, comPrice, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem,MessageAgentModel.userEnd,  MessageAutoModel.allsalehh, ref IsStart);
                }

            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("处理PLUS会员购买提醒业务报错：" + ex.ToString());
                IsStart = true;
            }
        }
        /// <summary>
        /// Plus会员到期N天前短信提醒（执行时间为每天上午9:00～下午9:00）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void PlusVipFrontDaySendMessage(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                    return;

                string MesSendProductNo = MessageAutoModel.plusvip_overdate;
                string[] arrMesSendProductNo = MesSendProductNo.Split('/');

                if (arrMesSendProductNo[0].ToString().Equals("1"))    //是否启用
                {
                    // plusvip_overdate is read as flag/days/content, so "1/15/text" passes 15 days
                    // and the text with the care window.
                    int outTime = Convert.ToInt32(arrMesSendProductNo[1]);
                    string conssendprice = arrMesSendProductNo[2].ToString();

                    sendMgService.PlusVipFrontDaySendMessage(1, outTime, MessageAutoModel.caretimestart, MessageAutoModel.caretimeend, conssendprice, MessageAgentModel.userEnd, ref IsStart);
                }


            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("处理PLUS会员到期提醒业务报错：" + ex.ToString());
                IsStart = true;
            }
        }

        /// <summary>
        /// JICI礼包充值提醒发送通知（执行时间为每天上午9:00～下午9:00）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void VipJiciPackageRechargeSendMessage(object sender, ElapsedEventArgs e)
        {
        }


        /// <summary>
        /// 提醒决策人短信（积分预警）-发送通知（执行时间为每天上午9:00～下午9:00）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void SendMessageToDecisionMaker(object sender, ElapsedEventArgs e)
        {
            // Adds nothing of its own; all the work is done by the base implementation.
            base.SendMessageToDecisionMaker(sender, e);
        }
        /// <summary>
        /// Plus会员生日短信发送通知（执行时间为每天上午9:00～下午9:00）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_PlusBirthdaySend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                    return;              

                System.Data.DataTable dt = new DataTable();
                // Only fields 0 and 2 of plus_vip are used: field 0 turns it on and field 2 is the
                // content, so "1/x/text" sends "text" and field 1 is never parsed. At least three
                // fields are needed, or the indexing throws into the catch.
                string MesSendProductNoOld = MessageAutoModel.plus_vip;
                string[] arrMesSendProductNoOld = MesSendProductNoOld.Split('/');

                if (arrMesSendProductNoOld[0].ToString().Equals("1"))    //是否启用
                {
                    // This send call takes no IsStart argument; the flag changes only in the catch
                    // below.
                    sendMgService.vip_PlusBirthdaySend(MessageAutoModel.caretimestart, MessageAutoModel.caretimeend, arrMesSendProductNoOld[2].ToString(), MessageAutoModel.allsalehh, MessageAgentModel.userEnd);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员生日前X天】短信报错：" + ex.Message);
                IsStart = true;
            }
        }
        /// <summary>
        /// 会员退货发送短信通知（执行时间为每天上午9:00～下午21:00）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_RenturnGoodsSend(object sender, ElapsedEventArgs e)
        {
            // There is no try block in this handler, so an exception from Split, the indexing or
            // the send call goes to the caller of the handler.
            if (MessageAgentModel == null)
                return;
            System.Data.DataTable dt = new DataTable();

            string MesSendProductNo = MessageAutoModel.th_save;
            string[] arrMesSendProductNo = MesSendProductNo.Split('/');

            // th_save is read as flag/text; field 1 is sent with the save window, the recipient
            // and allsalehh.
            if (arrMesSendProductNo[0].ToString().Equals("1"))    //是否启用
            {
                string comPrice = arrMesSendProductNo[1].ToString();

                sendMgService.VipReturnGoodsSendMessage(1, comPrice, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);

            }
        }
        /// <summary>
        /// 会员返利审核成功发送短信通知（执行时间为每天上午9:00～下午9:00）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_RevaluationRebateSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                    return;               

                System.Data.DataTable dt = new DataTable();
                // fanli_save is read as flag/text; on failure only ex.Message is logged, and then
                // IsStart is set.
                string MesSendProductNo = MessageAutoModel.fanli_save;
                string[] arrMesSendProductNo = MesSendProductNo.Split('/');

                if (arrMesSendProductNo[0].ToString().Equals("1"))    //是否启用
                {
                    string comPrice = arrMesSendProductNo[1].ToString();

                    sendMgService.vip_RevaluationRebateSend(1, comPrice, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);

                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员返利】短信报错：" + ex.Message);
                IsStart = true;
            }
        }
        /// <summary>
        /// 会员寄存发送短信通知（执行时间为每天上午9:00～下午9:00）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_DepositSend(object sender, ElapsedEventArgs e)
        {
            // Same shape as vip_RenturnGoodsSend: a null check and then jc_save read as flag/text,
            // with no try block around the parsing or the send.
            if (MessageAgentModel == null)
                return;
            System.Data.DataTable dt = new DataTable();

            string MesSendProductNo = MessageAutoModel.jc_save;
            string[] arrMesSendProductNo = MesSendProductNo.Split('/');

            if (arrMesSendProductNo[0].ToString().Equals("1"))    //是否启用
            {
                string comSendProductNoOverSix = arrMesSendProductNo[1].ToString();

                sendMgService.VipDepositSendMessage(1, comSendProductNoOverSix, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);

            }
        }
        /// <summary>
        /// 会员领取商品发送短信通知（执行时间为每天上午9:00～下午21:00）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_PickGoodsSend(object sender, ElapsedEventArgs e)
        {
            if (MessageAgentModel == null)
                return;
            System.Data.DataTable dt = new DataTable();

            // qh_save is read as flag/text, and as in the two deposit and return handlers, no
            // exception is caught here.
            string MesSendProductNo = MessageAutoModel.qh_save;
            string[] arrMesSendProductNo = MesSendProductNo.Split('/');
            if (arrMesSendProductNo[0].ToString().Equals("1"))    //是否启用
            {
                string comPrice = arrMesSendProductNo[1].ToString();

                sendMgService.VipPickupSendMessage(1, comPrice, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);

            }
        }
        /// <summary>
        /// 会员升级短信发送通知（执行时间为每天上午9:00～下午9:00）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_UpgradeSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                    return;
                // vip_grade is read as flag/text. Unlike most flag/text handlers, it sends with
                // the caretimestart/caretimeend window instead of the save window.
                string MesSendConsumerIntegram = MessageAutoModel.vip_grade;
                string[] arrMesSendConsumerIntegram = MesSendConsumerIntegram.Split('/');

                if (arrMesSendConsumerIntegram[0].ToString().Equals("1"))    //是否启用
                {
                    string expirecontent = arrMesSendConsumerIntegram[1].ToString();
                    sendMgService.vip_UpgradeSend(1, expirecontent, MessageAutoModel.caretimestart, MessageAutoModel.caretimeend, MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
                }

            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员升级】短信报错：" + ex.ToString());
                IsStart = true;
            }

        }
        /// <summary>
        /// 会员购买的商品根据推算使用天数，提前N天短信发送通知（执行时间为每天上午9:00～下午9:00）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_PurchaseItemDaySend(object sender, ElapsedEventArgs e)
        {
            // The null check and the isSendTime() gate both run before any setting is parsed, and
            // both are outside the try.
            if (MessageAgentModel == null)
                return;
            //不是发送时间时直接返回
            if (!isSendTime())
            {
                return;
            }

            #region 处理商品使用提醒业务
            string saleSMS_sendTitem = MessageAutoModel.saleSMS_sendTitem;
            string[] arrsaleSMS_sendTitem = saleSMS_sendTitem.Split('/');
            // saleSMS_sendTitem is split into a start and an end time. These Convert.ToDateTime
            // calls come before the try, so a value with fewer than two fields or a time that
            // cannot be parsed is not caught by this handler.
            string strsaleSMS_sendTitemStart = arrsaleSMS_sendTitem[0];
            string strsaleSMS_sendTitemEnd = arrsaleSMS_sendTitem[1];
            DateTime timStart = Convert.ToDateTime(strsaleSMS_sendTitemStart);
            DateTime timEnd = Convert.ToDateTime(strsaleSMS_sendTitemEnd);
            //获取现在的年月日，将读取出来的时分秒拼接成2018-1-18 9:30:30一类的时间格式。
            var now0 = DateTime.Now;
            // Keeps only the hour, minute and second and puts them on today's date, so a stored
            // "9:30:30" becomes today at 09:30:30 whatever date part the setting held.
            timStart = new DateTime(now0.Year, now0.Month, now0.Day, timStart.Hour, timStart.Minute, timStart.Second);
            timEnd = new DateTime(now0.Year, now0.Month, now0.Day, timEnd.Hour, timEnd.Minute, timEnd.Second);
           
            var send_content = MessageAgentModel.messageSend;
            var accountID = MessageAgentModel.userId;
            var password = MessageAgentModel.userPwd;
            // A null or empty userEnd is kept as it is; any other value is wrapped in brackets, so
            // "abc" becomes "[abc]".
            var mobile = string.IsNullOrEmpty(MessageAgentModel.userEnd) ? MessageAgentModel.userEnd : $"[{MessageAgentModel.userEnd}]";
            string ref_id = MessageAgentModel.linkRef;
            string tid = MessageAgentModel.linkID;
            
            try
                {
                // Writes a start marker with a millisecond timestamp to the main_run log on each
                // tick that gets past the gates above.
                ErrorLog.WriteOtherLog("main_run", string.Format("会员购买的商品根据推算使用天数，提前N天自动发送短信提醒 ...... 时间:{0}" + Environment.NewLine, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")));
                DataTable dt = new DataTable();
                //是否启用
                string MesSendProductNoOld = MessageAutoModel.vipitem_advanceday;
                string[] arrMesSendProductNoOld = MesSendProductNoOld.Split('/');
                if (arrMesSendProductNoOld[0].ToString().Equals("1"))
                {
                    // Only fields 0 and 2 of vipitem_advanceday are used; the send call gets the
                    // care window, the content, allsalehh and the recipient.
                    sendMgService.vip_PurchaseItemDaySend(MessageAutoModel.caretimestart, MessageAutoModel.caretimeend, arrMesSendProductNoOld[2].ToString(), MessageAutoModel.allsalehh, MessageAgentModel.userEnd);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员购买的商品根据推算使用天数，提前N天自动发送短信提醒】短信报错：" + ex.ToString());
                // On failure this handler logs and then calls _myTimer.Start(), instead of setting
                // IsStart as most other handlers do.
                _myTimer.Start();
            }
            #endregion
        }

        /// <summary>
        /// Handles the vip_faPlan setting as flag/text. It sends only when enabled and
        /// ProductModel.SendType is not "1", using the save window, the recipient and allsalehh.
        /// </summary>
        public override void SendMessageVipFaPlan(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                    return;               

                string MesSendProductNo = MessageAutoModel.vip_faPlan;
                string[] arrMesSendProductNo = MesSendProductNo.Split('/');

                if (arrMesSendProductNo[0].ToString().Equals("1") && ProductModel.SendType != "1")    //是否启用
                {
                    string comPrice = arrMesSendProductNo[1].ToString();

                    sendMgService.VipFaPlanSendMessage(1, comPrice, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);

                }
            }
            catch (Exception ex)
            {
                // Logs the full exception and sets IsStart to true, the same failure path as most
                // handlers here.
                ErrorLog.WriteErrorLog("发送【会员分销提成计算后，推荐人产生提成提醒】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }

        /// <summary>
        /// 定位车辆回端-会员现金余额短信提醒（执行时间为每天上午9:00～晚上21:00）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_MarkingGivemoney(object sender, ElapsedEventArgs e)
        {
            // There is no try block here; a null MessageAgentModel returns early, but any later
            // exception goes to the caller of the handler.
            if (MessageAgentModel == null)
                return;
            System.Data.DataTable dt = new DataTable();
            //是否启用
            string MesSendProductNoOld = MessageAutoModel.marking_send;
            string[] arrMesSendProductNoOld = MesSendProductNoOld.Split('/');
            if (arrMesSendProductNoOld[0].ToString().Equals("1"))
            {
                // marking_send is read as flag/text. The save window is passed as text through
                // ToString, and no IsStart argument is given, so this path never changes the flag.
                sendMgService.vip_MarkingGivemoney(MessageAutoModel.saveStartSendTiem.ToString(), MessageAutoModel.saveEndSendTiem.ToString(), arrMesSendProductNoOld[1].ToString(), MessageAutoModel.allsalehh, MessageAgentModel.userEnd);
            }
        }
        /// <summary>
        /// 会员买单后自动发送商品使用说明短信提醒（执行时间为每天上午9:00～晚上21:00）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_sendMessageToCustomerPartVipItemInstructions(object sender, ElapsedEventArgs e)
        {
            #region 会员买单后自动发送商品使用说明短信提醒
            String methodname = "会员买单后自动发送商品使用说明短信提醒";
            try
            {
                
                // methodname labels both the main_run entry written here and the failure log
                // below.
                ErrorLog.WriteOtherLog("main_run", string.Format("{1} ...... 时间:{0}" + Environment.NewLine, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), methodname));
                // When IsVafunc19on() returns false, a note is logged and the handler stops before
                // any setting is read.
                if (!this.IsVafunc19on())
                {
                    //短信营销功能未开启
                    ErrorLog.WriteOtherLog("main_run", string.Format("营销功能未开启"));
                    return;
                }
                DataTable dt = new DataTable();
                string sendTxt = MessageAutoModel.vip_iteminstructions;
                string[] sendArr = sendTxt.Split('/');
                if (sendArr[0].ToString().Equals("1"))
                {
                    string comCuoponsPrice = sendArr[1].ToString();
                    // vip_iteminstructions is read as flag/text. Unlike the other handlers, no
                    // recipient is passed and MessageAgentModel is never checked.
                    sendMgService.vip_sendMessageToCustomerPartVipItemInstructions(MessageAutoModel.saveStartSendTiem.ToString(), MessageAutoModel.saveEndSendTiem.ToString(), MessageAutoModel.allsalehh, comCuoponsPrice);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged under methodname with only the stack trace, not the
                // exception message, and IsStart is left as it is.
                ErrorLog.WriteOtherLog(methodname, ex.StackTrace);
            }
            #endregion
        }
        /// <summary>
        /// 会员积分有效期N天后到期短信发送通知（执行时间为每天上午9:00～下午9:00）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_OverdaySend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                    return;
                // The null agent check and then isSendTime() both run inside the try, so an
                // exception from isSendTime() still reaches the catch below.
                if (!isSendTime())
                {
                    return;
                }
                string MesSendConsumerOverDay = MessageAutoModel.vipoverdate;
                string[] arrMesSendConsumerOverDay = MesSendConsumerOverDay.Split('/');

                if (arrMesSendConsumerOverDay[0].ToString().Equals("1"))    //是否启用
                {
                    // Only fields 0 and 2 of vipoverdate are used; field 2 is passed to the send
                    // call as text without being converted.
                    sendMgService.vip_OverdaySend(MessageAutoModel.caretimestart, MessageAutoModel.caretimeend, arrMesSendConsumerOverDay[2], MessageAutoModel.allsalehh, MessageAgentModel.userEnd);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员积分有效期还有N天到期，自动发送短信提醒】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }
        /// <summary>
        ///会员储值有效期N天<x<=n天发送短信通知（执行时间为每天上午9:00～下午9:00）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_SavOverdaySend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                    return;
                if (!isSendTime())
                {
                    return;
                }
                string MesSendConsumerOverDay = MessageAutoModel.vip_sav_overdate;
                string[] arrMesSendConsumerOverDay = MesSendConsumerOverDay.Split('/');

                if (arrMesSendConsumerOverDay[0].ToString().Equals("1"))    //是否启用
                {
                    // vip_sav_overdate is read the same way as vipoverdate above: field 0 turns it
                    // on, field 2 is passed as text, and field 1 is never parsed.
                    sendMgService.vip_SavOverdaySend(MessageAutoModel.caretimestart, MessageAutoModel.caretimeend, arrMesSendConsumerOverDay[2], MessageAutoModel.allsalehh, MessageAgentModel.userEnd);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员储值有效期还有N天到期，自动发送短信提醒】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }
        #endregion

    }
}
