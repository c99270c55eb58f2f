/*
 * Sends reminders to members whose stored-value validity is about to expire, but only while the
 * current time lies inside a configured window. Member rows come from
 * bllDataOfSqlServer.GetVipSavEndDate, and each row's text is built by SetParamtes.
 * GlobalVar.SendType then decides whether the text goes out as an SMS through sendMessage, or the
 * row is only marked for WeChat push through Updatemess_t_vip_message. Status "1" records an SMS
 * the provider accepted and is followed by InsertLog, while status "2" marks a WeChat push. A
 * failure for one member is logged and the loop moves on, but a failure outside the loop ends the
 * run.
 */
using System;
using WxMessageSend.Model;
using WxMessageSend.Model.SettingMessing;
using DAL;
using WxMessageSend.BLL;
using System.Data;
using WxMessageSend.Common;
using MiniBLL;


namespace BLL
{
    public partial class BaseSendMessageService : IBaseSendMessageService
    {
        #region 实现会员过期短消息提醒
        /// <summary>
        /// 会员储值有效期即将到期短信提醒：
        /// 如果现在时间在提醒时间范围内，则向待提醒的会员发送短信或标记为微信推送
        /// </summary>
        /// <param name="caretimestart">发送时间范围起始</param>
        /// <param name="caretimeend">发送时间范围结束</param>
        /// <param name="sendContent">短信内容</param>
        /// <param name="allsalehh">提前几天推送</param>
        public void vip_SavOverdaySend(string caretimestart, string caretimeend, string sendContent, int allsalehh, string userEnd)
        {

            try
            {
                string carebirthtimestart = caretimestart; //发送时间范围起始
                string carebirthtimeend = caretimeend;  //发送时间范围结束

                // A window string that cannot be parsed throws here, and the outer catch ends the
                // whole run and logs it.
                DateTime timestart = Convert.ToDateTime(carebirthtimestart);
                DateTime timeend = Convert.ToDateTime(carebirthtimeend);
                DateTime timenow = DateTime.Now;
                // Both comparisons are strict, so a current time exactly equal to either bound
                // sends nothing. For example, with a window of 09:00–18:00, a run at 12:30
                // proceeds and a run at 18:30 does nothing.
                if (DateTime.Compare(timestart, timenow) < 0 && DateTime.Compare(timeend, timenow) > 0)
                {
                    DataTable dbremindVip = bllDataOfSqlServer.GetVipSavEndDate();//获取要发送的会员 
                    //step2:循环发送消息
                    for (int i = 0; i <= dbremindVip.Rows.Count - 1; i++)
                    {
                        //会员信息
                        string mobile = dbremindVip.Rows[i]["mobile"].ToString();
                        string card_id = dbremindVip.Rows[i]["card_id"].ToString();
                        string flow_id = dbremindVip.Rows[i]["flow_id"].ToString();
                        // A blank or whitespace-only mobile skips the member entirely, even in the
                        // modes where an openid alone could have served.
                        if (mobile.Trim() == "")
                        {

                        }
                        else
                        {
                            // SetParamtes fills the template from the member's mobile and card_id.
                            // An empty result skips the member with no status update and no log.
                            string content = bllDataOfSqlServer.SetParamtes(sendContent, mobile, "", card_id, 0, "", "");
                            if (string.IsNullOrEmpty(content))
                            {
                                continue;
                            }
                            // This per-member try keeps one failing member from stopping the rest
                            // of the rows.
                            try
                            {
                                string outMessage = string.Empty;
                                // Mode "0" is SMS only. A rejected send writes an error log and
                                // leaves the row's status unchanged. Any SendType other than "0",
                                // "1" or "2" sends and updates nothing for every row.
                                if (Model.GlobalVar.SendType == "0")
                                {
                                    if (sendMessage.SendMessageByJxt(content, mobile, out outMessage))
                                    {
                                        bllDataOfSqlServer.Updatemess_t_vip_message(flow_id, content, "1", "", "");
                                        // The logged text has userEnd appended, while the SMS
                                        // itself was sent without it.
                                        bllDataOfSqlServer.InsertLog((content + userEnd).ToString(), mobile, "会员储值有效期还有N天到期，自动发送短信提醒", dbremindVip.Rows[i]["vip_name"].ToString(), card_id);
                                    }
                                    else
                                    {
                                        ErrorLog.WriteErrorLog("发送【会员储值有效期还有N天到期，自动发送短信提醒】短信给运营商时报错");
                                    }
                                }
                                else if (Model.GlobalVar.SendType == "1")
                                {
                                    // Mode "1" sends no SMS. The row is only marked "2" for WeChat
                                    // delivery.
                                    bllDataOfSqlServer.Updatemess_t_vip_message(flow_id, content, "2", "", "");
                                }
                                else if (Model.GlobalVar.SendType == "2")
                                {
                                    // In mode "2", a false OnlySendWx sends SMS only. A true
                                    // OnlySendWx marks members who have an openid for WeChat and
                                    // falls back to SMS for the rest.
                                    if (!Model.GlobalVar.OnlySendWx)
                                    {
                                        if (!string.IsNullOrEmpty(mobile)) //会员的手机号不为空时发送
                                        {
                                            if (sendMessage.SendMessageByJxt(content, mobile, out outMessage))
                                            {
                                                bllDataOfSqlServer.Updatemess_t_vip_message(flow_id, content, "1", "", "");
                                                bllDataOfSqlServer.InsertLog((content + userEnd).ToString(), mobile, "会员储值有效期还有N天到期，自动发送短信提醒", dbremindVip.Rows[i]["vip_name"].ToString(), card_id);
                                            }
                                            else
                                            {
                                                ErrorLog.WriteErrorLog("发送【会员储值有效期还有N天到期，自动发送短信提醒】短信给运营商时报错");
                                            }
                                        }
                                    }
                                    else //先发送微信，微信没有openid发送短信
                                    {
                                        if (true)
                                        {
                                            // The openid check is made by card_id, not by mobile.
                                            if (bllDataOfSqlServer.IsOpenID(card_id))
                                            {
                                                bllDataOfSqlServer.Updatemess_t_vip_message(flow_id, content, "2", "", "");
                                            }
                                            else //发送短信
                                            {
                                                if (!string.IsNullOrEmpty(mobile)) //会员的手机号不为空时发送
                                                {
                                                    if (sendMessage.SendMessageByJxt(content, mobile, out outMessage))
                                                    {
                                                        bllDataOfSqlServer.Updatemess_t_vip_message(flow_id, content, "1", "", "");
                                                        bllDataOfSqlServer.InsertLog((content + userEnd).ToString(), mobile, "会员储值有效期还有N天到期，自动发送短信提醒", dbremindVip.Rows[i]["vip_name"].ToString(), card_id);
                                                    }
                                                    else
                                                    {
                                                        ErrorLog.WriteErrorLog("发送【会员储值有效期还有N天到期，自动发送短信提醒】短信给运营商时报错");
                                                    }
                                                }
                                            }

                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // This also catches exceptions from the status update and the log
                                // insert. Only ex.Message is recorded here, unlike the outer
                                // handler.
                                ErrorLog.WriteErrorLog("发送【会员储值有效期还有N天到期，自动发送短信提醒】短信给运营商时报错" + ex.Message);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // This handler is reached by a window string that cannot be parsed or by a failure
                // in GetVipSavEndDate. Either one ends the run, and the full exception text is
                // logged.
                ErrorLog.WriteErrorLog("发送【会员储值有效期还有N天到期，自动发送短信提醒】短信报错：" + ex.ToString());
            }
        }
        #endregion
    }
}
