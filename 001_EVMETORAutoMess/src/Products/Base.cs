/*
 * Runs the automatic member SMS jobs. The constructor reads the auto-send configuration row and
 * the message signature once. Each protected handler parses its own slash-separated setting from
 * that row, queries candidate rows through the DataOfSqlServer business layer, fills a template
 * with SetParamtes and sends it through SendMessage.SendMessageByJxt. On success a handler writes
 * a status or reminder record and a log entry. GlobalVar.SendType picks the channel: "0" and "2"
 * send SMS, while "1" and "2" call the Wx-suffixed recording methods in the jobs that have them.
 * StartSendMessage chains twelve handlers into one multicast delegate and invokes them in order;
 * the pending-queue handler and the decisionmaker job run separately.
 */
using System;
using System.Data;
using EVMETOR.AutoMess.Model;
using EVMETOR.AutoMess.BLL;
using EVMETOR.AutoMess.Comm;
using EVMETOR.AutoMess.BusinessService.Shop5;

namespace EVMETOR.AutoMess.Products
{
    /// <summary>
    /// Every job method is protected virtual, so a subclass can replace any single job. The
    /// delegates in StartSendMessage are created from these methods on this instance, so an
    /// override runs in place of the body here.
    /// </summary>
    public class Base
    {
        /// <summary>
        /// Construction queries the database twice and reads row 0 of each result without checking,
        /// so an empty result from either query throws here. Every handler later relies on dt1
        /// having been filled by this constructor.
        /// </summary>
        public Base()
        {
            // Sets the connection login properties first. They are not passed to
            // bllDataOfSqlServer, which runs the configuration queries that follow.
            this.DbLogin = "sms_user";
            this.DbPassword = "<DB_PASSWORD>";
            // dt1 is kept as a field and every handler reads its setting from dt1.Rows[0]. The
            // configuration is therefore a snapshot taken at construction: later changes in the
            // database are seen only by a new instance.
            dt1 = bllDataOfSqlServer.GetMessageInfoAuto();//获取自动发送的配置信息
            //saleSMS_sendTitem--存的是发送的时间段，（A开时间/A结束时间  B开始时间/ B结束时间  C开始时间/C结束时间）
            string sendTemp = dt1.Rows[0]["saleSMS_sendTitem"].ToString();
            // Only the first two pieces are used. Example: "08:00:00/20:00:00" gives a start of
            // 08:00:00 and an end of 20:00:00. A value with no '/' yields a single element, so
            // sendTimeAry[1] throws and construction fails.
            string[] sendTimeAry = sendTemp.Split('/');
            string startSendTiem = sendTimeAry[0];//获取发送开始时间
            string endSendTiem = sendTimeAry[1];//获取发送结束时间
            // If either half is empty, as in the value "/", both ends fall back to the whole
            // current day, 00:00:00 to 23:59:59.
            if (string.IsNullOrEmpty(sendTimeAry[0]) || string.IsNullOrEmpty(sendTimeAry[1]))
            {
                startSendTiem = DateTime.Now.ToString("yyy-MM-dd ") + "00:00:00";
                endSendTiem = DateTime.Now.ToString("yyy-MM-dd ") + "23:59:59";
            }
            // Convert.ToDateTime throws on text it cannot parse, which also fails construction.
            saveStartSendTiem = Convert.ToDateTime(startSendTiem);
            saveEndSendTiem = Convert.ToDateTime(endSendTiem);
            DateTime nowTime = DateTime.Now;
            // Rebuilds both bounds on today's date, keeping only hour, minute and second, so a
            // stored value that carries a date still yields a window for the day of construction.
            // The window is never recomputed, so an instance that outlives that day keeps the old
            // date in both bounds.
            saveStartSendTiem = new DateTime(nowTime.Year, nowTime.Month, nowTime.Day, saveStartSendTiem.Hour, saveStartSendTiem.Minute, saveStartSendTiem.Second);
            saveEndSendTiem = new DateTime(nowTime.Year, nowTime.Month, nowTime.Day, saveEndSendTiem.Hour, saveEndSendTiem.Minute, saveEndSendTiem.Second);
            DataTable dt = new DataTable();
            // GetMessageInfo supplies the signature column, and row 0 must exist.
            dt = bllDataOfSqlServer.GetMessageInfo();
            // A non-empty signature is wrapped in brackets, so "Shop" becomes "[Shop]"; an empty
            // one stays empty. Handlers append Ended only to the text they pass to InsertLog,
            // never to the text they give to SendMessageByJxt.
            Ended = string.IsNullOrEmpty(dt.Rows[0]["link_net_messname"].ToString()) ? dt.Rows[0]["link_net_messname"].ToString() : "[" + dt.Rows[0]["link_net_messname"].ToString() + "]";

        }

        /// <summary>
        /// 委托定义
        /// </summary>
        private delegate void SendMessageDelegate();

        /// <summary>
        /// Business-layer instance shared by every query, gate check and status update in this
        /// class.
        /// </summary>
        private EVMETOR.AutoMess.BLL.DataOfSqlServer bllDataOfSqlServer = new EVMETOR.AutoMess.BLL.DataOfSqlServer();
        /// <summary>
        /// Bounds of the send window set by the constructor. The consumption, card-payment and
        /// recharge jobs pass them as text to their queries, the new-card job filters rows against
        /// them, and the gift-expiry job tests now against them.
        /// </summary>
        private DateTime saveStartSendTiem;
        private DateTime saveEndSendTiem;
        /// <summary>
        /// Holds the chain built by StartSendMessage. It is reassigned with = on each call, so
        /// repeated calls do not stack handlers.
        /// </summary>
        private SendMessageDelegate send;

        public string PrdouctName { get; protected set; }
        public string ProductCode { get; protected set; }
        public string ProductGuid { get; protected set; }
        public string ProductRegPath { get; protected set; }

        public string DbLogin { get; set; }
        public string DbPassword { get; set; }
        public int DbServerPort { get; set; }
        public string DbServerName { get; set; }
        public string DbDataBase { get; set; }

        /// <summary>
        /// 发送短信类型
        /// </summary>
        public EVMETOR.AutoMess.Model.ESendMessageType SendType { get; set; }
        /// <summary>
        /// 是否需要发送decisionmaker营销短信
        /// </summary>
        public bool IsSendDecisionMessage { get; set; }
        /// <summary>
        /// 短信落款
        /// </summary>
        public string Ended { get; set; }
        /// <summary>
        /// Gateway wrapper that every handler uses to send one message to one number. It reports
        /// the outcome through its return value and an error text.
        /// </summary>
        SendMessage sendMessage = new SendMessage();
        /// <summary>
        /// Filled by the constructor; the initial empty table is replaced there.
        /// </summary>
        DataTable dt1 = new DataTable();
        /// <summary>
        /// Service used only by SendMessageOfDecisionMaker.
        /// </summary>
        IShop5SendMessageService shop5SendMessageService = new Shop5SendMessageService();

