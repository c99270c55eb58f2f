/*
 * Runs automatic member notification jobs: each public method takes an on/off flag and a message
 * template, loads candidate rows through bllDataOfSqlServer, and fills the template for each row.
 * Depending on GlobalVar.SendType and GlobalVar.OnlySendWx, a row is then either sent as SMS
 * through sendMessage.SendMessageByJxt or recorded on the IsOpenID path without an SMS. After a
 * successful send the row is marked in the database, and a log entry is written with userEnd
 * appended to the text. Errors go to ErrorLog and are reported to the caller by setting the ref
 * flag isStart to true. Every job method dereferences bllDataOfSqlServer and sendMessage, so both
 * must already exist when a job runs.
 */
using Model;
using System;
using System.Linq;
using System.Xml.XPath;
using System.Data;
using WxMessageSend.BLL.Comm;
using BLL.Comm;
using WxMessageSend.Comm;
using System.Runtime.Remoting.Messaging;
using WxMessageSend.Model;
using WxMessageSend.DAL;

namespace BLL
{
    /// <summary>
    /// 短信服务的公共基础类
    /// </summary>
    public partial class BaseSendMessageService : IBaseSendMessageService
    {

        #region 属性
        /// <summary>
        ///     
        ///     登陆服务器的App标识
        ///     
        /// </summary>
        public string AppCode { get; set; }

        /// <summary>
        ///     
        ///     SqlServer服务器名
        ///     
        /// </summary>
        public string ServerName { get; set; }

        /// <summary>
        ///     
        ///     数据库的名称
        ///     
        /// </summary>
        public string DataBase { get; set; }

        /// <summary>
        ///     
        ///     数据库的登陆名
        ///     
        /// </summary>
        public string DbLogin { get; set; }

        /// <summary>
        ///     
        ///     数据库登陆名的密码
        ///     
        /// </summary>
        public string DbPassword { get; set; }

        #endregion

        /// <summary>
        /// 错误日志回调函数
        /// </summary>
        public ErrorClass ErrorTimerCanllbak = null;

        /// <summary>
        /// Creates the SQL Server data helper and the SMS sender that the job methods call;
        /// ErrorTimerCanllbak stays null.
        /// </summary>
        public BaseSendMessageService()
        {
            bllDataOfSqlServer = new DataOfSqlServer();
            sendMessage = new SendMessage();
        }

        //初始化
        public BaseSendMessageService(ErrorClass CallbackEvent)
        {
            // Same setup as the parameterless constructor, and also keeps the supplied ErrorClass
            // callback in ErrorTimerCanllbak.
            bllDataOfSqlServer = new DataOfSqlServer();
            sendMessage = new SendMessage();
            this.ErrorTimerCanllbak = CallbackEvent;
        }

        /// <summary>
        /// Copies connection settings from a ProductDataInfo into the public properties.
        /// </summary>
        public BaseSendMessageService(Model.ProductDataInfo p)
        {

            this.AppCode = AppCode;
            // The names differ between the two types: ExampleName goes to ServerName, DBName to
            // DataBase, Account to DbLogin and Password to DbPassword.
            this.ServerName = p.ExampleName;
            this.DataBase = p.DBName;
            this.DbLogin = p.Account;
            this.DbPassword = p.Password;


        }

