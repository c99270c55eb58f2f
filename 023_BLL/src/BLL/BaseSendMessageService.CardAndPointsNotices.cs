/*
 * Sends member notices for remaining points, stored-value card payment, stored-value card top-up,
 * GetjiciSave top-ups and new card issue, each from its own public method. A caller passes an
 * on/off flag, a message template and a time window or threshold. Each method reads candidate rows
 * from bllDataOfSqlServer, fills the template per row, then branches on GlobalVar.SendType: "0"
 * sends by SMS through sendMessage.SendMessageByJxt, "1" (where a method handles it) records the
 * message without calling the gateway, and "2" chooses per member using GlobalVar.OnlySendWx and
 * IsOpenID. After a send, each method writes a message status and a send log, and most also write
 * a breakpoint record. Errors go to ErrorLog and often raise the caller's ref isStart flag, and an
 * outer catch keeps every method from throwing.
 */
using Model;
using System;
using System.Data;

namespace BLL
{
    public partial class BaseSendMessageService : IBaseSendMessageService
    {
        /// <summary>
        /// The method acts only when isOpenFlag is 1 and the current time lies strictly inside the
        /// time_start to time_end window. The logged text is the filled template alone, with
        /// nothing appended after it.
        /// </summary>
        public void VipResidualAccEqualsSendMessage(int isOpenFlag, int accNum, string sendContent, string userEnd, string time_start, string time_end, ref bool isStart)
        {
            try
            {
                if (isOpenFlag.Equals(1))
                {
                    // Both bounds are parsed on every call. A time-only string such as "08:00"
                    // becomes that time on the current date, and an unparsable string throws
                    // FormatException, which the outer catch logs before raising isStart.
                    DateTime t_start = Convert.ToDateTime(time_start), t_end = Convert.ToDateTime(time_end), t_now = DateTime.Now;
                    // Example: start 08:00, end 20:00 and now 21:00 make Compare(end, now)
                    // negative, so the method returns without querying. A now equal to either
                    // bound also returns, because both comparisons are strict.
                    if (!(DateTime.Compare(t_start, t_now) < 0 && DateTime.Compare(t_end, t_now) > 0))
                    {
                        return;
                    }

                    // Rows are fetched by accNum. A missing mobile, card_id or flow_id column
                    // throws outside the per-row try, so the outer catch ends the whole loop
                    // rather than skipping one row.
                    DataTable mesSend = bllDataOfSqlServer.GetRemainderIntegral(accNum);
                    // With an empty table the bound Count - 1 is -1, so the loop body never runs.
                    for (int i = 0; i <= mesSend.Rows.Count - 1; i++)
                    {
                        string mobile = mesSend.Rows[i]["mobile"].ToString();
                        String cardId = mesSend.Rows[i]["card_id"].ToString();
                        String flow = mesSend.Rows[i]["flow_id"].ToString();
                        #region 会员剩余积分短信发送

                        // Rows with a blank or whitespace-only mobile are skipped before any
                        // template work, so nothing is recorded for them.
                        if (mobile.Trim() == "")
                        {
                            continue;
                        }

                        // The template is filled from this member's mobile and card_id, with empty
                        // strings and 0 for the other arguments. An empty result skips the row
                        // without any record.
                        String mess_content = bllDataOfSqlServer.SetParamtes(sendContent, mobile, "", cardId, 0, "", "");
                        if (string.IsNullOrEmpty(mess_content)) continue;
                        try
                        {
                            string returnval = string.Empty;
                            int pointGlobal = 0;
                            // decimal.Parse reads text such as "125.60" using the current culture,
                            // and Convert.ToInt32 rounds it to 126. Empty or non-numeric text
                            // throws here, inside the per-row try, so the row is logged and
                            // isStart is raised before any send.
                            pointGlobal = Convert.ToInt32(decimal.Parse(mesSend.Rows[i]["RemainderIntegral"].ToString()));

                            // SendType "0" sends SMS only. "1" records the message with status "2"
                            // without calling the gateway. "2" chooses per member, and any other
                            // value leaves the row untouched.
                            switch (GlobalVar.SendType)
                            {
                                case "0":
                                    // On success three writes run in this order: a breakpoint for
                                    // t_rm_vip_info keyed by flow, message status "1" for flow,
                                    // then the send log. A failed send writes only an error log
                                    // and leaves isStart unchanged.
                                    if (sendMessage.SendMessageByJxt(mess_content, mobile, out returnval))
                                    {
                                        bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_info", flow, "发送【会员剩余积分满自动发送】短信给运营商", "1");

                                        bllDataOfSqlServer.Updatemess_t_vip_message(flow, mess_content, "1", "", "");
                                        bllDataOfSqlServer.InsertLog(mess_content.ToString(), mobile, "会员剩余积分满自动发送", mesSend.Rows[i]["vip_name"].ToString(), cardId);
                                    }
                                    else
                                    {
                                        ErrorLog.WriteOtherLog("RemainderIntegral", "发送给手机号码为" + mobile + "会员剩余积分短信失败！");
                                    }
                                    break;
                                case "1":
                                    bllDataOfSqlServer.Updatemess_t_vip_message(flow, mess_content, "2", "", "");
                                    // This path names mess_t_vip_message in the breakpoint instead
                                    // of t_rm_vip_info, and it writes the status before the
                                    // breakpoint.
                                    bllDataOfSqlServer.Putmess_t_sys_breakpoint("mess_t_vip_message", flow, "发送【会员剩余积分满自动发送】短信给运营商", "1");
                                    break;
                                case "2":
                                    // With OnlySendWx false, members with a mobile get the SMS.
                                    // With it true, members for whom IsOpenID(cardId) is true are
                                    // only recorded with status "2", and the rest fall back to
                                    // SMS.
                                    if (!GlobalVar.OnlySendWx)
                                    {
                                        if (!string.IsNullOrEmpty(mobile))
                                        {
                                            if (sendMessage.SendMessageByJxt(mess_content, mobile, out returnval))
                                            {
                                                bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_info", flow, "发送【会员剩余积分满自动发送】短信给运营商", "1");

                                                bllDataOfSqlServer.Updatemess_t_vip_message(flow, mess_content, "1", "", "");
                                                bllDataOfSqlServer.InsertLog(mess_content.ToString(), mobile, "会员剩余积分满自动发送", mesSend.Rows[i]["vip_name"].ToString(), cardId);
                                            }
                                            else
                                            {
                                                ErrorLog.WriteOtherLog("RemainderIntegral", "发送给手机号码为" + mobile + "会员剩余积分短信失败！");
                                            }
                                        }
                                        else
                                        {
                                            bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_info", flow, "发送【会员剩余积分满自动发送】短信给运营商", "1");
                                        }
                                    }
                                    else
                                    {
                                        if ((Boolean)bllDataOfSqlServer.IsOpenID(cardId))
                                        {
                                            bllDataOfSqlServer.Updatemess_t_vip_message(flow, mess_content, "2", "", "");
                                            bllDataOfSqlServer.Putmess_t_sys_breakpoint("mess_t_vip_message", flow, "发送【会员剩余积分满自动发送】短信给运营商", "1");
                                        }
                                        else
                                        {
                                            if (!string.IsNullOrEmpty(mobile))
                                            {
                                                if (sendMessage.SendMessageByJxt(mess_content, mobile, out returnval))
                                                {
                                                    bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_info", flow, "发送【会员剩余积分满自动发送】短信给运营商", "1");

                                                    bllDataOfSqlServer.Updatemess_t_vip_message(flow, mess_content, "1", "", "");
                                                    bllDataOfSqlServer.InsertLog(mess_content.ToString(), mobile, "会员剩余积分满自动发送", mesSend.Rows[i]["vip_name"].ToString(), cardId);
                                                }
                                                else
                                                {
                                                    ErrorLog.WriteOtherLog("RemainderIntegral", "发送给手机号码为" + mobile + "会员剩余积分短信失败！");
                                                }
                                            }
                                        }
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                        catch (Exception ex)
                        {
                            // In the per-row catch the error is logged and isStart is raised, and
                            // the loop continues with the next row.
                            ErrorLog.WriteErrorLog("发送【会员剩余积分满X分】短信给运营商时报错：" + ex.Message);
                            isStart = true;
                        }
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                // This catch is reached by failures outside the per-row try, such as a bad time
                // string, a failed query or a missing column. No further rows are processed in
                // this call.
                ErrorLog.WriteErrorLog("发送【会员剩余积分满X分】短信报错：" + ex.Message);
                isStart = true;
            }
        }

        /// <summary>
        /// 发送短信：【储值卡消费】
        /// </summary>
        /// <param name="isOpenFlag"></param>
        /// <param name="sendContent"></param>
        /// <param name="saveStartSendTiem"></param>
        /// <param name="saveEndSendTiem"></param>
        /// <param name="userEnd"></param>
        /// <param name="allsalehh"></param>
        /// <param name="isxiaofei"></param>
        /// <param name="score"></param>
        /// <param name="isStart"></param>
        public void StoredCardConsumeSendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, int allsalehh, string isxiaofei, double score, ref bool isStart)
        {
            try
            {
                //发送短信--------------
                //储值卡消费
                if (isOpenFlag.Equals(1))
                {
                    // The window bounds are turned into text with DateTime.ToString(), which
                    // follows the current culture's format. They are passed with allsalehh to
                    // GetCardPay.
                    System.Data.DataTable CardPay = bllDataOfSqlServer.GetCardPay(saveStartSendTiem.ToString(), saveEndSendTiem.ToString(), allsalehh);

                    //循环发送
                    for (var i = 0; i < CardPay.Rows.Count; i++)
                    {
                        string mobile1 = CardPay.Rows[i]["mobile"].ToString();
                        // cardID holds the flow_no column and cardId the card_id column. tFlowId
                        // keys the breakpoint and msFlowID keys the message status, so those two
                        // writes refer to different identifiers.
                        string cardID = CardPay.Rows[i]["flow_no"].ToString();
                        string tFlowId = CardPay.Rows[i]["flow_id"].ToString();
                        String msFlowID = CardPay.Rows[i]["msflowid"].ToString();
                        // Rows with an empty flow_no are skipped before the template is filled.
                        if (string.IsNullOrEmpty(cardID))
                        {
                            continue;
                        }
                        string cardId = CardPay.Rows[i]["card_id"].ToString();
                        string vip_name = CardPay.Rows[i]["vip_name"].ToString();
                        // The template is filled before the check below, so SetParamtes runs even
                        // for rows that the check then handles.
                        String mes = bllDataOfSqlServer.SetParamtes(sendContent, mobile1, cardID, cardId, 0, tFlowId, "");
                        // If isxiaofei is "1", score is zero or more and
                        // Isxiaofczandflow_no(cardID, score) returns false, the row is marked
                        // without sending. The flow_no update, the breakpoint and a status "2"
                        // message with fixed text are written. Example: isxiaofei "1", score 0 and
                        // a false check take this path, while score -1 never does.
                        if ((isxiaofei == "1" && !bllDataOfSqlServer.Isxiaofczandflow_no(cardID, score)) && score >= 0)
                        {
                            bllDataOfSqlServer.Eshop5UpdateSaveFlow_no(cardId, cardID, GlobalVar.SendType == "2");
                            bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_savelist", tFlowId, "储值卡付款自动发送", "1");
                            bllDataOfSqlServer.Updatemess_t_vip_message(msFlowID, "开只发送消费短信，本条不发送", "2", "2", "");
                            // This return ends the whole method, so rows after this one are not
                            // examined in this call.
                            return;
                        }
                        // An empty filled message skips the row with no record, unlike the marking
                        // path above.
                        if (string.IsNullOrEmpty(mes)) continue;
                        #region 【储值卡消费】短信发送
                        try
                        {
                            string returnstr = string.Empty;
                            // There is no case "1" here, so with SendType "1" every row falls to
                            // default and nothing is written.
                            switch (GlobalVar.SendType)
                            {
                                case "0":
                                    #region [聚信通发送]
                                    // A continue inside the switch moves on to the next row of the
                                    // for loop, so a blank mobile is never sent.
                                    if (mobile1.Trim() == "")
                                    {
                                        continue;
                                    }
                                    // On success four writes run: Eshop5UpdateSaveFlow_no for
                                    // card_id and flow_no, a breakpoint on t_rm_vip_savelist,
                                    // status "1" keyed by msFlowID, and a log with userEnd
                                    // appended. The boolean argument is false here, because
                                    // SendType is "0".
                                    if (sendMessage.SendMessageByJxt(mes, mobile1, out returnstr))
                                    {
                                        bllDataOfSqlServer.Eshop5UpdateSaveFlow_no(cardId, cardID, GlobalVar.SendType == "2");
                                        bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_savelist", tFlowId, "储值卡付款自动发送", "1");

                                        bllDataOfSqlServer.Updatemess_t_vip_message(msFlowID, mes, "1", "", "");
                                        bllDataOfSqlServer.InsertLog((mes + userEnd).ToString(), mobile1, "储值卡付款自动发送", vip_name, cardId);
                                    }
                                    else
                                    {
                                        // The gateway's returned text is logged and isStart is
                                        // raised. No status or breakpoint is written for the row.
                                        ErrorLog.WriteErrorLog("发送【储值卡消费】短信给运营商时报错：" + returnstr);
                                        isStart = true;
                                    }
                                    #endregion
                                    break;
                                case "2":
                                    #region [同时发送模式]
                                    // With OnlySendWx false, a member with an empty mobile gets
                                    // nothing written on this path. The boolean passed to
                                    // Eshop5UpdateSaveFlow_no is true in this mode.
                                    if (!GlobalVar.OnlySendWx)
                                    {
                                        if (!string.IsNullOrEmpty(mobile1))
                                        {
                                            if (sendMessage.SendMessageByJxt(mes, mobile1, out returnstr))
                                            {
                                                bllDataOfSqlServer.Eshop5UpdateSaveFlow_no(cardId, cardID, GlobalVar.SendType == "2");
                                                bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_savelist", tFlowId, "储值卡付款自动发送", "1");

                                                bllDataOfSqlServer.Updatemess_t_vip_message(msFlowID, mes, "1", "", "");
                                                bllDataOfSqlServer.InsertLog((mes + userEnd).ToString(), mobile1, "储值卡付款自动发送", vip_name, cardId);
                                            }
                                            else
                                            {
                                                ErrorLog.WriteErrorLog("发送【储值卡消费】短信给运营商时报错：" + returnstr);
                                                isStart = true;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // When IsOpenID(cardId) is true, only message status "2"
                                        // is written. No flow_no update and no breakpoint are made
                                        // on this path.
                                        if ((Boolean)bllDataOfSqlServer.IsOpenID(cardId))
                                        {
                                            bllDataOfSqlServer.Updatemess_t_vip_message(msFlowID, mes, "2", "", "");

                                        }
                                        else
                                        {
                                            if (sendMessage.SendMessageByJxt(mes, mobile1, out returnstr))
                                            {
                                                bllDataOfSqlServer.Eshop5UpdateSaveFlow_no(cardId, cardID, GlobalVar.SendType == "2");
                                                bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_savelist", tFlowId, "储值卡付款自动发送", "1");

                                                bllDataOfSqlServer.Updatemess_t_vip_message(msFlowID, mes, "1", "", "");
                                                bllDataOfSqlServer.InsertLog((mes + userEnd).ToString(), mobile1, "储值卡付款自动发送", vip_name, cardId);
                                            }
                                            else
                                            {
                                                ErrorLog.WriteErrorLog("发送【储值卡消费】短信给运营商时报错：" + returnstr);
                                                isStart = true;
                                            }
                                        }
                                    }
                                    #endregion
                                    break;
                                default:
                                    break;
                            }

                        }
                        catch (Exception ex)
                        {
                            // ex.ToString() records the stack trace as well as the message. The
                            // row is abandoned and the loop moves on.
                            ErrorLog.WriteErrorLog("发送【储值卡消费】短信给运营商时报错：" + ex.ToString());
                            isStart = true;
                            continue;
                        }
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures in the query, in reading columns or in filling the template land here
                // and stop the remaining rows.
                ErrorLog.WriteErrorLog("发送【储值卡消费】短信报错：" + ex.ToString());
                isStart = true;
            }
        }

        /// <summary>
        /// 发送短信：【储值卡充值】
        /// </summary>
        /// <param name="isOpenFlag"></param>
        /// <param name="sendContent"></param>
        /// <param name="saveStartSendTiem"></param>
        /// <param name="saveEndSendTiem"></param>
        /// <param name="userEnd"></param>
        /// <param name="allsalehh"></param>
        /// <param name="isStart"></param>
        public void StoredCardRechargeSendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, int allsalehh, ref bool isStart)
        {
            try
            {
                // The flag must be 1 and SendType must not be "1", so with SendType "1" no rows
                // are read at all.
                if (isOpenFlag.Equals(1) && GlobalVar.SendType != "1")
                {
                    // CardSave rows are indexed for mobile, card_id, flow_no, flow_id, msflowid
                    // and vip_name. The first five are read outside the per-row try.
                    System.Data.DataTable CardSave = bllDataOfSqlServer.GetCardSave(saveStartSendTiem.ToString(), saveEndSendTiem.ToString(), allsalehh);

                    //循环发送
                    for (var i = 0; i < CardSave.Rows.Count; i++)
                    {
                        string mobile2 = CardSave.Rows[i]["mobile"].ToString();
                        String cardId = CardSave.Rows[i]["card_id"].ToString();
                        string cardID = CardSave.Rows[i]["flow_no"].ToString();
                        string tFlowId = CardSave.Rows[i]["flow_id"].ToString();
                        String msFlowID = CardSave.Rows[i]["msflowid"].ToString();
                        if (string.IsNullOrEmpty(cardID))
                        {
                            continue;
                        }

                        // SetParamtes receives the flow_no, card_id and flow_id of the row, the
                        // same argument pattern as the payment notice.
                        String mess_content1 = bllDataOfSqlServer.SetParamtes(sendContent, mobile2, cardID, cardId, 0, tFlowId, "");
                        if (string.IsNullOrEmpty(mess_content1)) continue;
                        #region 【储值卡充值】短信发送
                        try
                        {
                            string returnstr = string.Empty;
                            switch (GlobalVar.SendType)
                            {
                                case "0":
                                    if (mobile2.Trim() == "")
                                    {
                                        continue;
                                    }
                                    if (sendMessage.SendMessageByJxt(mess_content1, mobile2, out returnstr))
                                    {
                                        // Eshop5UpdateStatus2 takes card_id and flow_id read again
                                        // from the row, the same values as cardId and tFlowId. The
                                        // breakpoint here passes "2" as its last argument where
                                        // the payment notice passes "1", and the status is written
                                        // before it.
                                        bllDataOfSqlServer.Eshop5UpdateStatus2(CardSave.Rows[i]["card_id"].ToString(), CardSave.Rows[i]["flow_id"].ToString(), GlobalVar.SendType == "2");
                                        bllDataOfSqlServer.Updatemess_t_vip_message(msFlowID, mess_content1, "1", "", "");
                                        bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_savelist", tFlowId, "储值卡充值", "2");
                                        bllDataOfSqlServer.InsertLog((mess_content1 + userEnd).ToString(), mobile2, "储值卡充值自动发送", CardSave.Rows[i]["vip_name"].ToString(), CardSave.Rows[i]["card_id"].ToString());

                                    }
                                    else
                                    {
                                        ErrorLog.WriteErrorLog("发送【储值卡充值】短信给运营商时报错：" + returnstr);
                                        isStart = true;
                                    }
                                    break;
                                case "1":
                                    bllDataOfSqlServer.Eshop5UpdateStatus2(CardSave.Rows[i]["card_id"].ToString(), CardSave.Rows[i]["flow_id"].ToString(), GlobalVar.SendType == "2");
                                    bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_savelist", tFlowId, "储值卡充值", "2");
                                    break;
                                case "2":
                                    // With OnlySendWx false, a member with a mobile is sent an
                                    // SMS. Without a mobile, a true IsOpenID(cardId) still records
                                    // the row with status "1" and no send.
                                    if (!GlobalVar.OnlySendWx)
                                    {
                                        if (!string.IsNullOrEmpty(mobile2))
                                        {
                                            if (sendMessage.SendMessageByJxt(mess_content1, mobile2, out returnstr))
                                            {
                                                bllDataOfSqlServer.Eshop5UpdateStatus2(CardSave.Rows[i]["card_id"].ToString(), CardSave.Rows[i]["flow_id"].ToString(), GlobalVar.SendType == "2");
                                                bllDataOfSqlServer.Updatemess_t_vip_message(msFlowID, mess_content1, "1", "", "");
                                                bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_savelist", tFlowId, "储值卡充值", "2");
                                                bllDataOfSqlServer.InsertLog((mess_content1 + userEnd).ToString(), mobile2, "储值卡充值自动发送", CardSave.Rows[i]["vip_name"].ToString(), CardSave.Rows[i]["card_id"].ToString());

                                            }
                                            else
                                            {
                                                ErrorLog.WriteErrorLog("发送【储值卡充值】短信给运营商时报错：" + returnstr);
                                                isStart = true;
                                            }
                                        }
                                        else
                                        {
                                            if ((Boolean)bllDataOfSqlServer.IsOpenID(cardId))
                                            {
                                                bllDataOfSqlServer.Eshop5UpdateStatus2(CardSave.Rows[i]["card_id"].ToString(), CardSave.Rows[i]["flow_id"].ToString(), GlobalVar.SendType == "2");
                                                bllDataOfSqlServer.Updatemess_t_vip_message(msFlowID, mess_content1, "1", "", "");
                                                bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_savelist", tFlowId, "储值卡充值", "2");

                                            }
                                        }
                                    }
                                    else
                                    {
                                        // With OnlySendWx true, a true IsOpenID records status "2"
                                        // without sending. Otherwise an SMS goes out to a
                                        // non-empty mobile.
                                        if ((Boolean)bllDataOfSqlServer.IsOpenID(cardId))
                                        {
                                            bllDataOfSqlServer.Eshop5UpdateStatus2(CardSave.Rows[i]["card_id"].ToString(), CardSave.Rows[i]["flow_id"].ToString(), GlobalVar.SendType == "2");
                                            bllDataOfSqlServer.Updatemess_t_vip_message(msFlowID, mess_content1, "2", "", "");
                                            bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_savelist", tFlowId, "储值卡充值", "2");

                                        }
                                        else
                                        {
                                            // This continue skips the row with nothing written, so
                                            // no status or breakpoint is left for it.
                                            if (string.IsNullOrEmpty(mobile2))
                                            {
                                                continue;
                                            }
                                            if (sendMessage.SendMessageByJxt(mess_content1, mobile2, out returnstr))
                                            {
                                                bllDataOfSqlServer.Eshop5UpdateStatus2(CardSave.Rows[i]["card_id"].ToString(), CardSave.Rows[i]["flow_id"].ToString(), GlobalVar.SendType == "2");
                                                bllDataOfSqlServer.Updatemess_t_vip_message(msFlowID, mess_content1, "1", "", "");
                                                bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_savelist", tFlowId, "储值卡充值", "2");
                                                bllDataOfSqlServer.InsertLog((mess_content1 + userEnd).ToString(), mobile2, "储值卡充值自动发送", CardSave.Rows[i]["vip_name"].ToString(), CardSave.Rows[i]["card_id"].ToString());

                                            }
                                            else
                                            {
                                                ErrorLog.WriteErrorLog("发送【储值卡充值】短信给运营商时报错：" + returnstr);
                                                isStart = true;
                                            }
                                        }
                                    }
                                    break;
                                default:
                                    break;
                            }

                        }
                        catch (Exception ex)
                        {
                            // The row is logged with its stack trace and isStart is raised, and
                            // the loop continues.
                            ErrorLog.WriteErrorLog("发送【储值卡充值】短信给运营商时报错：" + ex.ToString());
                            isStart = true;
                            continue;
                        }
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【储值卡充值】短信报错：" + ex.ToString());
                isStart = true;
            }
        }

        /// <summary>
        /// 发送短信：【会员消费积分充值】
        /// </summary>
        /// <param name="isOpenFlag"></param>
        /// <param name="sendContent"></param>
        /// <param name="saveStartSendTiem"></param>
        /// <param name="saveEndSendTiem"></param>
        /// <param name="userEnd"></param>
        /// <param name="allsalehh"></param>
        /// <param name="isStart"></param>
        public void VipConsumeRechargeSendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, int allsalehh, ref bool isStart)
        {
            try
            {
                if (isOpenFlag.Equals(1))
                {
                    // GetjiciSave receives the culture-formatted window and allsalehh. This method
                    // fills some placeholders itself before calling SetParamtes.
                    System.Data.DataTable jicisave = bllDataOfSqlServer.GetjiciSave(saveStartSendTiem.ToString(), saveEndSendTiem.ToString(), allsalehh);

                    //循环发送
                    for (var i = 0; i < jicisave.Rows.Count; i++)
                    {
                        string mobile2 = jicisave.Rows[i]["mobile"].ToString();
                        String cardId = jicisave.Rows[i]["card_id"].ToString();
                        string cardID = jicisave.Rows[i]["flow_no"].ToString();
                        string tFlowId = jicisave.Rows[i]["flow_id"].ToString();
                        string branchName = jicisave.Rows[i]["branch_name"].ToString();
                        string serverName = jicisave.Rows[i]["server_name"].ToString();
                        // Convert.ToDateTime throws on a DBNull or unparsable oper_date outside
                        // the per-row try, so such a row ends the loop through the outer catch.
                        // expire_date goes through SIGfunc.TryDateTime into a DateTime?, which is
                        // handled as possibly empty below.
                        DateTime operDate = Convert.ToDateTime(jicisave.Rows[i]["oper_date"]);
                        DateTime? expireDate = SIGfunc.TryDateTime(jicisave.Rows[i]["expire_date"]);
                        // The flow_no check comes after the date conversions, so a bad oper_date
                        // throws even for a row that would be skipped.
                        if (string.IsNullOrEmpty(cardID))
                        {
                            continue;
                        }
                        String mess_content1 = sendContent;

                        #region 积分充值短信发送

                        // Each string.Replace is case-sensitive and replaces every occurrence, so
                        // SetParamtes receives text that already holds these row values.
                        // #sale_date and the expiry both use the yyyy-MM-dd HH:mm:ss pattern.
                        mess_content1 = mess_content1.Replace("#sale_date", operDate.ToString("yyyy-MM-dd HH:mm:ss"));
                        mess_content1 = mess_content1.Replace("#branch_name", branchName);
                        // A null expire_date replaces the StoredExpireTime label with an empty
                        // string, not with a date.
                        mess_content1 = mess_content1.Replace(MessageLabel.StoredExpireTime.Field, expireDate.HasValue ? expireDate.Value.ToString("yyyy-MM-dd HH:mm:ss") : "");
                        mess_content1 = mess_content1.Replace(MessageLabel.StoredName.Field, serverName);
                        // The StoredSheetNo label receives cardID, which holds the flow_no value.
                        mess_content1 = mess_content1.Replace(MessageLabel.StoredSheetNo.Field, cardID);

                        // SetParamtes gets an empty flow argument here, whereas both card methods
                        // pass tFlowId.
                        String mess_content2 = bllDataOfSqlServer.SetParamtes(mess_content1, mobile2, cardID, cardId, 0, "", "");
                        if (string.IsNullOrEmpty(mess_content2)) continue;
                        try
                        {
                            string returnstr = string.Empty;
                            switch (GlobalVar.SendType)
                            {
                                case "0":
                                    if (mobile2.Trim() == "")
                                    {
                                        continue;
                                    }
                                    // On success the breakpoint on t_rm_vip_stored (last argument
                                    // "0") is written first. Then come status "1" keyed by
                                    // tFlowId, since this method reads no msflowid column, and the
                                    // log with userEnd appended.
                                    if (sendMessage.SendMessageByJxt(mess_content2, mobile2, out returnstr))
                                    {
                                        bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_stored", tFlowId, "计次充值", "0");
                                        bllDataOfSqlServer.Updatemess_t_vip_message(tFlowId, mess_content2, "1", "", "");
                                        bllDataOfSqlServer.InsertLog((mess_content2 + userEnd).ToString(), mobile2, "计次充值自动发送", jicisave.Rows[i]["vip_name"].ToString(), jicisave.Rows[i]["card_id"].ToString());

                                    }
                                    else
                                    {
                                        // A failed send here is only logged, and isStart is left
                                        // unchanged.
                                        ErrorLog.WriteErrorLog("发送【计次充值】短信给运营商时报错：" + returnstr);

                                    }
                                    break;
                                case "1":
                                    // SendType "1" writes status "2", calls Eshop5UpdateStatus3
                                    // with false, then writes the breakpoint, all without calling
                                    // the gateway.
                                    bllDataOfSqlServer.Updatemess_t_vip_message(tFlowId, mess_content2, "2", "", "");
                                    bllDataOfSqlServer.Eshop5UpdateStatus3(cardId, tFlowId, false);
                                    bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_stored", tFlowId, "计次充值", "0");
                                    break;
                                case "2":
                                    // With OnlySendWx false, an empty mobile gets nothing written.
                                    // With it true, IsOpenID chooses between the same recording
                                    // steps as case "1" and an SMS send.
                                    if (!GlobalVar.OnlySendWx)
                                    {
                                        if (!string.IsNullOrEmpty(mobile2))
                                        {
                                            if (sendMessage.SendMessageByJxt(mess_content2, mobile2, out returnstr))
                                            {
                                                bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_stored", tFlowId, "计次充值", "0");
                                                bllDataOfSqlServer.Updatemess_t_vip_message(tFlowId, mess_content2, "1", "", "");
                                                bllDataOfSqlServer.InsertLog((mess_content2 + userEnd).ToString(), mobile2, "计次充值自动发送", jicisave.Rows[i]["vip_name"].ToString(), jicisave.Rows[i]["card_id"].ToString());

                                            }
                                            else
                                            {
                                                ErrorLog.WriteErrorLog("发送【计次充值】短信给运营商时报错：" + returnstr);

                                            }
                                        }
                                    }
                                    else
                                    {
                                        if ((Boolean)bllDataOfSqlServer.IsOpenID(cardId))
                                        {
                                            bllDataOfSqlServer.Updatemess_t_vip_message(tFlowId, mess_content2, "2", "", "");
                                            bllDataOfSqlServer.Eshop5UpdateStatus3(cardId, tFlowId, false);
                                            bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_stored", tFlowId, "计次充值", "0");

                                        }
                                        else
                                        {
                                            if (string.IsNullOrEmpty(mobile2))
                                            {
                                                continue;
                                            }
                                            if (sendMessage.SendMessageByJxt(mess_content2, mobile2, out returnstr))
                                            {
                                                bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_stored", tFlowId, "计次充值", "0");
                                                bllDataOfSqlServer.Updatemess_t_vip_message(tFlowId, mess_content2, "1", "", "");
                                                bllDataOfSqlServer.InsertLog((mess_content2 + userEnd).ToString(), mobile2, "计次充值自动发送", jicisave.Rows[i]["vip_name"].ToString(), jicisave.Rows[i]["card_id"].ToString());

                                            }
                                            else
                                            {
                                                ErrorLog.WriteErrorLog("发送【计次充值】短信给运营商时报错：" + returnstr);

                                            }
                                        }
                                    }
                                    break;
                                default:
                                    break;
                            }

                        }
                        catch (Exception ex)
                        {
                            // The row is logged with its stack trace and isStart is raised before
                            // moving on.
                            ErrorLog.WriteErrorLog("发送【计次充值】短信给运营商时报错：" + ex.ToString());
                            isStart = true;
                            continue;
                        }
                        #endregion

                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【计次充值】短信报错：" + ex.ToString());
                isStart = true;
            }
        }

        /// <summary>
        /// 发送短信：【会员新发卡】
        /// </summary>
        /// <param name="isOpenFlag"></param>
        /// <param name="sendContent"></param>
        /// <param name="saveStartSendTiem"></param>
        /// <param name="saveEndSendTiem"></param>
        /// <param name="userEnd"></param>
        /// <param name="isStart"></param>
        public void VipNewHairpinSendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, ref bool isStart)
        {
            try
            {
                if (isOpenFlag.Equals(1))
                {
                    // GetVipNewCard takes no window, so the window is applied row by row in code.
                    System.Data.DataTable VipNewCard = bllDataOfSqlServer.GetVipNewCard();
                    for (var i = 0; i < VipNewCard.Rows.Count; i++)
                    {
                        // oper_date is converted outside the per-row try, so a DBNull or bad value
                        // ends the loop through the outer catch.
                        DateTime time = Convert.ToDateTime(VipNewCard.Rows[i]["oper_date"]);//会员办理时间
                        // Both bounds are inclusive. A row whose oper_date equals
                        // saveStartSendTiem or saveEndSendTiem is kept, and anything earlier or
                        // later is skipped.
                        if (time < saveStartSendTiem || time > saveEndSendTiem)
                        {
                            continue;
                        }
                        string mobile3 = VipNewCard.Rows[i]["mobile"].ToString();
                        string cardId = VipNewCard.Rows[i]["card_id"].ToString();

                        // The template is filled from mobile and card_id only, and an empty result
                        // skips the row.
                        String mess_content2 = bllDataOfSqlServer.SetParamtes(sendContent, mobile3, "", cardId, 0, "", "");
                        if (string.IsNullOrEmpty(mess_content2)) continue;
                        #region 新办会员短信发送

                        try
                        {
                            string returnstr = string.Empty;
                            switch (GlobalVar.SendType)
                            {
                                case "0":
                                    if (mobile3.Trim() == "")
                                    {
                                        continue;
                                    }
                                    // Only the message status keyed by the row's flow_id and the
                                    // log are written. This notice writes no breakpoint and no
                                    // Eshop5 update.
                                    if (sendMessage.SendMessageByJxt(mess_content2, mobile3, out returnstr))
                                    {
                                        bllDataOfSqlServer.Updatemess_t_vip_message(VipNewCard.Rows[i]["flow_id"].ToString(), mess_content2, "1", "", "");
                                        bllDataOfSqlServer.InsertLog((mess_content2 + userEnd).ToString(), mobile3, "新办会员自动发送", VipNewCard.Rows[i]["vip_name"].ToString(), VipNewCard.Rows[i]["card_id"].ToString());

                                    }
                                    else
                                    {
                                        // A failed send in mode "0" raises isStart, while the same
                                        // failure under mode "2" below only logs.
                                        ErrorLog.WriteErrorLog("发送【会员新发卡】短信给运营商时报错：" + returnstr);
                                        isStart = true;
                                    }
                                    break;
                                case "1":
                                    // SendType "1" records the row with status "2" without a send.
                                    bllDataOfSqlServer.Updatemess_t_vip_message(VipNewCard.Rows[i]["flow_id"].ToString(), mess_content2, "2", "", "");
                                    break;
                                case "2":
                                    if (!GlobalVar.OnlySendWx)
                                    {
                                        if (!string.IsNullOrEmpty(mobile3))
                                        {
                                            if (sendMessage.SendMessageByJxt(mess_content2, mobile3, out returnstr))
                                            {
                                                bllDataOfSqlServer.Updatemess_t_vip_message(VipNewCard.Rows[i]["flow_id"].ToString(), mess_content2, "1", "", "");
                                                bllDataOfSqlServer.InsertLog((mess_content2 + userEnd).ToString(), mobile3, "新办会员自动发送", VipNewCard.Rows[i]["vip_name"].ToString(), VipNewCard.Rows[i]["card_id"].ToString());

                                            }
                                            else
                                            {
                                                ErrorLog.WriteErrorLog("发送【会员新发卡】短信给运营商时报错：" + returnstr);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // When OnlySendWx is true and IsOpenID is true, the row is
                                        // recorded with status "2". Otherwise an SMS is sent, or
                                        // the row is skipped if mobile is empty.
                                        if ((Boolean)bllDataOfSqlServer.IsOpenID(cardId))
                                        {
                                            bllDataOfSqlServer.Updatemess_t_vip_message(VipNewCard.Rows[i]["flow_id"].ToString(), mess_content2, "2", "", "");

                                        }
                                        else
                                        {
                                            if (string.IsNullOrEmpty(mobile3))
                                            {
                                                continue;
                                            }
                                            if (sendMessage.SendMessageByJxt(mess_content2, mobile3, out returnstr))
                                            {
                                                bllDataOfSqlServer.Updatemess_t_vip_message(VipNewCard.Rows[i]["flow_id"].ToString(), mess_content2, "1", "", "");
                                                bllDataOfSqlServer.InsertLog((mess_content2 + userEnd).ToString(), mobile3, "新办会员自动发送", VipNewCard.Rows[i]["vip_name"].ToString(), VipNewCard.Rows[i]["card_id"].ToString());

                                            }
                                            else
                                            {
                                                ErrorLog.WriteErrorLog("发送【会员新发卡】短信给运营商时报错：" + returnstr);

                                            }
                                        }
                                    }
                                    break;
                                default:
                                    break;
                            }

                        }
                        catch (Exception ex)
                        {
                            // The row is logged with its stack trace and isStart is raised, and
                            // the next row is tried.
                            ErrorLog.WriteErrorLog("发送【会员新发卡】短信给运营商时报错：" + ex.ToString());
                            isStart = true;
                            continue;
                        }
                        #endregion

                    }
                }
            }
            catch (Exception ex)
            {
                // Failures in the query, the date conversion or template filling stop the
                // remaining rows and raise isStart.
                ErrorLog.WriteErrorLog("发送【会员新发卡】短信报错：" + ex.ToString());
                isStart = true;
            }
        }
    }
}
