/*
 * Runs timer-driven member notifications for one product setup, plus a daily sales summary for
 * decision makers. Most handlers read a '/'-separated setting from MessageAutoModel and do nothing
 * unless its first field is "1". They then pull candidate rows through DataBll, build the text
 * with SetParamtes from a template field, and send it through sendMessage when
 * ProductModel.SendType is "0", or queue a WeChat record when it is "1". After a send they write a
 * status or dedup row and a log row, so the next tick skips that member. Each row has its own
 * try/catch, so one failed send does not stop the rest of the batch.
 */
using BLL;
using Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Timers;

namespace BLL.ProductBLL
{
    /// <summary>
    /// 4.0标准版  无小票
    /// </summary>
    public class ProductEshop4 : SendMessingBase
    {
        /// <summary>
        /// The constructor passes the product settings to the base class, which supplies DataBll,
        /// sendMessage, the message models and the timer used by every handler below.
        /// </summary>
        public ProductEshop4(ProductDataInfo p) : base(p)
        {
            // ProductModel is read by nearly every handler to choose between SMS ("0"), WeChat
            // ("1") and, in one handler, "2".
            this.ProductModel = p;
        }

        #region  储值卡余额不足（例：需REG查询卡余额）

        /// <summary>
        /// Sends a low-balance reminder to stored-value card holders. The card_little setting is
        /// flag/threshold/template: field 0 enables the handler, field 1 is the threshold compared
        /// with the scaled balance, and field 2 is the message template.
        /// </summary>
        public override void vip_CardLowerAmountSend(object sender, ElapsedEventArgs e)
        {
            // GetMessageInfo is the gate for this handler, where the others check
            // MessageAgentModel for null; a false result skips the whole pass, including the catch
            // that restarts the timer.
            if (!GetMessageInfo())
                return;

            try
            {
                DataTable dttq = new DataTable();
                //储值卡余额X分钱
                string vip_acc_numtq = MessageAutoModel.card_little;
                // With a setting such as "1/20/tpl", the split yields ["1","20","tpl"]. A setting
                // with fewer than three parts throws IndexOutOfRange further down, which lands in
                // the outer catch.
                string[] strArraydutq = vip_acc_numtq.Split('/');
                if (strArraydutq[0].ToString().Equals("1"))
                {
                    // The query is given field 0 (already known to be "1"), not the threshold. The
                    // threshold is applied in memory below.
                    dttq = DataBll.GetVipSaveScore(Convert.ToInt32(strArraydutq[0]));
                    for (int i = 0; i <= dttq.Rows.Count - 1; i++)
                    {
                        // residual_amt is stored encrypted, so each row is decrypted and parsed as
                        // a decimal before comparison. A value that does not parse throws and ends
                        // the whole loop through the outer catch.
                        decimal decsql = Convert.ToDecimal(EncryptAndDecrypt.Decrypt(dttq.Rows[i]["residual_amt"].ToString()));
                        // Convert.ToInt32 rounds the decimal to the nearest integer before the
                        // integer division truncates. For example, 125000.6 becomes 125001, and
                        // 125001 / 10000 gives 12; with a threshold of 20, 12 < 20 selects the
                        // card.
                        int ii = Convert.ToInt32(decsql) / 10000;
                        if (ii < Convert.ToInt32(strArraydutq[1]))
                        {

                            string smss = dttq.Rows[i]["mobile"].ToString();
                            string vipcardid = dttq.Rows[i]["card_id"].ToString();
                            // Rows without a mobile number are skipped before any database check,
                            // because there is nobody to text.
                            if (smss.Trim() == "")
                                continue;
                            // A non-empty result for this card and threshold means a reminder is
                            // already on record, so the card is skipped. This lookup must stay in
                            // step with InsertNewVipScore(..., "D", threshold) below, or members
                            // get repeated reminders.
                            DataTable dtveb = DataBll.GetVipStoredAmt(vipcardid, Convert.ToInt32(strArraydutq[1]));
                            if (dtveb.Rows.Count != 0)
                                continue;
                            // SetParamtes fills the template for this member. Flow number, amount
                            // and the two trailing strings are empty or zero here.
                            string strmess = DataBll.SetParamtes(strArraydutq[2].ToString(), smss, "", vipcardid, 0M, "", "");
                            try
                            {
                                if (ProductModel.SendType == "0")
                                {
                                    string Error = string.Empty;
                                    // The boolean result and the Error text are not inspected.
                                    // Only an exception from the send keeps the dedup and log rows
                                    // below from being written.
                                    sendMessage.SendMessageByJxt(strmess, smss, out Error);
                                    // Writing the "D" row with the same threshold is what makes
                                    // the check at the GetVipStoredAmt call skip this card on
                                    // later ticks.
                                    DataBll.InsertNewVipScore(vipcardid, "D", Convert.ToInt32(strArraydutq[1]));
                                    // The log text includes MessageAgentModel.userEnd appended to
                                    // the message, matching what the agent sends.
                                    DataBll.InsertLog((strmess + MessageAgentModel.userEnd).ToString(), smss, "储值卡余额提醒自动发送", dttq.Rows[i]["vip_name"].ToString(), vipcardid);
                                }
                                else if (ProductModel.SendType == "1")//微信
                                {
                                    // In WeChat mode, nothing is sent here; a WeChat record is
                                    // inserted instead, to be picked up elsewhere.
                                    DataBll.InsertNewVipScoreWx(vipcardid, "D", Convert.ToInt32(strArraydutq[1]));
                                }

                            }
                            catch (Exception ex)
                            {
                                ErrorLog.WriteErrorLog("发送【会员储值卡金额低于】短信给运营商时报错" + ex.Message);
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员储值卡金额低于】短信报错：" + ex.ToString());
                // After an unexpected failure the inherited timer is started again once the error
                // has been logged.
                _myTimer.Start();
            }
        }
        #endregion
        #region 会员年消费金额满（例：补差价）
        /// <summary>
        /// Notifies members whose spending meets the consumer_auto threshold
        /// (flag/threshold/template). It runs only in SMS mode and over the configured send window.
        /// </summary>
        public override void vip_CheckConsumptionSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (this.MessageAgentModel == null)
                    return;
                DataTable dtde = new DataTable();
                string vip_acc_numde = MessageAutoModel.consumer_auto;
                string[] strArrayde = vip_acc_numde.Split('/');
                // When vip_sale_single is "1", each sent row is also passed to Eshop5UpdateStatus2
                // by flow_no, in addition to the usual status update.
                var isUpdate = MessageAutoModel.vip_sale_single == "1";
                if (strArrayde[0].ToString().Equals("1") && ProductModel.SendType == "0")
                {
                    // The query takes the threshold, the start and end of the send window as
                    // strings, and allsalehh. The rows returned are individual flows, so one
                    // member can appear more than once.
                    dtde = DataBll.GetObjpoAllListiShop4(Convert.ToInt32(strArrayde[1]), MessageAutoModel.saveStartSendTiem.ToString(), MessageAutoModel.saveEndSendTiem.ToString(), MessageAutoModel.allsalehh);
                    for (int i = 0; i < dtde.Rows.Count; i++)
                    {
                        string smss = dtde.Rows[i]["mobile"].ToString();
                        if (smss.Trim() == "")
                            continue;
                        string sNo = dtde.Rows[i]["flow_no"].ToString();
                        string vipcardid = dtde.Rows[i]["card_id"].ToString();
                        // The flow number is passed so the template can show which sale triggered
                        // the message.
                        string strmess = DataBll.SetParamtes(strArrayde[2].ToString(), smss, sNo, vipcardid, 0M, "", "");
                        try
                        {
                            {
                                string Error = string.Empty;
                                sendMessage.SendMessageByJxt(strmess, smss, out Error);

                                if (isUpdate)
                                {
                                    DataBll.Eshop5UpdateStatus2(dtde.Rows[i]["card_id"].ToString(), dtde.Rows[i]["flow_no"].ToString());

                                }
                                // UpdateStatus1 marks the flow (by flow_id) as sent and stores the
                                // final text, which keeps the same flow out of the next query. It
                                // runs after the send, so a throw from the send leaves the flow
                                // unsent and it is retried.
                                DataBll.UpdateStatus1(dtde.Rows[i]["card_id"].ToString(), dtde.Rows[i]["flow_id"].ToString(), strmess);// 设置为已发送
                                DataBll.InsertLog((strmess + MessageAgentModel.userEnd).ToString(), smss, "会员消费满自动发送", dtde.Rows[i]["vip_name"].ToString(), dtde.Rows[i]["card_id"].ToString());
                            }

                        }
                        catch (Exception ex)
                        {
                            ErrorLog.WriteErrorLog("发送【会员消费X元以上】短信给运营商时报错" + ex.Message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员消费X元以上】短信报错：" + ex.Message);
                _myTimer.Start();
            }
        }
        #endregion
        #region 会员生日
        /// <summary>
        /// Sends birthday greetings before members' birthdays. The vip setting is
        /// flag/days/template, and sending only happens inside the daily time window from
        /// time_Start and time_end.
        /// </summary>
        public override void vip_BirthdaySend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (this.MessageAgentModel == null)
                    return;
                DataTable dtde = new DataTable();
                string vip_acc_numde = MessageAutoModel.vip;
                string[] strArrayde = vip_acc_numde.Split('/');
                if (strArrayde[0].ToString().Equals("1"))
                {
                    string strXX = MessageAutoModel.time_Start;
                    string strXXX = MessageAutoModel.time_end;
                    // If these settings hold only a time of day, Convert.ToDateTime places them on
                    // today's date, so the window repeats every day. A value that does not parse
                    // throws into the outer catch.
                    DateTime dd1 = Convert.ToDateTime(strXX);
                    DateTime dd2 = Convert.ToDateTime(strXXX);
                    System.DateTime nowTime = DateTime.Now;

                    // Both bounds are strict. With a window of 09:00–21:00, a tick at exactly
                    // 09:00 does not send, while one at 09:00:01 does.
                    if (DateTime.Compare(dd1, nowTime) < 0 && DateTime.Compare(dd2, nowTime) > 0)
                    {
                        // Field 1 is passed as the day count for choosing which birthdays qualify.
                        dtde = DataBll.GetObjpoAllList2(Convert.ToInt32(strArrayde[1]));

                        for (int i = 0; i <= dtde.Rows.Count - 1; i++)
                        {
                            string smss = dtde.Rows[i]["mobile"].ToString();
                            string vipcardid = dtde.Rows[i]["card_id"].ToString();
                            if (smss.Trim() == "")
                                continue;
                            string strmess = DataBll.SetParamtes(strArrayde[2].ToString(), smss, "", vipcardid, 0M, "", "");
                            // The send path runs only when this check returns true for the card
                            // and the current year. The matching InsertNewVipBirthday row written
                            // after sending then limits each card to one greeting per year.
                            if (DataBll.GetVipBirthdaySendYear(vipcardid, Convert.ToString(DateTime.Now.Year).Trim()))
                            {
                                try
                                {
                                    if (ProductModel.SendType == "0")
                                    {
                                        string Error = string.Empty;
                                        sendMessage.SendMessageByJxt(strmess, smss, out Error);
                                        // "7" is the kind code recorded for member birthdays; the
                                        // baby-birthday handler records "B" through the same call,
                                        // so the two kinds are tracked separately.
                                        DataBll.InsertNewVipBirthday(vipcardid, System.DateTime.Now.Year.ToString(), "7");
                                        DataBll.InsertLog((strmess + MessageAgentModel.userEnd).ToString(), smss, "会员生日前自动发送", dtde.Rows[i]["vip_name"].ToString(), vipcardid);
                                    }
                                    else if (ProductModel.SendType == "1")//微信
                                    {
                                        DataBll.InsertNewVipBirthdayWx(vipcardid, System.DateTime.Now.Year.ToString(), "7");
                                    }

                                }
                                catch (Exception ex)
                                {
                                    ErrorLog.WriteErrorLog("发送【会员生日前X天】短信给运营商时报错" + ex.Message);
                                }
                            }


                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员生日前X天】短信报错：" + ex.Message);
            }
        }
        #endregion
        #region 宝宝生日
        /// <summary>
        /// Same flow as the member birthday handler, driven by the vipbabybirthday setting and the
        /// baby-birthday query. Its yearly dedup uses GetBabyBirthdaySendYear and the "B" kind
        /// code.
        /// </summary>
        public override void vip_BabyBirthdaySend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (this.MessageAgentModel == null)
                    return;
                DataTable dtde = new DataTable();
                string vip_acc_numde = MessageAutoModel.vipbabybirthday;
                string[] strArrayde = vip_acc_numde.Split('/');
                if (strArrayde[0].ToString().Equals("1"))
                {
                    string strXX = MessageAutoModel.time_Start;
                    string strXXX = MessageAutoModel.time_end;
                    DateTime dd1 = Convert.ToDateTime(strXX);
                    DateTime dd2 = Convert.ToDateTime(strXXX);
                    System.DateTime nowTime = DateTime.Now;

                    if (DateTime.Compare(dd1, nowTime) < 0 && DateTime.Compare(dd2, nowTime) > 0)
                    {
                        dtde = DataBll.GetObjpoAllListBabyBirthday(Convert.ToInt32(strArrayde[1]));

                        for (int i = 0; i <= dtde.Rows.Count - 1; i++)
                        {
                            string smss = dtde.Rows[i]["mobile"].ToString();
                            string vipcardid = dtde.Rows[i]["card_id"].ToString();
                            if (smss.Trim() == "")
                                continue;
                            string strmess = DataBll.SetParamtes(strArrayde[2].ToString(), smss, "", vipcardid, 0M, "", "");
                            if (DataBll.GetBabyBirthdaySendYear(vipcardid, Convert.ToString(DateTime.Now.Year).Trim()))
                            {
                                try
                                {
                                    if (ProductModel.SendType == "0")
                                    {
                                        string Error = string.Empty;
                                        sendMessage.SendMessageByJxt(strmess, smss, out Error);
                                        DataBll.InsertNewVipBirthday(vipcardid, System.DateTime.Now.Year.ToString(), "B");
                                        // Unlike the other handlers, this log call passes no card
                                        // id.
                                        DataBll.InsertLog((strmess + MessageAgentModel.userEnd).ToString(), smss, "宝宝生日前自动发送", dtde.Rows[i]["vip_name"].ToString());
                                    }
                                    else if (ProductModel.SendType == "1")//微信
                                    {
                                        DataBll.InsertNewVipBirthdayWx(vipcardid, System.DateTime.Now.Year.ToString(), "B");
                                    }

                                }
                                catch (Exception ex)
                                {
                                    ErrorLog.WriteErrorLog("发送【宝宝生日前X天】短信给运营商时报错" + ex.Message);
                                    // A failed send for one row restarts the timer and then
                                    // carries on with the next row.
                                    _myTimer.Start();
                                }

                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【宝宝生日前X天】短信报错：" + ex.Message);
                _myTimer.Start();
            }
        }
        #endregion
        #region 会员积分满（累计积分）
        /// <summary>
        /// Notifies members whose cumulative points reached the acc_num threshold
        /// (flag/threshold/template). Dedup is keyed by card and threshold.
        /// </summary>
        public override void vip_CumulativeIntegralSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (this.MessageAgentModel == null)
                    return;
                DataTable dtde = new DataTable();
                string vip_acc_numde = MessageAutoModel.acc_num;
                string[] strArrayde = vip_acc_numde.Split('/');
                if (strArrayde[0].ToString().Equals("1"))
                {
                    dtde = DataBll.GetObjpoAllList5(Convert.ToInt32(strArrayde[1]));

                    for (int i = 0; i <= dtde.Rows.Count - 1; i++)
                    {
                        string smss = dtde.Rows[i]["mobile"].ToString();
                        string vipcardid = dtde.Rows[i]["card_id"].ToString();
                        if (smss.Trim() == "")
                            continue;
                        // A non-empty result means a points message for this threshold has already
                        // been recorded, so the member is skipped. This pairs with
                        // InsertNewVipScore(..., "J", threshold).
                        DataTable dtveb = DataBll.GetVipSendScore(vipcardid, Convert.ToInt32(strArrayde[1]));
                        string strmess = DataBll.SetParamtes(strArrayde[2].ToString(), smss, "", vipcardid, 0M, "", "");
                        if (dtveb.Rows.Count != 0)
                            continue;
                        try
                        {
                            if (ProductModel.SendType == "0")
                            {
                                string Error = string.Empty;
                                sendMessage.SendMessageByJxt(strmess, smss, out Error);
                                DataBll.InsertNewVipScore(vipcardid, "J", Convert.ToInt32(strArrayde[1]));
                                DataBll.InsertLog((strmess + MessageAgentModel.userEnd).ToString(), smss, "会员积分满自动发送", dtde.Rows[i]["vip_name"].ToString(), vipcardid);
                            }
                            else if (ProductModel.SendType == "1")//微信
                            {
                                DataBll.InsertNewVipScoreWx(vipcardid, "J", Convert.ToInt32(strArrayde[1]));
                            }

                        }
                        catch (Exception ex)
                        {
                            // The error log includes the filled message and the mobile number, so
                            // the failing recipient can be identified.
                            ErrorLog.WriteErrorLog("发送【会员积分满X分】短信给运营商时报错，短信地址内容为：" + strmess + ",手机号：" + smss + ex.Message);
                            _myTimer.Start();
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员积分满X分】短信报错：" + ex.Message);
                _myTimer.Start();
            }
        }
        #endregion
        #region 会员剩余积分满（可用积分）
        /// <summary>
        /// Notifies members whose available points reached the remainderIntegral threshold. There
        /// is no MessageAgentModel null check here, and the message is logged without userEnd.
        /// </summary>
        public override void vip_SurplusIntegralSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                DataTable dtde = new DataTable();
                string vip_acc_numde = MessageAutoModel.remainderIntegral;
                string[] strArrayde = vip_acc_numde.Split('/');
                // strArrayde[0] is already a string, so no ToString is needed before comparing
                // with "1".
                if (strArrayde[0].Equals("1"))
                {
                    // The threshold in field 1 filters the query; each returned row carries its
                    // own RemainderIntegral value.
                    dtde = DataBll.GetRemainderIntegral(Convert.ToInt32(strArrayde[1]));

                    for (int i = 0; i <= dtde.Rows.Count - 1; i++)
                    {
                        string smss = dtde.Rows[i]["mobile"].ToString();
                        string vipcardid = dtde.Rows[i]["card_id"].ToString();
                        if (smss.Trim() == "")
                            continue;
                        // Dedup is keyed by the member's current remaining points rather than the
                        // configured threshold. If the balance changes to a new value that still
                        // meets the threshold, the member can be notified again.
                        bool subbtn = DataBll.IsSendRemainderIntegralMessage(vipcardid, Convert.ToInt32(dtde.Rows[i]["RemainderIntegral"]));//是否已经发送过短信
                        string strmess = DataBll.SetParamtes(strArrayde[2].ToString(), smss, "", vipcardid, 0M, "", "");
                        if (subbtn)
                            continue;
                        try
                        {
                            // SendType "2" also takes the SMS path here. There is no WeChat
                            // branch, so in mode "1" qualifying members are passed over without
                            // any record.
                            if (ProductModel.SendType == "0" || ProductModel.SendType == "2")
                            {
                                string Error = string.Empty;
                                sendMessage.SendMessageByJxt(strmess, smss, out Error);
                                // The "R" row stores the exact remaining points that were
                                // announced. IsSendRemainderIntegralMessage matches on that value
                                // on the next tick.
                                DataBll.InsertNewVipScore(vipcardid, "R", Convert.ToInt32(dtde.Rows[i]["RemainderIntegral"]));
                                DataBll.InsertLog((strmess).ToString(), smss, "会员剩余积分满自动发送", dtde.Rows[i]["vip_name"].ToString(), vipcardid);
                            }

                        }
                        catch (Exception ex)
                        {
                            ErrorLog.WriteErrorLog("发送【会员剩余积分满X分】短信给运营商时报错：" + ex.Message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员剩余积分满X分】短信报错：" + ex.Message);
            }
        }
        #endregion

        #region 储值卡消费
        /// <summary>
        /// Sends a receipt-style SMS for each stored-value card payment in the send window. In
        /// savecard_pay, field 1 is the template, because this setting has no threshold field.
        /// </summary>
        public override void vip_CardConsumptionSend(object sender, ElapsedEventArgs e)
        {

            try
            {
                if (this.MessageAgentModel == null)
                    return;
                DataTable dtde = new DataTable();
                string vip_acc_numde = MessageAutoModel.savecard_pay;
                string[] strArrayde = vip_acc_numde.Split('/');
                if (strArrayde[0].ToString().Equals("1") && ProductModel.SendType == "0")
                {
                    // Rows are individual payment flows within the
                    // saveStartSendTiem–saveEndSendTiem window, filtered by allsalehh.
                    dtde = DataBll.GetCardPay(MessageAutoModel.saveStartSendTiem.ToString(), MessageAutoModel.saveEndSendTiem.ToString(), MessageAutoModel.allsalehh);
                    for (int i = 0; i < dtde.Rows.Count; i++)
                    {
                        string smss = dtde.Rows[i]["mobile"].ToString();
                        string sNo = dtde.Rows[i]["flow_no"].ToString();
                        if (smss.Trim() == "")
                            continue;
                        string vipcardid = dtde.Rows[i]["card_id"].ToString();
                        string strmess = DataBll.SetParamtes(strArrayde[1].ToString(), smss, sNo, vipcardid, 0M, "", "");
                        try
                        {
                            string Error = string.Empty;
                            sendMessage.SendMessageByJxt(strmess, smss, out Error);
                            // InsertCardIdScore is called with kind "5" here and "4" in the
                            // recharge handler, so the two notice types are recorded separately
                            // per card.
                            DataBll.InsertCardIdScore(vipcardid, "5");
                            // UpdateStatus2 marks the flow as handled so the next query leaves it
                            // out. It runs only after the send returned without throwing.
                            DataBll.UpdateStatus2(dtde.Rows[i]["card_id"].ToString(), dtde.Rows[i]["flow_id"].ToString());
                            DataBll.InsertLog((strmess + MessageAgentModel.userEnd).ToString(), smss, "储值卡付款自动发送", dtde.Rows[i]["vip_name"].ToString(), dtde.Rows[i]["card_id"].ToString());

                        }
                        catch (Exception ex)
                        {
                            // The error log includes the filled text and the mobile number, so the
                            // failing recipient can be identified.
                            ErrorLog.WriteErrorLog("发送【储值卡消费】短信给运营商时报错，短信地址内容为：" + strmess + ",手机号：" + smss + ex.Message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【储值卡消费】短信报错：" + ex.Message);
            }
        }

        #endregion
        #region 储值卡充值
        /// <summary>
        /// Sends an SMS for each stored-value recharge in the send window, using card_save, where
        /// field 1 is the template. It mirrors the card payment handler with kind "4".
        /// </summary>
        public override void vip_RechargeSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (this.MessageAgentModel == null)
                    return;
                DataTable dtde = new DataTable();
                string vip_acc_numde = MessageAutoModel.card_save;
                string[] strArrayde = vip_acc_numde.Split('/');
                if (strArrayde[0].ToString().Equals("1") && ProductModel.SendType == "0")
                {
                    dtde = DataBll.GetCardSave(MessageAutoModel.saveStartSendTiem.ToString(), MessageAutoModel.saveEndSendTiem.ToString(), MessageAutoModel.allsalehh);
                    for (int i = 0; i < dtde.Rows.Count; i++)
                    {
                        string smss = dtde.Rows[i]["mobile"].ToString();
                        string vipcardid = dtde.Rows[i]["card_id"].ToString();
                        string sNo = dtde.Rows[i]["flow_no"].ToString();
                        if (smss.Trim() == "")
                            continue;
                        string strmess = DataBll.SetParamtes(strArrayde[1].ToString(), smss, sNo, vipcardid, 0M, "", "");
                        try
                        {
                            {
                                string Error = string.Empty;
                                sendMessage.SendMessageByJxt(strmess, smss, out Error);
                                DataBll.InsertCardIdScore(vipcardid, "4");
                                // The flow is marked through UpdateStatus2 by card and flow_id,
                                // which keeps it out of the next GetCardSave result.
                                DataBll.UpdateStatus2(dtde.Rows[i]["card_id"].ToString(), dtde.Rows[i]["flow_id"].ToString());
                                DataBll.InsertLog((strmess + MessageAgentModel.userEnd).ToString(), smss, "储值卡充值自动发送", dtde.Rows[i]["vip_name"].ToString(), dtde.Rows[i]["card_id"].ToString());
                            }

                        }
                        catch (Exception ex)
                        {
                            ErrorLog.WriteErrorLog("发送【储值卡充值】短信给运营商时报错" + ex.Message);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【储值卡充值】短信报错：" + ex.Message);
            }
        }

        #endregion
        #region 新办会员
        /// <summary>
        /// Welcomes newly registered members in SMS mode. The vip_new setting is flag/template, and
        /// new cards are filtered to the send window in memory.
        /// </summary>
        public override void vip_NewEstablish(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (this.MessageAgentModel == null)
                    return;
                DataTable dtde = new DataTable();
                string vip_acc_numde = MessageAutoModel.vip_new;
                string[] strArrayde = vip_acc_numde.Split('/');
                if (strArrayde[0].ToString().Equals("1") && ProductModel.SendType == "0")
                {
                    // GetVipNewCard takes no window, so the date range is applied row by row
                    // below.
                    dtde = DataBll.GetVipNewCard();
                    for (int i = 0; i < dtde.Rows.Count; i++)
                    {
                        DateTime opDate = Convert.ToDateTime(dtde.Rows[i]["oper_date"]);
                        // Both bounds are inclusive. With a window of 08:00–22:00, a card opened
                        // at exactly 22:00 is kept and one at 22:01 is skipped. A null or
                        // unparseable oper_date throws into the outer catch and ends the pass.
                        if (opDate < MessageAutoModel.saveStartSendTiem || opDate > MessageAutoModel.saveEndSendTiem)
                            continue;
                        string smss = dtde.Rows[i]["mobile"].ToString();
                        string vipcardid = dtde.Rows[i]["card_id"].ToString();
                        if (smss.Trim() == "")
                            continue;
                        string strmess = DataBll.SetParamtes(strArrayde[1].ToString(), smss, "", vipcardid, 0M, "", "");

                        try
                        {
                            string Error = string.Empty;
                            sendMessage.SendMessageByJxt(strmess, smss, out Error);
                            // Marking the flow as sent with UpdateStatus1 stops the same new card
                            // from being welcomed again.
                            DataBll.UpdateStatus1(dtde.Rows[i]["card_id"].ToString(), dtde.Rows[i]["flow_id"].ToString(), strmess);// 设置为已发送
                            DataBll.InsertLog((strmess + MessageAgentModel.userEnd).ToString(), smss, "新办会员自动发送", dtde.Rows[i]["vip_name"].ToString(), dtde.Rows[i]["card_id"].ToString());
                        }
                        catch (Exception ex)
                        {
                            ErrorLog.WriteErrorLog("发送【会员新发卡】短信给运营商时报错" + ex.Message);
                            // A failed send clears the inherited IsStart flag, and the loop then
                            // continues with the next member.
                            IsStart = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员新发卡】短信报错：" + ex.Message);
                IsStart = false;
            }
        }

        #endregion

        #region 积分兑换礼品
        /// <summary>
        /// Notifies members after a points-for-gift exchange, using the vip_giv3 setting
        /// (flag/template). It runs in any mode except WeChat ("1"). There is no outer try, so an
        /// exception from GetVipGift or from reading a row escapes this method.
        /// </summary>
        public override void vip_GiftExchangeSend(object sender, ElapsedEventArgs e)
        {
            if (this.MessageAgentModel == null)
                return;
            DataTable dtde = new DataTable();
            string vip_acc_numde = MessageAutoModel.vip_giv3;
            string[] strArrayde = vip_acc_numde.Split('/');
            if (strArrayde[0].ToString().Equals("1") && ProductModel.SendType != "1")
            {
                dtde = DataBll.GetVipGift(MessageAutoModel.allsalehh);
                for (int i = 0; i < dtde.Rows.Count; i++)
                {
                    string smss = dtde.Rows[i]["mobile"].ToString();
                    string vipcardid = dtde.Rows[i]["card_id"].ToString();
                    if (smss.Trim() == "")
                        continue;
                    decimal giv_acc_num = 0;
                    // If giv_acc_num is empty or not numeric, TryParse leaves 0, so the template
                    // shows 0 points rather than failing.
                    decimal.TryParse(dtde.Rows[i]["giv_acc_num"].ToString(), out giv_acc_num);
                    // The exchanged points are passed as the amount argument, which is the only
                    // call in this class that sets it to something other than zero.
                    string strmess = DataBll.SetParamtes(strArrayde[1].ToString(), smss, "", vipcardid, giv_acc_num, "", "");
                    try
                    {
                        string Error = string.Empty;
                        sendMessage.SendMessageByJxt(strmess, smss, out Error);
                        // UpdateStatus1 marks the exchange flow as sent and stores the text, which
                        // keeps it out of the next GetVipGift result.
                        DataBll.UpdateStatus1(dtde.Rows[i]["card_id"].ToString(), dtde.Rows[i]["flow_id"].ToString(), strmess);// 设置为已发送
                        DataBll.InsertLog((strmess + MessageAgentModel.userEnd).ToString(), smss, "积分兑换自动发送", dtde.Rows[i]["vip_name"].ToString());
                    }
                    catch (Exception ex)
                    {
                        ErrorLog.WriteErrorLog("冲减积分通知错误：" + ex.ToString());
                    }

                }
            }
        }
        #endregion
        #region 赠送/赠送有效期短信通知
        /// <summary>
        /// Notifies members about granted gift certificates, including their value and validity
        /// dates. It uses the gift_grant setting (flag/template) and runs for both SMS and WeChat.
        /// There is no empty-mobile check and no outer try here.
        /// </summary>
        public override void vip_CouponSend(object sender, ElapsedEventArgs e)
        {
            if (this.MessageAgentModel == null)
                return;
            DataTable dtde = new DataTable();
            string vip_acc_numde = MessageAutoModel.gift_grant;
            string[] strArrayde = vip_acc_numde.Split('/');
            if (strArrayde[0].ToString().Equals("1"))
            {
                // A null result is tolerated and treated as nothing to send.
                dtde = DataBll.GetGiftBrantDataList(MessageAutoModel.allsalehh);
                if (dtde != null)
                {
                    foreach (DataRow row in dtde.Rows)
                    {
                        string smss = row["mobile"].ToString();
                        string vipcardid = row["card_id"].ToString();
                        string giftcert_no = row["giftcert_no"].ToString();
                        // The template is filled first. The certificate placeholders below are
                        // replaced on the result, so SetParamtes must leave tokens like
                        // #giftcert_no in place.
                        string strmess = DataBll.SetParamtes(strArrayde[1].ToString(), smss, "", vipcardid, 0M, "", "");
                        string gift_kind = row["gift_kind"].ToString();
                        //消息发送记录，判断如果已经发送过，就不发送
                        if (!DataBll.GetGiftGrantFromMess(vipcardid, giftcert_no))
                            continue;
                        // Each placeholder is replaced with a column from the same row. A template
                        // without a given token is left unchanged.
                        if (strmess.Contains("#giftcert_no"))
                        {
                            strmess = strmess.Replace("#giftcert_no", row["giftcert_no"].ToString());
                        }
                        if (strmess.Contains("#gift_money"))
                        {
                            strmess = strmess.Replace("#gift_money", row["gift_money"].ToString());
                        }
                        if (strmess.Contains("#gift_begin_date"))
                        {
                            // A database null date becomes an empty string; any other value is
                            // formatted as a four-digit year, then month and day, joined by
                            // dashes.
                            strmess = strmess.Replace("#gift_begin_date", row["begin_date"].GetType() == typeof(DBNull) ? "" : Convert.ToDateTime(row["begin_date"]).ToString("yyyy-MM-dd"));
                        }
                        if (strmess.Contains("#gift_end_date"))
                        {
                            strmess = strmess.Replace("#gift_end_date", row["end_date"].GetType() == typeof(DBNull) ? "" : Convert.ToDateTime(row["end_date"]).ToString("yyyy-MM-dd"));
                        }
                        try
                        {
                            if (ProductModel.SendType == "0")
                            {
                                string Error = string.Empty;
                                sendMessage.SendMessageByJxt(strmess, smss, out Error);
                                DataBll.InsertNewGiftGrant(vipcardid, row["giftcert_no"].ToString(), row["gift_money"].ToString());
                                DataBll.InsertLog((strmess + MessageAgentModel.userEnd).ToString(), smss, "赠送礼券后自动发送", row["vip_name"].ToString(), vipcardid);
                            }
                            else if (ProductModel.SendType == "1")
                            {
                                // In WeChat mode, only gift_kind "0" is queued. Other kinds are
                                // neither sent nor recorded, so they come back on every tick.
                                if (gift_kind == "0")
                                {
                                    DataBll.InsertNewGiftGrantWX(vipcardid, row["giftcert_no"].ToString(), row["gift_money"].ToString());
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ErrorLog.WriteErrorLog("发送【礼券发送提醒】短信给运营商时报错" + ex.Message);
                        }
                    }
                }
            }

        }
        #endregion

        /// <summary>
        /// Resends messages queued as waiting in SMS mode only. Unlike the handlers above, a flow
        /// is flagged as sent only when the provider call returns true, so failed items stay queued
        /// for the next tick.
        /// </summary>
        public override void Timing_Clearance(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (ProductModel.SendType == "0")
                {//短信下发
                    DataTable dt = new DataTable();
                    //发送待发送的短信
                    dt = DataBll.GetWaitForSendFlow();
                    foreach (DataRow row in dt.Rows)
                    {
                        string surl = "";
                        string smss = row["mobile"].ToString();
                        string smessageContent = row["mess"].ToString();
                        // This is an unboxing cast, so flow_id must be stored as a decimal. Any
                        // other column type throws outside the inner try, and the outer catch then
                        // ends the pass.
                        decimal flowI = (decimal)row["flow_id"];

                        try
                        {
                            string Error = string.Empty;
                            if (sendMessage.SendMessageByJxt(smessageContent, smss, out Error))
                            {
                                // UpdateSendFlag runs only on a true result. A false result or a
                                // throw leaves the row waiting, to be retried on the next tick.
                                DataBll.UpdateSendFlag(flowI);
                            }
                        }
                        catch (Exception ex)
                        {
                            ErrorLog.WriteErrorLog("发送【待发送短信】给运营商时报错，短信地址【" + surl + "】：" + ex.Message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【待发送短信】短信报错：" + ex.Message);
            }
        }

        /// <summary>
        /// 到设定时间时，把每日营业情况发送给决策者
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void SendMessageToDecisionMaker(object sender, ElapsedEventArgs e)
        {
            // daysum is flag/time/mobile/per-row flag. Field 0 "0" disables the summary, field 1
            // is the send time, field 2 is an extra recipient who gets the headquarters total, and
            // field 3 "1" sends to every decision-maker row.
            string messagset = MessageAutoModel.daysum;
            string[] strArraydu = messagset.Split('/');
            if (strArraydu[0] == "0") return;
            if (String.IsNullOrEmpty(messagset))
                return;
            if (strArraydu.Length == 0 || String.IsNullOrEmpty(strArraydu[0]))
                return;
            // For a time of "21:30", HH gives "21" and mm gives "30", so the summary is built only
            // on ticks that fall within that minute.
            DateTime strXX = Convert.ToDateTime(strArraydu[1].ToString().Trim());//打印时间
            string strSendTimeH = strXX.ToString("HH"); string strSendTimeMM = strXX.ToString("mm");//打印时间
            DateTime nowTime = DateTime.Now;
            // Only hour and minute are compared, so every tick that lands inside the matching
            // minute runs the block below.
            if (Convert.ToInt32(strSendTimeH) == Convert.ToInt32(nowTime.Hour) && Convert.ToInt32(strSendTimeMM) == Convert.ToInt32(nowTime.Minute))
            {
                ErrorLog.WriteOtherLog("JugleInfo", "执行时间：" + nowTime.ToString() + "\r\n");
                DataTable dtssjdmc = new DataTable();
                // ProductModel.SendType picks which decision-maker list is loaded. The delivery
                // branch further down uses the send_type system parameter instead, and the two are
                // read separately.
                if (ProductModel.SendType == "0")
                {
                    dtssjdmc = DataBll.GetNoteRmp();//获取每日决策者相关要素
                }
                else
                {
                    dtssjdmc = DataBll.GetWxrmp();//获取每日决策者相关要素
                }
                if (strArraydu[3] == "1")
                {
                    // The list is rebuilt for each decision maker and cleared at the end of each
                    // row. Each continue below happens before anything has been added, so every
                    // row starts with an empty list.
                    List<string> branch_id = new List<string>(); //此集合准备放 从database里取到的所有的branch_id
                    foreach (DataRow row in dtssjdmc.Rows)
                    {
                        DataTable dtssj = new DataTable();//一行行的取，一行行的发
                        // Column 0 holds the scope: "总部" (headquarters) sums all branches through
                        // "ALL", and "区域" (area) expands the area code in column 2 into its
                        // branches. Any other value uses the single branch id in column 3.
                        if (row[0].ToString().Equals("总部"))
                        {
                            branch_id.Add("ALL");
                        }
                        else if (row[0].ToString().Equals("区域"))
                        {
                            if (!String.IsNullOrEmpty(row[2].ToString()))
                            {
                                DataTable dt = DataBll.GetBranchByArea(row[2].ToString());
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow r in dt.Rows)
                                    {
                                        branch_id.Add(r[0].ToString());
                                    }
                                }
                                else
                                {
                                    // An area with no branches is skipped, and its decision maker
                                    // gets no message.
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
                            if (!String.IsNullOrEmpty(row[3].ToString()))
                                branch_id.Add(row[3].ToString());
                            else
                            {
                                continue;
                            }
                        }
                        // The sales query gets the collected branch ids; in every shown case it
                        // returns columns for amount, cost and gross profit in that order.
                        dtssj = DataBll.GetSaleData(branch_id);
                        string strmess = "";
                        if (dtssj == null || dtssj.Rows.Count < 1)
                        {
                            strmess = "今天没有营业。";
                        }
                        else
                        {
                            for (int i = 0; i <= dtssj.Rows.Count - 1; i++)
                            {
                                // Rows are appended without a separator. For example, one row of
                                // 1000, 600 and 400 yields "总销售金额为：1000，总销售成本为：600，总销售毛利为：400".
                                strmess = strmess + "总销售金额为：" + dtssj.Rows[i][0].ToString() + "，总销售成本为：" + dtssj.Rows[i][1].ToString() + "，总销售毛利为：" + dtssj.Rows[i][2].ToString();
                            }
                        }
                        // When send_type is "1", a WeChat record keyed by column 4 is inserted,
                        // unless IsSendWeiXin reports one already exists for this time. This keeps
                        // repeated ticks in the same minute from inserting duplicates.
                        if (SIGfunc.GetSysParm("send_type", "0") == "1")
                        {
                            if (!DataBll.IsSendWeiXin(nowTime, row[4].ToString()))
                            {
                                DataBll.InsertJugleWX(row[4].ToString(), "K", strmess, row[3].ToString());
                            }
                        }
                        else
                        {
                            try
                            {
                                string Error = string.Empty;
                                // Column 1 is the decision maker's mobile. A log row is written
                                // only when the provider returns true.
                                if (sendMessage.SendMessageByJxt(strmess, row[1].ToString(), out Error))
                                {
                                    DataBll.InsertLog(strmess, row[1].ToString(), "每日营业情况自动发送", "决策者");
                                }
                            }
                            catch (Exception ex)
                            {
                                // A thrown send is logged with the exception text under the same
                                // category, and the inherited IsStartju flag is set.
                                DataBll.InsertLog(strmess + "错误" + ex.ToString(), row[1].ToString(), "每日营业情况自动发送", "决策者");
                                IsStartju = true;
                            }
                        }
                        branch_id.Clear();
                    }
                }
                // The extra recipient in field 2 always receives the headquarters-wide total,
                // independent of the per-row list above.
                if (!String.IsNullOrEmpty(strArraydu[2].ToString()))  //决策者获取信息，多一个方法，需要通过本店id来获取，然后再通过id获取总部数据
                {
                    DataTable dtssj = new DataTable();
                    List<string> branch_id = new List<string>(); //此集合准备放 从database里取到的所有的branch_id
                    branch_id.Add("ALL");
                    dtssj = DataBll.GetSaleData(branch_id);
                    string strmess = "";
                    if (dtssj == null || dtssj.Rows.Count < 1)
                    {
                        strmess = "今天没有营业。";
                    }
                    else
                    {
                        for (int i = 0; i <= dtssj.Rows.Count - 1; i++)
                        {
                            strmess = strmess + "总销售金额为：" + dtssj.Rows[i][0].ToString() + "，总销售成本为：" + dtssj.Rows[i][1].ToString() + "，总销售毛利为：" + dtssj.Rows[i][2].ToString();
                        }
                    }
                    if (SIGfunc.GetSysParm("send_type", "0") == "1")
                    {
                        // For WeChat delivery, the configured mobile is mapped to a card id, which
                        // is then used both for the duplicate check and as the WeChat record key.
                        string cardId = SIGfunc.GetCardIDByMobile(strArraydu[2]);
                        if (!DataBll.IsSendWeiXin(nowTime, cardId))
                        {
                            DataBll.InsertJugleWX(cardId, "K", strmess);
                        }
                    }
                    else
                    {
                        // This check on field 0 always passes at this point, because "0" returned
                        // at the start and the block only runs for other values.
                        if (strArraydu[0].ToString().Equals("1"))
                        {
                            try
                            {
                                string Error = string.Empty;
                                if (sendMessage.SendMessageByJxt(strmess, strArraydu[2], out Error))
                                {
                                    DataBll.InsertLog(strmess, strArraydu[2], "每日营业情况自动发送", "决策者");
                                }
                            }
                            catch (Exception ex)
                            {
                                DataBll.InsertLog(strmess + "错误" + ex.ToString(), strArraydu[2], "每日营业情况自动发送", "决策者");
                                IsStartju = true;
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 会员积分有效期N天后到期，自动发送短信提醒
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_OverdaySend(object sender, ElapsedEventArgs e)
        {
            // Sends reminders about points that expire in N days. The work is delegated to
            // sendMgService, after the agent settings, the isSendTime gate and the vipoverdate
            // flag have all passed.
            try
            {
                if (this.MessageAgentModel == null)
                    return;
                if (!isSendTime())
                    return;
                string vip_acc_numde = MessageAutoModel.vipoverdate;
                string[] strArrayde = vip_acc_numde.Split('/');
                if (strArrayde[0].ToString().Equals("1"))
                {
                    // The care window bounds, the template from field 2, allsalehh and the userEnd
                    // suffix are passed through unchanged.
                    sendMgService.vip_OverdaySend(MessageAutoModel.caretimestart, MessageAutoModel.caretimeend, strArrayde[2], MessageAutoModel.allsalehh, MessageAgentModel.userEnd);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员积分有效期还有N天到期，自动发送短信提醒】短信报错：" + ex.ToString());
                // On failure, the error is logged with the full exception and the inherited
                // IsStart flag is set to true.
                IsStart = true;
            }
        }

        /// <summary>
        /// 会员储值有效期N天后到期，自动发送短信提醒
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_SavOverdaySend(object sender, ElapsedEventArgs e)
        {
            // Sends reminders about stored-value balances that expire in N days. It follows the
            // same gates and delegation as the points expiry handler, driven by the
            // vip_sav_overdate setting.
            try
            {
                if (this.MessageAgentModel == null)
                    return;
                if (!isSendTime())
                    return;
                string vip_acc_numde = MessageAutoModel.vip_sav_overdate;
                string[] strArrayde = vip_acc_numde.Split('/');
                if (strArrayde[0].ToString().Equals("1"))
                {
                    // Field 2 of the setting is the template, as in the points expiry handler, and
                    // the other arguments are passed through unchanged.
                    sendMgService.vip_SavOverdaySend(MessageAutoModel.caretimestart, MessageAutoModel.caretimeend, strArrayde[2], MessageAutoModel.allsalehh, MessageAgentModel.userEnd);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员储值有效期还有N天到期，自动发送短信提醒】短信报错：" + ex.ToString());
                // As in the points expiry handler, a failure is logged in full and IsStart is set
                // to true.
                IsStart = true;
            }
        }

    }
}
