/*
 * Sends scheduled notifications for appointments, rebates, level upgrades, purchased-item
 * instructions and marketing gifts of money or points. Each method gets a DataTable of pending
 * rows for a time window from bllDataOfSqlServer and builds a message for each row. It then
 * branches on GlobalVar.SendType: "0" sends an SMS through sendMessage.SendMessageByJxt, "1" only
 * records the row, and "2" either sends an SMS or records the row without one. In mode "2" the
 * choice depends on GlobalVar.OnlySendWx and on whether the card has an open id. A successful send
 * writes status, breakpoint and log rows through bllDataOfSqlServer, while a failed send only logs
 * the text returned by the sender. Per-row try blocks keep one bad row from stopping the loop, and
 * where an outer try exists it logs failures outside those blocks, setting the caller's isStart
 * flag in some methods.
 */
using System;
using System.Data;
using Model;
using DBUtility;
using JalviNo.eShop.CloudVIpService.DAL;
using JalviNo.eShop.CloudVIpService.Utility;

namespace BLL
{
    public partial class BaseSendMessageService : IBaseSendMessageService
    {
        #region 服务 预约信息
        /// <summary>
        /// 预约信息
        /// </summary>
        /// <param name="isOpenFlag"></param>
        /// <param name="saveStartSendTiem"></param>
        /// <param name="saveEndSendTiem"></param>
        /// <param name="type"></param>
        /// <param name="userEnd"></param>
        /// <param name="isStart"></param>
        public void VipAppointmentSendMessage(int isOpenFlag, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string type, string userEnd, ref bool isStart)
        {
            // This local flag is set to true and never reassigned in this method, so in mode "2"
            // with GlobalVar.OnlySendWx on, the open-id branch always runs; each method in this
            // file repeats the same pattern.
            bool OnlySendWx = true;
            try
            {
                // Only an isOpenFlag of 1 runs the job; any other value returns without a query or
                // any write.
                if (isOpenFlag.Equals(1))
                {
                    //预约信息列表
                    DataTable dtVipAppointmentMessageResultList = bllDataOfSqlServer.GetObjpoAllListAppointment(saveStartSendTiem.ToString(), saveEndSendTiem.ToString());
                    // The window bounds reach the query as DateTime.ToString() text, so their
                    // format follows the current culture of the process. Each row must supply
                    // mobile, flow_no, card_id, mess, flow_id and vip_name, or the lookup throws
                    // into the outer catch.
                    for (int j = 0; j < dtVipAppointmentMessageResultList.Rows.Count; j++)
                    {
                        //会员手机
                        string vipMobile = dtVipAppointmentMessageResultList.Rows[j]["mobile"].ToString();
                        //营销活动流水
                        string markingFlowID = dtVipAppointmentMessageResultList.Rows[j]["flow_no"].ToString();
                        //会员卡号
                        string vipCardID = dtVipAppointmentMessageResultList.Rows[j]["card_id"].ToString();
                        //发送短信内容
                         string saveMessageObject = dtVipAppointmentMessageResultList.Rows[j]["mess"].ToString();
                        // The text is taken ready-made from the mess column with no template
                        // filling, and a row with empty text is skipped before any send mode is
                        // checked.
                        if (string.IsNullOrEmpty(saveMessageObject))
                        {
                            continue;
                        }
                            // This try covers one row: an exception while sending or recording is
                            // logged, sets isStart, and the loop goes on to the next row.
                            try
                            {
                                string res = string.Empty;
                                // Mode "0" is plain SMS; mode "1" has no branch in this method, so
                                // under it no appointment row is sent or recorded.
                                if (GlobalVar.SendType == "0")
                                {
                                    //发送给运营商
                                    if (vipMobile.Trim() == "")
                                    {
                                        // A continue inside the try still advances the for loop,
                                        // and a mobile made only of spaces counts as empty here.
                                        continue;
                                    }
                                    // On success, UpdateStatus1 marks the row by card_id and
                                    // flow_id, then InsertLog stores the text with userEnd
                                    // appended. On failure, res holds the sender's returned text,
                                    // which goes to the error log, and the row stays unmarked.
                                    if (sendMessage.SendMessageByJxt(saveMessageObject, vipMobile, out res))
                                    {
                                        bllDataOfSqlServer.UpdateStatus1(dtVipAppointmentMessageResultList.Rows[j]["card_id"].ToString(), dtVipAppointmentMessageResultList.Rows[j]["flow_id"].ToString(), saveMessageObject);
                                        bllDataOfSqlServer.InsertLog((saveMessageObject + userEnd).ToString(), vipMobile, "预约信息发送", dtVipAppointmentMessageResultList.Rows[j]["vip_name"].ToString(), dtVipAppointmentMessageResultList.Rows[j]["card_id"].ToString());
                                    }
                                    else
                                        ErrorLog.WriteErrorLog("发送预约短信时报错：" + res);
                                }
                                else if (GlobalVar.SendType == "2")
                                {
                                    // With GlobalVar.OnlySendWx off, this path sends like mode "0"
                                    // but records through Updatemess_t_vip_message with status
                                    // "1". Its mobile check uses IsNullOrEmpty, so a mobile of
                                    // only spaces is not filtered here.
                                    if (!GlobalVar.OnlySendWx)
                                    {
                                        if (!string.IsNullOrEmpty(vipMobile))
                                        {
                                            if (sendMessage.SendMessageByJxt(saveMessageObject, vipMobile, out res))
                                            {
                                                bllDataOfSqlServer.Updatemess_t_vip_message(dtVipAppointmentMessageResultList.Rows[j]["flow_id"].ToString(), saveMessageObject, "1", "", "");
                                                bllDataOfSqlServer.InsertLog((saveMessageObject + userEnd).ToString(), vipMobile, "预约信息发送", dtVipAppointmentMessageResultList.Rows[j]["vip_name"].ToString(), dtVipAppointmentMessageResultList.Rows[j]["card_id"].ToString());

                                            }
                                            else
                                                ErrorLog.WriteErrorLog("发送预约短信时报错：" + res);
                                        }
                                    }
                                    else
                                    {
                                        if (OnlySendWx == true)
                                        {
                                            // A card with an open id gets status "2" written with
                                            // no SMS; in this method that is the only path that
                                            // records a row without sending.
                                            if (bllDataOfSqlServer.IsOpenID(vipCardID))
                                            {
                                                bllDataOfSqlServer.Updatemess_t_vip_message(dtVipAppointmentMessageResultList.Rows[j]["flow_id"].ToString(), saveMessageObject, "2", "", "");
                                            }
                                            else
                                            {
                                                if (!string.IsNullOrEmpty(vipMobile))
                                                {
                                                    // Cards without an open id fall back to SMS. Success
                                                    // writes status "1" with "2" as the next argument,
                                                    // and a failed send here also sets isStart, which
                                                    // the other failed-send paths in this method do not.
                                                    if (sendMessage.SendMessageByJxt(saveMessageObject, vipMobile, out res))
                                                    {
                                                        bllDataOfSqlServer.Updatemess_t_vip_message(dtVipAppointmentMessageResultList.Rows[j]["flow_id"].ToString(), saveMessageObject, "1", "2", "");
                                                        bllDataOfSqlServer.InsertLog((saveMessageObject + userEnd).ToString(), vipMobile, "预约信息发送", dtVipAppointmentMessageResultList.Rows[j]["vip_name"].ToString(), dtVipAppointmentMessageResultList.Rows[j]["card_id"].ToString());
                                                    }
                                                    else
                                                    {
                                                        ErrorLog.WriteErrorLog("发送预约短信时报错：" + res);
                                                        isStart = true;
                                                    }
                                                    
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception exx)
                            {
                                ErrorLog.WriteErrorLog("发送预约短信时报错：" + exx.Message);
                                isStart = true;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached when the query or a column lookup outside the per-row try throws, such
                // as a missing column name; the remaining rows are not processed and isStart is
                // set.
                ErrorLog.WriteErrorLog("发送预约短信时报错：" + ex.Message);

                isStart = true;
            }
        }
        #endregion

        #region 自动发送-会员返利
        /// <summary>
        /// 会员返利自动发送
        /// </summary>
        /// <returns></returns>
        public void vip_RevaluationRebateSend(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, int allsalehh, ref bool isStart)
        {

            // This is the same always-true local flag as in the appointment method.
            bool OnlySendWx = true;
            try
            {
                // Only isOpenFlag 1 runs the job; allsalehh goes straight to the list query along
                // with the window bounds.
                if (isOpenFlag.Equals(1))
                {
                    //获取会员返利信息列表
                    DataTable dtVipRevaluationRebateResultList = bllDataOfSqlServer.GetObjpoAllListfanli(saveStartSendTiem.ToString(), saveEndSendTiem.ToString(), allsalehh);


                    // Each row must pass three filters before sending: a non-blank mobile, a
                    // non-empty filled template, and the GetfanliGrantFromMess check.
                    for (int j = 0; j < dtVipRevaluationRebateResultList.Rows.Count; j++)
                    {
                        //会员手机账号为空，则不发送
                        string vipMobile = dtVipRevaluationRebateResultList.Rows[j]["mobile"].ToString();

                        // Trim makes a mobile of spaces count as blank, so the later IsNullOrEmpty
                        // checks on vipMobile in this loop always pass.
                        if (vipMobile.Trim() == "")
                        {
                            continue;
                        }

                        //营销活动流水
                        string markingFlowID = dtVipRevaluationRebateResultList.Rows[j]["flow_no"].ToString();
                        
                        //会员卡号
                        string vipCardID = dtVipRevaluationRebateResultList.Rows[j]["card_id"].ToString();
                        //发送内容
                        string saveMessageObject = dtVipRevaluationRebateResultList.Rows[j]["mess"].ToString();

                        //替换要发送的模板内容变量数值 vip_revaluation_send 会员返利模板
                        string resultMessage = bllDataOfSqlServer.SetParamtes(sendContent, vipMobile, markingFlowID, vipCardID, 0, "", "");

                        // The text that gets sent is the filled sendContent, with flow_no as the
                        // activity flow and 0 plus two empty strings for the remaining SetParamtes
                        // arguments; the mess column is never sent and is only passed to the check
                        // below.
                        if (string.IsNullOrEmpty(resultMessage))
                        {
                            //替换数值后为空则不发送
                            continue;
                        }

                        //返利发放时间
                        DateTime saveAffrimDate = Convert.ToDateTime(dtVipRevaluationRebateResultList.Rows[j]["oper_date"]);

                        // The oper_date conversion runs outside the per-row try, so a null or
                        // unparsable date ends the whole run through the outer catch.
                        // GetfanliGrantFromMess receives the card, flow_no, that date and the mess
                        // text, and a false result skips the row with no send and no record.
                        if (!bllDataOfSqlServer.GetfanliGrantFromMess(vipCardID, markingFlowID, saveAffrimDate, saveMessageObject))
                        {
                            continue;
                        }
                        try
                        {
                            string resm = string.Empty;
                            // Mode "0" sends an SMS, "1" records status "2" with no SMS, and "2"
                            // depends on GlobalVar.OnlySendWx; any other SendType leaves the row
                            // untouched.
                            if (GlobalVar.SendType == "0")
                            {
                                //发送给运营商
                                if (sendMessage.SendMessageByJxt(resultMessage, vipMobile, out resm))
                                {
                                    // A successful send is recorded with status "1" against the
                                    // row's flow_id and then logged with userEnd appended; resm is
                                    // written to the error log only when the send fails.
                                    bllDataOfSqlServer.Updatemess_t_vip_message(dtVipRevaluationRebateResultList.Rows[j]["flow_id"].ToString(), resultMessage, "1", "", "");
                                    bllDataOfSqlServer.InsertLog((resultMessage + userEnd).ToString(), vipMobile, "会员返利自动发送", dtVipRevaluationRebateResultList.Rows[j]["vip_name"].ToString(), dtVipRevaluationRebateResultList.Rows[j]["card_id"].ToString());
                                }
                                else
                                    ErrorLog.WriteErrorLog("发送【会员返利】短信给运营商时报错：" + resm);
                            }
                            else if (GlobalVar.SendType == "1")
                            {
                                // In record-only mode the filled text is stored with status "2";
                                // no SMS goes out and no InsertLog entry is written.
                                bllDataOfSqlServer.Updatemess_t_vip_message(dtVipRevaluationRebateResultList.Rows[j]["flow_id"].ToString(), resultMessage, "2", "", "");
                            }
                            else if (GlobalVar.SendType == "2")
                            {
                                if (!GlobalVar.OnlySendWx)
                                {
                                    if (!string.IsNullOrEmpty(vipMobile))
                                    {
                                        if (sendMessage.SendMessageByJxt(resultMessage, vipMobile, out resm))
                                        {
                                            bllDataOfSqlServer.Updatemess_t_vip_message(dtVipRevaluationRebateResultList.Rows[j]["flow_id"].ToString(), resultMessage, "1", "", "");
                                            bllDataOfSqlServer.InsertLog((resultMessage + userEnd).ToString(), vipMobile, "会员返利自动发送", dtVipRevaluationRebateResultList.Rows[j]["vip_name"].ToString(), dtVipRevaluationRebateResultList.Rows[j]["card_id"].ToString());
                                        }
                                        else
                                            ErrorLog.WriteErrorLog("发送【会员返利】短信给运营商时报错：" + resm);
                                    }
                                }
                                else
                                {
                                    if (OnlySendWx == true)
                                    {
                                        // Open-id cards get status "2" with no SMS; other cards
                                        // fall back to SMS and receive status "1", the same record
                                        // that plain SMS mode writes.
                                        if (bllDataOfSqlServer.IsOpenID(vipCardID))
                                        {
                                            bllDataOfSqlServer.Updatemess_t_vip_message(dtVipRevaluationRebateResultList.Rows[j]["flow_id"].ToString(), resultMessage, "2", "", "");
                                        }
                                        else
                                        {
                                            if (!string.IsNullOrEmpty(vipMobile))
                                            {
                                                if (sendMessage.SendMessageByJxt(resultMessage, vipMobile, out resm))
                                                {
                                                    bllDataOfSqlServer.Updatemess_t_vip_message(dtVipRevaluationRebateResultList.Rows[j]["flow_id"].ToString(), resultMessage, "1", "", "");
                                                    bllDataOfSqlServer.InsertLog((resultMessage + userEnd).ToString(), vipMobile, "会员返利自动发送", dtVipRevaluationRebateResultList.Rows[j]["vip_name"].ToString(), dtVipRevaluationRebateResultList.Rows[j]["card_id"].ToString());
                                                }
                                                else
                                                    ErrorLog.WriteErrorLog("发送【会员返利】短信给运营商时报错：" + resm);
                                                
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Per-row errors are only logged. isStart is never assigned in this
                            // method, so the caller's flag keeps its incoming value even when the
                            // outer catch runs.
                            ErrorLog.WriteErrorLog("发送【会员返利】短信给运营商时报错：" + ex.Message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员返利】短信给运营商时报错：" + ex.Message);
            }
        }
        #endregion

        #region 会员升级

        /// <summary>
        /// 会员升级
        /// </summary>
        /// <param name="sendContent"></param>
        public void vip_UpgradeSend(int isOpenFlag, string sendContent, string caretimestart, string caretimeend, string userEnd, int allsalehh, ref bool isStart)
        {

            bool OnlySendWx = true;
            try
            {
                // The job runs only for isOpenFlag 1 and, as checked below, only inside the daily
                // window given by caretimestart and caretimeend.
                if (isOpenFlag.Equals(1))
                {
                    string tempDateStr1 = caretimestart;
                    string tempDateStr2 = caretimeend;

                    // A time-only string such as "08:00" parses to that time today. Strings that
                    // cannot be parsed throw into the outer catch, which logs them and sets isStart.
                    DateTime dtime1 = Convert.ToDateTime(tempDateStr1);
                    DateTime dtime2 = Convert.ToDateTime(tempDateStr2);
                    DateTime nowTime = DateTime.Now;
                    // Both ends of the window are excluded. With "08:00" and "22:00", a run at
                    // 07:59 or at exactly 22:00 returns before any query, and a run at 12:00
                    // proceeds. A window such as "22:00" to "06:00" puts dtime1 after dtime2 and
                    // so never passes.
                    if (!(DateTime.Compare(dtime1, nowTime) < 0 && DateTime.Compare(dtime2, nowTime) > 0))
                    {
                        return;
                    }

                    string nowTimes = DateTime.Now.ToString("yyyy-MM-dd");
                    DateTime caretimestart1 = Convert.ToDateTime(nowTimes + " " + caretimestart);
                    DateTime caretimeend1 = Convert.ToDateTime(nowTimes + " " + caretimeend);

                    //获取会员升级信息列表
                    DataTable dtVipUpgradeResultList = bllDataOfSqlServer.GetVipUpgradeList(caretimestart, caretimeend, allsalehh);

                    // Rows come from GetVipUpgradeList, called with the raw time strings and
                    // allsalehh. Each row supplies flow_id, mobile, card_id, branch_no, oper_date
                    // and vip_name.
                    for (int j = 0; j < dtVipUpgradeResultList.Rows.Count; j++)
                    {

                        //会员手机账号为空，则不发送
                        string vipMobile = dtVipUpgradeResultList.Rows[j]["mobile"].ToString();
                        // flow_id is read before the mobile check; it is the key later written
                        // with Putmess_t_sys_breakpoint for t_rm_vipupgrade_record.
                        string flow_id = dtVipUpgradeResultList.Rows[j]["flow_id"].ToString();
                        if (vipMobile.Trim() == "")
                        {
                            continue;
                        }

                        //会员卡号
                        string vipCardID = dtVipUpgradeResultList.Rows[j]["card_id"].ToString();

                        //发送内容

                        string saveMessageObject = bllDataOfSqlServer.SetParamtes(sendContent, vipMobile, "", vipCardID, 0, "", "");

                        // SetParamtes is called with an empty flow argument here, and an empty
                        // result skips the row before any date work.
                        if (string.IsNullOrEmpty(saveMessageObject))
                        {
                            //替换数值后为空则不发送
                            continue;
                        }

                        //升级时间
                        DateTime saveAffrimDate = Convert.ToDateTime(dtVipUpgradeResultList.Rows[j]["oper_date"]);

                        //判断是否已经发送
                        if (!bllDataOfSqlServer.GetVipUpgradeGrantFromMess(vipCardID, saveAffrimDate))
                        {
                            continue;
                        }

                        // Every path that records an upgrade calls InsertNewVipUpgrade and then
                        // Putmess_t_sys_breakpoint with the same flow_id. The fourth
                        // InsertNewVipUpgrade argument is "2" after an SMS in mode "0" or in the
                        // open-id fallback, and "0" on every other path, including the mode "2"
                        // SMS path with OnlySendWx off.
                        try
                        {
                            string sefs = string.Empty;
                            if (GlobalVar.SendType == "0")
                            {

                                //发送给运营商
                                if (sendMessage.SendMessageByJxt(saveMessageObject, vipMobile, out sefs))
                                {
                                    // On success the writes run in this order: upgrade record,
                                    // breakpoint, send log. If InsertLog throws, the first two
                                    // writes stay and the per-row catch logs the error.
                                    bllDataOfSqlServer.InsertNewVipUpgrade(dtVipUpgradeResultList.Rows[j]["card_id"].ToString(), dtVipUpgradeResultList.Rows[j]["branch_no"].ToString(), saveAffrimDate, "2", saveMessageObject);
                                    bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vipupgrade_record", flow_id, "会员升级", "0");
                                    bllDataOfSqlServer.InsertLog((saveMessageObject + userEnd).ToString(), vipMobile, "会员升级自动发送", dtVipUpgradeResultList.Rows[j]["vip_name"].ToString(), dtVipUpgradeResultList.Rows[j]["card_id"].ToString());
                                }
                                else
                                    ErrorLog.WriteErrorLog("发送【会员升级】短信给运营商时报错：" + sefs);
                            }
                            else if (GlobalVar.SendType == "1")
                            {
                                // Record-only mode writes the upgrade record and breakpoint, but
                                // sends nothing and adds no send log.
                                bllDataOfSqlServer.InsertNewVipUpgrade(dtVipUpgradeResultList.Rows[j]["card_id"].ToString(), dtVipUpgradeResultList.Rows[j]["branch_no"].ToString(), saveAffrimDate, "0", saveMessageObject);

                                bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vipupgrade_record", flow_id, "会员升级", "0");
                                    
                            }
                            else if (GlobalVar.SendType == "2")
                            {
                                if (!GlobalVar.OnlySendWx)
                                {
                                        if (!string.IsNullOrEmpty(vipMobile))
                                        {
                                            if (sendMessage.SendMessageByJxt(saveMessageObject, vipMobile, out sefs))
                                            {
                                                bllDataOfSqlServer.InsertNewVipUpgrade(dtVipUpgradeResultList.Rows[j]["card_id"].ToString(), dtVipUpgradeResultList.Rows[j]["branch_no"].ToString(), saveAffrimDate, "0", saveMessageObject);
                                                bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vipupgrade_record", flow_id, "会员升级", "0");
                                                bllDataOfSqlServer.InsertLog((saveMessageObject + userEnd).ToString(), vipMobile, "会员升级自动发送", dtVipUpgradeResultList.Rows[j]["vip_name"].ToString(), dtVipUpgradeResultList.Rows[j]["card_id"].ToString());
                                            }
                                            else
                                                ErrorLog.WriteErrorLog("发送【会员升级】短信给运营商时报错：" + sefs);
                                            
                                        }
                                        else
                                        {
                                            if (bllDataOfSqlServer.IsOpenID(vipCardID))
                                            {
                                                bllDataOfSqlServer.InsertNewVipUpgrade(dtVipUpgradeResultList.Rows[j]["card_id"].ToString(), dtVipUpgradeResultList.Rows[j]["branch_no"].ToString(), saveAffrimDate, "0", saveMessageObject);
                                                bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vipupgrade_record", flow_id, "会员升级", "0");
                                            }
                                        }
                                        
                                }
                                else
                                {
                                    if (OnlySendWx == true)
                                    {
                                        // With an open id the row is recorded with no SMS; without
                                        // one, the member gets an SMS and is recorded only if that
                                        // send succeeds.
                                        if (bllDataOfSqlServer.IsOpenID(vipCardID))
                                        {
                                            bllDataOfSqlServer.InsertNewVipUpgrade(dtVipUpgradeResultList.Rows[j]["card_id"].ToString(), dtVipUpgradeResultList.Rows[j]["branch_no"].ToString(), saveAffrimDate, "0", saveMessageObject);
                                            bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vipupgrade_record", flow_id, "会员升级", "0");
                                        }
                                        else
                                        {
                                            if (!string.IsNullOrEmpty(vipMobile))
                                            {
                                                if (sendMessage.SendMessageByJxt(saveMessageObject, vipMobile, out sefs))
                                                {
                                                    bllDataOfSqlServer.InsertNewVipUpgrade(dtVipUpgradeResultList.Rows[j]["card_id"].ToString(), dtVipUpgradeResultList.Rows[j]["branch_no"].ToString(), saveAffrimDate, "2", saveMessageObject);
                                                    bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vipupgrade_record", flow_id, "会员升级", "0");
                                                    bllDataOfSqlServer.InsertLog((saveMessageObject + userEnd).ToString(), vipMobile, "会员升级自动发送", dtVipUpgradeResultList.Rows[j]["vip_name"].ToString(), dtVipUpgradeResultList.Rows[j]["card_id"].ToString());
                                                }
                                                else
                                                    ErrorLog.WriteErrorLog("发送【会员升级】短信给运营商时报错：" + sefs);
                                                
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // ex.ToString() keeps the exception type and stack trace in the log;
                            // the loop then moves to the next row and isStart is left as it was.
                            ErrorLog.WriteErrorLog("发送【会员升级】短信给运营商时报错：" + ex.ToString());
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Reached for unparsable time strings, query errors or a bad oper_date, because
                // that conversion runs outside the per-row try; unlike the per-row catch, this one
                // sets isStart.
                ErrorLog.WriteErrorLog("发送【会员升级】短信给运营商时报错：" + ex.ToString());
                isStart = true;
            }
        }

        #endregion

        #region 会员客户 商品使用说明短信提醒
        /// <summary>
        /// There is no isOpenFlag, no isStart and no outer try, so an exception from
        /// GetVipConsumeItemInstructions or a missing column propagates to the caller. Each message
        /// is the filled Sendcontent with the row's trimmed item name and instructions put in.
        /// </summary>
        public void vip_sendMessageToCustomerPartVipItemInstructions(string saveStartSendTiem, string saveEndSendTiem, int allsalehh, string Sendcontent)
        {
            bool OnlySendWx = true;

            //获取会员消费商品使用说明列表
            DataTable dtVipUpgradeResultList = bllDataOfSqlServer.GetVipConsumeItemInstructions(saveStartSendTiem.ToString(), saveEndSendTiem.ToString(), allsalehh);
            // sendCaption serves as both the InsertLog type and the WriteOtherLog title, so every
            // log entry for this job carries the same text.
            string sendCaption = "会员买单后自动发送商品使用说明短信提醒";
            for (int j = 0; j < dtVipUpgradeResultList.Rows.Count; j++)
            {
                //会员手机账号为空，则不发送
                string vipMobile = dtVipUpgradeResultList.Rows[j]["mobile"].ToString();
                // markingFlowID stays empty, so SetParamtes gets no activity flow for this job.
                string markingFlowID = "";
                string resFlowID = dtVipUpgradeResultList.Rows[j]["flow_id"].ToString();
                string vipCardID = dtVipUpgradeResultList.Rows[j]["card_id"].ToString();
                string vipName = dtVipUpgradeResultList.Rows[j]["vip_name"].ToString();
                string item_name = dtVipUpgradeResultList.Rows[j]["item_name"].ToString().Trim();
                string item_instructions = dtVipUpgradeResultList.Rows[j]["item_instructions"].ToString().Trim();

                // A row that fills to empty is skipped and not sent or recorded.
                string saveMessageObject = bllDataOfSqlServer.SetParamtes(Sendcontent, vipMobile, markingFlowID, vipCardID, 0, "", "");
                if (string.IsNullOrEmpty(saveMessageObject))
                {
                    continue;
                }
                // The item placeholders are replaced after SetParamtes, so SetParamtes still sees
                // #item_name and #item_instructions. A null item field becomes an empty string
                // through ToString, which removes the placeholder; an item_name of " Face cream "
                // goes in as "Face cream".
                saveMessageObject = saveMessageObject.Replace("#item_name", item_name);
                saveMessageObject = saveMessageObject.Replace("#item_instructions", item_instructions);

                try
                {
                    string resm = string.Empty;
                    // Only mode "0" checks for a blank mobile, and only after the text is built;
                    // modes "1" and "2" do not trim it.
                    if (GlobalVar.SendType == "0")
                    {
                        //发送给运营商
                        if (vipMobile.Trim() == "")
                        {
                            continue;
                        }
                        if (sendMessage.SendMessageByJxt(saveMessageObject, vipMobile, out resm))
                        {
                            // Success stores status "1" by flow_id and logs the text without
                            // userEnd, which this method does not take.
                            bllDataOfSqlServer.Updatemess_t_vip_message(resFlowID, saveMessageObject, "1", "", "");
                            bllDataOfSqlServer.InsertLog((saveMessageObject).ToString(), vipMobile, sendCaption, vipName, vipCardID);
                        }
                        else
                            ErrorLog.WriteOtherLog(sendCaption, resm);
                    }
                    else if (GlobalVar.SendType == "1")
                    {
                        // Mode "1" records status "2" with no SMS and no send log.
                        bllDataOfSqlServer.Updatemess_t_vip_message(resFlowID, saveMessageObject, "2", "", "");
                    }
                    else if (GlobalVar.SendType == "2")
                    {
                        if (!GlobalVar.OnlySendWx)
                        {
                            if (!string.IsNullOrEmpty(vipMobile))
                            {
                                if (sendMessage.SendMessageByJxt(saveMessageObject, vipMobile, out resm))
                                {
                                    bllDataOfSqlServer.Updatemess_t_vip_message(resFlowID, saveMessageObject, "1", "", "");
                                    bllDataOfSqlServer.InsertLog((saveMessageObject).ToString(), vipMobile, sendCaption, vipName, vipCardID);
                                }
                                else
                                    ErrorLog.WriteOtherLog(sendCaption, resm);
                            }
                        }
                        else
                        {
                            if (OnlySendWx == true)
                            {
                                // The open-id rule is the same as in the other methods: status "2"
                                // with no SMS when the card has one, otherwise SMS with status "1"
                                // on success.
                                if (bllDataOfSqlServer.IsOpenID(vipCardID))
                                {
                                    bllDataOfSqlServer.Updatemess_t_vip_message(resFlowID, saveMessageObject, "2", "", "");
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(vipMobile))
                                    {
                                        if (sendMessage.SendMessageByJxt(saveMessageObject, vipMobile, out resm))
                                        {
                                            bllDataOfSqlServer.Updatemess_t_vip_message(resFlowID, saveMessageObject, "1", "", "");
                                            bllDataOfSqlServer.InsertLog((saveMessageObject).ToString(), vipMobile, sendCaption, vipName, vipCardID);
                                        }
                                        else
                                            ErrorLog.WriteOtherLog(sendCaption, resm);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Only the exception's stack trace is written, not its message, and the loop
                    // goes on to the next row.
                    ErrorLog.WriteOtherLog(sendCaption, ex.StackTrace);
                }
            }
        }
        #endregion

        #region 营销赠送金额，积分 
        
        /// <summary>
        /// There is no enable flag or isStart here. The outer catch logs every error that
        /// escapes the per-row try.
        /// </summary>
        public void vip_MarkingGivemoney(string saveStartSendTiem, string saveEndSendTiem, string sendContent, int allsalehh, string userEnd)
        {
            bool OnlySendWx = true;
            try
            {
                //获取查询营销赠送金额，积分活动列表
                DataTable dtMarkingSendData = bllDataOfSqlServer.GetMarkingSendDataList(saveStartSendTiem.ToString(), saveEndSendTiem.ToString(), allsalehh);

                // A row can carry a stored-value flow (sav_flow_id), a points flow (acc_flow_id)
                // or both; an empty id skips the status update and breakpoint for that side.
                for (int j = 0; j < dtMarkingSendData.Rows.Count; j++)
                {
                    // A database null comes back as DBNull.Value rather than null, and DBNull's
                    // ToString gives an empty string, so an absent flow id becomes "" on both
                    // sides of the condition.
                    string resFlowIDsav = dtMarkingSendData.Rows[j]["sav_flow_id"] == null ? "" : dtMarkingSendData.Rows[j]["sav_flow_id"].ToString();
                    string resFlowIDam = dtMarkingSendData.Rows[j]["acc_flow_id"] == null ? "" : dtMarkingSendData.Rows[j]["acc_flow_id"].ToString();
                    string vipMobile = dtMarkingSendData.Rows[j]["mobile"].ToString();
                    string vipCardID = dtMarkingSendData.Rows[j]["card_id"].ToString();
                    // decimal.Parse runs outside the per-row try, so an empty or non-numeric value
                    // would end the whole batch through the outer catch. The query reads a
                    // missing amount as 0, so both values parse.
                    decimal saleMoney = decimal.Parse(dtMarkingSendData.Rows[j]["consum_amt"].ToString());
                    decimal givePoints = decimal.Parse(dtMarkingSendData.Rows[j]["acc_num"].ToString());

                    // The template is filled before the blank-mobile check, and an empty result
                    // skips the row in every mode.
                    String resultMessage = bllDataOfSqlServer.SetParamtes(sendContent, vipMobile, "", vipCardID, 0, "", "");
                    if (string.IsNullOrEmpty(resultMessage))
                    {
                        continue;
                    }
                    // Money and points are written with two decimals, so consum_amt 12.5 becomes
                    // "12.50" and acc_num 30 becomes "30.00"; #market_send_items is always
                    // replaced by the fixed text （无）.
                    if (resultMessage.Contains("#market_send_amt"))
                    {
                        resultMessage = resultMessage.Replace("#market_send_amt", saleMoney.ToString("f2"));
                    }

                    if (resultMessage.Contains("#market_send_point"))
                    {
                        resultMessage = resultMessage.Replace("#market_send_point", givePoints.ToString("f2"));
                    }

                    if (resultMessage.Contains("#market_send_items"))
                    {
                        resultMessage = resultMessage.Replace("#market_send_items", "（无）");
                    }
                    try
                    {
                        string resm = string.Empty;
                        // The modes match the other methods, but records are split by flow. Status
                        // updates and breakpoints run only for a non-empty sav or acc id, while
                        // Eshop5InsertNewMarking runs once per recorded row.
                        if (GlobalVar.SendType == "0")
                        {
                            //发送给运营商
                            if (vipMobile.Trim() == "")
                            {
                                continue;
                            }
                            if (sendMessage.SendMessageByJxt(resultMessage, vipMobile, out resm))
                            {
                                if (!string.IsNullOrEmpty(resFlowIDsav))
                                {
                                    // The third argument, GlobalVar.SendType == "2", is false
                                    // inside mode "0" and true in the mode "2" SMS paths below.
                                    bllDataOfSqlServer.Eshop5UpdateStatus2(dtMarkingSendData.Rows[j]["card_id"].ToString(), resFlowIDsav, GlobalVar.SendType == "2");
                                    bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_savelist", resFlowIDsav, "营销赠送金额，积分", "0");
                                }
                                if (!string.IsNullOrEmpty(resFlowIDam))
                                {
                                    bllDataOfSqlServer.Eshop5UpdateStatus3(dtMarkingSendData.Rows[j]["card_id"].ToString(), resFlowIDam, GlobalVar.SendType == "2");
                                    bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_acclist", resFlowIDam, "营销赠送金额，积分", "0");
                                }

                                // Eshop5InsertNewMarking receives only the stored-value flow id
                                // and saleMoney, so a points-only row is recorded with an empty
                                // flow id. Its two flags are "1","2" after this SMS or the open-id
                                // fallback SMS, "2","0" when nothing is sent, and "1","0" after
                                // the mode "2" SMS with OnlySendWx off.
                                bllDataOfSqlServer.Eshop5InsertNewMarking(vipCardID, resFlowIDsav, saleMoney.ToString(), "1", "2", resultMessage);
                                bllDataOfSqlServer.InsertLog((resultMessage + userEnd).ToString(), vipMobile, "营销送积分/储值自动发送", dtMarkingSendData.Rows[j]["vip_name"].ToString(), dtMarkingSendData.Rows[j]["card_id"].ToString());
                            }
                            else
                                ErrorLog.WriteErrorLog("发送【营销送积分/储值】短信给运营商时报错：" + resm);
                        }
                        else if (GlobalVar.SendType == "1")
                        {
                            // Record-only mode writes the marking record and the breakpoints but
                            // calls neither Eshop5UpdateStatus2 nor Eshop5UpdateStatus3.
                            bllDataOfSqlServer.Eshop5InsertNewMarking(vipCardID, resFlowIDsav, saleMoney.ToString(), "2", "0", resultMessage);
                            if (!string.IsNullOrEmpty(resFlowIDsav))
                            {
                                bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_savelist", resFlowIDsav, "营销赠送金额，积分", "0");
                            }
                            if (!string.IsNullOrEmpty(resFlowIDam))
                            {
                                bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_acclist", resFlowIDam, "营销赠送金额，积分", "0");
                            }
                        }
                        else if (GlobalVar.SendType == "2")
                        {
                            if (!GlobalVar.OnlySendWx)
                            {
                                // A row with no mobile goes to the else below and is recorded as
                                // "2","0" with its breakpoints, with no SMS.
                                if (!string.IsNullOrEmpty(vipMobile))
                                {
                                    if (sendMessage.SendMessageByJxt(resultMessage, vipMobile, out resm))
                                    {
                                        if (!string.IsNullOrEmpty(resFlowIDsav))
                                        {
                                            bllDataOfSqlServer.Eshop5UpdateStatus2(dtMarkingSendData.Rows[j]["card_id"].ToString(), resFlowIDsav, GlobalVar.SendType == "2");
                                            bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_savelist", resFlowIDsav, "营销赠送金额，积分", "0");
                                        }
                                        if (!string.IsNullOrEmpty(resFlowIDam))
                                        {
                                            bllDataOfSqlServer.Eshop5UpdateStatus3(dtMarkingSendData.Rows[j]["card_id"].ToString(), resFlowIDam, GlobalVar.SendType == "2");
                                            bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_acclist", resFlowIDam, "营销赠送金额，积分", "0");
                                        }
                                        bllDataOfSqlServer.Eshop5InsertNewMarking(vipCardID, resFlowIDsav, saleMoney.ToString(), "1", "0", resultMessage);
                                        bllDataOfSqlServer.InsertLog((resultMessage + userEnd).ToString(), vipMobile, "营销送积分/储值自动发送", dtMarkingSendData.Rows[j]["vip_name"].ToString(), dtMarkingSendData.Rows[j]["card_id"].ToString());
                                    }
                                    else
                                        ErrorLog.WriteErrorLog("发送【营销送积分/储值】短信给运营商时报错：" + resm);
                                }
                                else
                                {
                                    bllDataOfSqlServer.Eshop5InsertNewMarking(vipCardID, resFlowIDsav, saleMoney.ToString(), "2", "0", resultMessage);
                                    if (!string.IsNullOrEmpty(resFlowIDsav))
                                    {
                                        bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_savelist", resFlowIDsav, "营销赠送金额，积分", "0");
                                    }

                                    if (!string.IsNullOrEmpty(resFlowIDam))
                                    {
                                        bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_acclist", resFlowIDam, "营销赠送金额，积分", "0");
                                    }
                                }
                            }
                            else
                            {
                                if (OnlySendWx == true)
                                {
                                    // Open-id cards are recorded with no SMS and get breakpoints
                                    // but no status updates; other cards take the SMS path, and
                                    // their records follow only a successful send.
                                    if (bllDataOfSqlServer.IsOpenID(vipCardID))
                                    {
                                        bllDataOfSqlServer.Eshop5InsertNewMarking(vipCardID, resFlowIDsav, saleMoney.ToString(), "2", "0", resultMessage);
                                        if (!string.IsNullOrEmpty(resFlowIDsav))
                                        {
                                            bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_savelist", resFlowIDsav, "营销赠送金额，积分", "0");
                                        }
                                        if (!string.IsNullOrEmpty(resFlowIDam))
                                        {
                                            bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_acclist", resFlowIDam, "营销赠送金额，积分", "0");
                                        }
                                    }
                                    else
                                    {
                                        if (!string.IsNullOrEmpty(vipMobile))
                                        {
                                            if (sendMessage.SendMessageByJxt(resultMessage, vipMobile, out resm))
                                            {
                                                if (!string.IsNullOrEmpty(resFlowIDsav))
                                                {
                                                    bllDataOfSqlServer.Eshop5UpdateStatus2(dtMarkingSendData.Rows[j]["card_id"].ToString(), resFlowIDsav, GlobalVar.SendType == "2");
                                                    bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_savelist", resFlowIDsav, "营销赠送金额，积分", "0");
                                                }
                                                if (!string.IsNullOrEmpty(resFlowIDam))
                                                {
                                                    bllDataOfSqlServer.Eshop5UpdateStatus3(dtMarkingSendData.Rows[j]["card_id"].ToString(), resFlowIDam, GlobalVar.SendType == "2");
                                                    bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_acclist", resFlowIDam, "营销赠送金额，积分", "0");
                                                }
                                                bllDataOfSqlServer.Eshop5InsertNewMarking(vipCardID, resFlowIDsav, saleMoney.ToString(), "1", "2", resultMessage);
                                                bllDataOfSqlServer.InsertLog((resultMessage + userEnd).ToString(), vipMobile, "营销送积分/储值自动发送", dtMarkingSendData.Rows[j]["vip_name"].ToString(), dtMarkingSendData.Rows[j]["card_id"].ToString());
                                            }
                                            else
                                                ErrorLog.WriteErrorLog("发送【营销送积分/储值】短信给运营商时报错：" + resm);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Per-row errors are logged with the full exception text and the loop
                        // moves on; any records already written for that row stay.
                        ErrorLog.WriteErrorLog("发送【营销送积分/储值】短信给运营商时报错：" + ex.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches query failures and column-lookup errors outside the per-row try; the
                // remaining rows go unprocessed and the error is logged with its stack trace.
                ErrorLog.WriteErrorLog("发送【营销送积分/储值】短信给运营商时报错：" + ex.ToString());
            }
        }
        #endregion
    }
}
