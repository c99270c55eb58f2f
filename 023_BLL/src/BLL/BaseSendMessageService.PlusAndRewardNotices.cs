/*
 * Sends member reward and PLUS notices. Each method works only when isOpenFlag is 1. It reads one
 * kind of pending row through bllDataOfSqlServer and expands the template with SetParamtes plus
 * its own tokens. It then branches on Model.GlobalVar.SendType: "0" sends SMS through
 * sendMessage.SendMessageByJxt, "1" only records the row for the messaging channel, and "2" mixes
 * the two, with OnlySendWx routing members who have an OpenID to the record and the rest to SMS. A
 * successful path writes a status, record or breakpoint and, for SMS, a send log. Errors go to
 * ErrorLog and set the caller's isStart through ref.
 */
using System;
using System.Linq;
using System.ServiceProcess;
using System.Data;
using Model;
using System.Windows.Forms;
using BLL;

namespace BLL
{
    public partial class BaseSendMessageService : IBaseSendMessageService
    {
        /// <summary>
        /// 发送【会员积分奖励】  短信
        /// </summary>
        /// <param name="sendContent">短信内容</param>
        public void VipBonusPointsSendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, int allsalehh, ref bool isStart)
        {
            // IsSendSMS_Yes is always true and is never reassigned, so the check on it in the
            // OnlySendWx branch always passes. Setting it to false would skip every row in that
            // branch without writing any status.
            bool IsSendSMS_Yes = true;//是否发短信 true：发短信；false：不发短信
            // The whole loop sits in this one try, so an exception on any row, such as a DBNull
            // ope_date or a non-numeric acc_num, stops the rest of the batch and sets isStart.
            try
            {
                // Like the other senders below, this method returns without work unless
                // isOpenFlag is 1.
                if (!isOpenFlag.Equals(1))
                {
                    // The early return happens before any query, so a switched-off notice leaves
                    // isStart untouched.
                    return;
                }
                // The start and end times go to the query as culture-dependent strings from
                // DateTime.ToString(). The query side has to parse them in the same culture the
                // service runs under.
                DataTable dt_mess = bllDataOfSqlServer.GetVipBonusPoints(saveStartSendTiem.ToString(), saveEndSendTiem.ToString(), allsalehh);
                // A null dt_mess would throw on Rows and land in the catch below, ending the pass
                // with isStart set.
                for (int i = 0; i < dt_mess.Rows.Count; i++)
                {
                    System.Data.DataRow rdtr = dt_mess.Rows[i];
                    string mobile = rdtr["mobile"].ToString();
                    string card_no = rdtr["card_no"].ToString();
                    string card_id = rdtr["card_id"].ToString();
                    // Convert.ToDateTime throws on a DBNull ope_date, and because this method has
                    // no row-level try, that ends the whole batch.
                    DateTime ope_date = Convert.ToDateTime(rdtr["ope_date"]);
                    string branch_no = rdtr["branch_no"].ToString();
                    string flow_id = rdtr["flow_id"].ToString();
                    string sendcontent = string.Empty;
                    // The duplicate check runs before any content is built. A flow_id/card_id pair
                    // that is already recorded is skipped on every later pass.
                    if (bllDataOfSqlServer.IsSendVipBonusPoints(flow_id, card_id))//验证短信是否已经发送了
                    {
                        continue;
                    }
                    // SetParamtes fills the shared placeholders first. #point_send is replaced
                    // after it, so SetParamtes never sees that token.
                    sendcontent = bllDataOfSqlServer.SetParamtes(sendContent, mobile, string.Empty, card_id, 0, flow_id, "");
                    // DataRow indexers return DBNull rather than null for a missing value, so this
                    // null test never matches. A DBNull acc_num becomes an empty string through
                    // ToString().
                    string acc_num = rdtr["acc_num"] == null ? string.Empty : rdtr["acc_num"].ToString(); //赠送积分
                    if (sendcontent.Contains("#point_send"))
                    {
                        // Example: acc_num "12.5" becomes "12.50", formatted with the current
                        // culture's group and decimal separators. An empty acc_num removes the
                        // token and leaves nothing in its place.
                        if (!string.IsNullOrEmpty(acc_num))
                            sendcontent = sendcontent.Replace("#point_send", Convert.ToDouble(acc_num).ToString("N2"));
                        else
                            sendcontent = sendcontent.Replace("#point_send", "");
                    }

                    // A row whose template expands to nothing is skipped with no status written,
                    // so it is returned again on the next pass.
                    if (string.IsNullOrEmpty(sendcontent))//验证内容是否为空
                    {
                        continue;
                    }
                    // A SendType other than "0", "1" or "2" matches no branch below, so the row is
                    // built but nothing is sent or written.
                    string retMsg = string.Empty;
                    // SendType "0" means SMS only. The breakpoint and log are written only after
                    // the gateway accepts the message.
                    if (Model.GlobalVar.SendType == "0")
                    {
                        //选择发短信
                        if (string.IsNullOrEmpty(mobile))
                        {
                            // A member with no mobile is skipped in SMS-only mode and nothing is
                            // recorded. The row stays pending.
                            continue;
                        }
                        // retMsg is filled through out and is used only in the error log when the
                        // gateway rejects the message.
                        if (sendMessage.SendMessageByJxt(sendcontent, mobile, out retMsg))
                        {
                            // An empty acc_num is recorded as 0 here and below, so the row is
                            // still marked as sent.
                            bllDataOfSqlServer.InsertVipBonusPoints(card_id, string.IsNullOrEmpty(acc_num) ? 0m : Convert.ToDecimal(acc_num), branch_no, ope_date, flow_id, "2", sendcontent);//生成【自动】会员积分奖励信息
                            // The bonus breakpoint names t_rm_vip_acclist with a last argument of
                            // "1", while the PLUS purchase and package senders pass "0" for their
                            // tables.
                            bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_acclist", flow_id, "会员积分奖励", "1");
                            // userEnd is appended only to the logged text and never to what the
                            // member receives. vip_name is read only here, so a row without that
                            // column fails only after a successful send and its records.
                            bllDataOfSqlServer.InsertLog((sendcontent + userEnd).ToString(), mobile, "会员积分奖励自动发送", rdtr["vip_name"].ToString(), card_id);//记录发送（短信/微信）日记	
                        }
                        else
                        {
                            // A failed send writes no bonus record, so the IsSendVipBonusPoints
                            // check passes next time and the row is retried.
                            ErrorLog.WriteErrorLog("发送【会员积分奖励】短信给运营商时报错：" + retMsg);
                        }
                    }
                    else if (Model.GlobalVar.SendType == "1")
                    {
                        // SendType "1" is messaging-app only. The record is written with status
                        // "0" and no SMS call and no send log, and the source is marked done at
                        // once.
                        bllDataOfSqlServer.InsertVipBonusPoints(card_id, string.IsNullOrEmpty(acc_num) ? 0m : Convert.ToDecimal(acc_num), branch_no, ope_date, flow_id, "0", sendcontent);//生成【自动】会员积分奖励信息
                        bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_acclist", flow_id, "会员积分奖励", "1");
                        continue;
                    }
                    else if (Model.GlobalVar.SendType == "2")
                    {
                        // In combined mode without OnlySendWx, SMS comes first. A member with no
                        // mobile still gets a status "0" record so the messaging channel can pick
                        // the row up.
                        if (!Model.GlobalVar.OnlySendWx)
                        {
                            //发送(短信+微信),短信为主
                            if (string.IsNullOrEmpty(mobile))
                            {
                                // This no-mobile path writes the same status "0" record as a
                                // successful SMS in this mode. The stored status alone therefore
                                // cannot show whether an SMS went out, and only the InsertLog call
                                // marks that.
                                bllDataOfSqlServer.InsertVipBonusPoints(card_id, string.IsNullOrEmpty(acc_num) ? 0m : Convert.ToDecimal(acc_num), branch_no, ope_date, flow_id, "0", sendcontent);//生成【自动】会员积分奖励信息
                                bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_acclist", flow_id, "会员积分奖励", "1");
                                continue;
                            }
                            if (sendMessage.SendMessageByJxt(sendcontent, mobile, out retMsg))
                            {
                                // Combined mode records status "0" after a successful SMS, while
                                // the SMS-only branch and the OpenID fallback record "2".
                                bllDataOfSqlServer.InsertVipBonusPoints(card_id, string.IsNullOrEmpty(acc_num) ? 0m : Convert.ToDecimal(acc_num), branch_no, ope_date, flow_id, "0", sendcontent);//生成【自动】会员积分奖励信息
                                bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_acclist", flow_id, "会员积分奖励", "1");
                                bllDataOfSqlServer.InsertLog((sendcontent + userEnd).ToString(), mobile, "会员积分奖励自动发送", rdtr["vip_name"].ToString(), card_id);//记录发送（短信/微信）日记	
                            }
                            else
                            {
                                // Unlike some methods below, a gateway rejection here does not set
                                // isStart. Only the outer catch does.
                                ErrorLog.WriteErrorLog("发送【会员积分奖励】短信给运营商时报错：" + retMsg);
                            }
                        }
                        else
                        {
                            if (IsSendSMS_Yes)//是否发短信 true：发短信；false：不发短信
                            {
                                // A member with an OpenID is routed to the messaging channel, and
                                // only members without one fall back to SMS.
                                if (bllDataOfSqlServer.IsOpenID(card_id))//判断会员是否有OpenID（没有认证或绑定）
                                {
                                    // A member with an OpenID gets the status "0" record without
                                    // any SMS, even when mobile is empty.
                                    bllDataOfSqlServer.InsertVipBonusPoints(card_id, string.IsNullOrEmpty(acc_num) ? 0m : Convert.ToDecimal(acc_num), branch_no, ope_date, flow_id, "0", sendcontent);//生成【自动】会员积分奖励信息
                                    bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_acclist", flow_id, "会员积分奖励", "1");
                                }
                                else
                                {//使用短信发送
                                    // Without an OpenID and without a mobile, nothing at all is
                                    // written for this row.
                                    if (string.IsNullOrEmpty(mobile))
                                    {
                                        continue;
                                    }
                                    if (sendMessage.SendMessageByJxt(sendcontent, mobile, out retMsg))
                                    {
                                        // The SMS fallback records status "2", the same code the
                                        // SMS-only branch uses.
                                        bllDataOfSqlServer.InsertVipBonusPoints(card_id, string.IsNullOrEmpty(acc_num) ? 0m : Convert.ToDecimal(acc_num), branch_no, ope_date, flow_id, "2", sendcontent);//生成【自动】会员积分奖励信息
                                        bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_acclist", flow_id, "会员积分奖励", "1");
                                        bllDataOfSqlServer.InsertLog((sendcontent + userEnd).ToString(), mobile, "会员积分奖励自动发送", rdtr["vip_name"].ToString(), card_id);//记录发送（短信/微信）日记	
                                    }
                                    else
                                    {
                                        ErrorLog.WriteErrorLog("发送【会员积分奖励】短信给运营商时报错：" + retMsg);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only ex.Message is logged here, while the other methods log ex.ToString(), which
                // includes the stack trace.
                ErrorLog.WriteErrorLog("发送【会员积分奖励】短信给运营商时报错：" + ex.Message.ToString());
                // isStart is set only on failure and is never cleared here. The caller decides
                // what to do with the flag.
                isStart = true;
            }
        }

        /// <summary>
        /// 发送【PLUS会员购买】  短信
        /// </summary>
        /// <param name="sendContent">短信内容</param>
        public void PlusVipBuySendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, int allsalehh, ref bool isStart)
        {
            bool IsSendSMS_Yes = true;//是否发短信 true：发短信；false：不发短信
            try
            {
                // Nothing is read or sent unless isOpenFlag is exactly 1.
                if (isOpenFlag.Equals(1))
                {
                    // Unlike the bonus sender, no per-row already-sent check comes before building
                    // the text. The status, message and breakpoint writes below are the only marks
                    // this method leaves on a row.
                    DataTable dt_mess = bllDataOfSqlServer.GetPlusVipBuy(saveStartSendTiem.ToString(), saveEndSendTiem.ToString(), allsalehh);
                    for (int i = 0; i < dt_mess.Rows.Count; i++)
                    {
                        // mess holds the mobile number, not the message. The expanded text is kept
                        // in mess_t.
                        string mess = dt_mess.Rows[i]["mobile"].ToString();
                        string card_id = dt_mess.Rows[i]["card_id"].ToString();
                        string flow_no = dt_mess.Rows[i]["flow_no"].ToString();
                        // DBNull columns become empty strings through ToString, so none of these
                        // four values is ever null.
                        string flow_id = dt_mess.Rows[i]["flow_id"].ToString();
                        // Rows without a flow number are skipped before template expansion, and no
                        // status is written for them.
                        if (string.IsNullOrEmpty(flow_no))//验证流水号
                        {
                            continue;
                        }
                        // Both flow_no and flow_id are passed here, unlike the package and rebate
                        // senders, which pass an empty flow_id.
                        string mess_t = bllDataOfSqlServer.SetParamtes(sendContent, mess, flow_no, card_id, 0, flow_id, "");
                        if (string.IsNullOrEmpty(mess_t))//验证内容是否为空
                        {
                            continue;
                        }
                        // This inner try keeps a failure on one row from stopping the loop. The
                        // row is logged and the next one is processed.
                        try
                        {
                            // The inner try holds only the send and the writes. Failures in the
                            // template expansion above still reach the outer catch and end the
                            // batch.
                            string retMsg = string.Empty;
                            if (Model.GlobalVar.SendType == "0")
                            {
                                if (mess.Trim() == "")//验证是否为空
                                {
                                    continue;
                                }
                                // In this method a gateway rejection is only logged and does not
                                // set isStart. Only an exception in the row does.
                                if (sendMessage.SendMessageByJxt(mess_t, mess, out retMsg))
                                {
                                    // SendType is "0" here, so the comparison is always false. The
                                    // false value is what this call receives on this path.
                                    bllDataOfSqlServer.CalteNoUpdatePlusFlowStatus(card_id, flow_id, Model.GlobalVar.SendType == "2");//修改短信发送状态
                                    // The date written is today's local date as "yyyy-MM-dd", not
                                    // a date from the row. The SMS-only path passes "U" and status
                                    // "2".
                                    bllDataOfSqlServer.Eshop5InserNewPlus(card_id, DateTime.Now.ToString("yyyy-MM-dd"), "U", "2", mess_t);//生成消息表
                                    // PLUS purchase breakpoints use table t_rm_vip_plusflow with a
                                    // last argument of "0".
                                    bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_plusflow", flow_id, "购买plus会员", "0");
                                    // vip_name is read after the status, message and breakpoint
                                    // writes. A row missing that column throws into the row catch
                                    // with those writes already done.
                                    bllDataOfSqlServer.InsertLog((mess_t + userEnd).ToString(), mess, "PLUS会员购买自动发送", dt_mess.Rows[i]["vip_name"].ToString(), card_id);//记录发送（短信/微信）日记	
                                }
                                else
                                {
                                    ErrorLog.WriteErrorLog("发送【PLUS会员购买】短信给运营商时报错：" + retMsg);
                                }
                            }
                            else if (Model.GlobalVar.SendType == "1")
                            {
                                // SendType is "1" here, so the flag passed in is always true.
                                bllDataOfSqlServer.CalteNoUpdatePlusFlowStatus(card_id, flow_id, Model.GlobalVar.SendType == "1");//修改短信发送状态
                                // Messaging-only mode writes the breakpoint before the message
                                // row, while the SMS paths write the message row first.
                                bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_plusflow", flow_id, "购买plus会员", "0");
                                // InsertPlusVipBuyWx takes no status code, unlike
                                // Eshop5InserNewPlus, which gets "2" or "0" depending on the path.
                                bllDataOfSqlServer.InsertPlusVipBuyWx(card_id, DateTime.Now.ToString("yyyy-MM-dd"), "U", mess_t);//生成消息表
                            }
                            else if (Model.GlobalVar.SendType == "2")
                            {
                                if (!Model.GlobalVar.OnlySendWx)
                                {
                                    //发送(短信+微信),短信为主
                                    if (string.IsNullOrEmpty(mess))//验证是否为空
                                    {
                                        // SendType is "2" here, so comparing with "1" always
                                        // passes false. The sent-status branch below passes true
                                        // instead.
                                        bllDataOfSqlServer.CalteNoUpdatePlusFlowStatus(card_id, flow_id, Model.GlobalVar.SendType == "1");//修改短信发送状态
                                        // With no mobile, combined mode does the same three writes
                                        // as messaging-only mode and skips the SMS entirely.
                                        bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_plusflow", flow_id, "购买plus会员", "0");
                                        bllDataOfSqlServer.InsertPlusVipBuyWx(card_id, DateTime.Now.ToString("yyyy-MM-dd"), "U", mess_t);//生成消息表
                                        continue;
                                    }
                                    if (sendMessage.SendMessageByJxt(mess_t, mess, out retMsg))
                                    {
                                        // The flag passed in is true here because SendType is "2".
                                        bllDataOfSqlServer.CalteNoUpdatePlusFlowStatus(card_id, flow_id, Model.GlobalVar.SendType == "2");//修改短信发送状态
                                        // After a successful SMS, combined mode passes status "0"
                                        // to Eshop5InserNewPlus, where SMS-only mode passes "2".
                                        bllDataOfSqlServer.Eshop5InserNewPlus(card_id, DateTime.Now.ToString("yyyy-MM-dd"), "U", "0", mess_t);//生成消息表
                                        bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_plusflow", flow_id, "购买plus会员", "0");
                                        bllDataOfSqlServer.InsertLog((mess_t + userEnd).ToString(), mess, "PLUS会员购买自动发送", dt_mess.Rows[i]["vip_name"].ToString(), card_id);//记录发送（短信/微信）日记	
                                    }
                                    else
                                    {
                                        // On a rejected SMS no status, message row or breakpoint
                                        // is written for the row.
                                        ErrorLog.WriteErrorLog("发送【PLUS会员购买】短信给运营商时报错：" + retMsg);
                                    }
                                }
                                else
                                {
                                    if (IsSendSMS_Yes)//是否发短信 true：发短信；false：不发短信
                                    {
                                        // A member with an OpenID is recorded for the messaging
                                        // channel even when mess is empty, because the mobile
                                        // check comes only in the else branch.
                                        if (bllDataOfSqlServer.IsOpenID(card_id))//判断会员是否有OpenID（没有认证或绑定）
                                        {
                                            // The flag passed in is false because SendType is "2"
                                            // on this path.
                                            bllDataOfSqlServer.CalteNoUpdatePlusFlowStatus(card_id, flow_id, Model.GlobalVar.SendType == "1");//修改短信发送状态
                                            bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_plusflow", flow_id, "购买plus会员", "0");
                                            bllDataOfSqlServer.InsertPlusVipBuyWx(card_id, DateTime.Now.ToString("yyyy-MM-dd"), "U", mess_t);//生成消息表
                                        }
                                        else
                                        {//使用短信发送
                                            // Without an OpenID and without a mobile, nothing is
                                            // written for the row.
                                            if (string.IsNullOrEmpty(mess))//验证是否为空
                                            {
                                                continue;
                                            }
                                            if (sendMessage.SendMessageByJxt(mess_t, mess, out retMsg))
                                            {
                                                // SendType is "2" on this path, so true is passed,
                                                // the same as in the combined-mode SMS branch.
                                                bllDataOfSqlServer.CalteNoUpdatePlusFlowStatus(card_id, flow_id, Model.GlobalVar.SendType == "2");//修改短信发送状态
                                                // The SMS fallback passes status "2", matching the
                                                // SMS-only branch rather than the combined one.
                                                bllDataOfSqlServer.Eshop5InserNewPlus(card_id, DateTime.Now.ToString("yyyy-MM-dd"), "U", "2", mess_t);//生成消息表
                                                bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_plusflow", flow_id, "购买plus会员", "0");
                                                bllDataOfSqlServer.InsertLog((mess_t + userEnd).ToString(), mess, "PLUS会员购买自动发送", dt_mess.Rows[i]["vip_name"].ToString(), card_id);//记录发送（短信/微信）日记	
                                            }
                                            else
                                            {
                                                ErrorLog.WriteErrorLog("发送【PLUS会员购买】短信给运营商时报错：" + retMsg);
                                            }
                                        }
                                    }
                                }
                            }

                        }
                        catch (Exception ex)
                        {
                            // The row catch logs the full exception and moves on to the next row,
                            // though isStart is still set.
                            ErrorLog.WriteErrorLog("发送【PLUS会员购买】短信给运营商时报错：" + ex.ToString());
                            isStart = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // This outer catch covers failures outside the row try, such as the query, the row
                // reads and template expansion.
                ErrorLog.WriteErrorLog("发送【PLUS会员购买】短信报错：" + ex.ToString());
                isStart = true;
            }
        }

        /// <summary>
        /// 发送【PLUS会员到期前7天】  短信
        /// </summary>
        /// <param name="sendContent">短信内容</param>
        public void PlusVipFrontDaySendMessage(int isOpenFlag, int day, string time_Start, string time_end, string sendContent, string userEnd, ref bool isStart)
        {
            bool IsSendSMS_Yes = true;//是否发短信 true：发短信；false：不发短信
            try
            {
                if (isOpenFlag.Equals(1))
                {
                    // A time-only string such as "08:00" parses to today's date at that time, so
                    // the window is checked against today. An unparsable string throws into the
                    // outer catch and sets isStart.
                    DateTime StartTime = Convert.ToDateTime(time_Start);//执行开始时间段
                    DateTime EndTime = Convert.ToDateTime(time_end);//执行结束时间段
                    // The current time is read once, so the window check is made once for the
                    // whole batch.
                    DateTime dt = System.DateTime.Now;//当前系统时间
                    // Rows are read only while the current time is strictly between the configured
                    // start and end. A window that covers midnight, with start later than end,
                    // never matches.
                    if (DateTime.Compare(StartTime, dt) < 0 && DateTime.Compare(EndTime, dt) > 0)
                    {
                        // The queued PLUS expiry notices (type S) are read, with no saved time range.
                        // Only the flow status update keeps a row from being picked again.
                        DataTable dt_mess = bllDataOfSqlServer.GetPlusVipFrontDayPending();
                        // The loop bound Count - 1 with <= visits the same rows as < Count, and an
                        // empty table runs no iterations.
                        for (int i = 0; i <= dt_mess.Rows.Count - 1; i++)
                        {
                            string mobile = dt_mess.Rows[i]["mobile"].ToString();
                            string card_id = dt_mess.Rows[i]["card_id"].ToString();
                            string flow_id = dt_mess.Rows[i]["flow_id"].ToString();
                            // Blank mobiles are skipped before any channel is chosen, even in
                            // messaging-only mode. Those rows stay pending.
                            if (mobile.Trim() == "")
                            {
                                continue;
                            }
                            // An empty flow_id is passed here, unlike the other senders, so
                            // flow-based placeholders are not filled for this message.
                            string param = bllDataOfSqlServer.SetParamtes(sendContent, mobile, "", card_id, 0, "", "");
                            if (string.IsNullOrEmpty(param))//验证内容是否为空
                            {
                                continue;
                            }
                            // This row-level try starts after the text is built. A failure in
                            // SetParamtes therefore ends the batch through the outer catch.
                            try
                            {
                                string retMsg2 = string.Empty;
                                if (Model.GlobalVar.SendType == "0")
                                {
                                    // No mobile check is needed in this branch because blank
                                    // mobiles were already dropped before the channel choice.
                                    if (sendMessage.SendMessageByJxt(param, mobile, out retMsg2))
                                    {
                                        // Status "1" marks SMS and "2" marks the messaging
                                        // channel, as the existing comments say. The same codes
                                        // are used in the methods below.
                                        bllDataOfSqlServer.UpdateMess_t_vip_message(flow_id, "1", param);//发送状态改为短信
                                        // UpdateMess_t_vip_message takes the status before the
                                        // text. Updatemess_t_vip_message, used in the later
                                        // senders, has a name that differs only in case and takes
                                        // the text first.
                                        bllDataOfSqlServer.InsertLog((param + userEnd).ToString(), mobile, "PLUS会员到期前自动发送", dt_mess.Rows[i]["vip_name"].ToString(), card_id);//记录发送（短信/微信）日记	
                                    }
                                    else
                                    {
                                        // Here a gateway rejection sets isStart in every SMS path,
                                        // unlike the bonus and PLUS purchase senders.
                                        ErrorLog.WriteErrorLog("发送【PLUS会员到期前X天】短信给运营商时报错：" + retMsg2);
                                        // In this method a gateway rejection also sets isStart,
                                        // not only an exception.
                                        isStart = true;
                                    }
                                }
                                else if (Model.GlobalVar.SendType == "1")
                                {
                                    // Messaging-only mode writes status "2" with the text and no
                                    // send log, for every member, without an OpenID check.
                                    bllDataOfSqlServer.UpdateMess_t_vip_message(flow_id, "2", param);//发送状态改为微信
                                }
                                else if (Model.GlobalVar.SendType == "2")
                                {
                                    if (!Model.GlobalVar.OnlySendWx)
                                    {
                                        //发送(短信+微信),短信为主
                                        if (string.IsNullOrEmpty(mobile))
                                        {
                                            continue;
                                        }
                                        if (sendMessage.SendMessageByJxt(param, mobile, out retMsg2))
                                        {
                                            // A successful SMS in combined mode writes the same
                                            // status "1" as SMS-only mode.
                                            bllDataOfSqlServer.UpdateMess_t_vip_message(flow_id, "1", param);//发送状态改为短信
                                            bllDataOfSqlServer.InsertLog((param + userEnd).ToString(), mobile, "PLUS会员到期前自动发送", dt_mess.Rows[i]["vip_name"].ToString(), card_id);//记录发送（短信/微信）日记	
                                        }
                                        else
                                        {
                                            ErrorLog.WriteErrorLog("发送【PLUS会员到期前X天】短信给运营商时报错：" + retMsg2);
                                            isStart = true;
                                        }
                                    }
                                    else
                                    {
                                        if (IsSendSMS_Yes)//是否发短信 true：发短信；false：不发短信
                                        {
                                            if (bllDataOfSqlServer.IsOpenID(card_id))//判断会员是否有OpenID（没有认证或绑定）
                                            {
                                                // A member with an OpenID gets status "2" and no
                                                // SMS.
                                                bllDataOfSqlServer.UpdateMess_t_vip_message(flow_id, "2", param);//发送状态改为微信
                                            }
                                            else
                                            {//使用短信发送
                                                if (string.IsNullOrEmpty(mobile))
                                                {
                                                    continue;
                                                }
                                                if (sendMessage.SendMessageByJxt(param, mobile, out retMsg2))
                                                {
                                                    // The SMS fallback also writes status "1", so all
                                                    // SMS paths in this method share one code.
                                                    bllDataOfSqlServer.UpdateMess_t_vip_message(flow_id, "1", param);//发送状态改为短信
                                                    bllDataOfSqlServer.InsertLog((param + userEnd).ToString(), mobile, "PLUS会员到期前自动发送", dt_mess.Rows[i]["vip_name"].ToString(), card_id);//记录发送（短信/微信）日记	
                                                }
                                                else
                                                {
                                                    ErrorLog.WriteErrorLog("发送【PLUS会员到期前X天】短信给运营商时报错：" + retMsg2);
                                                    isStart = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // An exception in one row is logged and the loop continues with
                                // the next row.
                                ErrorLog.WriteErrorLog("发送【PLUS会员到期前X天】短信给运营商时报错：" + ex.ToString());
                                isStart = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The outer catch also catches a bad time_Start or time_end string.
                ErrorLog.WriteErrorLog("发送【PLUS会员到期前X天】短信报错：" + ex.ToString());
                isStart = true;
            }
        }

        /// <summary>
        /// 发送【计次套餐充值】  短信
        /// </summary>
        /// <param name="sendContent">短信内容</param>
        public void VipJiciPackageRechargeSendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, int allsalehh, ref bool isStart)
        {
            bool IsSendSMS_Yes = true;//是否发短信 true：发短信；false：不发短信
            try
            {
                if (isOpenFlag.Equals(1))
                {
                    // The package query gets the saved time range as culture-dependent strings
                    // plus allsalehh, like the bonus query.
                    DataTable dt_mess = bllDataOfSqlServer.GetJiciPackageSave(saveStartSendTiem.ToString(), saveEndSendTiem.ToString(), allsalehh);
                    for (int i = 0; i <= dt_mess.Rows.Count - 1; i++)
                    {
                        string mess = dt_mess.Rows[i]["mobile"].ToString();
                        string card_id = dt_mess.Rows[i]["card_id"].ToString();
                        string flow_no = dt_mess.Rows[i]["flow_no"].ToString();
                        string flow_id = dt_mess.Rows[i]["flow_id"].ToString();
                        // If the column holds a date, ToString gives the current culture's date
                        // and time text, and that text goes into #stored_expire_time unchanged.
                        string default_valid_date = dt_mess.Rows[i]["default_valid_date"].ToString();
                        // stored_name is filled from the server_name column and is what replaces
                        // #stored_name.
                        string stored_name = dt_mess.Rows[i]["server_name"].ToString();
                        // Convert.ToDateTime throws on a DBNull oper_date. The outer catch then
                        // ends the batch.
                        DateTime oper_date = Convert.ToDateTime(dt_mess.Rows[i]["oper_date"]);
                        // The flow_no check comes after the oper_date conversion, so a row with an
                        // empty flow_no but a DBNull oper_date still throws and ends the batch.
                        if (string.IsNullOrEmpty(flow_no))
                        {
                            continue;
                        }
                        // flow_no is passed but flow_id is not, so only flow-number placeholders
                        // are filled.
                        string mess_t = bllDataOfSqlServer.SetParamtes(sendContent, mess, flow_no, card_id, 0, "", "");
                        // The package name and expiry date replace their tokens as raw column
                        // text, with no formatting.
                        if (mess_t.Contains("#stored_name"))
                        {
                            mess_t = mess_t.Replace("#stored_name", stored_name);
                        }
                        if (mess_t.Contains("#stored_expire_time"))
                        {
                            mess_t = mess_t.Replace("#stored_expire_time", default_valid_date);
                        }
                        if (string.IsNullOrEmpty(mess_t))//验证内容是否为空
                        {
                            continue;
                        }
                        // The grant check runs after content is built, so rows without a matching
                        // grant are skipped even when the message text is valid.
                        if (!bllDataOfSqlServer.GetJiciPackageGrantFromMess(card_id, flow_no, oper_date))
                        {
                            continue;
                        }
                        try
                        {
                            string retMsg = string.Empty;
                            // In this method a gateway rejection is only logged and never sets
                            // isStart.
                            if (Model.GlobalVar.SendType == "0")
                            {
                                if (mess.Trim() == "")//验证是否为空
                                {
                                    continue;
                                }
                                if (sendMessage.SendMessageByJxt(mess_t, mess, out retMsg))
                                {
                                    // In SMS-only mode the breakpoint is written before the status
                                    // update. An exception in UpdateStatus1 leaves the row marked
                                    // in the breakpoint table but not updated.
                                    bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_stored_package", flow_id, "计次套餐充值", "0");
                                    // UpdateStatus1 gets card, flow id and the sent text. It is
                                    // used only in the SMS-only branch, while the other branches
                                    // update the vip message status instead.
                                    bllDataOfSqlServer.UpdateStatus1(card_id, flow_id, mess_t);//修改状态
                                    // card_id is read again from the row instead of the local
                                    // variable and gives the same value.
                                    bllDataOfSqlServer.InsertLog((mess_t + userEnd).ToString(), mess, "计次套餐充值自动发送", dt_mess.Rows[i]["vip_name"].ToString(), dt_mess.Rows[i]["card_id"].ToString());//记录发送（短信/微信）日记	
                                }
                                else
                                {
                                    ErrorLog.WriteErrorLog("发送【计次套餐充值】短信给运营商时报错：" + retMsg);
                                }
                            }
                            else if (Model.GlobalVar.SendType == "1")
                            {
                                // Updatemess_t_vip_message takes the text before the status code
                                // "2". The two trailing arguments are always empty in this file.
                                bllDataOfSqlServer.Updatemess_t_vip_message(flow_id, mess_t, "2", "", "");//发送状态改为微信
                                // Package breakpoints use table t_rm_vip_stored_package with a
                                // last argument of "0".
                                bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_stored_package", flow_id, "计次套餐充值", "0");
                            }
                            else if (Model.GlobalVar.SendType == "2")
                            {
                                if (!Model.GlobalVar.OnlySendWx)
                                {
                                    //发送(短信+微信),短信为主
                                    if (!string.IsNullOrEmpty(mess))//验证是否为空
                                    {
                                        // A successful SMS in combined mode writes status "1". A
                                        // member without a mobile gets no status at all, only the
                                        // breakpoint below.
                                        if (sendMessage.SendMessageByJxt(mess_t, mess, out retMsg))
                                        {
                                            bllDataOfSqlServer.Updatemess_t_vip_message(flow_id, mess_t, "1", "", "");//发送状态改为短信
                                            bllDataOfSqlServer.InsertLog((mess_t + userEnd).ToString(), mess, "计次套餐充值自动发送", dt_mess.Rows[i]["vip_name"].ToString(), dt_mess.Rows[i]["card_id"].ToString());//记录发送（短信/微信）日记	
                                        }
                                        else
                                        {
                                            ErrorLog.WriteErrorLog("发送【计次套餐充值】短信给运营商时报错：" + retMsg);
                                        }
                                    }
                                    // In combined mode the breakpoint is written whether or not a
                                    // mobile exists and whether or not the send succeeded. A
                                    // failed SMS here is therefore not picked up again through the
                                    // breakpoint.
                                    bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_stored_package", flow_id, "计次套餐充值", "0");
                                }
                                else
                                {
                                    // The OnlySendWx branch writes the breakpoint only on the
                                    // OpenID path or after a successful SMS, unlike the combined
                                    // branch above.
                                    if (IsSendSMS_Yes)//是否发短信 true：发短信；false：不发短信
                                    {
                                        if (bllDataOfSqlServer.IsOpenID(card_id))//判断会员是否有OpenID（没有认证或绑定）
                                        {
                                            // The OpenID path writes status "2" and then the
                                            // breakpoint, with no SMS and no log.
                                            bllDataOfSqlServer.Updatemess_t_vip_message(flow_id, mess_t, "2", "", "");//发送状态改为微信
                                            bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_stored_package", flow_id, "计次套餐充值", "0");
                                        }
                                        else
                                        {//使用短信发送
                                            if (string.IsNullOrEmpty(mess))//验证是否为空
                                            {
                                                // Without an OpenID or a mobile, neither status nor
                                                // breakpoint is written here, unlike combined mode.
                                                continue;
                                            }
                                            if (sendMessage.SendMessageByJxt(mess_t, mess, out retMsg))
                                            {
                                                // The fallback writes the breakpoint before the
                                                // status, in the same order as the SMS-only branch.
                                                bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_stored_package", flow_id, "计次套餐充值", "0");
                                                bllDataOfSqlServer.Updatemess_t_vip_message(flow_id, mess_t, "1", "", "");//发送状态改为短信
                                                bllDataOfSqlServer.InsertLog((mess_t + userEnd).ToString(), mess, "计次套餐充值自动发送", dt_mess.Rows[i]["vip_name"].ToString(), dt_mess.Rows[i]["card_id"].ToString());//记录发送（短信/微信）日记	
                                            }
                                            else
                                            {
                                                ErrorLog.WriteErrorLog("发送【计次套餐充值】短信给运营商时报错：" + retMsg);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A row-level exception is logged with its stack trace and the loop
                            // goes on.
                            ErrorLog.WriteErrorLog("发送【计次套餐充值】短信给运营商时报错：" + ex.ToString());
                            isStart = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【计次套餐充值】短信报错：" + ex.ToString());
                isStart = true;
            }
        }

        /// <summary>
        /// 发送【会员分销提成计算，推荐人产生提成】  短信
        /// </summary>
        /// <param name="sendContent">短信内容</param>
        public void VipFaPlanSendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, int allsalehh, ref bool isStart)
        {
            bool IsSendSMS_Yes = true;//是否发短信 true：发短信；false：不发短信
            try
            {
                if (isOpenFlag.Equals(1))
                {
                    // No breakpoint is written anywhere in this method. The vip message status is
                    // the only mark left on a row.
                    DataTable dt_mess = bllDataOfSqlServer.GetVipFaPlanList(saveStartSendTiem.ToString(), saveEndSendTiem.ToString(), allsalehh);
                    for (int i = 0; i <= dt_mess.Rows.Count - 1; i++)
                    {
                        string tel = dt_mess.Rows[i]["mobile"].ToString();//手机号码
                        string card_id = dt_mess.Rows[i]["card_id"].ToString();//推荐人卡号
                        string flow_id = dt_mess.Rows[i]["flow_id"].ToString();
                        string vip_name = dt_mess.Rows[i]["vip_name"].ToString();
                        // An empty flow_id is passed, so only member-based placeholders are filled
                        // before #royalty_amt is handled.
                        string mess = bllDataOfSqlServer.SetParamtes(sendContent, tel, string.Empty, card_id, 0, "", "");
                        if (mess.Contains("#royalty_amt"))
                        {
                            // flow_amt is read only when the template uses #royalty_amt. Example:
                            // 3 becomes "3.00". A DBNull value throws and goes to the row catch.
                            string royalty_amt = Convert.ToDouble(dt_mess.Rows[i]["flow_amt"]).ToString("N2");//分销提成
                            mess = mess.Replace("#royalty_amt", royalty_amt);
                        }
                        if (string.IsNullOrEmpty(mess))//验证内容是否为空
                        {
                            continue;
                        }
                        // The row try starts only here, so failures in SetParamtes or in the
                        // flow_amt conversion above reach the outer catch and end the whole batch.
                        try
                        {
                            string retMsg = string.Empty;
                            if (Model.GlobalVar.SendType == "0")
                            {
                                // Trim makes a mobile of only spaces count as blank in SMS-only
                                // mode, while the combined branches use IsNullOrEmpty and would
                                // try to send to it.
                                if (tel.Trim() == "")
                                {
                                    continue;
                                }
                                if (sendMessage.SendMessageByJxt(mess, tel, out retMsg))
                                {
                                    // A successful SMS writes the expanded text with status "1".
                                    bllDataOfSqlServer.Updatemess_t_vip_message(flow_id, mess, "1", "", "");//发送状态改为短信
                                    bllDataOfSqlServer.InsertLog((mess + userEnd).ToString(), tel, "会员分销提成计算，推荐人产生提成后自动发送", vip_name, card_id);//记录发送（短信/微信）日记	
                                }
                                else
                                {
                                    ErrorLog.WriteErrorLog("发送【会员分销提成计算，推荐人产生提成】短信给运营商时报错：" + retMsg);
                                    // A gateway rejection sets isStart in every SMS path of this
                                    // method.
                                    isStart = true;
                                }
                            }
                            else if (Model.GlobalVar.SendType == "1")
                            {
                                // Messaging-only mode writes the content with status "2" and does
                                // not check for an OpenID.
                                bllDataOfSqlServer.Updatemess_t_vip_message(flow_id, mess, "2", "", "");//发送状态改为微信
                            }
                            else if (Model.GlobalVar.SendType == "2")
                            {
                                if (!Model.GlobalVar.OnlySendWx)
                                {
                                    //发送(短信+微信),短信为主
                                    if (string.IsNullOrEmpty(tel))
                                    {
                                        // With no mobile, combined mode writes nothing here,
                                        // unlike the bonus and PLUS purchase senders, which record
                                        // such rows for the messaging channel.
                                        continue;
                                    }
                                    if (sendMessage.SendMessageByJxt(mess, tel, out retMsg))
                                    {
                                        bllDataOfSqlServer.Updatemess_t_vip_message(flow_id, mess, "1", "", "");//发送状态改为短信
                                        bllDataOfSqlServer.InsertLog((mess + userEnd).ToString(), tel, "会员分销提成计算，推荐人产生提成后自动发送", vip_name, card_id);//记录发送（短信/微信）日记	
                                    }
                                    else
                                    {
                                        ErrorLog.WriteErrorLog("发送【会员分销提成计算，推荐人产生提成】短信给运营商时报错：" + retMsg);
                                        isStart = true;
                                    }
                                }
                                else
                                {
                                    if (IsSendSMS_Yes)//是否发短信 true：发短信；false：不发短信
                                    {
                                        if (bllDataOfSqlServer.IsOpenID(card_id))//判断会员是否有OpenID（没有认证或绑定）
                                        {
                                            // Members with an OpenID get status "2" with no SMS
                                            // and no send log.
                                            bllDataOfSqlServer.Updatemess_t_vip_message(flow_id, mess, "2", "", "");//发送状态改为微信
                                        }
                                        else
                                        {//使用短信发送
                                            if (string.IsNullOrEmpty(tel))
                                            {
                                                // Without an OpenID or a mobile, no status is
                                                // written.
                                                continue;
                                            }
                                            if (sendMessage.SendMessageByJxt(mess, tel, out retMsg))
                                            {
                                                // The SMS fallback writes status "1", the same as
                                                // the other SMS paths here.
                                                bllDataOfSqlServer.Updatemess_t_vip_message(flow_id, mess, "1", "", "");//发送状态改为短信
                                                bllDataOfSqlServer.InsertLog((mess + userEnd).ToString(), tel, "会员分销提成计算，推荐人产生提成后自动发送", vip_name, card_id);//记录发送（短信/微信）日记	
                                            }
                                            else
                                            {
                                                ErrorLog.WriteErrorLog("发送【会员分销提成计算，推荐人产生提成】短信给运营商时报错：" + retMsg);
                                                isStart = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // The row catch logs and continues with the next row.
                            ErrorLog.WriteErrorLog("发送【会员分销提成计算，推荐人产生提成】短信给运营商时报错：" + ex.ToString());
                            isStart = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // This catch also takes failures from the query, template expansion and flow_amt
                // conversion.
                ErrorLog.WriteErrorLog("发送【会员分销提成计算，推荐人产生提成】短信报错：" + ex.ToString());
                isStart = true;
            }
        }

        /// <summary>
        /// 发送【PLUS会员返利】            短信
        /// </summary>
        /// <param name="sendContent">短信内容</param>
        public void PlusRebateSendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, ref bool isStart)
        {
            bool IsSendSMS_Yes = true;//是否发短信 true：发短信；false：不发短信
            try
            {
                if (isOpenFlag.Equals(1))
                {
                    // The rebate query gets only the time range, with no allsalehh argument.
                    DataTable dt_mess = bllDataOfSqlServer.GetPlusRebate(saveStartSendTiem.ToString(), saveEndSendTiem.ToString());
                    for (int i = 0; i < dt_mess.Rows.Count; i++)
                    {
                        string mess = dt_mess.Rows[i]["mobile"].ToString();
                        string card_id = dt_mess.Rows[i]["card_id"].ToString();
                        // flow_id is not kept in a variable and is read from the row at each
                        // Eshop5UpdateStatus2 call.
                        string flow_no = dt_mess.Rows[i]["flow_no"].ToString();
                        if (string.IsNullOrEmpty(flow_no))//验证流水号
                        {
                            continue;
                        }
                        // flow_no is passed with an empty flow_id, so only flow-number and member
                        // placeholders are filled.
                        string mess_t = bllDataOfSqlServer.SetParamtes(sendContent, mess, flow_no, card_id, 0, "", "");
                        if (string.IsNullOrEmpty(mess_t))//验证内容是否为空
                        {
                            continue;
                        }
                        try
                        {
                            string retMsg = string.Empty;
                            if (Model.GlobalVar.SendType == "0")
                            {
                                if (mess.Trim() == "")//验证是否为空
                                {
                                    continue;
                                }
                                if (sendMessage.SendMessageByJxt(mess_t, mess, out retMsg))
                                {
                                    // The arguments after "X" differ by path: SMS-only passes
                                    // "1","2", combined SMS passes "1","0", and the OpenID
                                    // fallback SMS passes "1","2". The messaging paths pass
                                    // "2","0".
                                    bllDataOfSqlServer.InsertNewPlusRebatenew(card_id, "X", "1", "2", mess_t);//生成消息表					
                                    // SendType is "0" here, so the flag passed in is always false.
                                    // The combined-mode branches below pass true.
                                    bllDataOfSqlServer.Eshop5UpdateStatus2(dt_mess.Rows[i]["card_id"].ToString(), dt_mess.Rows[i]["flow_id"].ToString(), Model.GlobalVar.SendType == "2");//修改短信发送状态
                                    bllDataOfSqlServer.InsertLog((mess_t + userEnd).ToString(), mess, "PLUS会员购物返利自动发送", dt_mess.Rows[i]["vip_name"].ToString(), dt_mess.Rows[i]["card_id"].ToString());//记录发送（短信/微信）日记	
                                }
                                else
                                {
                                    ErrorLog.WriteErrorLog("发送【PLUS会员购物返利】短信给运营商时报错：" + retMsg);
                                    // Only SMS-only mode sets isStart on a gateway rejection here.
                                    // The combined and fallback SMS paths just log.
                                    isStart = true;
                                }
                            }
                            else if (Model.GlobalVar.SendType == "1")
                            {
                                // Unlike the other senders, messaging-only mode here records only
                                // members with an OpenID. Others are left without a record.
                                if (bllDataOfSqlServer.IsOpenID(card_id))
                                    bllDataOfSqlServer.InsertNewPlusRebatenew(card_id, "X", "2", "0", mess_t);//生成消息表
                            }
                            else if (Model.GlobalVar.SendType == "2")
                            {
                                // In combined mode a member with no mobile gets nothing at all,
                                // not even a messaging record.
                                if (!Model.GlobalVar.OnlySendWx)
                                {
                                    //发送(短信+微信),短信为主
                                    if (string.IsNullOrEmpty(mess))//验证是否为空
                                    {
                                        continue;
                                    }
                                    if (sendMessage.SendMessageByJxt(mess_t, mess, out retMsg))
                                    {
                                        bllDataOfSqlServer.InsertNewPlusRebatenew(card_id, "X", "1", "0", mess_t);//生成消息表
                                        // SendType is "2" here, so true is passed, unlike the
                                        // false passed in SMS-only mode.
                                        bllDataOfSqlServer.Eshop5UpdateStatus2(dt_mess.Rows[i]["card_id"].ToString(), dt_mess.Rows[i]["flow_id"].ToString(), Model.GlobalVar.SendType == "2");//修改短信发送状态
                                        bllDataOfSqlServer.InsertLog((mess_t + userEnd).ToString(), mess, "PLUS会员购物返利自动发送", dt_mess.Rows[i]["vip_name"].ToString(), dt_mess.Rows[i]["card_id"].ToString());//记录发送（短信/微信）日记	
                                    }
                                    else
                                    {
                                        ErrorLog.WriteErrorLog("发送【PLUS会员购物返利】短信给运营商时报错：" + retMsg);
                                    }
                                }
                                else
                                {
                                    if (IsSendSMS_Yes)//是否发短信 true：发短信；false：不发短信
                                    {
                                        if (bllDataOfSqlServer.IsOpenID(card_id))//判断会员是否有OpenID（没有认证或绑定）
                                        {
                                            // The OpenID path writes only the message row, with no
                                            // status update and no send log.
                                            bllDataOfSqlServer.InsertNewPlusRebatenew(card_id, "X", "2", "0", mess_t);//生成消息表
                                        }
                                        else
                                        {//使用短信发送
                                            if (string.IsNullOrEmpty(mess))//验证是否为空
                                            {
                                                // Without an OpenID or a mobile, nothing is written
                                                // for the row.
                                                continue;
                                            }
                                            if (sendMessage.SendMessageByJxt(mess_t, mess, out retMsg))
                                            {
                                                bllDataOfSqlServer.InsertNewPlusRebatenew(card_id, "X", "1", "2", mess_t);//生成消息表
                                                bllDataOfSqlServer.Eshop5UpdateStatus2(dt_mess.Rows[i]["card_id"].ToString(), dt_mess.Rows[i]["flow_id"].ToString(), Model.GlobalVar.SendType == "2");//修改短信发送状态
                                                // The send log, like the others in this file, adds
                                                // userEnd only to the logged text.
                                                bllDataOfSqlServer.InsertLog((mess_t + userEnd).ToString(), mess, "PLUS会员购物返利自动发送", dt_mess.Rows[i]["vip_name"].ToString(), dt_mess.Rows[i]["card_id"].ToString());//记录发送（短信/微信）日记	
                                            }
                                            else
                                            {
                                                ErrorLog.WriteErrorLog("发送【PLUS会员购物返利】短信给运营商时报错：" + retMsg);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A row exception is logged in full and the loop moves on.
                            ErrorLog.WriteErrorLog("发送【PLUS会员购物返利】短信给运营商时报错：" + ex.ToString());
                            isStart = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // This catch ends the batch for failures outside the row try, including the query
                // and template expansion.
                ErrorLog.WriteErrorLog("发送【PLUS会员购物返利】短信报错：" + ex.ToString());
                isStart = true;
            }
        }


    }
}