        /// <summary>
        /// Gives subclasses the same send call the handlers use. The bool result and errorMessage
        /// are passed straight through from SendMessageByJxt.
        /// </summary>
        protected bool SendSmsMessage(string content, string tel, out string errorMessage)
        {
            return sendMessage.SendMessageByJxt(content, tel, out errorMessage);
        }
        /// <summary>
        /// 发送【待发送】短信
        /// </summary>
        protected virtual void SendMessageOfWaitForSend()
        {
            try
            {
                // The queue is processed only when SendType is "0"; for any other value the method
                // does nothing. This method is not part of the StartSendMessage chain.
                if (GlobalVar.SendType == "0")
                {
                    DataTable dt = new DataTable();
                    dt = bllDataOfSqlServer.GetWaitForSendFlow();
                    // Each row is one queued message with its own mobile number, text and flow id.
                    foreach (DataRow dr in dt.Rows)
                    {
                        string address = "";
                        string mobile = dr["mobile"].ToString();//电话号码
                        string mess = dr["mess"].ToString();//消息内容
                        // The direct cast needs flow_id to hold a decimal. Any other type throws
                        // outside the inner try, so the outer catch ends the loop and the
                        // remaining queued rows wait for a later call.
                        decimal flow_id = (decimal)dr["flow_id"];//流水id
                        try
                        {
                            string errmsg = string.Empty;
                            // Only a successful send marks the row through UpdateSendFlag. A
                            // rejected send leaves the row queued for a later call and writes
                            // nothing to the error log.
                            if (sendMessage.SendMessageByJxt(mess, mobile, out errmsg))
                            {
                                //更新发送状态
                                bllDataOfSqlServer.UpdateSendFlag(flow_id);
                            }
                        }
                        catch (Exception ex)
                        {
                            ErrorLog.WriteErrorLog("发送【待发送短信】给运营商时报错，短信地址【" + address + "】：" + ex.Message);
                        }


                    }//end foreach
                }
            }
            catch (Exception ex1)
            {
                ErrorLog.WriteErrorLog("发送【待发送短信】短信报错：" + ex1.Message);
            }

        }//end method

