/*
 * Runs one product line's scheduled jobs: timer callbacks that upload monitoring data, send member
 * notices, issue baby-plan coupons and probe a marketing site. Most notice handlers read one
 * slash-separated setting from the inherited MessageAutoModel and act only when its first piece is
 * "1". They then pass its template and thresholds to sendMgService, together with the inherited
 * MessageAgentModel (most handlers return first when it is null) and the shared IsStart flag,
 * which failures set to true. Other handlers work on DataBll rows directly, send through carrier
 * URLs or the inherited sendMessage sender, and mark a row sent once the reply counts as success.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using WxMessageSend.Comm;
using Model;
namespace BLL.ProductBLL
{
    /// <summary>
    /// 考拉产品处理实现
    /// </summary>
    public class ProductEykl : SendMessingBase
    {
        /// <summary>
        /// Store of stored-card data; used here only by VipStoredExpireWarnSendMessage to find
        /// cards whose stored value is close to expiry.
        /// </summary>
        private VipStoredBLL bllVipStored { get; set; }
        /// <summary>
        /// Message store; used here only by VipStoredExpireWarnSend to count earlier sends for a
        /// sheet number, so the same reminder is not sent twice.
        /// </summary>
        private mess_t_vip_message messageBll { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="p"></param>
        public ProductEykl(ProductDataInfo p) : base(p)
        {
            // Keeps the product settings whose SendType, OnlySendWx and SiteUrl decide which
            // branches several handlers below take; HeartCheckInSiteManage also writes SiteUrl
            // back into this object.
            ProductModel = p;
            // Both helpers are created once per instance and reused on every timer tick.
            bllVipStored = new VipStoredBLL();
            messageBll = new mess_t_vip_message();

        }



        /// <summary>
        /// 监测上传
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void UploadMonitorMessage(object sender, ElapsedEventArgs e)
        {
            // Each hour test reads the clock again, and the tests are independent. A tick in hour
            // 1 starts the upload, hour 3 the cleanup and hour 4 the base-data report, and a tick
            // in any other hour does nothing. Every tick that falls inside one of those hours
            // starts a new thread, so how often the timer fires decides how many times the job
            // runs in that hour.
            if (DateTime.Now.Hour==1)
            {
                // A new thread lets the timer callback return at once while the upload runs. A
                // Thread is a foreground thread by default, so the process does not end until the
                // job finishes.
                var thUploadInf = new Thread(UploadTheMessage);
                thUploadInf.Start();              
            }
            if (DateTime.Now.Hour == 3)
            {
                // Same pattern for the hour-3 job that removes expired trace logs.
                var thUploadInf = new Thread(DeleteTheOldMessage);
                thUploadInf.Start();
            }
            if (DateTime.Now.Hour == 4)
            {
                // Same pattern for the hour-4 job that reports the base parameters.
                var thUploadInf = new Thread(UploadBaseMess);
                thUploadInf.Start();
            }
        }

        /// <summary>
        /// 监测运行的基础数据
        /// </summary>
        private void UploadBaseMess()
        {
            try
            {
                // The empty table is replaced by the next call's result, which may be null.
                var dt = new DataTable();

                // Reads the parameter rows kept under a fixed product key string; a null or empty
                // result means nothing is posted and nothing is logged.
                dt = DataBll.GetParamMeterDT("eShop考拉母婴6");

                if (dt != null && dt.Rows.Count > 0)
                {
                    // Up to three attempts. The loop stops at the first non-empty reply, so a null
                    // or empty reply counts as a failure and leads to the next attempt without any
                    // pause.
                    for (int i = 0; i < 3; i++)
                    {
                        // The URL and JSON are rebuilt on every attempt, but they come from the
                        // same table and so are identical each time.
                        var url = GlobalVar.MonitorUrl + "/api/reportdog";
                        var json = new JsonSerializeHelper();
                        var strjson = json.Serialize(dt);
                        // Removing the brackets turns the serialized array into bare objects. For
                        // example, a one-row result [{"k":"v"}] becomes {"k":"v"}. With several
                        // rows the objects stay joined by commas with no enclosing array. Any
                        // bracket inside a value is removed as well.
                        strjson = strjson.Replace("[", "");
                        strjson = strjson.Replace("]", "");
                        var result = SmartHttp.Post(url, strjson);
                        // Every attempt is logged with its reply, including empty replies.
                        ErrorLog.WriteErrorLog("监测执行上传基础返回..."+result);
                        if (!string.IsNullOrEmpty(result))
                        {
                            break;
                        }
                    }                 

                }
            }
            catch (Exception ex)
            {
                // The catch is outside the retry loop, so an exception on any attempt ends every
                // remaining attempt.
                ErrorLog.WriteErrorLog("监测运行失败情况..." + ex.ToString());

            }
        }

        /// <summary>
        /// 监控上传任务
        /// </summary>
        private void UploadTheMessage()
        {
            try
            {
                var dt = new DataTable();

                // Fetches the rows to report; as in UploadBaseMess, a null or empty table sends
                // nothing.
                dt = DataBll.GetUpLoadInfo();

                if (dt != null && dt.Rows.Count > 0)
                {
                    // Same three-attempt rule as UploadBaseMess, but with no logging of replies.
                    for (int i = 0; i < 3; i++)
                    {
                        var url = GlobalVar.MonitorUrl + "/api/report";
                        var json = new JsonSerializeHelper();
                        // Unlike the base-data report, the array is posted as serialized, brackets
                        // included.
                        var strjson = json.Serialize(dt);

                        var result = SmartHttp.Post(url, strjson);
                        if(!string.IsNullOrEmpty(result))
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
        /// 监控删除任务
        /// </summary>
        private  void DeleteTheOldMessage()
        {
            try
            {
                // The hour-3 job is a single call; any failure is only logged.
                DataBll.DelTraceLogAsExpire();
               
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("监测运行失败情况..." + ex.ToString());

            }
        }
        /// <summary>
        /// 发送【会员储值卡金额低于】短信
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_CardLowerAmountSend(object sender, ElapsedEventArgs e)
        {
            #region 发送【会员储值卡金额低于】短信

            // This handler uses the inherited GetMessageInfo and the send-time check as its gates,
            // not the MessageAgentModel null check used by the handlers below.
            if (!GetMessageInfo())
            {
                return;
            }

            // Outside the allowed sending time the tick does nothing, and the next tick tries
            // again.
            if (!isSendTime())
            {
                return;
            }

            try
            {
                DataTable valudateDT = new DataTable();

                // card_little has the form flag/amount/template. For example "1/50/text" gives
                // cardMoney 50 and the template "text". With fewer than three pieces the indexing
                // throws, and the catch below logs the error. The template cannot itself contain
                // '/', because only the third piece is read.
                string card_little = MessageAutoModel.card_little;
                string[] cardLittleArr = card_little.Split('/');
                if (cardLittleArr[0].ToString().Equals("1"))
                {
                    // Convert.ToInt32 throws on a non-numeric amount, which leads to the same
                    // catch.
                    int cardMoney = Convert.ToInt32(cardLittleArr[1]);
                    string sendContent = cardLittleArr[2].ToString();

                    // IsStart is passed by ref so that the service can set the shared flag itself.
                    sendMgService.VipStoredCardAmtLowerSendMessage(1, cardMoney, sendContent, MessageAgentModel.userEnd, ref  IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员储值卡金额低于】短信报错：" + ex.ToString());
                // Any failure sets IsStart to true, as in the other handlers.
                IsStart = true;
            }

            #endregion
        }
        /// <summary>
        ///发送【会员消费X元以上】短信
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_CheckConsumptionSend(object sender, ElapsedEventArgs e)
        {
            #region 发送【会员消费X元以上】短信

            try
            {
                // Here the agent check sits inside the try, so the outer catch also covers a null
                // MessageAutoModel.
                if (MessageAgentModel == null)
                {
                    return;
                }

                DataTable valudateDT = new DataTable();

                // consumer_auto uses the same flag/amount/template layout as card_little.
                string consumer_auto = MessageAutoModel.consumer_auto;
                string[] consumer_autoArr = consumer_auto.Split('/');
                // vip_sale_single must be exactly "1" to send per single sale; any other value,
                // including null, gives false.
                var sendSingle = MessageAutoModel.vip_sale_single == "1" ? true : false;
                // Passes the raw flag piece to the inherited Write before it is tested.
                Write(consumer_autoArr[0].ToString());
                if (consumer_autoArr[0].ToString().Equals("1"))
                {
                    int consumeMoney = Convert.ToInt32(consumer_autoArr[1]);
                    string sendContent = consumer_autoArr[2].ToString();

                    // Also passes the save time window and allsalehh, which card_little does not
                    // use.
                    sendMgService.VipConsumeAmtAboveSendMessage(1, consumeMoney, sendContent, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, sendSingle, MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);


                }
            }
            catch (Exception ex)
            {
                // Logs only the exception message, not the stack trace.
                ErrorLog.WriteErrorLog("发送【会员消费X元以上】短信报错：" + ex.Message);
                IsStart = true;
            }
            #endregion
        }
        /// <summary>
        ///发送【会员计次消费X次以上】短信
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_GountConsumptionSend(object sender, ElapsedEventArgs e)
        {
            #region 发送会员计次消费X次以上短信

            try
            {
                if (MessageAgentModel == null)
                {
                    return;
                }
                DataTable valudateDT = new DataTable();

                string consumer_jici = MessageAutoModel.consumer_jici;
                // consumer_jici has the layout flag/count/template; the count is the visit
                // threshold.
                string[] consumer_jiciArr = consumer_jici.Split('/');

                if (consumer_jiciArr[0].ToString().Equals("1"))
                {
                    int consumeTimes = Convert.ToInt32(consumer_jiciArr[1]);
                    string sendContent = consumer_jiciArr[2].ToString();

                    // Same service call shape as the consumption handler, but without the
                    // single-sale switch.
                    sendMgService.VipTimeConsumeNumAboveSendMessage(1, consumeTimes, sendContent, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员计次消费X次以上】短信报错：" + ex.Message);
                IsStart = true;
            }
            #endregion
        }
        /// <summary>
        /// 卡计次消费X次以上
        /// </summary>
        /// <param name="isOpenFlag"></param>
        /// <param name="consumeNum"></param>
        /// <param name="sendContent"></param>
        /// <param name="saveStartSendTiem"></param>
        /// <param name="saveEndSendTiem"></param>
        /// <param name="userEnd"></param>
        /// <param name="isStart"></param>
        private void VipTimeConsumeNumAboveSendMessage(int isOpenFlag, int consumeNum, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, ref bool isStart)
        {
            // Works through every qualifying row. For each row it fills the template, builds the
            // final text, checks that no grant was recorded yet, and then sends or records
            // depending on GlobalVar.SendType. Every branch that records a grant passes status "0"
            // or "2", and the value passed is the only thing that differs between them.
            try
            {
                // flag is only compared with GlobalVar.OnlySendWx below, so that branch runs when
                // OnlySendWx is true.
                bool flag = true;
                DataOfSqlServer dataOfSqlServer = new DataOfSqlServer();
                SendMessage sendMessage = new SendMessage();
                // Any value other than 1 skips all work and leaves isStart unchanged.
                if (isOpenFlag == 1)
                {
                    // The window bounds are passed in DateTime.ToString form, and allsalehh is
                    // read from the inherited settings rather than from a parameter.
                    DataTable dataTable = dataOfSqlServer.GetObjpoAllListijici(consumeNum, saveStartSendTiem.ToString(), saveEndSendTiem.ToString(), MessageAutoModel.allsalehh);
                    for (int i = 0; i < dataTable.Rows.Count; i++)
                    {
                        var sendMess = string.Empty;
                        var cardMobile = dataTable.Rows[i]["mobile"].ToString();
                        var flowNo = dataTable.Rows[i]["flow_no"].ToString();
                        var cardId = dataTable.Rows[i]["card_id"].ToString();
                        // Null-safe string conversion; the row's consuming-branch name fills
                        // #branch_name below.
                        var marktingName = SIGfunc.TryStr(dataTable.Rows[i]["consum_branch_name"].ToString());
                        // An unparsable expire_date gives null, which the replacement below turns
                        // into an empty string.
                        var tempDate = SIGfunc.TryDateTime(dataTable.Rows[i]["expire_date"].ToString());
                        var branchNo = dataTable.Rows[i]["branch_no"].ToString();

                        // Each Replace returns a new string that is stored back into sendContent,
                        // the variable later passed to SetParamtes.
                        sendContent = sendContent.Replace("#branch_name", marktingName);
                        // Expiry is written in yyyy-MM-dd HH:mm:ss form, unlike ResolveContent,
                        // which uses slashes.
                        sendContent = sendContent.Replace(MessageLabel.StoredExpireTime.Field, tempDate.HasValue ? tempDate.Value.ToString("yyyy-MM-dd HH:mm:ss") : "");
                        sendContent = sendContent.Replace(MessageLabel.StoredName.Field, SIGfunc.TryStr(dataTable.Rows[i]["server_name"].ToString()));
                        sendContent = sendContent.Replace(MessageLabel.StoredSheetNo.Field, flowNo);
                        // An empty result from SetParamtes means the row gets no message, and the
                        // loop moves on to the next row.
                        sendMess = dataOfSqlServer.SetParamtes(sendContent, cardMobile, flowNo, cardId, 0, "","");
                        if (string.IsNullOrEmpty(sendMess))
                        {
                            continue;
                        }

                        // This conversion is outside the inner try. A value that cannot be
                        // converted throws to the outer catch, which ends the loop for all
                        // remaining rows.
                        var operDate = Convert.ToDateTime(dataTable.Rows[i]["oper_date"]);
                        // A false result skips the row, so a card and flow already handled are not
                        // sent again.
                        if (!dataOfSqlServer.GetjiciGrantFromMess(cardId, flowNo, operDate))
                        {
                            continue;
                        }

                        try
                        {
                            String ErrInfo = string.Empty;
                            // SendType "0" sends by SMS only. Success records a grant with "2" and
                            // writes a send log. Failure logs the carrier error and sets isStart.
                            if (GlobalVar.SendType == "0")
                            {
                                // A blank mobile skips the row with nothing recorded, so it will
                                // qualify again on a later run.
                                if (cardMobile.Trim() == "")
                                {
                                    continue;
                                }
                                if (sendMessage.SendMessageByJxt(sendMess, cardMobile,out ErrInfo) == true)
                                {
                                    dataOfSqlServer.Eshop5InsertNewjiciGrant(dataTable.Rows[i]["card_id"].ToString(), dataTable.Rows[i]["flow_no"].ToString(), Convert.ToDateTime(dataTable.Rows[i]["oper_date"]), sendMess, "2", branchNo, "计次消费");
                                    dataOfSqlServer.InsertLog(sendMess + userEnd, cardMobile, "会员计次消费满自动发送", dataTable.Rows[i]["vip_name"].ToString(), dataTable.Rows[i]["card_id"].ToString());
                                }
                                else
                                {
                                    ErrorLog.WriteErrorLog("发送【会员计次消费X次以上】短信给运营商时报错：" + ErrInfo);
                                    isStart = true;
                                }
                            }
                            else if (GlobalVar.SendType == "1")
                            {
                                // SendType "1" records the grant with "0" and sends no SMS here.
                                dataOfSqlServer.Eshop5InsertNewjiciGrant(dataTable.Rows[i]["card_id"].ToString(), dataTable.Rows[i]["flow_no"].ToString(), Convert.ToDateTime(dataTable.Rows[i]["oper_date"]), sendMess, "0", branchNo, "计次消费");
                            }
                            else if (GlobalVar.SendType == "2")
                            {
                                // SendType "2" without the WeChat-only switch: a row with no
                                // mobile is recorded with "0" and skipped, and otherwise an SMS is
                                // tried.
                                if (GlobalVar.OnlySendWx == false)
                                {
                                    if (string.IsNullOrEmpty(cardMobile))
                                    {
                                        dataOfSqlServer.Eshop5InsertNewjiciGrant(dataTable.Rows[i]["card_id"].ToString(), dataTable.Rows[i]["flow_no"].ToString(), Convert.ToDateTime(dataTable.Rows[i]["oper_date"]), sendMess, "0", branchNo, "计次消费");
                                        continue;
                                    }

                                    if (sendMessage.SendMessageByJxt(sendMess, cardMobile,out ErrInfo) == true)
                                    {
                                        dataOfSqlServer.Eshop5InsertNewjiciGrant(dataTable.Rows[i]["card_id"].ToString(), dataTable.Rows[i]["flow_no"].ToString(), Convert.ToDateTime(dataTable.Rows[i]["oper_date"]), sendMess, "0", branchNo, "计次消费");
                                        dataOfSqlServer.InsertLog(sendMess + userEnd, cardMobile, "会员计次消费满自动发送", dataTable.Rows[i]["vip_name"].ToString(), dataTable.Rows[i]["card_id"].ToString());
                                    }
                                    else
                                    {
                                        // In the SendType "2" branches a carrier failure is only
                                        // logged; isStart is not set.
                                        ErrorLog.WriteErrorLog("发送【会员计次消费X次以上】短信给运营商时报错：" + ErrInfo);
                                    }
                                }
                                else if (GlobalVar.OnlySendWx == flag)
                                {
                                    // WeChat-only mode: a card that has an OpenID is recorded with
                                    // "0" and gets no SMS.
                                    if (dataOfSqlServer.IsOpenID(cardId))
                                    {
                                        dataOfSqlServer.Eshop5InsertNewjiciGrant(dataTable.Rows[i]["card_id"].ToString(), dataTable.Rows[i]["flow_no"].ToString(), Convert.ToDateTime(dataTable.Rows[i]["oper_date"]), sendMess, "0", branchNo, "计次消费");
                                        continue;
                                    }

                                    // A card with no OpenID and no mobile is skipped without a
                                    // record.
                                    if (string.IsNullOrEmpty(cardMobile))
                                    {
                                        continue;
                                    }
                                    // A card with no OpenID falls back to SMS, and success is
                                    // recorded with "2" as in SendType "0".
                                    if (sendMessage.SendMessageByJxt(sendMess, cardMobile, out ErrInfo) == true)
                                    {
                                        dataOfSqlServer.Eshop5InsertNewjiciGrant(dataTable.Rows[i]["card_id"].ToString(), dataTable.Rows[i]["flow_no"].ToString(), Convert.ToDateTime(dataTable.Rows[i]["oper_date"]), sendMess, "2", branchNo, "计次消费");
                                        dataOfSqlServer.InsertLog(sendMess + userEnd, cardMobile, "会员计次消费满自动发送", dataTable.Rows[i]["vip_name"].ToString(), dataTable.Rows[i]["card_id"].ToString());
                                    }
                                    else
                                    {
                                        ErrorLog.WriteErrorLog("发送【会员计次消费X次以上】短信给运营商时报错：" + ErrInfo);
                                    }
                                }
                            }
                        }
                        catch (Exception exception)
                        {
                            // This catch covers one row only, so the loop continues with the next
                            // row after logging.
                            ErrorLog.WriteErrorLog("发送【会员计次消费X次以上】短信给运营商时报错：" + exception.Message);
                            isStart = true;
                        }
                    }
                }
            }
            catch (Exception exception2)
            {
                // Reached by failures outside the per-row try, such as the query or the oper_date
                // conversion; these end the whole run.
                ErrorLog.WriteErrorLog("发送【会员计次消费X次以上】短信报错：" + exception2.Message);
                isStart = true;
            }
        }

        /// <summary>
        ///发送【会员充值满X元】短信
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_DepositSend(object sender, ElapsedEventArgs e)
        {
            #region 发送充值满额短信
            // There is no try in this handler, so a missing or short jc_save throws out of the
            // timer callback and IsStart is not set.
            if (MessageAgentModel == null)
            {
                return;
            }

            DataTable valudateDT = new DataTable();

            // jc_save has only two pieces, flag/template; the second piece is the message
            // template.
            string jc_save = MessageAutoModel.jc_save;
            string[] jc_saveArr = jc_save.Split('/');

            if (jc_saveArr[0].ToString().Equals("1"))
            {
                string sendContent = jc_saveArr[1].ToString();
                // The threshold itself is not passed from here; only the template, the time
                // window, the suffix and allsalehh go to the service.
                sendMgService.VipDepositSendMessage(1, sendContent, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem,
                    MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref  IsStart);

            }
            #endregion
        }
        /// <summary>
        ///发送【会员产生取货服务X元】短信
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_PickGoodsSend(object sender, ElapsedEventArgs e)
        {
            if (MessageAgentModel == null)
            {
                return;
            }
            #region 会员产生取货服务满x元发送短信

            DataTable valudateDT = new DataTable();

            // Same two-piece flag/template layout as jc_save, and also without a try.
            string qh_save = MessageAutoModel.qh_save;
            string[] qh_saveArr = qh_save.Split('/');

            if (qh_saveArr[0].ToString().Equals("1"))
            {
                string sendContent = qh_saveArr[1].ToString();
                sendMgService.VipPickupSendMessage(1, sendContent, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem,
                    MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref  IsStart);

            }

            #endregion
        }
        /// <summary>
        ///发送【会员产生购物退货X元】短信
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_RenturnGoodsSend(object sender, ElapsedEventArgs e)
        {
            if (MessageAgentModel == null)
            {
                return;
            }
            #region 会员退货满X元发送短信

            DataTable valudateDT = new DataTable();

            // Return notices use the same two-piece layout and service call shape as pick-up
            // notices.
            string th_save = MessageAutoModel.th_save;
            string[] th_saveArr = th_save.Split('/');

            if (th_saveArr[0].ToString().Equals("1"))
            {
                string sendContent = th_saveArr[1].ToString();
                sendMgService.VipReturnGoodsSendMessage(1, sendContent, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem,
                    MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref  IsStart);

            }
            #endregion
        }
        /// <summary>
        /// 发送【会员生日前X天】短信
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_BirthdaySend(object sender, ElapsedEventArgs e)
        {
            #region 会员生日前X天发送短信

            try
            {
                if (MessageAgentModel == null)
                {
                    return;
                }

                string vip = MessageAutoModel.vip;
                // vip has the layout flag/days/template; for example "1/3/text" sends three days
                // before the member's birthday.
                string[] vipArr = vip.Split('/');

                if (vipArr[0].ToString().Equals("1"))
                {
                    int frontDays = Convert.ToInt32(vipArr[1]);

                    // The care window is passed on as raw strings; the service parses them.
                    string current = MessageAutoModel.caretimestart;
                    string hand = MessageAutoModel.caretimeend;

                    // vipbirthday_save is passed through unchanged as an extra setting for the
                    // birthday service.
                    string vipbirthday_save = MessageAutoModel.vipbirthday_save;
                    string sendContent = vipArr[2].ToString();

                    sendMgService.VipBirthdayFrontDaySendMessage(1, frontDays, current, hand, vipbirthday_save, sendContent,
                        MessageAgentModel.userEnd, ref  IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员生日前X天】短信报错：" + ex.ToString());
                IsStart = true;
            }

            #endregion
        }
        /// <summary>
        ///发送【PLUS会员生日】短信
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_PlusBirthdaySend(object sender, ElapsedEventArgs e)
        {
            #region PLUS会员生日
            try
            {
                if (MessageAgentModel == null)
                {
                    return;
                }
                DataTable valudateDT = new DataTable();

                string plus_vip = MessageAutoModel.plus_vip;
                string[] plus_vipArr = plus_vip.Split('/');

                // Only the first and third pieces are read, so a second piece may hold anything.
                // Unlike most handlers, this one passes no ref IsStart.
                if (plus_vipArr[0].ToString().Equals("1"))
                {
                   sendMgService.vip_PlusBirthdaySend(MessageAutoModel.caretimestart, MessageAutoModel.caretimeend,
                    plus_vipArr[2].ToString(), MessageAutoModel.allsalehh, MessageAgentModel.userEnd);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员生日前X天】短信报错：" + ex.Message);
                IsStart = true;

            }
            #endregion
        }
        /// <summary>
        /// 发送【PLUS会员返利】短信
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_PlusRebateSend(object sender, ElapsedEventArgs e)
        {
            #region PLUS会员返利
            try
            {
                if (MessageAgentModel == null)
                {
                    return;
                }
                DataTable valudateDT = new DataTable();

                string plusvip_rebate = MessageAutoModel.plusvip_rebate;
                // plusvip_rebate has two pieces, flag/template.
                string[] plusvip_rebateArr = plusvip_rebate.Split('/');

                if (plusvip_rebateArr[0].ToString().Equals("1"))
                {
                    string sendContent = plusvip_rebateArr[1].ToString();
                    sendMgService.PlusRebateSendMessage(1, sendContent, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem,
                        MessageAgentModel.userEnd, ref  IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【PLUS会员购物返利】短信报错：" + ex.Message);
                IsStart = true;

            }
            #endregion
        }
        /// <summary>
        /// 发送【宝宝生日前X天】短信
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_BabyBirthdaySend(object sender, ElapsedEventArgs e)
        {
            #region 宝宝生日前X天发送短信

            try
            {
                if (MessageAgentModel == null)
                {
                    return;
                }

                string vipbabybirthday = MessageAutoModel.vipbabybirthday;
                // vipbabybirthday has the layout flag/days/template, like vip.
                string[] vipbabybirthdayArr = vipbabybirthday.Split('/');

                if (vipbabybirthdayArr[0].ToString().Equals("1"))
                {
                    int frontDays = Convert.ToInt32(vipbabybirthdayArr[1]);

                    string current = MessageAutoModel.caretimestart;
                    string hand = MessageAutoModel.caretimeend;

                    // The baby-birthday call receives the same vipbirthday_save setting as the
                    // member-birthday handler.
                    string vipbirthday_save = MessageAutoModel.vipbirthday_save;
                    string sendContent = vipbabybirthdayArr[2].ToString();

                    sendMgService.BabyBirthdayFrontDaySendMessage(1, frontDays, current, hand, vipbirthday_save, sendContent,
                        MessageAgentModel.userEnd, ref  IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【宝宝生日前X天】短信报错：" + ex.Message);
                IsStart = true;

            }

            #endregion
        }

        /// <summary>
        ///发送【会员积分满X分】短信
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_CumulativeIntegralSend(object sender, ElapsedEventArgs e)
        {
            #region 发送累计积分满短信

            try
            {
                if (MessageAgentModel == null)
                {
                    return;
                }
                DataTable valudateDT = new DataTable();

                // acc_num has the layout flag/points/template; the points value is the threshold.
                string acc_num = MessageAutoModel.acc_num;
                string[] acc_numArr = acc_num.Split('/');
                string current = MessageAutoModel.caretimestart;
                string hand = MessageAutoModel.caretimeend;

                // Convert.ToDateTime on a time-only string such as "08:00" gives that time today,
                // so the check below compares against today's window.
                DateTime currentDate = System.Convert.ToDateTime(current);
                DateTime handDate = System.Convert.ToDateTime(hand);
                DateTime retime = System.DateTime.Now;

                // Both bounds are exclusive. With a window of 08:00 to 22:00, a tick at exactly
                // 08:00:00 or at 22:00:00 sends nothing. A window whose start is later than its
                // end never passes.
                if ((DateTime.Compare(currentDate, retime) < 0 && DateTime.Compare(handDate, retime) > 0))
                {
                    if (acc_numArr[0].ToString().Equals("1"))
                    {
                        int accNum = Convert.ToInt32(acc_numArr[1]);
                        string sendContent = acc_numArr[2].ToString();

                        sendMgService.VipAccFullSendMessage(1, accNum, sendContent, MessageAgentModel.userEnd,
                            ref  IsStart);

                    }

                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员积分满X分】短信报错：" + ex.Message);
                IsStart = true;

            }

            #endregion
        }
        /// <summary>
        ///发送【会员剩余积分满X分】短信
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_SurplusIntegralSend(object sender, ElapsedEventArgs e)
        {
            #region 会员剩余积分满x分发送短信

            try
            {
                if (MessageAgentModel == null)
                {
                    return;
                }
                DataTable valudateDT = new DataTable();

                string remainderIntegral = MessageAutoModel.remainderIntegral;
                string[] remainderIntegralArr = remainderIntegral.Split('/');
                string current = MessageAutoModel.caretimestart;
                string hand = MessageAutoModel.caretimeend;
                // Here the care window is handed to the service as raw strings, not checked
                // locally as in the points-total handler.
                if (remainderIntegralArr[0].Equals("1"))
                {
                    // remainderIntegral uses the layout flag/points/template.
                    int remainderIntegralVal = Convert.ToInt32(remainderIntegralArr[1]);//剩余积分
                    string sendContent = remainderIntegralArr[2].ToString();

                    sendMgService.VipResidualAccEqualsSendMessage(1, remainderIntegralVal, sendContent, MessageAgentModel.userEnd, current, hand,
                        ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员剩余积分满X分】短信报错：" + ex.Message);
                IsStart = true;

            }

            #endregion
        }
        /// <summary>
        ///发送【储值卡充值满X元】短信
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_RechargeSend(object sender, ElapsedEventArgs e)
        {
            #region 发送【储值卡充值满X元】短信

            try
            {
                if (MessageAgentModel == null)
                {
                    return;
                }

                DataTable valudateDT = new DataTable();

                string card_save = MessageAutoModel.card_save;
                // card_save has the two-piece layout flag/template.
                string[] card_saveArr = card_save.Split('/');

                if (card_saveArr[0].ToString().Equals("1"))
                {
                    string sendContent = card_saveArr[1].ToString();

                    sendMgService.StoredCardRechargeSendMessage(1, sendContent, MessageAutoModel.saveStartSendTiem,
                        MessageAutoModel.saveEndSendTiem, MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref  IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【储值卡充值】短信报错：" + ex.Message);
                IsStart = true;

            }
            #endregion
        }
        /// <summary>
        ///发送【计次充值满X元】短信
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_CountRechargeSend(object sender, ElapsedEventArgs e)
        {
            #region 计次充值满额充值送会员积分短信

            try
            {
                if (MessageAgentModel == null)
                {
                    return;
                }

                DataTable valudateDT = new DataTable();

                string jici_save = MessageAutoModel.jici_save;
                // jici_save has the two-piece layout flag/template.
                string[] jici_saveArr = jici_save.Split('/');
                if (jici_saveArr[0].ToString().Equals("1"))
                {
                    string sendContent = jici_saveArr[1].ToString();

                    sendMgService.VipConsumeRechargeSendMessage(1, sendContent, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem,
                        MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref  IsStart);

                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【计次充值】短信报错：" + ex.ToString());
                IsStart = true;
            }

            #endregion
        }
        /// <summary>
        ///发送【计次充值满X元】短信
        /// </summary>
        /// <param name="isOpenFlag"></param>
        /// <param name="sendContent"></param>
        /// <param name="saveStartSendTiem"></param>
        /// <param name="saveEndSendTiem"></param>
        private void VipConsumeRechargeSendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, String userEnd, ref bool isStart)
        {
            // Works from the inherited settings rather than its own arguments. It re-reads
            // jici_save and passes MessageAutoModel's window and the agent suffix, so it has the
            // same effect as vip_CountRechargeSend.
            try
            {
                if (MessageAgentModel == null)
                {
                    return;
                }

                DataTable valudateDT = new DataTable();

                string jici_save = MessageAutoModel.jici_save;
                string[] jici_saveArr = jici_save.Split('/');
                if (jici_saveArr[0].ToString().Equals("1"))
                {
                    string sendContents = jici_saveArr[1].ToString();

                    sendMgService.VipConsumeRechargeSendMessage(1, sendContents, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem,
                        MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref  IsStart);

                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【计次充值】短信报错：" + ex.ToString());
                IsStart = true;
            }

        }

        /// <summary>
        ///发送【会员新发卡短信】短信
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_NewEstablish(object sender, ElapsedEventArgs e)
        {
            #region 会员新发卡，自动发送短信通知会员

            try
            {
                if (MessageAgentModel == null)
                {
                    return;
                }

                DataTable valudateDT = new DataTable();

                string vip_new = MessageAutoModel.vip_new;
                // vip_new has the two-piece layout flag/template.
                string[] vip_newArr = vip_new.Split('/');

                if (vip_newArr[0].Equals("1"))
                {
                    string sendContent = vip_newArr[1].ToString();

                    string now_time = DateTime.Now.ToString("yyyy-MM-dd");
                    // The care window must hold a time of day only, because it is appended to
                    // today's yyyy-MM-dd. A setting of 08:30 gives today at 08:30, while a setting
                    // that already holds a date makes the conversion throw and lands in the catch.
                    DateTime start_time = Convert.ToDateTime(now_time + " " + MessageAutoModel.caretimestart);
                    DateTime end_time = Convert.ToDateTime(now_time + " " + MessageAutoModel.caretimeend);

                    sendMgService.VipNewHairpinSendMessage(1, sendContent, start_time, end_time, MessageAgentModel.userEnd,
                        ref  IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员新发卡】短信报错：" + ex.ToString());
                IsStart = true;
            }

            #endregion
        }
        /// <summary>
        ///发送【会员积分冲减短信】短信
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_GiftExchangeSend(object sender, ElapsedEventArgs e)
        {
            #region 处理礼品兑换 2015-07-21
            try
            {
                if (MessageAgentModel == null)
                {
                    return;
                }

                DataTable valudateDT = new DataTable();

                var vip_giv3 = MessageAutoModel.vip_giv3;
                // vip_giv3 has the two-piece layout flag/template.
                var vip_giv3Arr = vip_giv3.Split('/');

                if (vip_giv3Arr[0].ToString().Equals("1"))
                {
                    // Nothing is sent when the product's SendType is "1".
                    if (ProductModel.SendType != "1")
                    {
                        var sendContent = vip_giv3Arr[1].ToString();
                        sendMgService.GiftBlankingSendMessage(1, sendContent, MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
                    }

                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员积分冲减】短信报错：" + ex.ToString());
                IsStart = true;
            }

            #endregion
        }

        /// <summary>
        ///发送【礼品兑换取券】短信
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_CouponSend(object sender, ElapsedEventArgs e)
        {
            #region 处理礼品兑换取券 2014-08-19
            if (MessageAgentModel == null)
            {
                return;
            }
            // gift_grant has the layout flag/template/orflag, and the third piece is optional.
            var gift_grant = MessageAutoModel.gift_grant;
            var gift_grantArr = gift_grant.Split('/');
            // orflag defaults to "0", so a two-piece setting such as "1/text" still works.
            string orflag = "0";
            if (gift_grantArr.Length >= 3)
            {
                orflag = gift_grantArr[2].ToString();
            }
          
            // No try surrounds this handler, so a null gift_grant or one without a '/' throws out
            // of the callback.
            if (gift_grantArr[0].ToString().Equals("1"))
            {
                //发送礼品兑换券短信
                var sendContent = gift_grantArr[1].ToString();
                // Also passes onlineorlinunder from the settings, alongside orflag.
                sendMgService.GiftCouponSendMessage(1, sendContent, MessageAgentModel.userEnd, MessageAutoModel.onlineorlinunder, orflag, ref IsStart);

            }
            #endregion
        }

        
        /// <summary>
        ///发送【会员升级】短信
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_UpgradeSend(object sender, ElapsedEventArgs e)
        {
            #region 发送【会员升级】短信

            try
            {
                if (MessageAgentModel == null)
                {
                    return;
                }

                string vip_grade = MessageAutoModel.vip_grade;
                // vip_grade has the two-piece layout flag/template.
                string[] vip_gradeArr = vip_grade.Split('/');
                if (vip_gradeArr[0].ToString().Equals("1"))
                {
                    string sendContent = vip_gradeArr[1].ToString();

                    // Passes the care window as strings, together with the suffix and allsalehh.
                    sendMgService.vip_UpgradeSend(1, sendContent, MessageAutoModel.caretimestart, MessageAutoModel.caretimeend,
                        MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref  IsStart);

                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员升级】短信报错：" + ex.ToString());
                IsStart = true;
            }

            #endregion
        }

        /// <summary>
        ///发送【会员券积分奖励】短信
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void VipBonusPointsSendMessage(object sender, ElapsedEventArgs e)
        {
            #region 处理券会员积分奖励业务 2015-07-21
            try
            {
                if (MessageAgentModel == null)
                {
                    return;
                }
               
                // A null vip_bonus_points throws here, and the exception is logged and sets
                // IsStart through the catch below.
                var vip_bonus_pointsArr = MessageAutoModel.vip_bonus_points.Split('/');

                if (vip_bonus_pointsArr[0].ToString().Equals("1"))
                {
                    var sendContent = vip_bonus_pointsArr[1].ToString();
                    sendMgService.VipBonusPointsSendMessage(1, sendContent, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("处理券会员积分奖励业务报错：" + ex.ToString());
                IsStart = true;
            }

            #endregion
        }

        /// <summary>
        /// 发送【PLUS会员购买提醒】短信
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void PlusVipBuySendMessage(object sender, ElapsedEventArgs e)
        {
            #region 处理PLUS会员购买提醒 2015-08-31
            try
            {
                if (MessageAgentModel == null)
                {
                    return;
                }
                // Besides the agent check, this handler also needs the allowed send time before it
                // reads its setting.
                if (!isSendTime())
                {
                    return;
                }

                // plusvip_save has the two-piece layout flag/template.
                var plusvip_save = MessageAutoModel.plusvip_save.Split('/');

                if (plusvip_save[0].ToString().Equals("1"))
                {
                    var sendContent = plusvip_save[1].ToString();
                    sendMgService.PlusVipBuySendMessage(1, sendContent, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("处理PLUS会员购买提醒业务报错：" + ex.ToString());
                IsStart = true;
            }

            #endregion
        }
        /// <summary>
        /// 发送【PLUS会员到期提醒】短信
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void PlusVipFrontDaySendMessage(object sender, ElapsedEventArgs e)
        {
            #region 处理PLUS会员到期提醒 2015-09-01
            try
            {
                if (MessageAgentModel == null)
                {
                    return;
                }

                // plusvip_overdate has the layout flag/days/template; the days value sets how far
                // before expiry the reminder goes out.
                var plusvip_overdate = MessageAutoModel.plusvip_overdate.Split('/');

                if (plusvip_overdate[0].ToString().Equals("1"))
                {
                    var frontDays = Convert.ToInt32(plusvip_overdate[1]);
                    var sendContent = plusvip_overdate[2].ToString();
                    sendMgService.PlusVipFrontDaySendMessage(1, frontDays, MessageAutoModel.caretimestart, MessageAutoModel.caretimeend, sendContent, MessageAgentModel.userEnd, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("处理PLUS会员到期提醒业务报错：" + ex.ToString());
                IsStart = true;
            }

            #endregion
        }
        /// <summary>
        /// 发送【会员计次套餐充值提醒】短信
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void VipJiciPackageRechargeSendMessage(object sender, ElapsedEventArgs e)
        {
            #region 发送【会员计次套餐充值提醒】短信
            try
            {
                if (MessageAgentModel == null)
                {
                    return;
                }


                // pkg_save has the two-piece layout flag/template.
                var pkg_save = MessageAutoModel.pkg_save.Split('/');

                if (pkg_save[0].ToString().Equals("1"))
                {
                    var sendContent = pkg_save[1].ToString();
                    sendMgService.VipJiciPackageRechargeSendMessage(1, sendContent, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("处理会员计次套餐充值提醒业务报错：" + ex.ToString());
                IsStart = true;
            }
            #endregion
        }

        /// <summary>
        /// 包含了会员积分营销和会员金额营销的处理过程
        ///  CRM精准营销   Start
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_MarketingBusiness(object sender, ElapsedEventArgs e)
        {
#region  处理会员普通营销业务 2014-10-08            
            try
            {
                // Runs the marketing job with no agent or setting check. A failure is only logged,
                // and IsStart is left unchanged.
                DataBll.ExecVipNormalMarkRun();

            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("处理会员普通营销业务报错：" + ex.Message);
            }

            #endregion
        }
        /// <summary>
        /// 发送【会员分销提成计算后，推荐人产生提成提醒】短信
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void SendMessageVipFaPlan(object sender, ElapsedEventArgs e)
        {
            #region 处理vip返利业务 2014-11-06

            try
            {
                if (MessageAgentModel == null)
                {
                    return;
                }

                var vip_faPlan = MessageAutoModel.vip_faPlan;
                // vip_faPlan has the two-piece layout flag/template.
                var vip_faPlanArr = vip_faPlan.Split('/');
                if (vip_faPlanArr[0].ToString().Equals("1"))
                {
                    // As with the gift-exchange handler, nothing is sent when the product's
                    // SendType is "1".
                    if (ProductModel.SendType != "1")
                    {
                        var sendContent = vip_faPlanArr[1].ToString();

                        sendMgService.VipFaPlanSendMessage(1, sendContent, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem,
                                MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
                    }


                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员分销提成计算后，推荐人产生提成提醒】短信报错：" + ex.ToString());
                IsStart = true;
            }

            #endregion
        }
        /// <summary>
        /// key=vip_iteminstructions
        /// 发送会员购后商品使用说明
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_sendMessageToCustomerPartVipItemInstructions(object sender, System.Timers.ElapsedEventArgs e)
        {
            var msgcontent = "会员买单后自动发送商品使用说明短信提醒";
            try
            {

                // Logs every tick with a millisecond time stamp before any check, so the log shows
                // that the timer fires even when nothing is sent.
                ErrorLog.WriteOtherLog("main_run", string.Format(msgcontent + " ...... 时间:{0}" + Environment.NewLine, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")));
                // A false result from the inherited feature check stops the job after a log line.
                if (IsVafunc19on() == false)
                {
                    ErrorLog.WriteOtherLog("main_run", string.Format("营销功能未开启"));
                    return;
                }
                DataTable valudateDT = new DataTable();

                string vip_iteminstructions = MessageAutoModel.vip_iteminstructions;
                // vip_iteminstructions has the two-piece layout flag/template.
                string[] vip_iteminstructionsArr = vip_iteminstructions.Split('/');

                if (vip_iteminstructionsArr[0].ToString().Equals("1"))
                {
                    var sendContent = vip_iteminstructionsArr[1].ToString();

                    // The window bounds are passed as DateTime.ToString text in the current
                    // culture's format.
                    sendMgService.vip_sendMessageToCustomerPartVipItemInstructions(MessageAutoModel.saveStartSendTiem.ToString(),
                               MessageAutoModel.saveEndSendTiem.ToString(), MessageAutoModel.allsalehh, sendContent);
                }
            }
            catch (Exception ex)
            {
                // Logs only the stack trace under the job title; the exception message is not
                // written.
                ErrorLog.WriteOtherLog(msgcontent, ex.StackTrace);

            }
        }
        /// <summary>
        ///发送【购买的商品根据推算使用天数，提前N天自动发送短信提醒】短信
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_PurchaseItemDaySend(object sender, ElapsedEventArgs e)
        {
            #region 会员的计次商品 按规格中定义的到期日期，提前N天发送短信

            if (MessageAgentModel == null)
            {
                return;
            }

            // The agent and send-time checks run before anything is parsed.
            if (!isSendTime())
            {
                return;
            }

            string saleSMS_sendTitem = MessageAutoModel.saleSMS_sendTitem;

            // saleSMS_sendTitem must have the form start/end. This part is outside the try below,
            // so a missing '/' or an unparsable time throws out of the callback.
            var myStrA = saleSMS_sendTitem.Split('/');
            var _StartTime = myStrA[0];
            var _EndTime = myStrA[1];

            DateTime jsFinalStartTime = System.Convert.ToDateTime(_StartTime);
            DateTime jsFinalEndTime = System.Convert.ToDateTime(_EndTime);
            DateTime mydatetime = System.DateTime.Now;

            // Keeps only the hour, minute and second of each setting and moves them onto today's
            // date, so a setting with a date part behaves the same as a time-only one.
            jsFinalStartTime = new DateTime(mydatetime.Year, mydatetime.Month, mydatetime.Day, jsFinalStartTime.Hour, jsFinalStartTime.Minute, jsFinalStartTime.Second);
            jsFinalEndTime = new DateTime(mydatetime.Year, mydatetime.Month, mydatetime.Day, jsFinalEndTime.Hour, jsFinalEndTime.Minute, jsFinalEndTime.Second);

            string smsUrl = MessageAgentModel.messageSend;
            string smsUrlID = MessageAgentModel.userId;
            string smsUrlPWD = MessageAgentModel.userPwd;
            // A non-empty suffix is wrapped in brackets, so "Shop" becomes "[Shop]", while a null
            // or empty suffix is kept as it is.
            string areaChecked = string.IsNullOrEmpty(MessageAgentModel.userEnd)
                ? MessageAgentModel.userEnd
                : "[" + MessageAgentModel.userEnd + "]";
            string linkRef = MessageAgentModel.linkRef;
            string linkId = MessageAgentModel.linkID;
#endregion
            
            #region 会员购买的商品根据推算使用天数，提前N天自动发送短信提醒
            try
            {
                ErrorLog.WriteOtherLog("main_run", string.Format("会员购买的商品根据推算使用天数，提前N天自动发送短信提醒 ...... 时间:{0}" + Environment.NewLine, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")));

                DataTable valudateDT = new DataTable();

                string vipitem_advanceday = MessageAutoModel.vipitem_advanceday;

                string[] vipitem_advancedayArr = vipitem_advanceday.Split('/');
                if (vipitem_advancedayArr[0].ToString().Equals("1"))
                {
                    // Only the flag and the third piece of vipitem_advanceday are read; the second
                    // piece is skipped.
                    sendMgService.vip_PurchaseItemDaySend(MessageAutoModel.caretimestart, MessageAutoModel.caretimeend, vipitem_advancedayArr[2].ToString(), MessageAutoModel.allsalehh, MessageAgentModel.userEnd);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员购买的商品根据推算使用天数，提前N天自动发送短信提醒】短信报错：" + ex.ToString());
                // This handler restarts the inherited _myTimer on failure and does not set
                // IsStart.
                _myTimer.Start();
            }
            #endregion
        }
        /// <summary>
        ///发送【待发送短信】短信
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void SpecialInfo(object sender, ElapsedEventArgs e)
        {
            #region 发送短信                                                  
            #region 发送特殊短信
            try
            {
                var dtWaitforsend = new DataTable();
                // Runs for every SendType except "1", and only when an agent is configured.
                // Compare Timing_Clearance, which resends only when SendType is "0".
                if ((ProductModel.SendType != "1") && MessageAgentModel != null)
                {
                    // Each row holds a pending message with mobile, mess and flow_id columns.
                    dtWaitforsend = DataBll.GetWaitForSendFlow();
                    foreach (DataRow dr in dtWaitforsend.Rows)
                    {
                        String url = "";
                        var phone = dr["mobile"].ToString();
                        var msg = dr["mess"].ToString();
                        // The unboxing cast requires flow_id to be stored as decimal. Another type
                        // throws to the outer catch and ends the whole batch.
                        var flowid = (Decimal)dr["flow_id"];
                        // The three provider values in messageSend build a request URL from
                        // linkRef. Every other provider leaves url empty, and then the request
                        // below throws and the row is logged and skipped.
                        if (MessageAgentModel.messageSend.Equals("吉信通"))
                        {
                            // Every value is URL-encoded in GB2312, and the current time is
                            // appended unencoded to the filter field.
                            url = MessageAgentModel.linkRef + "id=" + System.Web.HttpUtility.UrlEncode(MessageAgentModel.userId, Encoding.GetEncoding("gb2312"))
                                    + "&pwd=" + System.Web.HttpUtility.UrlEncode(MessageAgentModel.userPwd, Encoding.GetEncoding("gb2312"))
                                    + "&to=" + System.Web.HttpUtility.UrlEncode(phone, Encoding.GetEncoding("gb2312"))
                                    + "&content=" + System.Web.HttpUtility.UrlEncode(msg, Encoding.GetEncoding("gb2312"))
                                    + "&time=&filter=" + DateTime.Now.ToString();
                        }
                        else if (MessageAgentModel.messageSend.Equals("三三得玖"))
                        {
                            // Account and password go into the query as plain text, with linkID
                            // and userId joined by a colon; only the content is GB2312-encoded.
                            url = MessageAgentModel.linkRef + "username=" + MessageAgentModel.linkID + ":" + MessageAgentModel.userId
                                    + "&password=" + MessageAgentModel.userPwd
                                    + "&from=001&to=" + phone
                                    + "&content=" + System.Web.HttpUtility.UrlEncode(msg, Encoding.GetEncoding("gb2312"))
                                    + "&presendTime=";
                        }
                        else if (MessageAgentModel.messageSend.Equals("快易通"))
                        {
                            // The password field is the MD5 of userId followed by userPwd,
                            // computed by EncryptAndDecrypt.GetMd5.
                            url = MessageAgentModel.linkRef + "sn=" + MessageAgentModel.userId
                                    + "&pwd=" + EncryptAndDecrypt.GetMd5(MessageAgentModel.userId + MessageAgentModel.userPwd)
                                    + "&mobile=" + phone
                                    + "&content=" + System.Web.HttpUtility.UrlEncode(msg, Encoding.GetEncoding("gb2312"))
                                    + "&ext=&rrid=&stime=";
                        }
                        else
                            url = "";

                        try
                        {
                            // A blocking GET; the whole reply is read as text before the streams
                            // are closed.
                            WebRequest wReq = WebRequest.Create(url);
                            WebResponse wResp = wReq.GetResponse();
                            Stream s = wResp.GetResponseStream();
                            StreamReader sr = new StreamReader(s);
                            var stingResult = sr.ReadToEnd();
                            sr.Close();
                            wResp.Close();
                            // Only the part before the first '/' of the reply decides the outcome.
                            String[] strResult = stingResult.Split('/');

                            Int32 idx = 0;
                            Boolean succFlag = false;
                            // This provider counts as successful when the reply starts with "OK:".
                            // idx is then set to 200 so that the shared check below accepts it.
                            if (MessageAgentModel.messageSend.Equals("三三得玖"))
                            {
                                succFlag = strResult[0].StartsWith("OK:");
                                if (succFlag)
                                    idx = 200;
                            }
                            else
                            {
                                // The other providers reply with a numeric code. A reply that is
                                // not an integer leaves the row unmarked, and it is tried again on
                                // a later run.
                                succFlag = int.TryParse(strResult[0], out idx);
                            }

                            if (!succFlag)
                            {
                                continue;
                            }
                            else
                            {
                                // Success codes differ per provider: 200 (set above) for the
                                // second provider, 1 for the third, and 0 for any other provider.
                                // For example, a reply "0/..." for the first provider marks the
                                // row sent, while "-1" leaves it pending.
                                if (MessageAgentModel.messageSend.Equals("三三得玖"))
                                {
                                    if (idx == 200)
                                        DataBll.UpdateSendFlag(flowid);
                                }
                                else if (MessageAgentModel.messageSend.Equals("快易通"))
                                {
                                    if (idx == 1)
                                        DataBll.UpdateSendFlag(flowid);
                                }
                                else
                                {
                                    if (idx == 0)
                                        DataBll.UpdateSendFlag(flowid);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Logs the failing URL with the error; the loop continues with the
                            // next pending row.
                            ErrorLog.WriteErrorLog("发送【待发送短信】给运营商时报错，短信地址【" + url + "】：" + ex.Message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【待发送短信】短信报错：" + ex.Message);
                IsStart = true;
            }
            #endregion
            #endregion
        }
        /// <summary>
        ///发送【精准营销-营销文本信息】短信
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_AccurateMarking(object sender, ElapsedEventArgs e)
        {
            #region 精准营销 发送文本短信
            try
            {
                // Reads the pending marketing texts for the configured allsalehh, one row per
                // card.
                var dtVipMarketSendcontent = DataBll.GetMkSendContent(MessageAutoModel.allsalehh);

                if (dtVipMarketSendcontent != null && dtVipMarketSendcontent.Rows.Count > 0)
                {
                    foreach (DataRow drVipMarketSendcontent in dtVipMarketSendcontent.Rows)
                    {
                        var phone = (drVipMarketSendcontent["mobile"]).ToString();
                        var cardId = (drVipMarketSendcontent["card_id"]).ToString();
                        var flowid = drVipMarketSendcontent["flow_id"].ToString();
                        var vipName = (drVipMarketSendcontent["vip_name"] == null ? "" : drVipMarketSendcontent["vip_name"]).ToString();
                        // Rows with a blank mobile are skipped and keep their pending status.
                        if (phone.Trim() == "")
                        {
                            continue;
                        }
                        var content = (drVipMarketSendcontent["mess"] == null ? "" : drVipMarketSendcontent["mess"]).ToString();
                        var planNo = (drVipMarketSendcontent["plan_no"] == null ? "" : drVipMarketSendcontent["plan_no"]).ToString();

                        // SMS is skipped only when all three hold: WeChat-only is on, SendType is
                        // "2" and the card has an OpenID. Otherwise the next check still requires
                        // SendType "0" or "2", so with SendType "1" this handler never sends.
                        if (ProductModel.OnlySendWx == false
                            || ProductModel.SendType != "2"
                            || DataBll.IsOpenID(cardId) == false)
                        {
                            if (ProductModel.SendType == "0" || ProductModel.SendType == "2")
                            {

                                try
                                {
                                    var ErrInfo = string.Empty;
                                    // Success marks the row through UpdateStatus1 and then logs it
                                    // with the agent suffix. A failed send only writes the error,
                                    // so the row stays pending.
                                    if (sendMessage.SendMessageByJxt(content, phone, out ErrInfo))
                                    {
                                        //插入成功状态
                                        DataBll.UpdateStatus1(cardId, flowid, content);

                                        //记录待发送信息
                                        DataBll.InsertLog(content + MessageAgentModel.userEnd, phone, "精准营销短信文本自动发送", vipName, cardId);
                                    }
                                    else
                                    {
                                        ErrorLog.WriteErrorLog("发送精准营销短信通知错误：" + ErrInfo);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // This catch covers one row only; the remaining rows are still
                                    // processed.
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
            #endregion
        }
        /// <summary>
        ///发送短信消息给CRM术语营销表客户
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void SendMessageToLsMark(object sender, ElapsedEventArgs e)
        {
            ErrorLog.WriteOtherLog("ls_mark_run", string.Format("准备处理券使用营销方案业务 " + Environment.NewLine));
            #region 处理券使用营销方案业务 2014-06-06
            try
            {
                // Runs the coupon-use marketing job in a single call.
                DataBll.ExecVipLsMarkRun();
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("处理券使用营销方案业务报错：" + ex.Message);
                // Sets IsStratLa, a flag separate from the IsStart used elsewhere in this class.
                IsStratLa = true;
                return;
            }
            #endregion
        }
        /// <summary>
        ///发送【会员赠送金额的方式】短信
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_MarkingGivemoney(object sender, ElapsedEventArgs e)
        {
            #region 会员赠送 金额 2014-08-06
            if (MessageAgentModel == null)
            {
                return;
            }

            DataTable valudateDT = new DataTable();

            string marking_send = MessageAutoModel.marking_send;
            // marking_send has the two-piece layout flag/template. Like vip_DepositSend, this
            // handler has no try.
            string[] marking_sendArr = marking_send.Split('/');

            if (marking_sendArr[0].ToString().Equals("1"))
            {
                string sendContent = marking_sendArr[1].ToString();

                // Window bounds go as strings; no ref flag is passed.
                sendMgService.vip_MarkingGivemoney(MessageAutoModel.saveStartSendTiem.ToString(),
                        MessageAutoModel.saveEndSendTiem.ToString(), sendContent,
                        MessageAutoModel.allsalehh, MessageAgentModel.userEnd);

            }
            #endregion
        }
        /// <summary>
        ///发送【会员返利】短信
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_RevaluationRebateSend(object sender, ElapsedEventArgs e)
        {
            #region 处理vip返利业务 2014-11-06

            try
            {
                if (MessageAgentModel == null)
                {
                    return;
                }
                DataTable valudateDT = new DataTable();

                var fanli_save = MessageAutoModel.fanli_save;
                // fanli_save has the two-piece layout flag/template.
                var fanli_saveArr = fanli_save.Split('/');
                if (fanli_saveArr[0].ToString().Equals("1"))
                {
                    var sendContent = fanli_saveArr[1].ToString();

                    sendMgService.vip_RevaluationRebateSend(1, sendContent, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem,
                            MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员返利】短信报错：" + ex.Message);
                IsStart = true;
            }

            #endregion
        }
        /// <summary>
        ///发送【会员礼券还有N天到期，自动发送短信提醒】短信
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_VoucherDaySend(object sender, ElapsedEventArgs e)
        {
            #region 会员礼卷到期提醒 2014-12-04
            try
            {
                if (MessageAgentModel == null)
                {
                    return;
                }
                DataTable valudateDT = new DataTable();

                string gift_overdate = MessageAutoModel.gift_overdate;

                string[] gift_overdateArr = gift_overdate.Split('/');
                if (gift_overdateArr[0].ToString().Equals("1"))
                {
                    // An empty days piece counts as 0 rather than failing; a non-numeric one still
                    // throws into the catch.
                    int frontDays = string.IsNullOrEmpty(gift_overdateArr[1]) ? 0 : Convert.ToInt32(gift_overdateArr[1]);

                    // The third piece of gift_overdate is passed as the template.
                    sendMgService.vip_VoucherDaySend(MessageAutoModel.caretimestart,
                        MessageAutoModel.caretimeend, gift_overdateArr[2], frontDays,
                        MessageAgentModel.userEnd);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员礼券还有N天到期，自动发送短信提醒】短信报错：" + ex.ToString());
                IsStart = true;

            }
            #endregion
        }

        /// <summary>
        ///发送【待发送短信】短信
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Timing_Clearance(object sender, ElapsedEventArgs e)
        {
            #region 发送短信                                                  
            try
            {
                var dtWaitforsend = new DataTable();
                // Only SendType "0" resends pending rows, through the inherited sendMessage rather
                // than building carrier URLs.
                if (ProductModel.SendType == "0")
                {
                    dtWaitforsend = DataBll.GetWaitForSendFlow();
                    foreach (DataRow dr in dtWaitforsend.Rows)
                    {
                        String url = "";
                        var phone = dr["mobile"].ToString();
                        var msg = dr["mess"].ToString();
                        // The same decimal unboxing rule as in SpecialInfo applies.
                        var flowid = (Decimal)dr["flow_id"];
                        try
                        {
                            var ErrInfo = string.Empty;
                            // Only a successful send updates the flag, so a failed row stays
                            // pending for the next tick.
                            if (sendMessage.SendMessageByJxt(msg, phone, out ErrInfo))
                            {
                                DataBll.UpdateSendFlag(flowid);
                            }
                        }
                        catch (Exception ex)
                        {
                            // url is never set in this handler, so the logged address is always
                            // empty.
                            ErrorLog.WriteErrorLog("发送【待发送短信】给运营商时报错，短信地址【" + url + "】：" + ex.Message);
                            // A per-row exception sets IsStart but lets the loop continue.
                            IsStart = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【待发送短信】短信报错：" + ex.Message);
                IsStart = true;
            }
            #endregion
        }

        /// <summary>
        /// 决策人退款审批等通知
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void SendMessageToDecisionMaker(object sender, ElapsedEventArgs e)
        {
            // Keeps the base class behavior without change.
            base.SendMessageToDecisionMaker(sender, e);
        }
        /// <summary>
        /// 储值卡到期提醒
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void VipStoredExpireWarnSendMessage(object sender, ElapsedEventArgs e)
        {
            var current = MessageAutoModel.caretimestart;
            var hand = MessageAutoModel.caretimeend;

            // Same exclusive care-window test as vip_CumulativeIntegralSend: nothing happens
            // outside the window.
            DateTime currentDate = Convert.ToDateTime(current);
            DateTime handDate = Convert.ToDateTime(hand);
            DateTime retime = System.DateTime.Now;
            if (!(DateTime.Compare(currentDate, retime) < 0 && DateTime.Compare(handDate, retime) > 0))
            {
                return;
            }


            // stored_expire_warn is expected to resolve to at least [flag, days, template]. The
            // flag must be "1", days must be positive, and the template must not be empty.
            var messParamValue = SIGfunc.GetMessSysParm("stored_expire_warn", string.Empty);

            if (string.IsNullOrEmpty(messParamValue))
                return;
            // Splits the stored parameter into its pieces; a null or empty result ends the job.
            var messParamValues = SIGfunc.ResolveSysValue(messParamValue);
            if (messParamValues == null || messParamValues.Length < 1)
                return;
            if (messParamValues[0] != "1" || SIGfunc.TryInt(messParamValues[1]) <= 0)
            {
                return;
            }
            if (messParamValues.Length < 3 || string.IsNullOrEmpty(messParamValues[2]))
                return;
            //获取有效数据
            var queryList = bllVipStored.FindStoredExpireWarnDay(SIGfunc.TryInt(messParamValues[1]));
            if (queryList == null || queryList.Count <= 0)
                return;
            //处理查询条件
            AdjustVipStoredExpireWarn(queryList, messParamValues[2], GlobalVar.SendType);
            //解析消息
            foreach (var item in queryList)
            {
                if (item.MessTransfers == null || item.MessTransfers.Count <= 0)
                {
                    continue;
                }
                VipStoredExpireWarnSend(item);
            }
            //记录数据
            foreach (var item in queryList)
            {
                if (item.MessTransfers == null || item.MessTransfers.Count <= 0)
                {
                    continue;
                }

                foreach (var mess in item.MessTransfers)
                {
                    // A new data helper is created for each message.
                    var data = new DataOfSqlServer();
                    // A sent message is stored with "1" and a suppressed one with "2". Failed or
                    // still-waiting messages get no status update, but all of them are logged.
                    if (mess.SendStatus == CommonEnum.MessSendStatus.Sended)
                    {
                        data.UpdateMess_t_vip_message(item.flow_id, "1", mess.Message);
                    }
                    else if (mess.SendStatus == CommonEnum.MessSendStatus.NoneSend)
                    {
                        data.UpdateMess_t_vip_message(item.flow_id, "2", mess.Message);
                    }
                    // The log entry holds the sheet number plus the enum descriptions of the send
                    // status and channel, so failed sends are also recorded here.
                    DataBll.InsertLog(mess.Message, mess.MessNo, string.Format("计次充值到期提醒:单据号：{0},发送状态：{1},发送方式：{2}", item.StoredSheetNo, EnumHelper.GetEnumDescription(mess.SendStatus), EnumHelper.GetEnumDescription(mess.ReceiveType)), item.VipFullName);
                }
            }
        }

        /// <summary>
        /// 储值卡到期提醒
        /// </summary>
        /// <param name="item"></param>
        private void VipStoredExpireWarnSend(StoredExpireWarn item)
        {
            // Items without messages are left as they are.
            if (item.MessTransfers == null || item.MessTransfers.Count <= 0)
                return;
            foreach (var data in item.MessTransfers)
            {
                // Only waiting messages are handled, so statuses set earlier are kept.
                if (data.SendStatus != CommonEnum.MessSendStatus.WaitSend)
                    continue;
                // If this sheet already had a message sent on this channel, the message is marked
                // as suppressed instead of being sent again.
                if (messageBll.CountByStoredSended(item.StoredSheetNo, data.ReceiveType) > 0)
                {
                    data.SendStatus = CommonEnum.MessSendStatus.NoneSend;
                    continue;
                }
                // SMS channel: the send result sets the status directly, Sended or SendFail.
                if (data.ReceiveType == CommonEnum.MessReceiveType.Sms)
                {
                    string ErrInfo = string.Empty;
                    if (sendMessage.SendMessageByJxt(data.Message, data.MessNo, out ErrInfo))
                        data.SendStatus = CommonEnum.MessSendStatus.Sended;
                    else
                        data.SendStatus = CommonEnum.MessSendStatus.SendFail;
                }
                else if (data.ReceiveType == CommonEnum.MessReceiveType.OnlyWebChat)
                {
                    // WeChat-only mode: a card that has an OpenID gets no SMS from here and is
                    // marked as suppressed.
                    if (DataBll.IsOpenID(item.VipCardId))
                    {
                        data.SendStatus = CommonEnum.MessSendStatus.NoneSend;
                        continue;
                    }
                    // With no OpenID the message falls back to SMS. An empty MessNo leaves the
                    // message waiting, so it is logged but gets no status update.
                    if (!string.IsNullOrEmpty(data.MessNo))
                    {
                        var ErrInfo = string.Empty;
                        if (sendMessage.SendMessageByJxt(data.Message, data.MessNo, out ErrInfo))
                            data.SendStatus = CommonEnum.MessSendStatus.Sended;
                        else
                            data.SendStatus = CommonEnum.MessSendStatus.SendFail;
                    }
                }
                else if (data.ReceiveType == CommonEnum.MessReceiveType.WebChatandSms)
                {
                    // Combined channel: the SMS is tried no matter whether an OpenID exists.
                    var ErrInfo = string.Empty;
                    if (sendMessage.SendMessageByJxt(data.Message, data.MessNo, out ErrInfo))
                        data.SendStatus = CommonEnum.MessSendStatus.Sended;
                    else
                        data.SendStatus = CommonEnum.MessSendStatus.SendFail;
                }
            }
        }
        /// <summary>
        /// 调整方法
        /// </summary>
        /// <param name="list"></param>
        /// <param name="message"></param>
        private void AdjustVipStoredExpireWarn(List<StoredExpireWarn> list, string message, string sendType = "0")
        {
            // A null or empty list is left unchanged.
            if (list == null || 0 >= list.Count)
                return;
            foreach (var data in list)
            {
                // "0" maps to SMS and "1" to WeChat, while "2" picks WeChat-only or
                // WeChat-plus-SMS from GlobalVar.OnlySendWx. Any other value adds no message, so
                // the later loops skip the item. A WeChat message is never sent by
                // VipStoredExpireWarnSend and stays waiting.
                switch (sendType)
                {
                    case "0":
                        AdjustVipStoredExpireWarn(data, message, CommonEnum.MessReceiveType.Sms);
                        break;
                    case "1":
                        AdjustVipStoredExpireWarn(data, message, CommonEnum.MessReceiveType.WebChat);
                        break;
                    case "2":
                        if (GlobalVar.OnlySendWx)
                            AdjustVipStoredExpireWarn(data, message, CommonEnum.MessReceiveType.OnlyWebChat);
                        else
                            AdjustVipStoredExpireWarn(data, message, CommonEnum.MessReceiveType.WebChatandSms);
                        break;
                    default:
                        break;
                }
            }
        }
        private void AdjustVipStoredExpireWarn(StoredExpireWarn item, string message, CommonEnum.MessReceiveType sendType)
        {
            // Creates the list on first use so that repeated calls add to it.
            if (item.MessTransfers == null)
                item.MessTransfers = new List<MessTransferContent>();
            var mess = new MessTransferContent();
            mess.ReceiveType = sendType;
            mess.OriginMessage = message;
            switch (mess.ReceiveType)
            {
                case CommonEnum.MessReceiveType.Sms:
                    // A null mobile becomes an empty string, so the address is never null for SMS.
                    mess.MessNo = item.VipMobbile ?? "";
                    break;
                case CommonEnum.MessReceiveType.WebChat:
                    mess.MessNo = item.VipOpenId ?? "";
                    break;
                case CommonEnum.MessReceiveType.OnlyWebChat:
                    // Uses the OpenID when the card has one, otherwise a non-empty mobile. With
                    // neither, MessNo keeps its default value.
                    if (DataBll.IsOpenID(item.VipCardId))
                        mess.MessNo = item.VipOpenId ?? "";
                    else if (!string.IsNullOrEmpty(item.VipMobbile))
                        mess.MessNo = item.VipMobbile ?? "";
                    break;
                case CommonEnum.MessReceiveType.WebChatandSms:
                    mess.MessNo = item.VipMobbile ?? "";
                    break;
            }
            // The text is filled before the message is added, so every stored message already
            // holds its final text.
            ResolveContent(item, mess);
            item.MessTransfers.Add(mess);
        }

        private void ResolveContent(StoredExpireWarn item, MessTransferContent info)
        {
            // SetParamtes fills the card-based fields from the card id with no mobile or flow
            // number. The three stored-card placeholders are then replaced below, each only when
            // present.
            info.Message = DataBll.SetParamtes(info.OriginMessage, string.Empty, string.Empty, item.VipCardId, 0, "", "");
            if (info.Message.Contains(MessageLabel.StoredName.Field))
                info.Message = info.Message.Replace(MessageLabel.StoredName.Field, item.StoredPlanName);
            // Expiry is written as yyyy/MM/dd HH:mm:ss, or as an empty string when there is no
            // date.
            if (info.Message.Contains(MessageLabel.StoredExpireTime.Field))
                info.Message = info.Message.Replace(MessageLabel.StoredExpireTime.Field, item.ExpireDate.HasValue ? item.ExpireDate.Value.ToString("yyyy/MM/dd HH:mm:ss") : "");
            if (info.Message.Contains(MessageLabel.StoredSheetNo.Field))
                info.Message = info.Message.Replace(MessageLabel.StoredSheetNo.Field, item.StoredSheetNo);
        }
        /// <summary>
        ///发送【会员预约发送短信】短信
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_AppointmentSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                {
                    return;
                }

                if (!isSendTime())
                {
                    return;
                }

                #region 预约确认
                // Confirmation and cancellation are separate settings and are checked one after
                // the other on the same tick.
                string vipapp_confirm = MessageAutoModel.vipapp_confirm;
                string[] vipapp_confirmArr = vipapp_confirm.Split('/');
                if (vipapp_confirmArr[0].ToString().Equals("1"))
                {
                    // The literal "2" passed here selects the confirmation case in the service.
                    sendMgService.VipAppointmentSendMessage(1, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem,
                        "2", MessageAgentModel.userEnd, ref  IsStart);
                }
                #endregion

                #region 取消预约
                string vipapp_cancel = MessageAutoModel.vipapp_cancel;
                string[] vipapp_cancelArr = vipapp_cancel.Split('/');
                if (vipapp_cancelArr[0].ToString().Equals("1"))
                {
                    // The cancellation branch passes "3"; if both flags are on, both calls run.
                    sendMgService.VipAppointmentSendMessage(1, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem,
                        "3", MessageAgentModel.userEnd, ref  IsStart);
                }
                #endregion
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【预约】短信报错：" + ex.Message);
                IsStart = true;
            }
        }
        /// <summary>
        /// 营销后台系统WEBAPI心跳检测
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void HeartCheckInSiteManage(object sender, ElapsedEventArgs e)
        {
            try
            {
                //是否为指定时间段
                int[] times = { 0, 8, 10, 12, 16, 20 };
                // The check passes when the next hh:00:01 for a listed hour is less than ten
                // minutes away.
                int minutes = 10;
                DateTime _datetTime = DateTime.Now;
                bool isAnytime = false;
                // For each hour both today's and tomorrow's hh:00:01 are checked; tomorrow's
                // covers hour 0 just before midnight. At 07:52 today's 08:00:01 is ahead and
                // within ten minutes, so the check passes, while at 08:00:05 no listed time is
                // close. At 23:55 tomorrow's 00:00:01 is six minutes away.
                foreach (int time in times)
                {
                    var _minTime = Convert.ToDateTime(string.Format("{0} {1}:00:01", _datetTime.ToString("yyyy-MM-dd"),
                       ((time < 10) ? "0" + time.ToString() : time.ToString())
                       ));
                    var _maxTime = Convert.ToDateTime(string.Format("{0} {1}:00:01", _datetTime.AddDays(1).ToString("yyyy-MM-dd"),
                       ((time < 10) ? "0" + time.ToString() : time.ToString())
                       ));

                    // The timer period has to be at most ten minutes to hit each window. A shorter
                    // period makes the probe run several times per window.
                    if (((_datetTime < _minTime) && ((_datetTime.AddMinutes(minutes) > _minTime)))
                        || ((_datetTime < _maxTime) && ((_datetTime.AddMinutes(minutes) > _maxTime)))
                        )
                    {
                        isAnytime = true;
                        break;
                    }
                }

                //非规定时间点，不用执行
                if (!isAnytime)
                    return;

                //初始化网站URI
                if (string.IsNullOrWhiteSpace(ProductModel.SiteUrl))
                {
                    //直接从数据库中获取，避免服务不稳定错误。

                    var data = new DataOfSqlServer();
                    // Reads the site domain once from the system settings and caches it on
                    // ProductModel for later ticks.
                    ProductModel.SiteUrl = data.GetSystemValue("website_domain", "");
                }
                // Without a domain there is nothing to probe.
                if (string.IsNullOrWhiteSpace(ProductModel.SiteUrl))
                    return;

                #region Write Sth
                var url = string.Format("{0}/api/eShopAPI/TestConnection", ProductModel.SiteUrl);
                // A POST with no body to the connection-test endpoint.
                var apiResult = SmartHttp.Post(url, (string)null);
                // Logging errors are swallowed so that they cannot stop the check.
                try
                {
                    var sbLog = new StringBuilder();
                    sbLog.AppendLine();
                    sbLog.Append(string.Format("{0}-{1}:访问地址:{2},访问结果：{3}",
                      DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "HeartCheckInSiteManage", url, apiResult));
                    sbLog.AppendLine();
                    sbLog.Append(@"===================================================================");
                    ErrorLog.WriteOtherLog("TestConnection", sbLog.ToString());
                }
                catch
                {
                }
                #endregion

                // A reply containing "Code" counts as healthy, and nothing more happens.
                if (!string.IsNullOrWhiteSpace(apiResult) && apiResult.Contains("Code"))
                {
                    return;
                }
                // Otherwise a background task probes twice more, ten seconds apart. It stops early
                // when a reply contains "Code". When both fail, the task sleeps for twenty seconds
                // in total.
                var task = new Task(() =>
                {
                    //尝试连接2次
                    var testTimes = 2;
                    while (testTimes > 0)
                    {
                        var _result = SmartHttp.Post(url, (string)null);

                        try
                        {
                            var sbLog = new StringBuilder();
                            sbLog.AppendLine();
                            sbLog.Append(string.Format("{0}-{1}:访问地址:{2},访问结果：{3}",
                              DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "HeartCheckInSiteManage", url, apiResult));
                            sbLog.AppendLine();
                            sbLog.Append(@"===================================================================");
                            ErrorLog.WriteOtherLog("TestConnection", sbLog.ToString());
                        }
                        catch
                        {
                        }

                        if (!string.IsNullOrWhiteSpace(_result) && _result.Contains("Code"))
                        {
                            testTimes = 0;

                        }
                        else
                        {
                            testTimes--;
                            Thread.Sleep(10000);
                        }

                    }
                });
                // The task is started and not awaited, so the timer callback returns at once.
                task.Start();
            }
            catch
            {
                // Only a fixed text is logged; the exception details are not kept.
                ErrorLog.WriteOtherLog("TestConnection", "心跳检测失败");
            }


        }

        /// <summary>
        /// 会员积分到期
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_OverdaySend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                {
                    return;
                }

                if (!isSendTime())
                {
                    return;
                }

                string vipoverdate = MessageAutoModel.vipoverdate;
                // vipoverdate is read as flag and template in its third piece; the middle piece is
                // not used here.
                string[] vipoverdateArr = vipoverdate.Split('/');
                if (vipoverdateArr[0].ToString().Equals("1"))
                {
                    sendMgService.vip_OverdaySend(MessageAutoModel.caretimestart,
                        MessageAutoModel.caretimeend, vipoverdateArr[2],
                        MessageAutoModel.allsalehh, MessageAgentModel.userEnd);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员积分有效期还有N天到期，自动发送短信提醒】短信报错：" + ex.ToString());
                IsStart = true;

            }
        }
        /// <summary>
        /// 会员储值到期
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_SavOverdaySend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                {
                    return;
                }

                if (!isSendTime())
                {
                    return;
                }

                string vip_sav_overdate = MessageAutoModel.vip_sav_overdate;
                // vip_sav_overdate uses the same layout as vipoverdate.
                string[] vip_sav_overdateArr = vip_sav_overdate.Split('/');
                if (vip_sav_overdateArr[0].ToString().Equals("1"))
                {
                    sendMgService.vip_SavOverdaySend(MessageAutoModel.caretimestart,
                        MessageAutoModel.caretimeend, vip_sav_overdateArr[2],
                        MessageAutoModel.allsalehh, MessageAgentModel.userEnd);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员储值有效期还有N天到期，自动发送短信提醒】短信报错：" + ex.ToString());
                IsStart = true;

            }
        }

        #region BABY方案发放优惠券  2016-02-29
        /// <summary>
        /// Issues coupons for baby-marketing plans. It loads the valid plans, their time rows and
        /// the certificates of those rows. For each certificate it finds the matching members,
        /// collects coupons for all plans, and inserts them one by one at the end.
        /// </summary>
        public override void BabyMarktingSentGift(object sender, ElapsedEventArgs e)
        {
            try
            {
                ErrorLog.WriteOtherLog("baby_promotion", string.Format("监测baby方案执行... " + Environment.NewLine));
                // Runs only during hours 1, 5, 9, 13, 17 and 21, and on every tick within those
                // hours.
                if (DateTime.Now.Hour % 4 == 1)
                {
                    ErrorLog.WriteOtherLog("baby_promotion", string.Format(DateTime.Now + "  baby方案执行开始... " + Environment.NewLine));
                    var DT_PlanList = new DataTable();
                    // With no valid plan, the time or certificate lookups below are never reached.
                    DT_PlanList = DataBll.GetValidBabyMarktingPlans();
                    if (DT_PlanList == null || DT_PlanList.Rows.Count < 1)
                    {
                        ErrorLog.WriteOtherLog("baby_promotion", string.Format("没有有效的方案" + Environment.NewLine));
                        return;
                    }

                    // Field<string> expects plan_no to be a string column; another type throws
                    // into the catch.
                    var planNoList = DT_PlanList.AsEnumerable().Select(x => x.Field<string>("plan_no")).ToList();

                    var DT_TimeList = new DataTable();
                    // The time rows for all plans are fetched in one call and split per plan
                    // below.
                    DT_TimeList = DataBll.GetTimeOfPlans(planNoList);
                    if (DT_TimeList == null || DT_TimeList.Rows.Count < 1)
                    {
                        ErrorLog.WriteOtherLog("baby_promotion", string.Format("Time缺失" + Environment.NewLine));
                        return;
                    }
                    var timeGuidList = DT_TimeList.AsEnumerable().Select(x => x.Field<string>("time_guid")).ToList();

                    var DT_CertList = new DataTable();
                    DT_CertList = DataBll.GetCertOfTimes(timeGuidList);
                    if (DT_CertList == null || DT_CertList.Rows.Count < 1)
                    {
                        ErrorLog.WriteOtherLog("baby_promotion", string.Format("Cert缺失" + Environment.NewLine));
                        return;
                    }

                    // Coupons from every plan are collected first. An exception anywhere in the
                    // loops below means nothing is inserted for this run.
                    var certList = new List<t_rm_gift_certificate>();

                    //方案遍历
                    ErrorLog.WriteOtherLog("baby_promotion", string.Format("预计执行{0}个营销方案" + Environment.NewLine, DT_PlanList.Rows.Count.ToString()));
                    foreach (DataRow dr in DT_PlanList.Rows)
                    {

                        // DefaultView belongs to the table and is reused, so each pass sets a new
                        // filter and ToTable copies the matching rows.
                        var DTV_TimeOfOnePlan = DT_TimeList.DefaultView;
                        // The filter puts plan_no between single quotes in a DataView filter
                        // expression.
                        DTV_TimeOfOnePlan.RowFilter = " plan_no='" + dr["plan_no"].ToString() + "'";
                        var DT_TimeOfOnePlan = DTV_TimeOfOnePlan.ToTable();
                        if (DT_TimeOfOnePlan == null || DT_TimeOfOnePlan.Rows.Count < 1)
                        {
                            ErrorLog.WriteOtherLog("baby_promotion", string.Format("方案{0}没有有效的Time" + Environment.NewLine, dr["plan_no"].ToString()));
                            continue;
                        }

                        foreach (DataRow _dr in DT_TimeOfOnePlan.Rows)
                        {

                            var CertOfOneTime = DT_CertList.DefaultView;
                            // Same per-time filtering on the certificate table, keyed by
                            // time_guid.
                            CertOfOneTime.RowFilter = " time_guid='" + _dr["time_guid"].ToString() + "'";
                            var DT_CertOfOneTime = CertOfOneTime.ToTable();
                            if (DT_CertOfOneTime == null || DT_CertOfOneTime.Rows.Count < 1)
                            {
                                ErrorLog.WriteOtherLog("baby_promotion", string.Format("方案{0}没有有效的Cert" + Environment.NewLine, dr["plan_no"].ToString()));
                                continue;
                            }

                            foreach (DataRow _dr2 in DT_CertOfOneTime.Rows)
                            {
                                var dt_vip = new DataTable();

                                #region 替换时间参数

                                var birth_days = 0;
                                var pre_vip_birth_days = 0;
                                var pre_day = 0;
                                //按生日
                                if (Convert.ToInt32(dr["cal_type"]) == 2)
                                {
                                    pre_day = Convert.ToInt32(_dr["birth_days"]);
                                    dt_vip = DataBll.GetVipInfos(dr["vip_type"].ToString(), pre_day, planNoList);
                                }//按生日范围
                                else if (Convert.ToInt32(dr["cal_type"]) == 3)
                                {

                                    // cal_type 3 reads birth_range as two comma-separated numbers,
                                    // such as "30,60", and takes the lead days from the
                                    // certificate row.
                                    var daysArry = _dr["birth_range"].ToString().Split(',');
                                    var day1 = Convert.ToInt32(daysArry[0]);
                                    var day2 = Convert.ToInt32(daysArry[1]);
                                    pre_day = Convert.ToInt32(_dr2["pre_day"]);

                                    dt_vip = DataBll.GetVipInfosForRange(dr["vip_type"].ToString(), day1, day2, pre_day, planNoList);
                                }//按其他
                                else
                                {

                                    // cal_type 1 fills pre_vip_birth_days and cal_type 0 fills
                                    // birth_days. Any other value leaves both at 0 and still runs
                                    // the query.
                                    if (Convert.ToInt32(dr["cal_type"]) == 1)
                                    {
                                        pre_vip_birth_days = Convert.ToInt32(_dr["birth_days"]);
                                    }
                                    else if (Convert.ToInt32(dr["cal_type"]) == 0)
                                    {
                                        birth_days = Convert.ToInt32(_dr["birth_days"]);
                                    }

                                    pre_day = Convert.ToInt32(_dr2["pre_day"]);
                                    // The full plan list is passed to every member query together
                                    // with the plan-specific values.
                                    dt_vip = DataBll.GetVipInfos(dr["vip_type"].ToString(), pre_vip_birth_days, birth_days, pre_day, planNoList);
                                }

                                ErrorLog.WriteOtherLog("baby_promotion", string.Format("方案{0}预计发放{1}个会员" + Environment.NewLine, dr["plan_no"].ToString(), dt_vip.Rows.Count.ToString()));

                                // An empty member table or missing certificate data adds no
                                // coupons.
                                certList.AddRange(GetCertOfSendGiftToVip(_dr2, dt_vip));


                                #endregion

                            }
                        }
                    }

                    //发放优惠券
                    if (certList != null && certList.Count > 0)
                    {
                        ErrorLog.WriteOtherLog("baby_promotion", string.Format("预计发放{0}张优惠券" + Environment.NewLine, certList.Count));
                        foreach (var cert in certList)
                        {
                            // A false insert result is not logged here.
                            var result = DataBll.AddSingleCert(cert);
                            if (result)
                            {
                                ErrorLog.WriteOtherLog("baby_promotion", string.Format("方案{0}发放会员{1}优惠券成功" + Environment.NewLine, cert.plan_no, cert.card_id));
                            }
                            else
                            {
                                //不需要记录，错误记录服务端

                            }
                        }
                    }
                    else
                    {
                        ErrorLog.WriteOtherLog("baby_promotion", string.Format("预计发放0张优惠券" + Environment.NewLine));
                    }
                }

            }
            catch (Exception ex)
            {
                ErrorLog.WriteOtherLog("baby_promotion", string.Format(DateTime.Now + "  baby方案执行异常... " + ex.Message + Environment.NewLine));
            }
            finally
            {
                // Written on every tick, including hours when no plan runs and after an early
                // return.
                ErrorLog.WriteOtherLog("baby_promotion", string.Format(DateTime.Now + "  baby方案执行结束... " + Environment.NewLine));
            }

        }
        private List<t_rm_gift_certificate> GetCertOfSendGiftToVip(DataRow dr2, DataTable vipDT)
        {
            var list = new List<t_rm_gift_certificate>();

            // A missing row, an empty cert_code or no members gives an empty list.
            if (dr2 == null || Convert.IsDBNull(dr2["cert_code"]) || string.IsNullOrWhiteSpace(dr2["cert_code"].ToString()) ||
                vipDT == null || vipDT.Rows.Count < 1)
            {
                return list;
            }


            var baseInfoDT = new DataTable();
            // Only the first row of the certificate's base data is used.
            baseInfoDT = DataBll.GetGiftCertBaseInfo(dr2["cert_code"].ToString());
            if (baseInfoDT == null || baseInfoDT.Rows.Count < 1)
            {
                return list;
            }


            DateTime? beginTime = null;
            DateTime? endtTime = null;
            // Fixed dates apply only when both begin_date and end_date are set.
            if (!Convert.IsDBNull(baseInfoDT.Rows[0]["begin_date"]) && !Convert.IsDBNull(baseInfoDT.Rows[0]["end_date"]))
            {
                beginTime = Convert.ToDateTime(baseInfoDT.Rows[0]["begin_date"]);
                endtTime = Convert.ToDateTime(baseInfoDT.Rows[0]["end_date"]);
            }
            // The comparison is object equality, so only a string "2" matches. The window then
            // starts start_day days from now and lasts validity_day days. For example, start_day 1
            // and validity_day 30 give a window from tomorrow, at the current time, to 31 days
            // from now.
            if (baseInfoDT.Rows[0]["validity_type"].Equals("2"))
            {
                beginTime = DateTime.Now.AddDays(Convert.ToInt32(baseInfoDT.Rows[0]["start_day"]));
                endtTime = beginTime.Value.AddDays(Convert.ToInt32(baseInfoDT.Rows[0]["validity_day"]));
            }
            // Without either kind of validity window, no coupons are made.
            if (!beginTime.HasValue || !endtTime.HasValue)
            {
                return list;

            }
            // A null amount becomes 0 and a null type becomes an empty string.
            decimal cert_amt = Convert.IsDBNull(baseInfoDT.Rows[0]["cert_amt"]) ? 0 : Convert.ToDecimal(baseInfoDT.Rows[0]["cert_amt"]);
            string cert_type = Convert.IsDBNull(baseInfoDT.Rows[0]["cert_type"]) ? "" : baseInfoDT.Rows[0]["cert_type"].ToString();

            // send_num is read on every pass of the loop. It gives send_num times the member count
            // coupons, all members once per round, so two rounds and three members make six
            // coupons.
            for (int count = 0; count < Convert.ToInt32(dr2["send_num"]); count++)
            {
                foreach (DataRow _dr in vipDT.Rows)
                {
                    // Operator, status, used type and sending branch are fixed literals; only the
                    // amount, type, code, plan, card and dates vary.
                    var cert = new t_rm_gift_certificate
                    {
                        gift_money = cert_amt,
                        cert_code = dr2["cert_code"].ToString(),
                        plan_no = dr2["plan_no"].ToString(),
                        card_id = _dr["card_id"].ToString(),
                        gift_type = cert_type,
                        oper_id = "1001",
                        oper_date = DateTime.Now,
                        used_type = "0",
                        begin_date = beginTime,
                        end_date = endtTime,
                        status = "1",
                        send_branch = "0000"
                    };
                    list.Add(cert);

                }
            }
            return list;

        }
        #endregion

    }
}
