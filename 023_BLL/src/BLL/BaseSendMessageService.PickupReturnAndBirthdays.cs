/*
 * Sends automatic member notices for five events: pickup, return, member birthday, baby birthday
 * and points reaching a threshold. Each method does nothing unless isOpenFlag is 1. Otherwise it
 * loads candidate rows through bllDataOfSqlServer, fills the template with SetParamtes and skips
 * rows whose filled text is empty. Model.GlobalVar.SendType then picks the route: "0" sends SMS
 * through sendMessage.SendMessageByJxt, "1" records the row with status "2" without sending, and
 * "2" tries SMS or, when OnlySendWx is set, records members with an open ID and texts the rest.
 * Exceptions, and in three of the methods a failed SMS too, are written to ErrorLog and set the
 * ref isStart flag to true, which nothing here ever sets back to false.
 */
using System;
using System.Linq;
using System.Data;
using BLL;
using WxMessageSend.Comm;

namespace BLL
{
    public partial class BaseSendMessageService : IBaseSendMessageService
    {
        /// <summary>
        /// 会员取货短信，自动发送
        /// </summary>
        /// <param name="sendContent"></param>
        /// <param name="saveStartSendTiem"></param>
        /// <param name="saveEndSendTiem"></param>
        /// <param name="userEnd"></param>
        /// <param name="allsalehh"></param>
        /// <param name="isStart"></param>
        public void VipPickupSendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, int allsalehh, ref bool isStart)
        {
            // There are two levels of try. This outer one covers loading the table and every step
            // of a row before the inner try, so a throw there ends the whole pass. The inner one
            // around the send lets a failing row be logged while the loop goes on.
            try
            {
                // Any value other than 1 turns the feature off, and the method returns without
                // touching isStart.
                if (isOpenFlag.Equals(1))
                {
                    // Both time bounds are passed as DateTime.ToString() text, which follows the
                    // current culture's format. allsalehh is passed through unchanged.
                    DataTable dtCardQ = bllDataOfSqlServer.GetCardQhList(saveStartSendTiem.ToString(), saveEndSendTiem.ToString(), allsalehh);
                    // Collapses the rows to distinct (flow_no, card_id) pairs, so each pickup flow
                    // is handled once per card even when the query returns several lines for it.
                    // For rows (F1,C1), (F1,C1), (F2,C1) the loop runs twice.
                    var dtCardQFlatMs = dtCardQ.AsEnumerable().GroupBy(x => new { flow_no = x.Field<string>("flow_no"), card_id = x.Field<string>("card_id") }).Select(g => g.Key).ToList();
                    foreach (var item in dtCardQFlatMs)
                    {
                        // Goes back to the full table for the columns outside the key, using row 0
                        // of what the filter returns for this pair. Values from any other row of
                        // the same pair are not used. The pair is placed in the filter text as
                        // quoted literals.
                        DataRow drCardQ = DataTableTools.Where(dtCardQ, string.Format("flow_no = '{0}' and card_id = '{1}'", item.flow_no, item.card_id)).Rows[0];
                        // A DBNull column becomes an empty string through ToString, so a missing
                        // mobile shows up as "" rather than null.
                        string vipMobile = drCardQ["mobile"].ToString();
                        string vipflowno = item.flow_no;
                        string vipflowid = drCardQ["flow_id"].ToString();
                        string vipcardid = item.card_id;
                        string mpStorenoq = drCardQ["other2"].ToString();
                        // Fills the template from this row, with other2 as the last argument and 0
                        // and "" in the two middle slots. A null or empty result means nothing is
                        // to be sent, so the row is skipped with no log.
                        string sendContent2 = bllDataOfSqlServer.SetParamtes(sendContent, vipMobile, vipflowno, vipcardid, 0, "", mpStorenoq);
                        if (string.IsNullOrEmpty(sendContent2))
                        {
                            continue;
                        }
                        // oper_date must convert to a DateTime. A DBNull or unparsable value
                        // throws here, outside the inner try, and the outer catch ends the rest of
                        // the pass.
                        DateTime sendflowdate = Convert.ToDateTime(drCardQ["oper_date"]);
                        string sendBranchNo = drCardQ["branch_no"].ToString();//门店
                        if (!string.IsNullOrEmpty(sendBranchNo))
                        {
                            // Keeps only the first four characters, so 000123 becomes 0001. A
                            // non-empty value shorter than four characters throws, which also ends
                            // the pass through the outer catch.
                            sendBranchNo = sendBranchNo.Substring(0, 4);
                        }
                        // The row goes on to the send only when this check returns true; a false
                        // skips it without any log entry. The last argument is false on this
                        // pickup path.
                        bool checkIsExist = bllDataOfSqlServer.GetjcqhGrantFromMess(vipcardid, vipflowno, SIGfunc.TryDateTime(sendflowdate).Value, false);
                        if (!checkIsExist)
                        {                            
                            continue;
                        }
                        #region 真正的发送

                        // Inner try: an exception from any send or database call below is logged
                        // and sets isStart, and the loop moves on to the next pair.
                        try
                        {
                            string error = string.Empty;
                            if (Model.GlobalVar.SendType == "0")//指发给运营商
                            {
                                // SendType "0" needs a number. A blank or DBNull mobile reaches
                                // this check as an empty string, and the row is skipped with no
                                // record.
                                if (vipMobile.Trim() == "")
                                {
                                    continue;
                                }
                                // On success three writes follow in this order: the grant record,
                                // the t_rm_tend_luggage_info breakpoint keyed by flow_id with flag
                                // "1", and the send log. None of them runs when the send returns
                                // false.
                                if (sendMessage.SendMessageByJxt(sendContent2, vipMobile, out error))
                                {
                                    // The two trailing string flags differ by route. They are
                                    // "1","2" here and in the OnlySendWx SMS fallback, "1","0" for
                                    // SMS when OnlySendWx is off, and "2","0" for each WeChat
                                    // record.
                                    bllDataOfSqlServer.Eshop5InsertNewjcqhGrant(vipcardid, vipflowno, sendflowdate, sendBranchNo, false, "1", "2", sendContent2);
                                    bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_tend_luggage_info", vipflowid, "取货短信自动发送", "1");
                                    // The logged text is the filled content with userEnd appended.
                                    // vip_name and card_id come from the row picked by the filter.
                                    bllDataOfSqlServer.InsertLog((sendContent2 + userEnd).ToString(), vipMobile, "取货短信自动发送", drCardQ["vip_name"].ToString(), drCardQ["card_id"].ToString());
                                }
                                else
                                {
                                    // A false return is only logged with the sender's error text.
                                    // The row gets none of the three records, and isStart tells
                                    // the caller something failed.
                                    ErrorLog.WriteErrorLog("发送【取货】短信给运营商时报错：" + error);
                                    isStart = true;
                                }
                            }
                            else if (Model.GlobalVar.SendType == "1")//指发给微信
                            {
                                // No send call happens on this route. The row is only recorded
                                // with the "2","0" flags and its breakpoint, and no send log is
                                // written.
                                bllDataOfSqlServer.Eshop5InsertNewjcqhGrant(vipcardid, vipflowno, sendflowdate, sendBranchNo, false, "2", "0", sendContent2);
                                bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_tend_luggage_info", vipflowid, "取货短信自动发送", "1");
                            }
                            else if (Model.GlobalVar.SendType == "2")//先微信后短信
                            {
                                // OnlySendWx is read again for every row, so a change made while
                                // the loop runs takes effect from the next row.
                                bool onlySendWx = Model.GlobalVar.OnlySendWx;
                                if (!onlySendWx)
                                {
                                    // With OnlySendWx off, SMS is tried first. A member without a
                                    // mobile falls through to the open-ID check, and one with
                                    // neither gets nothing recorded.
                                    if (!string.IsNullOrEmpty(vipMobile))
                                    {
                                        if (sendMessage.SendMessageByJxt(sendContent2, vipMobile, out error))
                                        {
                                            // These are the same three writes as the "0" route,
                                            // but the grant carries "1","0" instead of "1","2".
                                            bllDataOfSqlServer.Eshop5InsertNewjcqhGrant(vipcardid, vipflowno, sendflowdate, sendBranchNo, false, "1", "0", sendContent2);
                                            bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_tend_luggage_info", vipflowid, "取货短信自动发送", "1");
                                            bllDataOfSqlServer.InsertLog((sendContent2 + userEnd).ToString(), vipMobile, "取货短信自动发送", drCardQ["vip_name"].ToString(), drCardQ["card_id"].ToString());
                                        }
                                        else
                                        {
                                            ErrorLog.WriteErrorLog("发送【取货】短信给运营商时报错：" + error);
                                            isStart = true;
                                        }
                                    }
                                    else if (bllDataOfSqlServer.IsOpenID(vipcardid))
                                    {
                                        bllDataOfSqlServer.Eshop5InsertNewjcqhGrant(vipcardid, vipflowno, sendflowdate, sendBranchNo, false, "2", "0", sendContent2);
                                        bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_tend_luggage_info", vipflowid, "取货短信自动发送", "1");
                                    }
                                }
                                else//只单发微信
                                {
                                    bool flag = true;
                                    if (onlySendWx == flag)
                                    {
                                        if (bllDataOfSqlServer.IsOpenID(vipcardid))
                                        {
                                            // With OnlySendWx on, a member with an open ID is
                                            // recorded for WeChat and SMS is not tried at all.
                                            bllDataOfSqlServer.Eshop5InsertNewjcqhGrant(vipcardid, vipflowno, sendflowdate, sendBranchNo, false, "2", "0", sendContent2);
                                            bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_tend_luggage_info", vipflowid, "取货短信自动发送", "1");
                                        }
                                        else//如果没有openid就发短信
                                        {
                                            // SMS is the fallback only for members without an open
                                            // ID. With no mobile either, the row is passed over
                                            // without a record or log.
                                            if (!string.IsNullOrEmpty(vipMobile))
                                            {
                                                if (sendMessage.SendMessageByJxt(sendContent2, vipMobile, out error))
                                                {
                                                    // This fallback writes the grant with "1","2", the
                                                    // same flags as the plain "0" route, not "1","0".
                                                    bllDataOfSqlServer.Eshop5InsertNewjcqhGrant(vipcardid, vipflowno, sendflowdate, sendBranchNo, false, "1", "2", sendContent2);
                                                    bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_tend_luggage_info", vipflowid, "取货短信自动发送", "1");
                                                    bllDataOfSqlServer.InsertLog((sendContent2 + userEnd).ToString(), vipMobile, "取货短信自动发送", drCardQ["vip_name"].ToString(), drCardQ["card_id"].ToString());
                                                }
                                                else
                                                {
                                                    ErrorLog.WriteErrorLog("发送【取货】短信给运营商时报错：" + error);
                                                    isStart = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception exc)
                        {
                            // An exception in the send block ends only this pair. The full
                            // exception text, stack included, is logged.
                            ErrorLog.WriteErrorLog("发送【取货】短信给运营商时报错：" + exc.ToString());
                            isStart = true;
                        }
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached when loading or preparing rows throws. The remaining pairs of this pass
                // are not processed.
                ErrorLog.WriteErrorLog("发送【取货】短信给运营商时报错：" + ex.ToString());
                isStart = true;
            }
        }

        /// <summary>
        /// 会员退货短信，自动发送
        /// </summary>
        /// <param name="isOpenFlag"></param>
        /// <param name="sendContent"></param>
        /// <param name="saveStartSendTiem"></param>
        /// <param name="saveEndSendTiem"></param>
        /// <param name="userEnd"></param>
        /// <param name="allsalehh"></param>
        /// <param name="isStart"></param>
        public void VipReturnGoodsSendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, int allsalehh, ref bool isStart)
        {
            // Same two-level try as the pickup method: a throw while reading a row's columns or
            // filling the template ends the pass, while a throw in the send block affects only
            // that row.
            try
            {
                if (isOpenFlag.Equals(1))
                {
                    // Return rows are handled one by one with no grouping, so two rows with the
                    // same flow and card are each sent. msflowid and vip_name are read only inside
                    // the send branches, so a row lacking them fails only there.
                    DataTable dtCardQ = bllDataOfSqlServer.GetCardThList(saveStartSendTiem.ToString(), saveEndSendTiem.ToString(), allsalehh);
                    for (int i = 0; i < dtCardQ.Rows.Count; i++)
                    {
                        string mobile = dtCardQ.Rows[i]["mobile"].ToString();
                        string flow_no = dtCardQ.Rows[i]["flow_no"].ToString();
                        string flow_id = dtCardQ.Rows[i]["flow_id"].ToString();
                        string card_id = dtCardQ.Rows[i]["card_id"].ToString();
                        // Unlike pickup, the last template argument is empty and there is no prior
                        // existence check. Every row whose filled text is non-empty goes to the
                        // send branches.
                        string sendContent2 = bllDataOfSqlServer.SetParamtes(sendContent, mobile, flow_no, card_id, 0, "", "");
                        if (string.IsNullOrEmpty(sendContent2))
                        {
                            continue;
                        }

                        #region 真正的发送

                        try
                        {
                            // error is filled by SendMessageByJxt and is only used in the log line
                            // when the send returns false.
                            string error = string.Empty;
                            if (Model.GlobalVar.SendType == "0")//指发给运营商
                            {
                                if (mobile.Trim() == "")
                                {
                                    continue;
                                }
                                if (sendMessage.SendMessageByJxt(sendContent2, mobile, out error))
                                {
                                    // There are four writes on SMS success. The message row keyed
                                    // by msflowid gets status "1" and the sent text. The status
                                    // update runs for card and flow, a t_rm_payflow breakpoint
                                    // with flag "0" is written, and then the log.
                                    bllDataOfSqlServer.Updatemess_t_vip_message(dtCardQ.Rows[i]["msflowid"].ToString(), sendContent2, "1", "", "");
                                    // The last argument is the expression SendType == "2". It is
                                    // false in this branch and in the "1" branch, and true in
                                    // every branch under SendType "2".
                                    bllDataOfSqlServer.Eshop5UpdateStatus10(dtCardQ.Rows[i]["card_id"].ToString(), dtCardQ.Rows[i]["flow_no"].ToString(), Model.GlobalVar.SendType == "2");
                                    bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_payflow", flow_id, "发送【会员退货】短信给运营商", "0");
                                    bllDataOfSqlServer.InsertLog((sendContent2 + userEnd).ToString(), mobile, "退货自动发送", dtCardQ.Rows[i]["vip_name"].ToString(), dtCardQ.Rows[i]["card_id"].ToString());
                                }
                                else
                                {
                                    // The message row keeps its old status when the send fails,
                                    // because no update runs on this path.
                                    ErrorLog.WriteErrorLog("发送【退货】短信给运营商时报错：" + error);
                                    isStart = true;
                                }
                            }
                            else if (Model.GlobalVar.SendType == "1")//指发给微信
                            {
                                // The "1" route sends nothing and leaves the msflowid message row
                                // unchanged. It runs only the status update and the breakpoint.
                                bllDataOfSqlServer.Eshop5UpdateStatus10(dtCardQ.Rows[i]["card_id"].ToString(), dtCardQ.Rows[i]["flow_no"].ToString(), Model.GlobalVar.SendType == "2");
                                bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_payflow", flow_id, "发送【会员退货】短信给运营商", "0");
                            }
                            else if (Model.GlobalVar.SendType == "2")//先微信后短信
                            {
                                bool onlySendWx = Model.GlobalVar.OnlySendWx;
                                if (!onlySendWx)
                                {
                                    // Here, unlike the pickup method, a row without a mobile is
                                    // not checked for an open ID. It is left with no record when
                                    // OnlySendWx is off.
                                    if (!string.IsNullOrEmpty(mobile))
                                    {
                                        if (sendMessage.SendMessageByJxt(sendContent2, mobile, out error))
                                        {
                                            bllDataOfSqlServer.Updatemess_t_vip_message(dtCardQ.Rows[i]["msflowid"].ToString(), sendContent2, "1", "", "");
                                            bllDataOfSqlServer.Eshop5UpdateStatus10(dtCardQ.Rows[i]["card_id"].ToString(), dtCardQ.Rows[i]["flow_no"].ToString(), Model.GlobalVar.SendType == "2");
                                            bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_payflow", flow_id, "发送【会员退货】短信给运营商", "0");
                                            bllDataOfSqlServer.InsertLog((sendContent2 + userEnd).ToString(), mobile, "退货自动发送", dtCardQ.Rows[i]["vip_name"].ToString(), dtCardQ.Rows[i]["card_id"].ToString());
                                        }
                                        else
                                        {
                                            ErrorLog.WriteErrorLog("发送【退货】短信给运营商时报错：" + error);
                                            isStart = true;
                                        }
                                    }
                                }
                                else//只单发微信
                                {
                                    bool flag = true;
                                    if (onlySendWx == flag)
                                    {
                                        if (bllDataOfSqlServer.IsOpenID(card_id))
                                        {
                                            // The WeChat record sets the message row's status to
                                            // "2", where the SMS paths use "1". No send log is
                                            // written for it.
                                            bllDataOfSqlServer.Updatemess_t_vip_message(dtCardQ.Rows[i]["msflowid"].ToString(), sendContent2, "2", "", "");
                                            bllDataOfSqlServer.Eshop5UpdateStatus10(dtCardQ.Rows[i]["card_id"].ToString(), dtCardQ.Rows[i]["flow_no"].ToString(), Model.GlobalVar.SendType == "2");
                                            bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_payflow", flow_id, "发送【会员退货】短信给运营商", "0");
                                        }
                                        else//如果没有openid就发短信
                                        {
                                            if (!string.IsNullOrEmpty(mobile))
                                            {
                                                if (sendMessage.SendMessageByJxt(sendContent2, mobile, out error))
                                                {
                                                    // This SMS fallback repeats the four writes of the
                                                    // plain SMS route, including status "1".
                                                    bllDataOfSqlServer.Updatemess_t_vip_message(dtCardQ.Rows[i]["msflowid"].ToString(), sendContent2, "1", "", "");
                                                    bllDataOfSqlServer.Eshop5UpdateStatus10(dtCardQ.Rows[i]["card_id"].ToString(), dtCardQ.Rows[i]["flow_no"].ToString(), Model.GlobalVar.SendType == "2");
                                                    bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_payflow", flow_id, "发送【会员退货】短信给运营商", "0");
                                                    bllDataOfSqlServer.InsertLog((sendContent2 + userEnd).ToString(), mobile, "退货自动发送", dtCardQ.Rows[i]["vip_name"].ToString(), dtCardQ.Rows[i]["card_id"].ToString());
                                                }
                                                else
                                                {
                                                    ErrorLog.WriteErrorLog("发送【退货】短信给运营商时报错：" + error);
                                                    isStart = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception exc)
                        {
                            // A failure in one row is logged with the full exception text, and the
                            // loop goes on to the next row.
                            ErrorLog.WriteErrorLog("发送【退货】短信给运营商时报错：" + exc.ToString());
                            isStart = true;
                        }
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                // Covers failures outside the per-row send, such as the query or a template fill,
                // and ends the pass.
                ErrorLog.WriteErrorLog("发送【退货】短信给运营商时报错：" + ex.ToString());
                isStart = true;
            }
        }

        /// <summary>
        /// 会员生日前X天发送短信
        /// </summary>
        /// <param name="isOpenFlag"></param>
        /// <param name="day"></param>
        /// <param name="time_Start"></param>
        /// <param name="time_end"></param>
        /// <param name="vipbirthday_save"></param>
        /// <param name="sendContent"></param>
        /// <param name="userEnd"></param>
        /// <param name="isStart"></param>
        public void VipBirthdayFrontDaySendMessage(int isOpenFlag, int day, string time_Start, string time_end, string vipbirthday_save, string sendContent, string userEnd, ref bool isStart)
        {
            try
            {
                //判断开始和结束的时间
                if (isOpenFlag.Equals(1))
                {
                    // Both bounds go through Convert.ToDateTime, so they must parse in the current
                    // culture. A bad string throws and is logged by the outer catch.
                    DateTime dtime_Start = Convert.ToDateTime(time_Start);
                    DateTime dtime_end = Convert.ToDateTime(time_end);
                    DateTime dtime_now = System.DateTime.Now;
                    // Rows are only read strictly inside the window. A now equal to either bound
                    // fails the check, and the method returns quietly without setting isStart.
                    if (System.DateTime.Compare(dtime_Start, dtime_now) < 0 && System.DateTime.Compare(dtime_end, dtime_now) > 0)
                    {
                        //设置短信发送时间
                        string[] sendtime = vipbirthday_save.Split('/');
                        // vipbirthday_save is split on '/'. When the first part is "1", nothing is
                        // sent before the hour in the second part, by the local clock. With "1/9",
                        // a run at 8:59 returns (8 < 9) and one at 9:00 goes on. A first part
                        // other than "1" ignores the hour, and a "1" with no slash makes
                        // sendtime[1] throw into the outer catch.
                        int dtime_now_hour = System.DateTime.Now.Hour;
                        //是否按时间发送
                        if (sendtime[0].ToString().Equals("1"))
                        {
                            int sendtime_t = System.Convert.ToInt32(sendtime[1].ToString());
                            // The early return skips the whole batch for this call. The rows stay
                            // as they are for the next call.
                            if (dtime_now_hour < sendtime_t)
                            {
                                return;
                            }
                        }
                        // The queued birthday notices (type 7) are read. Which members are due was
                        // decided when they were queued.
                        DataTable dtCardQ = bllDataOfSqlServer.GetVipBirthdayPending();
                        // For an empty table Count - 1 is -1, so the loop body never runs.
                        for (int i = 0; i <= dtCardQ.Rows.Count - 1; i++)
                        {
                            // msflowid comes from the row's flow_id column and is used only to
                            // update that message row after a send or WeChat record.
                            string mobile = dtCardQ.Rows[i]["mobile"].ToString();
                            string card_id = dtCardQ.Rows[i]["card_id"].ToString();
                            string msflowid = dtCardQ.Rows[i]["flow_id"].ToString();
                            // Birthday templates get an empty flow number, since only mobile and
                            // card_id are known for these rows.
                            string sendContent2 = bllDataOfSqlServer.SetParamtes(sendContent, mobile, "", card_id, 0, "", "");
                            if (string.IsNullOrEmpty(sendContent2))
                            {
                                continue;
                            }

                            #region 真正的发送

                            try
                            {
                                string error = string.Empty;
                                // The three routes are the same as in the pickup method, but no
                                // breakpoint is written on any birthday path. The message row's
                                // status is the only record besides the send log.
                                if (Model.GlobalVar.SendType == "0")//指发给运营商
                                {
                                    if (mobile.Trim() == "")
                                    {
                                        continue;
                                    }
                                    if (sendMessage.SendMessageByJxt(sendContent2, mobile, out error))
                                    {
                                        // This calls UpdateMess_t_vip_message with (id, status,
                                        // text). The other methods call Updatemess_t_vip_message
                                        // with (id, text, status, "", ""), so copying a call
                                        // between them needs the arguments reordered.
                                        bllDataOfSqlServer.UpdateMess_t_vip_message(msflowid, "1", sendContent2);
                                        bllDataOfSqlServer.InsertLog((sendContent2 + userEnd).ToString(), mobile, "会员生日前自动发送", dtCardQ.Rows[i]["vip_name"].ToString(), card_id);
                                    }
                                    else
                                    {
                                        ErrorLog.WriteErrorLog("发送【会员生日前X天】短信给运营商时报错：" + error);
                                        isStart = true;
                                    }
                                }
                                else if (Model.GlobalVar.SendType == "1")//指发给微信
                                {
                                    // On route "1" the row is only marked with status "2"; nothing
                                    // is sent from here.
                                    bllDataOfSqlServer.UpdateMess_t_vip_message(msflowid, "2", sendContent2);
                                }
                                else if (Model.GlobalVar.SendType == "2")//先微信后短信
                                {
                                    bool onlySendWx = Model.GlobalVar.OnlySendWx;
                                    if (!onlySendWx)
                                    {
                                        // With OnlySendWx off, a member without a mobile is not
                                        // tried by open ID and keeps the status it had.
                                        if (!string.IsNullOrEmpty(mobile))
                                        {
                                            #region "2.0" 短信接口
                                            if (sendMessage.SendMessageByJxt(sendContent2, mobile, out error))
                                            {
                                                // On success the message row gets status "1" and the
                                                // text, followed by the send log with userEnd
                                                // appended.
                                                bllDataOfSqlServer.UpdateMess_t_vip_message(msflowid, "1", sendContent2);
                                                bllDataOfSqlServer.InsertLog((sendContent2 + userEnd).ToString(), mobile, "会员生日前自动发送", dtCardQ.Rows[i]["vip_name"].ToString(), card_id);
                                            }
                                            else
                                            {
                                                ErrorLog.WriteErrorLog("发送【会员生日前X天】短信给运营商时报错：" + error);
                                                isStart = true;
                                            }
                                            #endregion
                                        }
                                    }
                                    else//只单发微信
                                    {
                                        bool flag = true;
                                        if (onlySendWx == flag)
                                        {
                                            if (bllDataOfSqlServer.IsOpenID(card_id))
                                            {
                                                // A member with an open ID is marked "2" and no SMS
                                                // is attempted.
                                                bllDataOfSqlServer.UpdateMess_t_vip_message(msflowid, "2", sendContent2);
                                            }
                                            else//如果没有openid就发短信
                                            {
                                                if (!string.IsNullOrEmpty(mobile))
                                                {
                                                    // SMS is the fallback for members without an open
                                                    // ID, and it needs a non-empty mobile.
                                                    if (sendMessage.SendMessageByJxt(sendContent2, mobile, out error))
                                                    {
                                                        bllDataOfSqlServer.UpdateMess_t_vip_message(msflowid, "1", sendContent2);
                                                        bllDataOfSqlServer.InsertLog((sendContent2 + userEnd).ToString(), mobile, "会员生日前自动发送", dtCardQ.Rows[i]["vip_name"].ToString(), card_id);
                                                    }
                                                    else
                                                    {
                                                        ErrorLog.WriteErrorLog("发送【会员生日前X天】短信给运营商时报错：" + error);
                                                        isStart = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure in one row is logged with the full exception text and
                                // sets isStart, and the loop continues with the next row.
                                ErrorLog.WriteErrorLog("发送【会员生日前X天】短信给运营商时报错：" + ex.ToString());
                                isStart = true;
                            }
                            #endregion
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Bad time strings, a malformed vipbirthday_save or a query failure land here, and
                // the pass ends.
                ErrorLog.WriteErrorLog("发送【会员生日前X天】短信报错：" + ex.ToString());
                isStart = true;
            }
        }

        /// <summary>
        /// 宝宝生日前X天发送短信
        /// </summary>
        /// <param name="isOpenFlag"></param>
        /// <param name="day"></param>
        /// <param name="time_Start"></param>
        /// <param name="time_end"></param>
        /// <param name="vipbirthday_save"></param>
        /// <param name="sendContent"></param>
        /// <param name="userEnd"></param>
        /// <param name="isStart"></param>
        public void BabyBirthdayFrontDaySendMessage(int isOpenFlag, int day, string time_Start, string time_end, string vipbirthday_save, string sendContent, string userEnd, ref bool isStart)
        {
            try
            {
                //判断开始和结束的时间
                if (isOpenFlag.Equals(1))
                {
                    // This uses the same window check and hour gate as the member birthday method,
                    // so the same parsing rules and "flag/hour" format apply.
                    DateTime dtime_Start = Convert.ToDateTime(time_Start);
                    DateTime dtime_end = Convert.ToDateTime(time_end);
                    DateTime dtime_now = System.DateTime.Now;
                    if (System.DateTime.Compare(dtime_Start, dtime_now) < 0 && System.DateTime.Compare(dtime_end, dtime_now) > 0)
                    {
                        //设置短信发送时间
                        string[] sendtime = vipbirthday_save.Split('/');
                        int dtime_now_hour = System.DateTime.Now.Hour;
                        //是否按时间发送
                        if (sendtime[0].ToString().Equals("1"))
                        {
                            int sendtime_t = System.Convert.ToInt32(sendtime[1].ToString());
                            if (dtime_now_hour < sendtime_t)
                            {
                                return;
                            }
                        }
                        // Unlike the member birthday method, the day count is passed to the query
                        // that picks the rows.
                        DataTable dtCardQ = bllDataOfSqlServer.GetObjpoAllListBabyBirthday(day);
                        for (int i = 0; i <= dtCardQ.Rows.Count - 1; i++)
                        {
                            string mobile = dtCardQ.Rows[i]["mobile"].ToString();
                            string card_id = dtCardQ.Rows[i]["card_id"].ToString();
                            string msflowid = dtCardQ.Rows[i]["flow_id"].ToString();
                            string sendContent2 = bllDataOfSqlServer.SetParamtes(sendContent, mobile, "", card_id, 0, "", "");
                            if (string.IsNullOrEmpty(sendContent2))
                            {
                                continue;
                            }

                            #region 真正的发送

                            try
                            {
                                string error = string.Empty;
                                // The routes mirror the member birthday method, but the message
                                // row is updated through Updatemess_t_vip_message with (id, text,
                                // status, "", "").
                                if (Model.GlobalVar.SendType == "0")//指发给运营商
                                {
                                    if (mobile.Trim() == "")
                                    {
                                        continue;
                                    }
                                    // A blank mobile on route "0" skips the row before any send or
                                    // update.
                                    if (sendMessage.SendMessageByJxt(sendContent2, mobile, out error))
                                    {
                                        bllDataOfSqlServer.Updatemess_t_vip_message(msflowid, sendContent2, "1", "", "");
                                        // This log call has four arguments and omits card_id,
                                        // unlike the log calls in the other methods.
                                        bllDataOfSqlServer.InsertLog((sendContent2 + userEnd).ToString(), mobile, "宝宝生日前自动发送", dtCardQ.Rows[i]["vip_name"].ToString());
                                    }
                                    else
                                    {
                                        // A failed SMS here is only logged and isStart keeps its
                                        // value. In this method only an exception sets the flag.
                                        ErrorLog.WriteErrorLog("发送【宝宝生日前X天】短信给运营商时报错：" + error);
                                    }
                                }
                                else if (Model.GlobalVar.SendType == "1")//指发给微信
                                {
                                    // Route "1" marks the message row with status "2" and writes
                                    // no log.
                                    bllDataOfSqlServer.Updatemess_t_vip_message(msflowid, sendContent2, "2", "", "");
                                }
                                else if (Model.GlobalVar.SendType == "2")//先微信后短信
                                {
                                    // OnlySendWx decides between trying SMS first and recording by
                                    // open ID first, as in the other methods.
                                    bool onlySendWx = Model.GlobalVar.OnlySendWx;
                                    if (!onlySendWx)
                                    {
                                        if (!string.IsNullOrEmpty(mobile))
                                        {
                                            #region "2.0" 短信接口
                                            // SMS success sets status "1" and writes the
                                            // four-argument log. A failure leaves the row
                                            // unchanged and, again, does not set isStart.
                                            if (sendMessage.SendMessageByJxt(sendContent2, mobile, out error))
                                            {
                                                bllDataOfSqlServer.Updatemess_t_vip_message(msflowid, sendContent2, "1", "", "");
                                                bllDataOfSqlServer.InsertLog((sendContent2 + userEnd).ToString(), mobile, "宝宝生日前自动发送", dtCardQ.Rows[i]["vip_name"].ToString());
                                            }
                                            else
                                            {
                                                ErrorLog.WriteErrorLog("发送【宝宝生日前X天】短信给运营商时报错：" + error);
                                            }
                                            #endregion
                                        }
                                    }
                                    else//只单发微信
                                    {
                                        bool flag = true;
                                        if (onlySendWx == flag)
                                        {
                                            // A member with an open ID is marked "2" without an
                                            // SMS attempt.
                                            if (bllDataOfSqlServer.IsOpenID(card_id))
                                            {
                                                bllDataOfSqlServer.Updatemess_t_vip_message(msflowid, sendContent2, "2", "", "");
                                            }
                                            else//如果没有openid就发短信
                                            {
                                                if (!string.IsNullOrEmpty(mobile))
                                                {
                                                    if (sendMessage.SendMessageByJxt(sendContent2, mobile, out error))
                                                    {
                                                        bllDataOfSqlServer.Updatemess_t_vip_message(msflowid, sendContent2, "1", "", "");
                                                        bllDataOfSqlServer.InsertLog((sendContent2 + userEnd).ToString(), mobile, "宝宝生日前自动发送", dtCardQ.Rows[i]["vip_name"].ToString());
                                                    }
                                                    else
                                                    {
                                                        ErrorLog.WriteErrorLog("发送【宝宝生日前X天】短信给运营商时报错：" + error);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Exceptions still set isStart here, even though failed sends in
                                // this method do not.
                                ErrorLog.WriteErrorLog("发送【宝宝生日前X天】短信给运营商时报错：" + ex.ToString());
                                isStart = true;
                            }
                            #endregion
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Ends the pass. Reached on bad time strings, a malformed vipbirthday_save or a
                // failing query.
                ErrorLog.WriteErrorLog("发送【宝宝生日前X天】短信报错：" + ex.ToString());
                isStart = true;
            }
        }

        /// <summary>
        /// 会员积分满X分
        /// </summary>
        /// <param name="isOpenFlag"></param>
        /// <param name="accNum"></param>
        /// <param name="sendContent"></param>
        /// <param name="userEnd"></param>
        /// <param name="isStart"></param>
        public void VipAccFullSendMessage(int isOpenFlag, int accNum, string sendContent, string userEnd, ref bool isStart)
        {
            try
            {
                if (isOpenFlag.Equals(1))
                {
                    // accNum is the only input to the candidate query. Each returned row must
                    // provide mobile, card_id, flow_id and vip_name.
                    DataTable dtList = bllDataOfSqlServer.GetObjpoAllList5(accNum);
                    for (int i = 0; i <= dtList.Rows.Count - 1; i++)
                    {
                        string mobile = dtList.Rows[i]["mobile"].ToString();
                        string card_id = dtList.Rows[i]["card_id"].ToString();
                        string flow_id = dtList.Rows[i]["flow_id"].ToString();
                        // The template is filled with only the mobile and card, leaving the flow
                        // number and other2 slots empty.
                        string sendContent2 = bllDataOfSqlServer.SetParamtes(sendContent, mobile, "", card_id, 0, "", "");
                        if (string.IsNullOrEmpty(sendContent2))
                        {
                            continue;
                        }

                        #region 真正的发送

                        try
                        {
                            string error = string.Empty;
                            // The routes mirror the return method, except that the row id is
                            // flow_id and the breakpoint goes to t_rm_vip_info.
                            if (Model.GlobalVar.SendType == "0")//指发给运营商
                            {
                                if (mobile.Trim() == "")
                                {
                                    continue;
                                }
                                if (sendMessage.SendMessageByJxt(sendContent2, mobile, out error))
                                {
                                    // flow_id is both the message-row id and the key of the
                                    // t_rm_vip_info breakpoint, which is written with flag "2".
                                    bllDataOfSqlServer.Updatemess_t_vip_message(flow_id, sendContent2, "1", "", "");
                                    bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_info", flow_id, "发送【会员积分满X分】短信给运营商", "2");
                                    bllDataOfSqlServer.InsertLog((sendContent2 + userEnd).ToString(), mobile, "会员积分满自动发送", dtList.Rows[i]["vip_name"].ToString(), card_id);
                                }
                                else
                                {
                                    // As in the baby birthday method, a failed send is logged
                                    // without setting isStart.
                                    ErrorLog.WriteErrorLog("发送【会员积分满X分】短信给运营商时报错：" + error);
                                }
                            }
                            else if (Model.GlobalVar.SendType == "1")//指发给微信
                            {
                                // Route "1" sends nothing. It sets status "2" and writes the
                                // breakpoint, with no log.
                                bllDataOfSqlServer.Updatemess_t_vip_message(flow_id, sendContent2, "2", "", "");
                                bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_info", flow_id, "发送【会员积分满X分】短信给运营商", "2");
                            }
                            else if (Model.GlobalVar.SendType == "2")//先微信后短信
                            {
                                bool onlySendWx = Model.GlobalVar.OnlySendWx;
                                // With OnlySendWx off, only members with a mobile are texted.
                                // Those without one get no record.
                                if (!onlySendWx)
                                {
                                    if (!string.IsNullOrEmpty(mobile))
                                    {
                                        if (sendMessage.SendMessageByJxt(sendContent2, mobile, out error))
                                        {
                                            bllDataOfSqlServer.Updatemess_t_vip_message(flow_id, sendContent2, "1", "", "");
                                            bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_info", flow_id, "发送【会员积分满X分】短信给运营商", "2");
                                            bllDataOfSqlServer.InsertLog((sendContent2 + userEnd).ToString(), mobile, "会员积分满自动发送", dtList.Rows[i]["vip_name"].ToString(), card_id);
                                        }
                                        else
                                        {
                                            ErrorLog.WriteErrorLog("发送【会员积分满X分】短信给运营商时报错：" + error);
                                        }
                                    }
                                }
                                else//只单发微信
                                {
                                    bool flag = true;
                                    if (onlySendWx == flag)
                                    {
                                        // A member with an open ID gets status "2" and the
                                        // breakpoint, and no SMS.
                                        if (bllDataOfSqlServer.IsOpenID(card_id))
                                        {
                                            bllDataOfSqlServer.Updatemess_t_vip_message(flow_id, sendContent2, "2", "", "");
                                            bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_info", flow_id, "发送【会员积分满X分】短信给运营商", "2");
                                        }
                                        else//如果没有openid就发短信
                                        {
                                            if (!string.IsNullOrEmpty(mobile))
                                            {
                                                // The SMS fallback repeats the three writes of route
                                                // "0": status "1", breakpoint, then log.
                                                if (sendMessage.SendMessageByJxt(sendContent2, mobile, out error))
                                                {
                                                    bllDataOfSqlServer.Updatemess_t_vip_message(flow_id, sendContent2, "1", "", "");
                                                    bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_info", flow_id, "发送【会员积分满X分】短信给运营商", "2");
                                                    bllDataOfSqlServer.InsertLog((sendContent2 + userEnd).ToString(), mobile, "会员积分满自动发送", dtList.Rows[i]["vip_name"].ToString(), card_id);
                                                }
                                                else
                                                {
                                                    ErrorLog.WriteErrorLog("发送【会员积分满X分】短信给运营商时报错：" + error);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Only ex.Message is logged here, so the entry has no stack trace,
                            // whereas the other methods log ex.ToString().
                            ErrorLog.WriteErrorLog("发送【会员积分满X分】短信给运营商时报错：" + ex.Message);
                            isStart = true;
                        }
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                // This also logs ex.Message only. Like every outer catch here, it ends the pass
                // and sets isStart.
                ErrorLog.WriteErrorLog("发送【会员积分满X分】短信报错：" + ex.Message);
                isStart = true;
            }
        }
    }
}