        /// <summary>
        /// 会员储值卡余额低于
        /// </summary>
        protected virtual void SendMessageOfSaveCardIsLow()
        {
            try
            {
                DataTable dt = new DataTable();
                //card_little---存的是发送的条件，（1/X/Y(1：会员储值卡余额低于X元：发送文字内容Y）
                string card_little = dt1.Rows[0]["card_little"].ToString();
                // Example: "1/50/text" enables the job with 50 as the threshold in ary[1] and
                // "text" as the template in ary[2].
                string[] ary = card_little.Split('/');
                // Any first part other than "1" disables the job. A missing second or third part
                // throws at Convert.ToInt32 or at ary[2], and the outer catch then skips the whole
                // job.
                if (ary[0].ToString().Equals("1"))//是否开启会员储值卡余额低于
                {
                    dt = bllDataOfSqlServer.GetVipSaveScore(Convert.ToInt32(ary[0]));
                    // Each row is one stored-value card with its encrypted balance, mobile number,
                    // card id and member name.
                    for (int i = 0; i <= dt.Rows.Count - 1; i++)
                    {
                        decimal card_save_angle = 0;
                        // residual_amt holds an encrypted value. If it does not decrypt to a
                        // number, TryParse leaves card_save_angle at 0, which is below any
                        // positive threshold.
                        decimal.TryParse(EncryptAndDecrypt.Decrypt(dt.Rows[i]["residual_amt"].ToString()), out card_save_angle);
                        // The stored amount is divided by 10000 and rounded by Convert.ToInt32 to
                        // the nearest integer, with ties going to the even value. With a threshold
                        // of 32, 305000 gives 30.5, which becomes 30 and qualifies; 315000 gives
                        // 31.5, which becomes 32 and does not, because the comparison is strict.
                        int card_save_angle_new = Convert.ToInt32(card_save_angle / 10000);
                        if (card_save_angle_new < Convert.ToInt32(ary[1]))//金额小于储值卡余额X
                        {
                            string mobile = dt.Rows[i]["mobile"].ToString();//电话号码
                            string card_id = dt.Rows[i]["card_id"].ToString();//卡id
                            // A blank or whitespace-only mobile number skips the card entirely, so
                            // no record is written for it on either channel.
                            if (mobile.Trim() != "")
                            {
                                // Only an empty result from GetVipStoredAmt for this card and
                                // threshold lets the card through. After a successful SMS,
                                // Eshop5InsertNewVipScore is called with the same card, the code
                                // "D" and the same threshold.
                                DataTable dt2 = bllDataOfSqlServer.GetVipStoredAmt(card_id, Convert.ToInt32(ary[1]));
                                if (dt2.Rows.Count == 0)
                                {
                                    // The template is resolved for this member with an empty flow
                                    // number, an empty flow id and an amount of 0.
                                    string message = bllDataOfSqlServer.SetParamtes(ary[2].ToString(), mobile, "", card_id, 0, "");
                                    try
                                    {
                                        // For SendType "2" both blocks run: first the SMS, then
                                        // the Wx record, which is written whether or not the SMS
                                        // succeeded. For "1" only the Wx record is written and no
                                        // SMS goes out.
                                        if (GlobalVar.SendType == "0" || GlobalVar.SendType == "2")
                                        {
                                            string errmsg = string.Empty;
                                            bool isSendSuccess = sendMessage.SendMessageByJxt(message, mobile, out errmsg);//发送短信
                                            if (isSendSuccess)
                                            {
                                                // The reminder record and the log entry are written
                                                // only after the gateway accepts the message, so a
                                                // failed send leaves no "D" record for this card and
                                                // threshold.
                                                bllDataOfSqlServer.Eshop5InsertNewVipScore(card_id, "D", Convert.ToInt32(ary[1]));//写提示消息
                                                bllDataOfSqlServer.InsertLog((message + Ended).ToString(), mobile, "储值卡余额提醒自动发送", dt.Rows[i]["vip_name"].ToString(), card_id);
                                            }
                                            else
                                            {
                                                ErrorLog.WriteErrorLog("发送【会员储值卡金额低于】短信给运营商时报错：" + errmsg);
                                            }
                                        }
                                        if (GlobalVar.SendType == "1" || GlobalVar.SendType == "2")
                                        {
                                            bool a = bllDataOfSqlServer.Eshop5InsertNewVipScoreWx(card_id, "D", Convert.ToInt32(ary[1]));//写提示消息
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        ErrorLog.WriteErrorLog("发送【会员储值卡金额低于】短信给运营商时报错：" + ex.ToString());
                                    }

                                }

                            }

                        }
                    }
                }


            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员储值卡金额低于】短信报错：" + ex.ToString());
            }


        }
        /// <summary>
        /// 会员消费X元以上
        /// </summary>
        protected virtual void SendMessageOfMemberConsumption()
        {
            try
            {
                DataTable dt = new DataTable();
                // Format "1/X/template": the switch is in ary[0], the minimum amount in ary[1] and
                // the template in ary[2].
                string consumer_auto = dt1.Rows[0]["consumer_auto"].ToString();//会员消费X元以上
                string[] ary = consumer_auto.Split('/');
                // When vip_sale_single is "1", every successful send adds the Eshop5UpdateStatus2
                // step before the status-1 update.
                bool isSalesAloneSend = dt1.Rows[0]["vip_sale_single"].ToString() == "1";
                // The job is skipped entirely when SendType is "1", and it has no Wx branch.
                if (ary[0].ToString().Equals("1") && GlobalVar.SendType != "1")//判断开关
                {
                    // ary[1] is parsed as a decimal minimum amount. The window bounds go to the
                    // query as DateTime.ToString text, which is formatted with the current
                    // culture.
                    dt = bllDataOfSqlServer.GetObjpoAllListiShop4(Convert.ToDecimal(ary[1].ToString()), saveStartSendTiem.ToString(), saveEndSendTiem.ToString());
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string mobile = dt.Rows[i]["mobile"].ToString();//电话号码
                        if (mobile.Trim() != "")
                        {
                            string flow_no = dt.Rows[i]["flow_no"].ToString();//流水号
                            string card_id = dt.Rows[i]["card_id"].ToString();//卡id
                            //会员消费N元以上的短信内容
                            string message = bllDataOfSqlServer.SetParamtes(ary[2].ToString(), mobile, flow_no, card_id, 0, "");
                            try
                            {
                                if (GlobalVar.SendType == "0" || GlobalVar.SendType == "2")
                                {
                                    string errmsg = string.Empty;
                                    bool isSendSuccess = sendMessage.SendMessageByJxt(message, mobile, out errmsg);//发送短信
                                    if (isSendSuccess)//发送成功
                                    {

                                        // The status updates run before InsertLog. If one of them
                                        // throws, the catch logs the error and the log entry is
                                        // not written, even though the SMS was already sent.
                                        if (isSalesAloneSend)
                                        {
                                            bllDataOfSqlServer.Eshop5UpdateStatus2(dt.Rows[i]["card_id"].ToString(), dt.Rows[i]["flow_no"].ToString());// 1->2
                                        }
                                        bllDataOfSqlServer.UpdateStatus1(dt.Rows[i]["card_id"].ToString(), dt.Rows[i]["flow_id"].ToString());//状态0->1
                                        bllDataOfSqlServer.InsertLog((message + Ended).ToString(), mobile, "会员消费满自动发送", dt.Rows[i]["vip_name"].ToString(), dt.Rows[i]["card_id"].ToString());//记录日志
                                    }
                                    else
                                    {
                                        ErrorLog.WriteErrorLog("发送【会员消费X元以上】短信给运营商时报错：" + errmsg);
                                    }
                                }

                            }
                            catch (Exception ex)
                            {
                                ErrorLog.WriteErrorLog("发送【会员消费X元以上】短信给运营商时报错：" + ex.Message);
                            }
                        }


                    }//end for
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员消费X元以上】短信报错：" + ex.Message);
            }

        }
        /// <summary>
        /// 会员生日前X天
        /// </summary>
        protected virtual void SendMessageOfMemberBirthday()
        {
            try
            {
                DataTable dt_auto_objs1;//自动生日消费
                // Format "1/X/template": X is passed to GetObjpoAllList2 as an integer, and the
                // template is ary[2].
                string vip_bth = dt1.Rows[0]["vip"].ToString();//会员生日前X天
                string[] ary = vip_bth.Split('/');
                if (ary[0].ToString().Equals("1"))//判断开关
                {
                    // Birthday jobs use their own time_Start and time_end columns as a full
                    // date-time range, not the constructor's window. Both comparisons are strict,
                    // so the job runs only while now lies strictly between them. An unparsable
                    // value throws into the outer catch.
                    string startDate = dt1.Rows[0]["time_Start"].ToString();
                    string endDate = dt1.Rows[0]["time_end"].ToString();
                    DateTime dtStart = Convert.ToDateTime(startDate);
                    DateTime dtEnd = Convert.ToDateTime(endDate);
                    DateTime dt4 = System.DateTime.Now;
                    if (DateTime.Compare(dtStart, dt4) < 0 && DateTime.Compare(dtEnd, dt4) > 0)
                    {
                        dt_auto_objs1 = bllDataOfSqlServer.GetObjpoAllList2(Convert.ToInt32(ary[1]));
                        for (int i = 0; i <= dt_auto_objs1.Rows.Count - 1; i++)
                        {
                            string mobile = dt_auto_objs1.Rows[i]["mobile"].ToString();//电话号码
                            string card_id = dt_auto_objs1.Rows[i]["card_id"].ToString();//卡id
                            if (mobile.Trim() != "")
                            {
                                // The message is built before the year check, so SetParamtes also
                                // runs for members who are then skipped.
                                string message = bllDataOfSqlServer.SetParamtes(ary[2].ToString(), mobile, "", card_id, 0, "");
                                // Proceeds only when GetVipBirthdaySendYear returns true for this
                                // card and the current year as text. After a successful SMS,
                                // Eshop5InsertNewVipBirthday records the card, the year and the
                                // code "7".
                                if (bllDataOfSqlServer.GetVipBirthdaySendYear(card_id, Convert.ToString(System.DateTime.Now.Year).Trim()))
                                {
                                    try
                                    {
                                        if (GlobalVar.SendType == "0" || GlobalVar.SendType == "2")
                                        {
                                            string errmsg = string.Empty;
                                            bool isSendSuccess = sendMessage.SendMessageByJxt(message, mobile, out errmsg);//发送短信
                                            if (isSendSuccess)//发送成功
                                            {
                                                bllDataOfSqlServer.Eshop5InsertNewVipBirthday(card_id, System.DateTime.Now.Year.ToString(), "7");//生日提示
                                                bllDataOfSqlServer.InsertLog((message + Ended).ToString(), mobile, "会员生日前自动发送", dt_auto_objs1.Rows[i]["vip_name"].ToString(), card_id);
                                            }
                                            else
                                            {
                                                ErrorLog.WriteErrorLog("发送【会员生日前X天】短信给运营商时报错：" + errmsg);
                                            }
                                        }
                                        // For SendType "1" or "2" the Wx record takes the same
                                        // card, year and code "7", whatever the SMS outcome.
                                        if (GlobalVar.SendType == "1" || GlobalVar.SendType == "2")
                                        {
                                            bool a = bllDataOfSqlServer.Eshop5InsertNewVipBirthdayWx(card_id, System.DateTime.Now.Year.ToString(), "7");//生日提示
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        ErrorLog.WriteErrorLog("发送【会员生日前X天】短信给运营商时报错：" + ex.ToString());
                                    }

                                }
                            }


                        }
                    }


                }


            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员生日前X天】短信报错：" + ex.ToString());
            }

        }
        /// <summary>
        /// 宝宝生日X天
        /// </summary>
        protected virtual void SendMessageOfBabyBirthday()
        {
            try
            {
                DataTable dt_auto_objs1;//自动生日消费
                // Same flow as the member birthday job, except that it reads vipbabybirthday,
                // queries GetObjpoAllListBabyBirthday, gates with GetBabyBirthdaySendYear and
                // records with the code "B" instead of "7".
                string vip_bth = dt1.Rows[0]["vipbabybirthday"].ToString();//宝宝生日前X天
                string[] ary = vip_bth.Split('/');
                if (ary[0].ToString().Equals("1"))//判断开关
                {
                    string startDate = dt1.Rows[0]["time_Start"].ToString();
                    string endDate = dt1.Rows[0]["time_end"].ToString();
                    DateTime dtStart = Convert.ToDateTime(startDate);
                    DateTime dtEnd = Convert.ToDateTime(endDate);
                    DateTime dt4 = System.DateTime.Now;
                    // Uses the same strict time_Start/time_end range as the member birthday job.
                    if (DateTime.Compare(dtStart, dt4) < 0 && DateTime.Compare(dtEnd, dt4) > 0)
                    {
                        dt_auto_objs1 = bllDataOfSqlServer.GetObjpoAllListBabyBirthday(Convert.ToInt32(ary[1]));
                        for (int i = 0; i <= dt_auto_objs1.Rows.Count - 1; i++)
                        {
                            string mobile = dt_auto_objs1.Rows[i]["mobile"].ToString();//电话号码
                            string card_id = dt_auto_objs1.Rows[i]["card_id"].ToString();//卡id
                                 
                            if (mobile.Trim() != "")
                            {
                                string message = bllDataOfSqlServer.SetParamtes(ary[2].ToString(), mobile, "", card_id, 0, "");
                                // Only a true result for this card and the current year lets the
                                // member through; both the SMS and the Wx paths use the year as
                                // text and the code "B".
                                if (bllDataOfSqlServer.GetBabyBirthdaySendYear(card_id, Convert.ToString(System.DateTime.Now.Year).Trim()))
                                {
                                    try
                                    {
                                        if (GlobalVar.SendType == "0" || GlobalVar.SendType == "2")
                                        {
                                            string errmsg = string.Empty;
                                            bool isSendSuccess = sendMessage.SendMessageByJxt(message, mobile, out errmsg);//发送短信
                                            if (isSendSuccess)
                                            {
                                                bllDataOfSqlServer.Eshop5InsertNewVipBirthday(card_id, System.DateTime.Now.Year.ToString(), "B");//生日提示
                                                bllDataOfSqlServer.InsertLog((message + Ended).ToString(), mobile, "宝宝生日前自动发送", dt_auto_objs1.Rows[i]["vip_name"].ToString());
                                            }
                                            else
                                            {
                                                ErrorLog.WriteErrorLog("发送【宝宝生日前X天】短信给运营商时报错：" + errmsg);
                                            }
                                        }
                                        if (GlobalVar.SendType == "1" || GlobalVar.SendType == "2")
                                        {
                                            bool a = bllDataOfSqlServer.Eshop5InsertNewVipBirthdayWx(card_id, System.DateTime.Now.Year.ToString(), "B");//生日提示
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        ErrorLog.WriteErrorLog("发送【宝宝生日前X天】短信给运营商时报错：" + ex.ToString());
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【宝宝生日前X天】短信报错：" + ex.ToString());
            }

        }
        /// <summary>
        /// 会员积分满X分
        /// </summary>
        protected virtual void SendMessageOfMemberCumulativeIntegral()
        {
            try
            {
                DataTable dt = new DataTable();
                //acc_num--会员积分满X分---存的是发送的条件，（1/X/Y(1：会员积分满X：发送文字内容Y）（比如满100积分，短信提示X替换为100）
                string acc_num = dt1.Rows[0]["acc_num"].ToString();
                // ary[1] is the score threshold. It selects members, keys the sent check and is
                // the value recorded after a send.
                string[] ary = acc_num.Split('/');//根据‘/’分割出条件（数组中的0，1，2三个值）
                if (ary[0].ToString().Equals("1"))//是否开启会员积分满X分
                {
                    // Convert.ToInt32 on ary[1] throws for non-numeric text, and the outer catch
                    // then skips the whole job.
                    dt = bllDataOfSqlServer.GetObjpoAllList5(Convert.ToInt32(ary[1]));
                    for (int i = 0; i <= dt.Rows.Count - 1; i++)
                    {
                        string mobile = dt.Rows[i]["mobile"].ToString();//电话号码
                        string card_id = dt.Rows[i]["card_id"].ToString();//卡id
                        if (mobile.Trim() != "")
                        {
                            // Only an empty result from GetVipSendScore for this card and
                            // threshold lets the member through. On a successful SMS,
                            // Eshop5InsertNewVipScore writes the code "J" with the same threshold.
                            DataTable dt2 = bllDataOfSqlServer.GetVipSendScore(card_id, Convert.ToInt32(ary[1]));
                            // The template is resolved before the check, so it is also built for
                            // members who are then skipped.
                            string message = bllDataOfSqlServer.SetParamtes(ary[2].ToString(), mobile, "", card_id, 0, "");
                            if (dt2.Rows.Count == 0)
                            {
                                try
                                {

                                    if (GlobalVar.SendType == "0" || GlobalVar.SendType == "2")
                                    {
                                        string errmsg = string.Empty;
                                        bool isSendSuccess = sendMessage.SendMessageByJxt(message, mobile, out errmsg);//发送短信
                                        if (isSendSuccess)//发送成功
                                        {
                                            bllDataOfSqlServer.Eshop5InsertNewVipScore(card_id, "J", Convert.ToInt32(ary[1]));//积分满一定扣提示
                                            bllDataOfSqlServer.InsertLog((message + Ended).ToString(), mobile, "会员积分满自动发送", dt.Rows[i]["vip_name"].ToString(), card_id);
                                        }
                                        else
                                        {
                                            ErrorLog.WriteErrorLog("发送【会员积分满X分】短信给运营商时报错：" + errmsg);
                                        }
                                    }
                                    // The Wx record also uses the code "J" and the threshold, and
                                    // it is written regardless of the SMS result.
                                    if (GlobalVar.SendType == "1" || GlobalVar.SendType == "2")
                                    {
                                        bool a = bllDataOfSqlServer.Eshop5InsertNewVipScoreWx(card_id, "J", Convert.ToInt32(ary[1]));//积分满一定扣提示
                                    }
                                }
                                catch (Exception ex)
                                {
                                    ErrorLog.WriteErrorLog("发送【会员积分满X分】短信给运营商时报错：" + ex.Message);
                                }

                            }

                        }
                    }//end for
                }


            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员积分满X分】短信报错：" + ex.Message);
            }

        }
        /// <summary>
        /// 会员剩余积分满X分
        /// </summary>
        protected virtual void SendMessageOfMemberResidualIntegral()
        {
            try
            {
                DataTable dt = new DataTable();
                string remainderIntegral = dt1.Rows[0]["remainderIntegral"].ToString();
                //会员剩余积分满X分---存的是发送的条件，（1/X/Y(1：会员剩余积分满X：发送文字内容Y）（比如满100积分，短信提示X替换为100）
                string[] ary = remainderIntegral.Split('/');
                // Format "1/X/template": X selects members, and the template is ary[2].
                if (ary[0].Equals("1"))//是否开启会员剩余积分满X分
                {
                    // Members are selected by the configured threshold, but the per-member check
                    // and the record below use the member's own RemainderIntegral value instead of
                    // the threshold.
                    dt = bllDataOfSqlServer.GetRemainderIntegral(Convert.ToInt32(ary[1]));
                    for (int i = 0; i <= dt.Rows.Count - 1; i++)
                    {
                        string mobile = dt.Rows[i]["mobile"].ToString();//电话号码
                        string card_id = dt.Rows[i]["card_id"].ToString();//卡id
                        if (mobile.Trim() != "")
                        {
                            //sendFlag=1已发送 sendFlag=9处理失败或终止
                            bool isSend = bllDataOfSqlServer.IsSendRemainderIntegralMessage(card_id, Convert.ToInt32(dt.Rows[i]["RemainderIntegral"]));
                            string message = bllDataOfSqlServer.SetParamtes(ary[2].ToString(), mobile, "", card_id, 0, "");
                            // The gate comes from IsSendRemainderIntegralMessage, keyed by card
                            // and the member's current remaining score converted to int, not by
                            // the configured threshold.
                            if (!isSend)//还没有发送
                            {
                                try
                                {

                                    int scoreAmt = 0;
                                    // Example: a RemainderIntegral of "120.60" parses to 120.60
                                    // and rounds to 121. A non-numeric value throws into the
                                    // per-member catch and skips only this member.
                                    scoreAmt = Convert.ToInt32(decimal.Parse(dt.Rows[i]["RemainderIntegral"].ToString()));
                                    if (GlobalVar.SendType == "0" || GlobalVar.SendType == "2")
                                    {
                                        string errmsg = string.Empty;
                                        //发送短信【发送成功】
                                        bool isSendSuccess = sendMessage.SendMessageByJxt(message, mobile, out errmsg);//发送短信
                                        if (isSendSuccess)//发送成功
                                        {
                                            //积分满一定扣提示
                                            bllDataOfSqlServer.Eshop5InsertNewVipScore(card_id, "R", scoreAmt);
                                            bllDataOfSqlServer.InsertLog(message.ToString(), mobile, "会员剩余积分满自动发送", dt.Rows[i]["vip_name"].ToString(), card_id);

                                        }
                                        else//发送失败
                                        {
                                            // A rejected send goes to the separate
                                            // RemainderIntegral log through WriteOtherLog, not to
                                            // the error log.
                                            ErrorLog.WriteOtherLog("RemainderIntegral", "发送给手机号码为" + mobile + "会员剩余积分短信失败！");
                                        }
                                    }
                                    if (GlobalVar.SendType == "1" || GlobalVar.SendType == "2")
                                    {
                                        //积分满一定扣提示
                                        bool a = bllDataOfSqlServer.Eshop5InsertNewVipScoreWx(card_id, "R", scoreAmt);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    ErrorLog.WriteErrorLog("发送【会员剩余积分满X分】短信给运营商时报错：" + ex.Message);
                                }

                            }
                        }
                    }//end for

                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员剩余积分满X分】短信报错：" + ex.Message);
            }

        }
        /// <summary>
        /// 会员兑换礼品后积分没有冲减
        /// </summary>
        protected virtual void SendMessageOfMemberUseIntegral()
        {
            // This handler has no outer try. A missing vip_giv3 column or a failure in GetVipGift
            // throws out of the method, and inside the multicast chain that also stops the
            // handlers after it in StartSendMessage.
            DataTable dt = new DataTable();
            string vip_giv3 = dt1.Rows[0]["vip_giv3"].ToString();//会员兑换礼品后积分没有冲减
            // Format "1/template": the template is ary[1] and there is no threshold part.
            string[] ary = vip_giv3.Split('/');
            // Skipped when SendType is "1"; this job has no Wx branch.
            if (ary[0].ToString().Equals("1") && GlobalVar.SendType != "1")//判断开关
            {
                dt = bllDataOfSqlServer.GetVipGift();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string mobile = dt.Rows[i]["mobile"].ToString();//电话号码
                    string card_id = dt.Rows[i]["card_id"].ToString();//卡id
                    if (mobile.Trim() != "")
                    {
                        decimal use_score = 0;
                        //礼品扣除的积分
                        decimal.TryParse(dt.Rows[i]["giv_acc_num"].ToString(), out use_score);
                        string message = bllDataOfSqlServer.SetParamtes(ary[1].ToString(), mobile, "", card_id, use_score, "");
                        try
                        {

                            string errmsg = string.Empty;
                            //发送短信【发送成功】
                            bool isSendSuccess = sendMessage.SendMessageByJxt(message, mobile, out errmsg);
                            // On success, UpdateStatus1 is called with the card and flow id before
                            // the log entry is written.
                            if (isSendSuccess)//发送成功
                            {
                                //状态0->1
                                bllDataOfSqlServer.UpdateStatus1(dt.Rows[i]["card_id"].ToString(), dt.Rows[i]["flow_id"].ToString());
                                //写发送日志
                                bllDataOfSqlServer.InsertLog((message + Ended).ToString(), mobile, "积分兑换自动发送", dt.Rows[i]["vip_name"].ToString());
                            }
                            else //发送失败
                            {
                                ErrorLog.WriteErrorLog("发送冲减积分通知错误：" + errmsg);
                            }
                        }
                        catch (Exception e)
                        {
                            ErrorLog.WriteErrorLog("冲减积分通知错误：" + e.ToString());
                        }
                    }

                }
            }

        }
        /// <summary>
        /// 储值卡付款处理
        /// </summary>
        protected virtual void SendMessageOfSaveCardConsume()
        {
            try
            {
                DataTable dt = new DataTable();
                string savecard_pay = dt1.Rows[0]["savecard_pay"].ToString();
                // Format "1/template": the template is ary[1].
                string[] ary = savecard_pay.Split('/');
                if (ary[0].ToString().Equals("1") && GlobalVar.SendType != "1")//判断开关
                {
                    // The window bounds are passed as culture-formatted text, as in the
                    // consumption job.
                    dt = bllDataOfSqlServer.GetCardPay(saveStartSendTiem.ToString(), saveEndSendTiem.ToString());
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string mobile = dt.Rows[i]["mobile"].ToString();//电话号码
                        string flow_no = dt.Rows[i]["flow_no"].ToString();//流水号
                        string flow_id = dt.Rows[i]["flow_id"].ToString();//流水id
                        if (mobile.Trim() != "")
                        {
                            string card_id = dt.Rows[i]["card_id"].ToString();//卡id
                            // This is the only handler that passes a flow id to SetParamtes. An
                            // empty or null result skips the row without sending or logging
                            // anything.
                            string message = bllDataOfSqlServer.SetParamtes(ary[1].ToString(), mobile, flow_no, card_id, 0, flow_id);
                            if (!string.IsNullOrEmpty(message))
                            {
                                try
                                {
                                    string errmsg = string.Empty;
                                    //发送短信【发送成功】
                                    bool isSendSuccess = sendMessage.SendMessageByJxt(message, mobile, out errmsg);
                                    if (isSendSuccess)//发送成功
                                    {
                                        // The third argument is true only for SendType "2".
                                        // SendType "1" never reaches this point because of the
                                        // switch check above.
                                        bllDataOfSqlServer.Eshop5UpdateSaveFlow_no(dt.Rows[i]["card_id"].ToString(), dt.Rows[i]["flow_no"].ToString(), GlobalVar.SendType == "2");//修改状态
                                        bllDataOfSqlServer.InsertLog((message + Ended).ToString(), mobile, "储值卡付款自动发送", dt.Rows[i]["vip_name"].ToString(), dt.Rows[i]["card_id"].ToString());//记录日志
                                    }
                                    else //发送失败
                                    {
                                        ErrorLog.WriteErrorLog("发送【储值卡消费】短信给运营商时报错：" + errmsg);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    ErrorLog.WriteErrorLog("发送【储值卡消费】短信给运营商时报错：" + ex.ToString());
                                }
                            }
                        }

                    }//end for
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【储值卡消费】短信报错：" + ex.ToString());
            }

        }
        /// <summary>
        /// 储值卡充值处理
        /// </summary>
        protected virtual void SendMessageOfRechargeSaveCard()
        {
            try
            {
                DataTable dt = new DataTable();
                string card_save = dt1.Rows[0]["card_save"].ToString();
                // Format "1/template": the template is ary[1].
                string[] ary = card_save.Split('/');
                if (ary[0].ToString().Equals("1") && GlobalVar.SendType != "1")//判断开关
                {
                    // The query receives the window as text; the rows carry the flow id and flow
                    // number used below.
                    dt = bllDataOfSqlServer.GetCardSave(saveStartSendTiem.ToString(), saveEndSendTiem.ToString());
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string mobile = dt.Rows[i]["mobile"].ToString();//电话号码
                        string card_id = dt.Rows[i]["card_id"].ToString();//卡id
                        string flow_no = dt.Rows[i]["flow_no"].ToString();//流水好
                        if (mobile.Trim() != "")
                        {
                            string message = bllDataOfSqlServer.SetParamtes(ary[1].ToString(), mobile, flow_no, card_id, 0, "");
                            try
                            {
                                string errmsg = string.Empty;
                                //发送短信【发送成功】
                                bool isSendSuccess = sendMessage.SendMessageByJxt(message, mobile, out errmsg);
                                if (isSendSuccess)//发送成功
                                {
                                    // This call takes the flow id plus the SendType "2" flag,
                                    // whereas the consumption job calls the two-argument form with
                                    // the flow number.
                                    bllDataOfSqlServer.Eshop5UpdateStatus2(dt.Rows[i]["card_id"].ToString(), dt.Rows[i]["flow_id"].ToString(), GlobalVar.SendType == "2");//写发送成功消息
                                    bllDataOfSqlServer.InsertLog((message + Ended).ToString(), mobile, "储值卡充值自动发送", dt.Rows[i]["vip_name"].ToString(), dt.Rows[i]["card_id"].ToString());//记录日志
                                }
                                else //发送失败
                                {
                                    ErrorLog.WriteErrorLog("发送【储值卡充值】短信给运营商时报错：" + errmsg);
                                }
                            }
                            catch (Exception ex)
                            {
                                ErrorLog.WriteErrorLog("发送【储值卡充值】短信给运营商时报错：" + ex.ToString());
                            }
                        }
                    }//end for
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【储值卡充值】短信报错：" + ex.ToString());
            }

        }
        /// <summary>
        /// 发送新办会员发卡处理
        /// </summary>
        protected virtual void SendMessageOfSendNewMemberCard()
        {
            try
            {
                DataTable dt = new DataTable();
                string vip_new = dt1.Rows[0]["vip_new"].ToString();
                // Format "1/template": the template is ary[1].
                string[] ary = vip_new.Split('/');
                if (ary[0].ToString().Equals("1") && GlobalVar.SendType != "1")//判断开关
                {
                    // GetVipNewCard takes no window; its rows are filtered in memory below by
                    // oper_date.
                    dt = bllDataOfSqlServer.GetVipNewCard();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // Both bounds are inclusive. With a window of 08:00:00 to 20:00:00, a card
                        // opened at exactly 20:00:00 on the construction day qualifies and one
                        // opened the day before does not. A DBNull oper_date makes
                        // Convert.ToDateTime throw into the outer catch, which ends the job for
                        // all remaining rows.
                        DateTime vip_date = Convert.ToDateTime(dt.Rows[i]["oper_date"]);
                        if (vip_date >= saveStartSendTiem && vip_date <= saveEndSendTiem)
                        {
                            string mobile = dt.Rows[i]["mobile"].ToString();//电话号码
                            string card_id = dt.Rows[i]["card_id"].ToString();//卡id
                            if (mobile.Trim() != "")
                            {
                                string message = bllDataOfSqlServer.SetParamtes(ary[1].ToString(), mobile, "", card_id, 0, "");//发送内容
                                try
                                {
                                    string errmsg = string.Empty;
                                    //发送短信【发送成功】
                                    bool isSendSuccess = sendMessage.SendMessageByJxt(message, mobile, out errmsg);
                                    if (isSendSuccess)//发送成功
                                    {
                                        //发送成功 记录日志 发送标识修改为1已发送
                                        bllDataOfSqlServer.UpdateStatus1(dt.Rows[i]["card_id"].ToString(), dt.Rows[i]["flow_id"].ToString());//状态0->1
                                        bllDataOfSqlServer.InsertLog((message + Ended).ToString(), mobile, "新办会员自动发送", dt.Rows[i]["vip_name"].ToString(), dt.Rows[i]["card_id"].ToString());//记录日志
                                    }
                                    else//发送失败
                                    {
                                        ErrorLog.WriteErrorLog("发送【会员新发卡】短信给运营商时报错：" + errmsg);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    ErrorLog.WriteErrorLog("发送【会员新发卡】短信给运营商时报错：" + ex.ToString());
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员新发卡】短信报错：" + ex.ToString());
            }
        }

        /// <summary>
        /// 发送礼券到期提醒处理
        /// </summary>
        protected virtual void SendMessageOfSendCoupons()
        {
            // This handler has no outer try. Errors outside the per-row try, including those from
            // GetGiftBrantDataList, SetParamtes or GetGiftGrantFromMess, leave the method and stop
            // the rest of the StartSendMessage chain.
            DataTable dt = new DataTable();
            string gift_grant = dt1.Rows[0]["gift_grant"].ToString();//礼券发送提醒
            // Format "1/template": the template is ary[1], and the job runs for every SendType.
            string[] ary = gift_grant.Split('/');
            if (ary[0].ToString().Equals("1"))//判断开关
            {
                dt = bllDataOfSqlServer.GetGiftBrantDataList();
                // A null result skips the job quietly.
                if (dt != null)
                {  
                    foreach (DataRow dr in dt.Rows)
                    {
                        string mobile = dr["mobile"].ToString();//电话号码
                        string card_id = dr["card_id"].ToString();//卡id
                        string giftcert_no = dr["giftcert_no"].ToString();
                        string message = bllDataOfSqlServer.SetParamtes(ary[1].ToString(), mobile, "", card_id, 0, "");
                        string kind = dr["gift_kind"].ToString();

                        // Proceeds only when GetGiftGrantFromMess returns true for this card and
                        // certificate number. After a successful SMS, Eshop5InsertNewGiftGrant
                        // records the card, the certificate number and the gift money.
                        if (bllDataOfSqlServer.GetGiftGrantFromMess(card_id, giftcert_no))
                        {
                            // Tokens still present after SetParamtes are filled from the row:
                            // #giftcert_no and #gift_money as their text, and the two date tokens
                            // as yyyy-MM-dd, or as an empty string when the column is DBNull.
                            if (message.Contains("#giftcert_no"))
                            {
                                message = message.Replace("#giftcert_no", dr["giftcert_no"].ToString());
                            }                            
                            if (message.Contains("#gift_money"))
                            {
                                message = message.Replace("#gift_money", dr["gift_money"].ToString());
                            }
                            if (message.Contains("#gift_begin_date"))
                            {
                                message = message.Replace("#gift_begin_date", dr["begin_date"].GetType() == typeof(DBNull) ? "" : Convert.ToDateTime(dr["begin_date"]).ToString("yyyy-MM-dd"));
                            }
                            if (message.Contains("#gift_end_date"))
                            {
                                message = message.Replace("#gift_end_date", dr["end_date"].GetType() == typeof(DBNull) ? "" : Convert.ToDateTime(dr["end_date"]).ToString("yyyy-MM-dd"));
                            }
                            try
                            {    
                                if (GlobalVar.SendType == "0" || GlobalVar.SendType == "2")
                                {
                                    string errmsg = string.Empty;
                                    bool isSendSuccess = sendMessage.SendMessageByJxt(message, mobile, out errmsg);//发送短信
                                    if (isSendSuccess)//发送成功
                                    {
                                        bllDataOfSqlServer.Eshop5InsertNewGiftGrant(card_id, dr["giftcert_no"].ToString(), dr["gift_money"].ToString());//发送成功 写提醒信息
                                        bllDataOfSqlServer.InsertLog(message + Ended, mobile, "赠送礼券后自动发送", dr["vip_name"].ToString(), card_id);//记录日志
                                    }
                                    else//发送失败
                                    {
                                        ErrorLog.WriteErrorLog("发送【礼券发送提醒】短信给运营商时报错：" + errmsg);
                                    }
                                }
                                if (GlobalVar.SendType == "1" || GlobalVar.SendType == "2")
                                {
                                    // Only gift_kind "0" gets a Wx record, while the SMS above is
                                    // sent for every kind.
                                    if (kind == "0")
                                    {
                                        bool a = bllDataOfSqlServer.Eshop5InsertNewGiftGrantWX(card_id, dr["giftcert_no"].ToString(), dr["gift_money"].ToString());//发送成功 写提醒信息
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                ErrorLog.WriteErrorLog("发送【礼券发送提醒】短信给运营商时报错" + ex.ToString());
                            }

                        }


                    }//end foreach
                }
            }
        }
        /// <summary>
        /// 会员礼券还有N天到期，自动发送
        /// </summary>
        protected virtual void SendMessageOfGiftOverdate()
        {
            // No outer try here either. Because this is the first handler in the chain, a failure
            // outside the per-row try stops every other StartSendMessage handler for that call.
            DataTable dt = new DataTable();
            string gift_overdate = dt1.Rows[0]["gift_overdate"].ToString();
            // Format "1/N/template": N is the day count passed to GetObjpoAllList13 and the
            // template is ary[2].
            string[] ary = gift_overdate.Split('/');
            //发送时间
            if (ary[0].ToString().Equals("1"))//判断开关
            {
                DateTime dtStart = saveStartSendTiem;
                DateTime dtEnd = saveEndSendTiem;
                DateTime now = System.DateTime.Now;
                // Uses the constructor's window with strict comparisons. The job is skipped at
                // exactly the start or end second, and on any later day, because both bounds carry
                // the construction date.
                if (DateTime.Compare(dtStart, now) < 0 && DateTime.Compare(dtEnd, now) > 0)
                {
                    dt = bllDataOfSqlServer.GetObjpoAllList13(Convert.ToInt32(ary[1]));
                    for (int i = 0; i <= dt.Rows.Count - 1; i++)
                    {
                        string mobile = dt.Rows[i]["mobile"].ToString();//电话号码
                        string card_id = dt.Rows[i]["card_id"].ToString();//卡id
                        string giftcert_no = dt.Rows[i]["giftcert_no"].ToString();
                        string kind = dt.Rows[i]["gift_kind"].ToString();
                        if (mobile.Trim() != "")
                        {
                            string message = bllDataOfSqlServer.SetParamtes(ary[2].ToString(), mobile, "", card_id, 0, "");
                            // Fills the same four tokens as the coupon job, plus #gift_type from
                            // cert_type and #gift_memo from gift_memo.
                            if (message.Contains("#giftcert_no"))
                            {
                                message = message.Replace("#giftcert_no", dt.Rows[i]["giftcert_no"].ToString());
                            }                           
                            if (message.Contains("#gift_money"))
                            {
                                message = message.Replace("#gift_money", dt.Rows[i]["gift_money"].ToString());
                            }

                            if (message.Contains("#gift_begin_date"))
                            {
                                message = message.Replace("#gift_begin_date", dt.Rows[i]["begin_date"].GetType() == typeof(DBNull) ? "" : Convert.ToDateTime(dt.Rows[i]["begin_date"]).ToString("yyyy-MM-dd"));
                            }
                            if (message.Contains("#gift_end_date"))
                            {
                                message = message.Replace("#gift_end_date", dt.Rows[i]["end_date"].GetType() == typeof(DBNull) ? "" : Convert.ToDateTime(dt.Rows[i]["end_date"]).ToString("yyyy-MM-dd"));
                            }
                            if (message.Contains("#gift_type"))
                            {
                                message = message.Replace("#gift_type", dt.Rows[i]["cert_type"].ToString());
                            }
                            if (message.Contains("#gift_memo"))
                            {
                                message = message.Replace("#gift_memo", dt.Rows[i]["gift_memo"].ToString());
                            }
                            // Proceeds only when GetVipGift_Overdate returns true for this card
                            // and certificate number.
                            if (bllDataOfSqlServer.GetVipGift_Overdate(card_id, giftcert_no))
                            {
                                try
                                {
                                    // SMS is skipped only when OnlySendWx is set, SendType is "2"
                                    // and IsOpenID is true for the card; IsOpenID is queried only
                                    // when the first two hold. Example: with SendType "0" the
                                    // second condition is already true, so the SMS goes out even
                                    // when OnlySendWx is set.
                                    if (!GlobalVar.OnlySendWx || GlobalVar.SendType != "2" || !bllDataOfSqlServer.IsOpenID(card_id))
                                    {
                                        if (GlobalVar.SendType == "0" || GlobalVar.SendType == "2")
                                        {
                                            string errmsg = string.Empty;
                                            bool isSendSuccess = sendMessage.SendMessageByJxt(message, mobile, out errmsg);//发送短信
                                            if (isSendSuccess)//发送成功
                                            {
                                                // Records the card, the certificate number, the code
                                                // "T" and the gift money.
                                                bllDataOfSqlServer.Eshop5InsertNewGift_Overdate(card_id, giftcert_no, "T", dt.Rows[i]["gift_money"].ToString());//写提示信息
                                                bllDataOfSqlServer.InsertLog((message + Ended).ToString(), mobile, "会员礼券还有N天到期", dt.Rows[i]["vip_name"].ToString(), card_id);//记录日志
                                            }
                                            else//发送失败
                                            {
                                                ErrorLog.WriteErrorLog("发送【会员礼券还有N天到期，自动发送短信提醒】短信给运营商时报错：" + errmsg);
                                            }
                                        }
                                    }
                                    if (GlobalVar.SendType == "1" || GlobalVar.SendType == "2")
                                    {
                                        // Only gift_kind "0" gets the Wx record, whatever the SMS
                                        // branch did.
                                        if (kind == "0")
                                        {
                                            bool a = bllDataOfSqlServer.Eshop5InsertNewGift_OverdateWX(card_id, giftcert_no, "T", dt.Rows[i]["gift_money"].ToString());
                                        }//写提示信息
                                    }
                                }
                                catch (Exception ex)
                                {
                                    ErrorLog.WriteErrorLog("发送【会员礼券还有N天到期，自动发送短信提醒】短信给运营商时报错：" + ex.ToString());
                                }
                            }



                        }
                    }//end for
                }
            }

        }

        /// <summary>
        /// decisionmaker营销短信
        /// </summary>
        protected virtual void SendMessageOfDecisionMaker()
        {
            // Delegates entirely to the service and does not read dt1 or SendType here.
            shop5SendMessageService.ToDecisionMakerSendMessage();
        }

        /// <summary>
        /// 开始发送短信
        /// </summary>
        public void StartSendMessage()
        {
            // The chain runs in the order it is built, so GiftOverdate runs first. Handlers that
            // catch their own errors let the chain continue, but an exception escaping any handler
            // aborts the invocation and skips every handler after it.
            send = new SendMessageDelegate(SendMessageOfGiftOverdate);//会员礼券过期前N天提醒
            send += new SendMessageDelegate(SendMessageOfSaveCardIsLow);//会员储值卡余额低于
            send += new SendMessageDelegate(SendMessageOfBabyBirthday);//宝宝生日
            send += new SendMessageDelegate(SendMessageOfMemberBirthday);//会员生日
            send += new SendMessageDelegate(SendMessageOfMemberConsumption);//会员消费满
            send += new SendMessageDelegate(SendMessageOfMemberCumulativeIntegral);//会员积分满X分
            send += new SendMessageDelegate(SendMessageOfMemberResidualIntegral);//会员剩余积分满X分
            send += new SendMessageDelegate(SendMessageOfMemberUseIntegral);//会员使用积分兑换礼品后积分是否扣除
            send += new SendMessageDelegate(SendMessageOfRechargeSaveCard);//储值卡金额充值
            send += new SendMessageDelegate(SendMessageOfSaveCardConsume);//储值卡消费余额
            send += new SendMessageDelegate(SendMessageOfSendCoupons);//发卡券提醒
            send += new SendMessageDelegate(SendMessageOfSendNewMemberCard);//新办会员发卡
            // Runs synchronously on the caller's thread and returns only after the last handler
            // finishes.
            send.Invoke();
        }


        /// <summary>
        /// 开始发送decisonMaker信息
        /// </summary>
        public void StartSendMessageOfDecisionMaker()
        {
            // Runs the decisionmaker job alone, outside the multicast chain.
            SendMessageOfDecisionMaker();
        }
    }
}