        #region 储值卡到期余额回调函数
        /// <summary>
        /// Stored-value card balance reminder, run only when isOpenFlag is 1. lowerAmt is a
        /// threshold in whole units, compared after the stored amount has been divided by 10000.
        /// Each row has its own try, so one failing row does not stop the rest. Any failure sets
        /// isStart to true, and the method never sets it back to false.
        /// </summary>
        public void VipStoredCardAmtLowerSendMessage(int isOpenFlag, int lowerAmt, string sendContent, string userEnd, ref bool isStart)
        {
            try
            {
                if (isOpenFlag.Equals(1))
                {
                    // The query already takes lowerAmt, but the balance is checked again for each
                    // row after decryption below.
                    DataTable dt = bllDataOfSqlServer.GetVipSaveScore(lowerAmt);

                    for (int i = 0; i <= dt.Rows.Count - 1; i++)
                    {
                        decimal money = 0;
                        // residual_amt is stored encrypted. If the decrypted text does not parse,
                        // TryParse leaves money at 0, so the row counts as below any positive
                        // threshold.
                        decimal.TryParse(EncryptAndDecrypt.Decrypt(dt.Rows[i]["residual_amt"].ToString()), out money);
                        // Convert.ToInt32 rounds to the nearest integer, ties to even. For
                        // example, a decrypted 1234500 becomes 123.45 and rounds to 123. With
                        // lowerAmt 100 the row is skipped because 123 >= 100; with lowerAmt 200 it
                        // goes on.
                        int moneyint = Convert.ToInt32(money / 10000);
                        if (moneyint >= lowerAmt)
                        {
                            continue;
                        }

                        string mobile = dt.Rows[i]["mobile"].ToString();
                        string cardid = dt.Rows[i]["card_id"].ToString();
                        string flowid = dt.Rows[i]["flow_id"].ToString();
                        // Rows without a mobile number are skipped before any SendType branch, so
                        // they are also skipped on the IsOpenID path.
                        if (mobile.Trim() == "")
                        {
                            continue;
                        }
                        // SetParamtes fills the template for this member. An empty result means
                        // there is nothing to send, so the row is skipped.
                        string newcontent = bllDataOfSqlServer.SetParamtes(sendContent, mobile, "", cardid, 0, "", "");
                        if (string.IsNullOrEmpty(newcontent))
                        {
                            continue;
                        }

                        try
                        {
                            string reason = string.Empty;
                            // SendType "0" always sends SMS, and "2" chooses by OnlySendWx below.
                            // With any other value this job sends and records nothing.
                            if (GlobalVar.SendType == "0")
                            {
                                bool isOK = sendMessage.SendMessageByJxt(newcontent, mobile, out reason);
                                if (isOK)
                                {
                                    // Status "1" marks the vip message row, found by flow_id, as
                                    // sent by SMS. The log entry then stores the text with userEnd
                                    // appended.
                                    bllDataOfSqlServer.UpdateMess_t_vip_message(flowid, "1", newcontent);
                                    bllDataOfSqlServer.InsertLog((newcontent + userEnd).ToString(), mobile, "储值卡余额提醒自动发送", dt.Rows[i]["vip_name"].ToString(), cardid);

                                }
                                else
                                {
                                    // The sender returned false. Its message is in reason, and the
                                    // row is left unmarked.
                                    ErrorLog.WriteErrorLog("发送【会员储值卡金额低于】短信给运营商时报错：" + reason);
                                    isStart = true;
                                }
                            }
                            else if (GlobalVar.SendType == "2")
                            {
                                // When OnlySendWx is false, type "2" works like type "0" for
                                // members that have a mobile number.
                                if (!GlobalVar.OnlySendWx)
                                {
                                    if (!string.IsNullOrEmpty(mobile))
                                    {
                                        bool isOK = sendMessage.SendMessageByJxt(newcontent, mobile, out reason);
                                        if (isOK)
                                        {
                                            bllDataOfSqlServer.UpdateMess_t_vip_message(flowid, "1", newcontent);
                                            bllDataOfSqlServer.InsertLog((newcontent + userEnd).ToString(), mobile, "储值卡余额提醒自动发送", dt.Rows[i]["vip_name"].ToString(), cardid);

                                        }
                                        else
                                        {
                                            ErrorLog.WriteErrorLog("发送【会员储值卡金额低于】短信给运营商时报错：" + reason);
                                            isStart = true;
                                        }
                                    }
                                }
                                else
                                {
                                    // When OnlySendWx is true, members for which IsOpenID returns
                                    // true get status "2" and no SMS; all others fall back to SMS.
                                    if (bllDataOfSqlServer.IsOpenID(cardid))
                                    {
                                        bllDataOfSqlServer.UpdateMess_t_vip_message(flowid, "2", newcontent);

                                    }
                                    else
                                    {
                                        if (!string.IsNullOrEmpty(mobile))
                                        {
                                            bool isOK = sendMessage.SendMessageByJxt(newcontent, mobile, out reason);
                                            if (isOK)
                                            {
                                                bllDataOfSqlServer.UpdateMess_t_vip_message(flowid, "1", newcontent);
                                                bllDataOfSqlServer.InsertLog((newcontent + userEnd).ToString(), mobile, "储值卡余额提醒自动发送", dt.Rows[i]["vip_name"].ToString(), cardid);

                                            }
                                            else
                                            {
                                                ErrorLog.WriteErrorLog("发送【会员储值卡金额低于】短信给运营商时报错：" + reason);
                                                isStart = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // The per-row catch logs the full exception, sets isStart and moves on
                            // to the next row.
                            ErrorLog.WriteErrorLog("发送【会员储值卡金额低于】短信给运营商时报错：" + ex.ToString());
                            isStart = true;
                        }
                    }
                }
            }
            catch (Exception exitem)
            {
                // The outer catch covers the query and anything outside the per-row try; once it
                // fires, the remaining rows are not processed.
                ErrorLog.WriteErrorLog("发送【会员储值卡金额低于】短信报错：" + exitem.ToString());
                isStart = true;
            }
        }
        #endregion

        #region 会员消费达到X金额回调函数
        /// <summary>
        /// Notice for members whose consumption reached an amount. price, the send window and
        /// allsalehh are passed to the query. This method has no per-row try, so one exception ends
        /// the whole loop through the outer catch.
        /// </summary>
        public void VipConsumeAmtAboveSendMessage(int isOpenFlag, int price, string sendContent, DateTime saveStartSendTiem,
            DateTime saveEndSendTiem, bool vipSaleSingle, string userEnd, int allsalehh, ref bool isStart)
        {

            try
            {
                if (isOpenFlag.Equals(1))
                {
                    // The window bounds are passed as DateTime.ToString() text, so their format
                    // follows the current culture.
                    DataTable dt = bllDataOfSqlServer.GetObjpoAllListiShop4(price, saveStartSendTiem.ToString(), saveEndSendTiem.ToString(), allsalehh);
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string reason = string.Empty;
                        string mobile = dt.Rows[i]["mobile"].ToString();
                        // flow_no fills the template, while the flow_id column identifies the vip
                        // message row that is updated after sending.
                        string flowid = dt.Rows[i]["flow_no"].ToString();
                        string cardid = dt.Rows[i]["card_id"].ToString();
                        string newcontent = bllDataOfSqlServer.SetParamtes(sendContent, mobile, flowid, cardid, 0, "", "");

                        if (GlobalVar.SendType == "0")
                        {
                            // The empty-mobile and empty-content checks apply only to type "0". In
                            // type "2" only the mobile is checked before sending.
                            if (mobile.Trim() == "")
                            {
                                continue;
                            }
                            if (string.IsNullOrEmpty(newcontent))
                            {
                                continue;
                            }
                            bool isOK = sendMessage.SendMessageByJxt(newcontent, mobile, out reason);
                            if (isOK)
                            {
                                // Updatemess_t_vip_message takes the content before the status;
                                // status "1" means sent by SMS.
                                bllDataOfSqlServer.Updatemess_t_vip_message(dt.Rows[i]["flow_id"].ToString(), newcontent, "1", "", "");
                                bllDataOfSqlServer.InsertLog((newcontent + userEnd).ToString(), mobile, "会员消费满自动发送", dt.Rows[i]["vip_name"].ToString(), dt.Rows[i]["card_id"].ToString());
                            }
                            else
                            {
                                ErrorLog.WriteErrorLog("发送【会员消费X元以上】短信给运营商时报错：" + reason);
                                isStart = true;
                            }

                        }
                        else if (GlobalVar.SendType == "2")
                        {
                            // With OnlySendWx false, every member with a mobile number gets an
                            // SMS, whether or not IsOpenID would return true.
                            if (!GlobalVar.OnlySendWx)
                            {
                                if (!string.IsNullOrEmpty(mobile))
                                {
                                    bool isOK = sendMessage.SendMessageByJxt(newcontent, mobile, out reason);
                                    if (isOK)
                                    {
                                        bllDataOfSqlServer.Updatemess_t_vip_message(dt.Rows[i]["flow_id"].ToString(), newcontent, "1", "", "");
                                        bllDataOfSqlServer.InsertLog((newcontent + userEnd).ToString(), mobile, "会员消费满自动发送", dt.Rows[i]["vip_name"].ToString(), dt.Rows[i]["card_id"].ToString());
                                    }
                                    else
                                    {
                                        ErrorLog.WriteErrorLog("发送【会员消费X元以上】短信给运营商时报错：" + reason);
                                        isStart = true;
                                    }
                                }
                            }
                            else
                            {
                                if (bllDataOfSqlServer.IsOpenID(cardid))
                                {
                                    // On the IsOpenID path the row gets status "2" and no SMS is
                                    // sent.
                                    bllDataOfSqlServer.Updatemess_t_vip_message(dt.Rows[i]["flow_id"].ToString(), newcontent, "2", "", "");
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(mobile))
                                    {
                                        bool isOK = sendMessage.SendMessageByJxt(newcontent, mobile, out reason);
                                        if (isOK)
                                        {
                                            bllDataOfSqlServer.Updatemess_t_vip_message(dt.Rows[i]["flow_id"].ToString(), newcontent, "1", "", "");
                                            bllDataOfSqlServer.InsertLog((newcontent + userEnd).ToString(), mobile, "会员消费满自动发送", dt.Rows[i]["vip_name"].ToString(), dt.Rows[i]["card_id"].ToString());
                                        }
                                        else
                                        {
                                            ErrorLog.WriteErrorLog("发送【会员消费X元以上】短信给运营商时报错：" + reason);
                                            isStart = true;
                                        }
                                    }
                                }
                            }
                        }
                    }


                }
            }
            catch (Exception ex)
            {
                // Only ex.Message is logged here, so the stack trace is not kept, and the rows
                // after the failing one are not handled.
                ErrorLog.WriteErrorLog("发送【会员消费X元以上】短信报错：" + ex.Message);
                isStart = true;
            }
        }

        #endregion

        #region 会员计次消费X次以上

        /// <summary>
        /// Notice for timed-consumption cards. Rows for which GetjiciGrantFromMess returns false
        /// are skipped. Each handled row is recorded with Eshop5InsertNewjiciGrant or its WX
        /// variant, plus a breakpoint on t_rm_vip_stored_saleflow keyed by flow_id. A send the
        /// provider rejects is only logged; isStart is set only when an exception is caught.
        /// </summary>
        public void VipTimeConsumeNumAboveSendMessage(int isOpenFlag, int consumeNum, string sendContent, DateTime saveStartSendTiem,
            DateTime saveEndSendTiem, string userEnd, int allsalehh, ref bool isStart)
        {

            try
            {
                if (isOpenFlag.Equals(1))
                {
                    DataTable dt = bllDataOfSqlServer.GetObjpoAllListijici(consumeNum, saveStartSendTiem.ToString(), saveEndSendTiem.ToString(), allsalehh);
                    // Keeps the original template so that each row starts from the same text.
                    string Sendmesscontent = sendContent;
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        sendContent = Sendmesscontent;
                        string mobile = dt.Rows[i]["mobile"].ToString();
                        string flowid = dt.Rows[i]["flow_id"].ToString();
                        string flowno = dt.Rows[i]["flow_no"].ToString();
                        string cardid = dt.Rows[i]["card_id"].ToString();
                        string branchno = dt.Rows[i]["consum_branch_no"].ToString();
                        // flow_no fills the template, while flow_id is the key written to the
                        // breakpoint.
                        string newcontent = bllDataOfSqlServer.SetParamtes(sendContent, mobile, flowno, cardid, 0, "", "");

                        // Convert.ToDateTime throws on a missing oper_date. This line and the
                        // Replace calls below are outside the per-row try, so such an error ends
                        // the batch through the outer catch.
                        DateTime saleTime = Convert.ToDateTime(dt.Rows[i]["oper_date"]);
                        // Rows for which this check returns false are skipped before anything is
                        // sent or recorded.
                        if (!bllDataOfSqlServer.GetjiciGrantFromMess(cardid, flowno, saleTime))
                        {
                            continue;
                        }
                        // #sale_date is filled after SetParamtes, using the sale's oper_date with
                        // a 24-hour clock.
                        newcontent = newcontent.Replace("#sale_date", saleTime.ToString("yyyy-MM-dd HH:mm:ss"));
                        // Fills the expiry, service name, sheet number and branch name from the
                        // same row.
                        newcontent = VipTimeConsumeNumAboveTemplateResolve(newcontent, dt.Rows[i]);

                        try
                        {
                            string reason = string.Empty;
                            if (GlobalVar.SendType == "0")
                            {
                                // In type "0", an empty text or mobile skips the row without
                                // writing any grant, breakpoint or log.
                                if (string.IsNullOrEmpty(newcontent))
                                {
                                    continue;
                                }
                                if (mobile.Trim() == "")
                                {
                                    continue;
                                }
                                bool isOK = sendMessage.SendMessageByJxt(newcontent, mobile, out reason);
                                if (isOK)
                                {
                                    // The grant stores the card, flow_no, sale time, text,
                                    // GlobalVar.Send_flag_wx and the branch. It is followed by the
                                    // breakpoint and then the log entry.
                                    bllDataOfSqlServer.Eshop5InsertNewjiciGrant(dt.Rows[i]["card_id"].ToString(), dt.Rows[i]["flow_no"].ToString(),
                                        Convert.ToDateTime(dt.Rows[i]["oper_date"]), newcontent, GlobalVar.Send_flag_wx, branchno, "计次消费");
                                    bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_stored_saleflow", flowid, "会员计次消费X次以上", "0");
                                    bllDataOfSqlServer.InsertLog((newcontent + userEnd).ToString(), mobile, "会员计次消费满自动发送", dt.Rows[i]["vip_name"].ToString(), dt.Rows[i]["card_id"].ToString());
                                }
                                else
                                {
                                    ErrorLog.WriteErrorLog("发送【会员计次消费X次以上】短信给运营商时报错：" + reason);
                                }
                            }
                            else if (GlobalVar.SendType == "1" && bllDataOfSqlServer.IsOpenID(cardid))
                            {
                                // The WX variant takes no send flag, and no SMS is sent.
                                bllDataOfSqlServer.Eshop5InsertNewjiciGrantWX(dt.Rows[i]["card_id"].ToString(), dt.Rows[i]["flow_no"].ToString(),
                                        Convert.ToDateTime(dt.Rows[i]["oper_date"]), newcontent, branchno, "计次消费");
                                bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_stored_saleflow", flowid, "会员计次消费X次以上", "0");

                            }
                            else if (GlobalVar.SendType == "2")
                            {
                                if (!GlobalVar.OnlySendWx)
                                {
                                    if (!string.IsNullOrEmpty(mobile))
                                    {
                                        bool isOK = sendMessage.SendMessageByJxt(newcontent, mobile, out reason);
                                        if (isOK)
                                        {
                                            // The flag passed here is "0", while the SMS fallback
                                            // under OnlySendWx passes "2".
                                            bllDataOfSqlServer.Eshop5InsertNewjiciGrant(dt.Rows[i]["card_id"].ToString(), dt.Rows[i]["flow_no"].ToString(),
                                           Convert.ToDateTime(dt.Rows[i]["oper_date"]), newcontent, "0", branchno, "计次消费");
                                            bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_stored_saleflow", flowid, "会员计次消费X次以上", "0");
                                            bllDataOfSqlServer.InsertLog((newcontent + userEnd).ToString(), mobile, "会员计次消费满自动发送", dt.Rows[i]["vip_name"].ToString(), dt.Rows[i]["card_id"].ToString());
                                        }
                                        else
                                        {
                                            ErrorLog.WriteErrorLog("发送【会员计次消费X次以上】短信给运营商时报错：" + reason);
                                        }
                                    }
                                    else
                                    {
                                        // In type "2" with OnlySendWx false, a member without a
                                        // mobile number still gets the WX record when IsOpenID
                                        // returns true.
                                        if (bllDataOfSqlServer.IsOpenID(cardid))
                                        {
                                            bllDataOfSqlServer.Eshop5InsertNewjiciGrantWX(dt.Rows[i]["card_id"].ToString(), dt.Rows[i]["flow_no"].ToString(),
                                            Convert.ToDateTime(dt.Rows[i]["oper_date"]), newcontent, branchno, "计次消费");
                                            bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_stored_saleflow", flowid, "会员计次消费X次以上", "0");
                                        }
                                    }
                                }
                                else
                                {
                                    // With OnlySendWx true, the WX record is preferred, and SMS is
                                    // used only when IsOpenID returns false.
                                    if (bllDataOfSqlServer.IsOpenID(cardid))
                                    {
                                        bllDataOfSqlServer.Eshop5InsertNewjiciGrantWX(dt.Rows[i]["card_id"].ToString(), dt.Rows[i]["flow_no"].ToString(),
                                        Convert.ToDateTime(dt.Rows[i]["oper_date"]), newcontent, branchno, "计次消费");
                                        bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_stored_saleflow", flowid, "会员计次消费X次以上", "0");
                                    }
                                    else
                                    {
                                        if (!string.IsNullOrEmpty(mobile))
                                        {
                                            bool isOK = sendMessage.SendMessageByJxt(newcontent, mobile, out reason);
                                            if (isOK)
                                            {
                                                bllDataOfSqlServer.Eshop5InsertNewjiciGrant(dt.Rows[i]["card_id"].ToString(), dt.Rows[i]["flow_no"].ToString(),
                                          Convert.ToDateTime(dt.Rows[i]["oper_date"]), newcontent, "2", branchno, "计次消费");
                                                bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vip_stored_saleflow", flowid, "会员计次消费X次以上", "0");
                                                bllDataOfSqlServer.InsertLog((newcontent + userEnd).ToString(), mobile, "会员计次消费满自动发送", dt.Rows[i]["vip_name"].ToString(), dt.Rows[i]["card_id"].ToString());
                                            }
                                            else
                                            {
                                                ErrorLog.WriteErrorLog("发送【会员计次消费X次以上】短信给运营商时报错：" + reason);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // The per-row catch logs the message and sets isStart, and the loop
                            // continues with the next row.
                            ErrorLog.WriteErrorLog("发送【会员计次消费X次以上】短信报错：" + ex.Message);
                            isStart = true;
                        }
                    }


                }
            }
            catch (Exception ex)
            {
                // Reached for query failures and for errors raised before the per-row try, such as
                // a bad oper_date.
                ErrorLog.WriteErrorLog("发送【会员计次消费X次以上】短信报错：" + ex.Message);
                isStart = true;
            }
        }
        #endregion

        /// <summary>
        /// Replaces four placeholders in an already filled template with values from the sale row.
        /// A null row or blank content is returned unchanged.
        /// </summary>
        private string VipTimeConsumeNumAboveTemplateResolve(string content, DataRow row)
        {
            if (row == null || string.IsNullOrWhiteSpace(content)) return content;
            // If SIGfunc.TryDateTime cannot read expire_date, it yields no value, and the expiry
            // placeholder becomes an empty string instead of raising an error.
            DateTime? expireTime = SIGfunc.TryDateTime(row["expire_date"]);

            content = content.Replace(MessageLabel.StoredExpireTime.Field, (expireTime.HasValue) ? expireTime.Value.ToString("yyyy-MM-dd HH:mm:ss") : "");
            // server_name fills the StoredName label and flow_no fills the sheet number.
            // #branch_name is a literal token rather than a MessageLabel field.
            content = content.Replace(MessageLabel.StoredName.Field, SIGfunc.TryStr(row["server_name"]));
            content = content.Replace(MessageLabel.StoredSheetNo.Field, SIGfunc.TryStr(row["flow_no"]));
            content = content.Replace("#branch_name", SIGfunc.TryStr(row["consum_branch_name"]));

            return content;
        }

        #region 寄存短信

        /// <summary>
        /// Deposit notice. Rows are grouped by the (flow_no, card_id) pair so each pair is handled
        /// once, and the first row matching a pair supplies the mobile, name, branch and time.
        /// Handled pairs are checked with GetjcqhGrantFromMess, recorded with
        /// Eshop5InsertNewjcqhGrant, and get a breakpoint on t_rm_tend_luggage_info keyed by the
        /// row's flow_id.
        /// </summary>
        public void VipDepositSendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem,
            DateTime saveEndSendTiem, string userEnd, int allsalehh, ref bool isStart)
        {

            try
            {
                if (isOpenFlag.Equals(1))
                {
                    DataTable dt = bllDataOfSqlServer.GetCardJcList(saveStartSendTiem.ToString(), saveEndSendTiem.ToString(), allsalehh);

                    // The anonymous-type keys compare by value, so duplicate pairs collapse. For
                    // example, three rows for flow A with card C and one row for A with card D
                    // give two keys. Field<string> requires both columns to be string-typed.
                    var cardList = dt.AsEnumerable().GroupBy(x => new { flow_no = x.Field<string>("flow_no"), card_id = x.Field<string>("card_id") }).Select(g => g.Key).ToList();


                    foreach (var item in cardList)
                    {
                        // The filter is built from the key values, and the first matching row
                        // supplies the per-pair details.
                        DataRow findrow = DataTableTools.Where(dt, string.Format("flow_no = '{0}' and card_id = '{1}'", item.flow_no, item.card_id)).Rows[0];


                        string mobile = findrow["mobile"].ToString();
                        // flowid holds flow_no here, while flowtableid holds the row's flow_id,
                        // which is used only for the breakpoint.
                        string flowid = item.flow_no;
                        string flowtableid = findrow["flow_id"].ToString();
                        string cardid = item.card_id;
                        string newcontent = bllDataOfSqlServer.SetParamtes(sendContent, mobile, flowid, cardid, 0, "", "");
                        DateTime saleTime = Convert.ToDateTime(findrow["oper_date"]);
                        string branchno;

                        branchno = findrow["branch_no"].ToString();
                        if (!string.IsNullOrEmpty(branchno))
                        {
                            // A non-empty branch number is cut to its first four characters. A
                            // non-empty value shorter than four throws
                            // ArgumentOutOfRangeException, and because this comes before the
                            // per-row try, the outer catch ends the batch.
                            branchno = branchno.Substring(0, 4);
                        }


                        // The true argument matches the true passed to Eshop5InsertNewjcqhGrant
                        // when the row is recorded.
                        if (!bllDataOfSqlServer.GetjcqhGrantFromMess(cardid, flowid, saleTime, true))
                        {
                            continue;
                        }
                        try
                        {
                            string reason = string.Empty;
                            if (GlobalVar.SendType == "0")
                            {
                                if (string.IsNullOrEmpty(newcontent))
                                {
                                    continue;
                                }
                                if (mobile.Trim() == "")
                                {
                                    continue;
                                }
                                bool isOK = sendMessage.SendMessageByJxt(newcontent, mobile, out reason);
                                if (isOK)
                                {
                                    // The two status strings depend on the path: "1","2" for type
                                    // "0" SMS and for the SMS fallback under OnlySendWx; "1","0"
                                    // for SMS in type "2" without OnlySendWx; and "2","0" for
                                    // records made without SMS.
                                    bllDataOfSqlServer.Eshop5InsertNewjcqhGrant(cardid, flowid, saleTime, branchno, true, "1", "2", newcontent);
                                    bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_tend_luggage_info", flowtableid, "寄存短信自动发送", "0");
                                    bllDataOfSqlServer.InsertLog((newcontent + userEnd).ToString(), mobile, "寄存短信自动发送", findrow["vip_name"].ToString(), flowid);

                                }
                                else
                                {
                                    ErrorLog.WriteErrorLog("发送【寄存】短信给运营商时报错：" + reason);
                                    isStart = true;
                                }
                            }
                            else if (GlobalVar.SendType == "1")
                            {
                                // Type "1" records every row without an IsOpenID check, unlike the
                                // timed-consumption job, and sends no SMS.
                                bllDataOfSqlServer.Eshop5InsertNewjcqhGrant(cardid, flowid, saleTime, branchno, true, "2", "0", newcontent);
                                bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_tend_luggage_info", flowtableid, "寄存短信自动发送", "0");
                            }
                            else if (GlobalVar.SendType == "2")
                            {
                                if (!GlobalVar.OnlySendWx)
                                {
                                    if (!string.IsNullOrEmpty(mobile))
                                    {
                                        bool isOK = sendMessage.SendMessageByJxt(newcontent, mobile, out reason);
                                        if (isOK)
                                        {
                                            bllDataOfSqlServer.Eshop5InsertNewjcqhGrant(cardid, flowid, saleTime, branchno, true, "1", "0", newcontent);
                                            bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_tend_luggage_info", flowtableid, "寄存短信自动发送", "0");
                                            bllDataOfSqlServer.InsertLog((newcontent + userEnd).ToString(), mobile, "寄存短信自动发送", findrow["vip_name"].ToString(), cardid);

                                        }
                                        else
                                        {
                                            ErrorLog.WriteErrorLog("发送【寄存】短信给运营商时报错：" + reason);
                                            isStart = true;
                                        }
                                    }
                                    else
                                    {
                                        // In type "2" with OnlySendWx false, a member without a
                                        // mobile number is recorded without SMS only when IsOpenID
                                        // returns true.
                                        if (bllDataOfSqlServer.IsOpenID(cardid))
                                        {
                                            bllDataOfSqlServer.Eshop5InsertNewjcqhGrant(cardid, flowid, saleTime, branchno, true, "2", "0", newcontent);
                                            bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_tend_luggage_info", flowtableid, "寄存短信自动发送", "0");
                                        }
                                    }

                                }
                                else
                                {
                                    // With OnlySendWx true, the record without SMS is preferred,
                                    // and SMS is used only when IsOpenID returns false and a
                                    // mobile number exists.
                                    if (bllDataOfSqlServer.IsOpenID(cardid))
                                    {
                                        bllDataOfSqlServer.Eshop5InsertNewjcqhGrant(cardid, flowid, saleTime, branchno, true, "2", "0", newcontent);
                                        bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_tend_luggage_info", flowtableid, "寄存短信自动发送", "0");

                                    }
                                    else
                                    {
                                        if (!string.IsNullOrEmpty(mobile))
                                        {
                                            bool isOK = sendMessage.SendMessageByJxt(newcontent, mobile, out reason);
                                            if (isOK)
                                            {
                                                bllDataOfSqlServer.Eshop5InsertNewjcqhGrant(cardid, flowid, saleTime, branchno, true, "1", "2", newcontent);
                                                bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_tend_luggage_info", flowtableid, "寄存短信自动发送", "0");
                                                bllDataOfSqlServer.InsertLog((newcontent + userEnd).ToString(), mobile, "寄存短信自动发送", findrow["vip_name"].ToString(), cardid);

                                            }
                                            else
                                            {
                                                ErrorLog.WriteErrorLog("发送【寄存】短信给运营商时报错：" + reason);
                                                isStart = true;
                                            }
                                        }

                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // The per-row catch logs the full exception and sets isStart, and the
                            // loop continues with the next pair.
                            ErrorLog.WriteErrorLog("发送【寄存】短信给运营商时报错：" + ex.ToString());
                            isStart = true;
                        }

                    }

                }
            }
            catch (Exception ex)
            {
                // Reached for query or grouping failures and for errors before the per-row try; no
                // further pairs are handled.
                ErrorLog.WriteErrorLog("发送【寄存】短信给运营商时报错：" + ex.Message);
                isStart = true;
            }
        }
        #endregion
    }
}
