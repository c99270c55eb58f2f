/*
 * Scans member data for notification triggers such as balances, purchases, timed-card use,
 * deposits and pickups, returns, birthdays, points, top-ups, new cards, gift certificates,
 * upgrades and PLUS purchases, and texts each matching member through
 * SendMessage.SendMessageByJxt. Most public methods take an on/off flag, a template, and often a
 * time window. Each method reads candidate rows through the shared DataOfSqlServer, fills the
 * template with SetParamtes, may run a per-card check, and after a successful send writes a
 * sent-record and an InsertLog entry. GlobalVar.SendType and GlobalVar.OnlySendWx decide, row by
 * row, whether a text goes out, whether a Wx entry is queued, or both. Failures are written to
 * ErrorLog and reported by setting the ref flag isStart to true, which no method here ever sets
 * back to false.
 */
using System;
using EVMETOR.AutoMess.BLL;
using System.Data;
using EVMETOR.AutoMess.Comm;

namespace EVMETOR.AutoMess.BusinessService
{
    /// <summary>
    /// 内容描述：发送短信
    /// </summary>
    public class BaseSendMessageService : IBaseSendMessageService
    {
        /// <summary>
        /// Data object used by every method. It reads candidate rows, fills templates through
        /// SetParamtes, answers the per-card checks and writes the sent-records and logs. It is a
        /// public, non-readonly field, so code outside the class can replace it after construction.
        /// </summary>
        public DataOfSqlServer bllDataOfSqlServer;
        /// <summary>
        /// Sender used by every method for the actual text. SendMessageByJxt returns true on
        /// success. On false, the error text it hands back through its out parameter is what the
        /// methods write to ErrorLog.
        /// </summary>
        public SendMessage sendMessage;
        /// <summary>
        /// Each service instance builds its own data and sender objects, and nothing is passed in.
        /// Swapping either one means assigning the public fields after construction.
        /// </summary>
        public BaseSendMessageService()
        {
            this.bllDataOfSqlServer = new DataOfSqlServer();
            this.sendMessage = new SendMessage();
        }

        /// <summary>
        /// 会员储值卡金额低于某个金额发送
        /// </summary>
        /// <param name="isOpenFlag"></param>
        /// <param name="lowerAmt"></param>
        /// <param name="sendContent"></param>
        public void VipStoredCardAmtLowerSendMessage(int isOpenFlag, int lowerAmt, string sendContent, string userEnd, ref bool isStart)
        {
            // The outer try covers the query and everything outside the per-row try. An exception
            // there ends the whole batch, and later rows are not looked at in this call.
            try
            {
                // isOpenFlag must be exactly 1. Any other value, 0 included, makes the method
                // return without querying, sending or touching isStart. The other flag-driven
                // methods here use the same rule.
                if (isOpenFlag.Equals(1))
                {
                    // Rows come from GetVipSaveScore with the same lowerAmt. Each row is still
                    // tested below against its decrypted balance, so a member is texted only when
                    // the query returns the row and the in-memory test also passes.
                    DataTable dt = bllDataOfSqlServer.GetVipSaveScore(lowerAmt);
                    for (int i = 0; i <= dt.Rows.Count - 1; i++)
                    {
                        decimal residual_amt;
                        // The stored balance is encrypted, so it is decrypted before parsing. If
                        // Decrypt throws, the outer catch ends the batch. If TryParse fails,
                        // residual_amt stays 0, which then counts as below any positive lowerAmt.
                        decimal.TryParse(EncryptAndDecrypt.Decrypt(dt.Rows[i]["residual_amt"].ToString()), out residual_amt);//储值余额
                        // The balance is divided by 10000 before the compare. Convert.ToInt32 on a
                        // decimal rounds to the nearest integer, with ties going to the even one.
                        // Example with lowerAmt 30: 255000 gives 25.5, which becomes 26 and is
                        // below 30, so the member is texted. 305000 gives 30.5, which becomes 30
                        // and is not below 30, so no text.
                        int thresold = Convert.ToInt32(residual_amt / 10000); 
                        if (thresold < lowerAmt)
                        {
                            string mobbile = dt.Rows[i]["mobile"].ToString();
                            string cardId = dt.Rows[i]["card_id"].ToString();
                            // Rows with an empty or whitespace-only mobile are skipped without
                            // logging. A database NULL arrives as DBNull, whose ToString is empty,
                            // so it is skipped too.
                            if (mobbile.Trim() != "")
                            {
                                // SetParamtes fills the template for this member. This trigger
                                // passes no flow number, a zero amount and no extra flow id. A
                                // null or empty result means the row is neither sent nor recorded.
                                string strParamtes = bllDataOfSqlServer.SetParamtes(sendContent, mobbile, "", cardId, 0, "");
                                if (!string.IsNullOrEmpty(strParamtes))
                                {
                                    // The per-row try means one member's failure does not stop the
                                    // loop. The exception is logged, isStart is set, and the next
                                    // row is processed.
                                    try
                                    {
                                        // The text path is skipped only when three things hold
                                        // together: OnlySendWx is true, SendType is "2", and
                                        // IsOpenID is true for the card. Because of
                                        // short-circuiting, IsOpenID is queried only in that case.
                                        // Example: OnlySendWx false always enters, and OnlySendWx
                                        // true with type "0" enters without calling IsOpenID.
                                        // Every method here uses this same gate.
                                        if (!GlobalVar.OnlySendWx ||
                                            GlobalVar.SendType != "2" ||
                                            !bllDataOfSqlServer.IsOpenID(cardId))
                                        {
                                            // Only types "0" and "2" send a text. Type "1" gets
                                            // past the gate, since it is not "2", but sends
                                            // nothing here and relies on the queued entry further
                                            // down.
                                            if (GlobalVar.SendType == "0" ||
                                                GlobalVar.SendType == "2")
                                            {
                                                string exs = string.Empty;
                                                // exs is read only when the call returns false.
                                                bool flag = sendMessage.SendMessageByJxt(strParamtes, mobbile, out exs);//发送短信
                                                if (flag)
                                                {
                                                    // After a successful send, the sent-record is
                                                    // written from the card, the code "D" and the
                                                    // threshold. The log entry is the sent text with
                                                    // userEnd appended; userEnd is added only to the
                                                    // logged copy and is never passed to the sender. A
                                                    // failed send writes no record and no log entry.
                                                    bllDataOfSqlServer.Eshop5InsertNewVipScore(cardId, "D", lowerAmt);
                                                    //添加短信发送时记录
                                                    bllDataOfSqlServer.InsertLog((strParamtes + userEnd).ToString(), mobbile, "储值卡余额提醒自动发送", dt.Rows[i]["vip_name"].ToString(), cardId);
                                                }
                                                else
                                                {
                                                    // A false return is logged with the sender's error
                                                    // text and sets isStart, and the loop continues. The
                                                    // queue block below still runs for this row.
                                                    ErrorLog.WriteErrorLog("发送【会员储值卡金额低于】短信给运营商时报错：" + exs);
                                                    isStart = true;
                                                }
                                            }
                                        }
                                        // This block runs for types "1" and "2" whatever happened
                                        // to the text, as long as no exception was thrown. With
                                        // type "2", a member can get a text and a queued entry.
                                        // The entry is still queued after a false return from the
                                        // sender, and it is skipped only when the text path
                                        // throws.
                                        if (GlobalVar.SendType == "1"
                                            || GlobalVar.SendType == "2")
                                        {
                                            //添加微信待推送
                                            bllDataOfSqlServer.Eshop5InsertNewVipScoreWx(cardId, "D", lowerAmt);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Exceptions from IsOpenID, the sender, the sent-record or
                                        // the log writes land here. With the full exception text
                                        // logged, the loop moves on to the next member.
                                        ErrorLog.WriteErrorLog("发送【会员储值卡金额低于】短信给运营商时报错：" + ex.ToString());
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
                // This catch takes the outer failures: the query, Decrypt, or an OverflowException
                // when the scaled balance does not fit in an int. Unlike the per-row catch, it
                // ends the batch.
                ErrorLog.WriteErrorLog("发送【会员储值卡金额低于】短信报错：" + ex.ToString());
                isStart = true;
            }
        }

        /// <summary>
        /// 会员消费满某个金额
        /// </summary>
        /// <param name="isOpenFlag"></param>
        /// <param name="price"></param>
        /// <param name="sendContent"></param>
        /// <param name="saveStartSendTiem"></param>
        /// <param name="saveEndSendTiem"></param>
        public void VipConsumeAmtAboveSendMessage(int isOpenFlag, int price, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, bool vipSaleSingle, string userEnd, ref bool isStart)
        {
            // The per-row try here covers only the send and record steps; anything before it that
            // throws reaches the outer catch.
            try
            {
                // Type "1" returns before any query. This method queues no Wx entry, so with type
                // "1" this trigger does nothing at all.
                if (isOpenFlag.Equals(1) && GlobalVar.SendType != "1")
                {
                    // The window bounds become strings through DateTime.ToString(), which uses the
                    // current culture's format. price goes only to the query and is not checked
                    // again here.
                    DataTable dt = bllDataOfSqlServer.GetObjpoAllListiShop4(price, saveStartSendTiem.ToString(), saveEndSendTiem.ToString());
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string mobbile = dt.Rows[i]["mobile"].ToString();
                        // Empty mobiles are skipped before any per-row work, so flow_no and
                        // card_id are read only for members who can be texted.
                        if (mobbile.Trim() != "")
                        {
                            string flow_no = dt.Rows[i]["flow_no"].ToString();
                            string cardId = dt.Rows[i]["card_id"].ToString();
                            // This row's flow_no is passed to SetParamtes, so this template is
                            // filled per sale and not only per member.
                            string strParamtes = bllDataOfSqlServer.SetParamtes(sendContent, mobbile, flow_no, cardId, 0, "");
                            if (!string.IsNullOrEmpty(strParamtes))
                            {
                                try
                                {
                                    // Same three-part gate as the other methods. With type "1"
                                    // already excluded above, only OnlySendWx plus an open id can
                                    // skip the text here.
                                    if (!GlobalVar.OnlySendWx ||
                                        GlobalVar.SendType != "2" ||
                                        !bllDataOfSqlServer.IsOpenID(cardId))
                                    {
                                        // SendType cannot be "1" at this point, so this test only
                                        // shuts out values other than "0" and "2".
                                        if (GlobalVar.SendType == "0" ||
                                            GlobalVar.SendType == "2")
                                        {
                                            string exs = string.Empty;
                                            if (sendMessage.SendMessageByJxt(strParamtes, mobbile, out exs))//发送短信
                                            {
                                                // When vipSaleSingle is set, a second status update
                                                // is made, keyed by card and flow_no. UpdateStatus1
                                                // below runs on every success and is keyed by the
                                                // flow_id column, so the query has to return both
                                                // flow_no and flow_id.
                                                if (vipSaleSingle)
                                                {
                                                    bllDataOfSqlServer.Eshop5UpdateStatus2(dt.Rows[i]["card_id"].ToString(), dt.Rows[i]["flow_no"].ToString());
                                                }
                                                // Status is marked only after a successful send. A
                                                // false return or a skipped gate leaves the row
                                                // unmarked by this method.
                                                bllDataOfSqlServer.UpdateStatus1(dt.Rows[i]["card_id"].ToString(), dt.Rows[i]["flow_id"].ToString());
                                                //添加短信发送时记录
                                                bllDataOfSqlServer.InsertLog((strParamtes + userEnd).ToString(), mobbile, "会员消费满自动发送", dt.Rows[i]["vip_name"].ToString(), dt.Rows[i]["card_id"].ToString());
                                            }
                                            else
                                            {
                                                // The sender's own error text is logged; no record
                                                // is written and the loop continues.
                                                ErrorLog.WriteErrorLog("发送【会员消费X元以上】短信给运营商时报错：" + exs);
                                                isStart = true;
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Only ex.Message is logged here, without the stack trace. The
                                    // loop then goes on to the next member.
                                    ErrorLog.WriteErrorLog("发送【会员消费X元以上】短信给运营商时报错：" + ex.Message);
                                    isStart = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Query or row-reading failures end the batch. The same isStart flag is set as for
                // per-row failures.
                ErrorLog.WriteErrorLog("发送【会员消费X元以上】短信报错：" + ex.Message);
                isStart = true;
            }
        }

        /// <summary>
        /// 会员计次消费满某个次数发送
        /// </summary>
        /// <param name="isOpenFlag"></param>
        /// <param name="consumeNum"></param>
        /// <param name="sendContent"></param>
        /// <param name="saveStartSendTiem"></param>
        /// <param name="saveEndSendTiem"></param>
        public void VipTimeConsumeNumAboveSendMessage(int isOpenFlag, int consumeNum, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, ref bool isStart)
        {
            // The outer try also covers the oper_date conversion, which sits outside the per-row
            // try.
            try
            {
                // The same exact-1 rule applies. There is no SendType exclusion up front, because
                // type "1" still queues Wx entries below.
                if (isOpenFlag.Equals(1))
                {
                    // consumeNum goes only to the query. The window is passed as culture-formatted
                    // strings, as in the other windowed methods.
                    DataTable dt = bllDataOfSqlServer.GetObjpoAllListijici(consumeNum, saveStartSendTiem.ToString(), saveEndSendTiem.ToString());
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string mobbile = dt.Rows[i]["mobile"].ToString();
                        if (mobbile.Trim() != "")
                        {
                            // flow_no identifies the consumption record. It is used in the
                            // template, the check, the sent-record and the queued entry.
                            string flow_no = dt.Rows[i]["flow_no"].ToString();
                            string cardId = dt.Rows[i]["card_id"].ToString();
                            // The template is filled before the per-card check, so SetParamtes
                            // runs even for members who are then skipped.
                            string strParamtes = bllDataOfSqlServer.SetParamtes(sendContent, mobbile, flow_no, cardId, 0, "");
                            if (!string.IsNullOrEmpty(strParamtes))
                            {
                                // The date is converted after the template is filled. A DBNull
                                // oper_date throws InvalidCastException outside the per-row try,
                                // so the outer catch ends the batch.
                                DateTime oper_date = Convert.ToDateTime(dt.Rows[i]["oper_date"]);
                                // The row is sent only when GetjiciGrantFromMess returns true for
                                // this card, flow and date. The same three values are written by
                                // Eshop5InsertNewjiciGrant after a success.
                                // VipConsumeRechargeSendMessage uses the same pair of calls.
                                if (bllDataOfSqlServer.GetjiciGrantFromMess(cardId, flow_no, oper_date))
                                {
                                    try
                                    {
                                        // The same three-part gate applies. When it skips the
                                        // text, no record is written here, but the queue step
                                        // below can still run for type "2".
                                        if (!GlobalVar.OnlySendWx ||
                                            GlobalVar.SendType != "2" ||
                                            !bllDataOfSqlServer.IsOpenID(cardId))
                                        {
                                            if (GlobalVar.SendType == "0" ||
                                                GlobalVar.SendType == "2")
                                            {
                                                string exs = string.Empty;
                                                // The error text is kept in exs and logged only when
                                                // the call returns false.
                                                if (sendMessage.SendMessageByJxt(strParamtes, mobbile, out exs))//发送短信
                                                {
                                                    // oper_date is converted again from the row instead
                                                    // of reusing the local variable; both give the same
                                                    // value. The record is written only on a successful
                                                    // send.
                                                    bllDataOfSqlServer.Eshop5InsertNewjiciGrant(dt.Rows[i]["card_id"].ToString(), dt.Rows[i]["flow_no"].ToString(), Convert.ToDateTime(dt.Rows[i]["oper_date"]));
                                                    //添加短信发送时记录
                                                    bllDataOfSqlServer.InsertLog((strParamtes + userEnd).ToString(), mobbile, "会员计次消费满自动发送", dt.Rows[i]["vip_name"].ToString(), dt.Rows[i]["card_id"].ToString());
                                                }
                                                else
                                                {
                                                    // A false return is logged and sets isStart. The
                                                    // queued entry below is still added for type "2".
                                                    ErrorLog.WriteErrorLog("发送【会员计次消费X次以上】短信给运营商时报错：" + exs);
                                                    isStart = true;
                                                }
                                            }
                                        }
                                        // The filled text strParamtes is handed to the queue call,
                                        // so the queued entry carries the same content as the
                                        // text.
                                        if (GlobalVar.SendType == "1"
                                            || GlobalVar.SendType == "2")
                                        {
                                            //添加微信待推送
                                            bllDataOfSqlServer.Eshop5InsertNewjiciGrantWX(dt.Rows[i]["card_id"].ToString(), dt.Rows[i]["flow_no"].ToString(), Convert.ToDateTime(dt.Rows[i]["oper_date"]), strParamtes);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Per-row exceptions are logged with ex.Message only, and
                                        // the loop continues.
                                        ErrorLog.WriteErrorLog("发送【会员计次消费X次以上】短信给运营商时报错：" + ex.Message);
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
                // Failures outside the per-row try, including the oper_date conversion, end the
                // batch here.
                ErrorLog.WriteErrorLog("发送【会员计次消费X次以上】短信报错：" + ex.Message);
                isStart = true;
            }
        }

        /// <summary>
        /// 会员寄存发送
        /// </summary>
        /// <param name="isOpenFlag"></param>
        /// <param name="sendContent"></param>
        /// <param name="saveStartSendTiem"></param>
        /// <param name="saveEndSendTiem"></param>
        public void VipDepositSendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, ref bool isStart)
        {
            // The outer try also catches the branch_no truncation, which sits outside the per-row
            // try.
            try
            {
                // The exact-1 rule applies. Type "1" is not excluded, because this trigger queues
                // Wx entries.
                if (isOpenFlag.Equals(1))
                {
                    //根据记录状态查
                    DataTable dt = bllDataOfSqlServer.GetCardJcList(saveStartSendTiem.ToString(), saveEndSendTiem.ToString());
                    // Rows are handled in the order the query returns them. There is no per-row
                    // try until after the branch and date steps below.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string mobbile = dt.Rows[i]["mobile"].ToString();
                        // flow_no is read before the mobile test, even though it is used only
                        // after it.
                        string flow_no = dt.Rows[i]["flow_no"].ToString();
                        if (mobbile.Trim() != "")
                        {
                            // The card number comes from the card_no column. The log entry below
                            // reads card_id instead, so the query has to supply both columns.
                            string cardId = dt.Rows[i]["card_no"].ToString();
                            string strParamtes = bllDataOfSqlServer.SetParamtes(sendContent, mobbile, flow_no, cardId, 0, "");
                            if (!string.IsNullOrEmpty(strParamtes))
                            {
                                // A DBNull oper_date throws here, outside the per-row try, and
                                // ends the batch.
                                DateTime oper_date = Convert.ToDateTime(dt.Rows[i]["oper_date"]);
                                // A DBNull branch_no becomes empty text and is passed on
                                // unchanged.
                                string branch_no = dt.Rows[i]["branch_no"].ToString();
                                if (!string.IsNullOrEmpty(branch_no))
                                {
                                    // Keeps the first four characters: "00120305" becomes "0012".
                                    // A non-empty value shorter than four characters throws
                                    // ArgumentOutOfRangeException. That is outside the per-row
                                    // try, so the outer catch ends the batch.
                                    branch_no = branch_no.Substring(0, 4);
                                }
                                // The true argument is what tells this call apart from the pickup
                                // method, which passes false with otherwise the same arguments.
                                // The record and queue calls below carry the same flag, and the
                                // row is sent only when this check returns true.
                                if (bllDataOfSqlServer.GetjcqhGrantFromMess(cardId, flow_no, oper_date, true))
                                {
                                    try
                                    {
                                        // exs is declared before the gate, but it is filled only
                                        // if the sender is called.
                                        string exs = string.Empty;
                                        if (!GlobalVar.OnlySendWx ||
                                            GlobalVar.SendType != "2" ||
                                            !bllDataOfSqlServer.IsOpenID(cardId))
                                        {
                                            if (GlobalVar.SendType == "0" ||
                                                GlobalVar.SendType == "2")
                                            {
                                                // Only types "0" and "2" reach the sender.
                                                if (sendMessage.SendMessageByJxt(strParamtes, mobbile, out exs))//发送短信
                                                {
                                                    // The record is written from card_no, flow_no,
                                                    // oper_date and the truncated branch_no, with true,
                                                    // and only after a successful send.
                                                    bllDataOfSqlServer.Eshop5InsertNewjcqhGrant(dt.Rows[i]["card_no"].ToString(), dt.Rows[i]["flow_no"].ToString(), oper_date, branch_no, true);
                                                    //添加短信发送时记录
                                                    bllDataOfSqlServer.InsertLog((strParamtes + userEnd).ToString(), mobbile, "寄存短信自动发送", dt.Rows[i]["vip_name"].ToString(), dt.Rows[i]["card_id"].ToString());
                                                }
                                                else
                                                {
                                                    // A false return is logged and sets isStart. For
                                                    // type "2", the queued entry below is still added.
                                                    ErrorLog.WriteErrorLog("发送【寄存】短信给运营商时报错：" + exs);
                                                    isStart = true;
                                                }
                                            }
                                        }
                                        // The queued entry uses the same identifiers and flag as
                                        // the record, plus the filled text.
                                        if (GlobalVar.SendType == "1"
                                            || GlobalVar.SendType == "2")
                                        {
                                            //添加微信待推送
                                            bllDataOfSqlServer.Eshop5InsertWXNewjcqhGrant(dt.Rows[i]["card_no"].ToString(), dt.Rows[i]["flow_no"].ToString(), oper_date, branch_no, true, strParamtes);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Per-row exceptions are logged with the full exception
                                        // text and do not stop the loop.
                                        ErrorLog.WriteErrorLog("发送【寄存】短信给运营商时报错：" + ex.ToString());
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
                // The branch truncation, date conversion and query failures end up here and end
                // the batch.
                ErrorLog.WriteErrorLog("发送【寄存】短信给运营商时报错：" + ex.Message);
                isStart = true;
            }
        }

        /// <summary>
        /// 会员取货发送
        /// </summary>
        /// <param name="isOpenFlag"></param>
        /// <param name="sendContent"></param>
        /// <param name="saveStartSendTiem"></param>
        /// <param name="saveEndSendTiem"></param>
        public void VipPickupSendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, ref bool isStart)
        {
            // This method has the same structure as the deposit method, with false in place of
            // true and a branch-name substitution.
            try
            {
                // The exact-1 rule applies, and type "1" still reaches the queue step.
                if (isOpenFlag.Equals(1))
                {
                    //根据记录状态查
                    DataTable dt = bllDataOfSqlServer.GetCardQhList(saveStartSendTiem.ToString(), saveEndSendTiem.ToString());
                    // There is no per-row try until after the branch and date steps, as in the
                    // deposit method.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string mobbile = dt.Rows[i]["mobile"].ToString();
                        string flow_no = dt.Rows[i]["flow_no"].ToString();
                        if (mobbile.Trim() != "")
                        {
                            string cardId = dt.Rows[i]["card_no"].ToString();
                            // A per-row copy of the template is used, so one member's branch name
                            // does not carry over to the next member's text.
                            string rowContent = sendContent;
                            if (rowContent.Contains("#branch_name"))
                            {
                                // Every occurrence of #branch_name is replaced before SetParamtes
                                // sees the text. A DBNull branch_name gives empty text.
                                rowContent = rowContent.Replace("#branch_name", dt.Rows[i]["branch_name"].ToString());
                            }
                            string strParamtes = bllDataOfSqlServer.SetParamtes(rowContent, mobbile, flow_no, cardId, 0, "");
                            if (!string.IsNullOrEmpty(strParamtes))
                            {
                                // A DBNull oper_date throws outside the per-row try and ends the
                                // batch.
                                DateTime oper_date = Convert.ToDateTime(dt.Rows[i]["oper_date"]);
                                string branch_no = dt.Rows[i]["branch_no"].ToString();
                                if (!string.IsNullOrEmpty(branch_no))
                                {
                                    // Same truncation to four characters as in the deposit method.
                                    // A shorter non-empty value throws and ends the batch through
                                    // the outer catch.
                                    branch_no = branch_no.Substring(0, 4);
                                }
                                // The false argument is what sets this call apart from the deposit
                                // method's. The row is sent only when the check returns true.
                                if (bllDataOfSqlServer.GetjcqhGrantFromMess(cardId, flow_no, oper_date, false))
                                {
                                    try
                                    {
                                        string exs = string.Empty;
                                        if (!GlobalVar.OnlySendWx ||
                                            GlobalVar.SendType != "2" ||
                                            !bllDataOfSqlServer.IsOpenID(cardId))
                                        {
                                            if (GlobalVar.SendType == "0" ||
                                                GlobalVar.SendType == "2")
                                            {
                                                // The sender receives the text with the branch name
                                                // already substituted.
                                                if (sendMessage.SendMessageByJxt(strParamtes, mobbile, out exs))//发送短信
                                                {
                                                    // The record carries false, matching the check
                                                    // above, and is written only after a successful
                                                    // send.
                                                    bllDataOfSqlServer.Eshop5InsertNewjcqhGrant(dt.Rows[i]["card_no"].ToString(), dt.Rows[i]["flow_no"].ToString(), oper_date, branch_no, false);
                                                    //添加短信发送时记录
                                                    bllDataOfSqlServer.InsertLog((strParamtes + userEnd).ToString(), mobbile, "取货短信自动发送", dt.Rows[i]["vip_name"].ToString(), dt.Rows[i]["card_id"].ToString());
                                                }
                                                else
                                                {
                                                    // A false return is logged and sets isStart. For
                                                    // type "2", the queued entry below is still added.
                                                    ErrorLog.WriteErrorLog("发送【取货】短信给运营商时报错：" + exs);
                                                    isStart = true;
                                                }
                                            }
                                        }
                                        // For types "1" and "2", the entry is queued even if the
                                        // text failed with a false return.
                                        if (GlobalVar.SendType == "1"
                                            || GlobalVar.SendType == "2")
                                        {
                                            //添加微信待推送
                                            bllDataOfSqlServer.Eshop5InsertWXNewjcqhGrant(dt.Rows[i]["card_no"].ToString(), dt.Rows[i]["flow_no"].ToString(), oper_date, branch_no, false, strParamtes);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Per-row exceptions are logged with the full exception
                                        // text, and the loop moves on.
                                        ErrorLog.WriteErrorLog("发送【取货】短信给运营商时报错：" + ex.ToString());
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
                // Failures outside the per-row try end the batch.
                ErrorLog.WriteErrorLog("发送【取货】短信给运营商时报错：" + ex.ToString());
                isStart = true;
            }
        }

        /// <summary>
        /// 会员退货
        /// </summary>
        /// <param name="isOpenFlag"></param>
        /// <param name="sendContent"></param>
        /// <param name="saveStartSendTiem"></param>
        /// <param name="saveEndSendTiem"></param>
        public void VipReturnGoodsSendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, ref bool isStart)
        {
            // The per-row try starts only after the template is filled.
            try
            {
                // Type "1" returns at once, and nothing is queued for this trigger.
                if (isOpenFlag.Equals(1) && GlobalVar.SendType != "1")
                {
                    // The window is passed as culture-formatted strings.
                    DataTable dt = bllDataOfSqlServer.GetCardThList(saveStartSendTiem.ToString(), saveEndSendTiem.ToString());
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string mobbile = dt.Rows[i]["mobile"].ToString();
                        string flow_no = dt.Rows[i]["flow_no"].ToString();
                        if (mobbile.Trim() != "")
                        {
                            // This trigger takes the card from the card_id column.
                            string cardId = dt.Rows[i]["card_id"].ToString();
                            string strParamtes = bllDataOfSqlServer.SetParamtes(sendContent, mobbile, flow_no, cardId, 0, "");
                            if (!string.IsNullOrEmpty(strParamtes))
                            {
                                try
                                {
                                    string exs = string.Empty;
                                    // Send type "1" skips the whole method above, and this method
                                    // queues no chat entry.
                                    if (!GlobalVar.OnlySendWx ||
                                        GlobalVar.SendType != "2" ||
                                        !bllDataOfSqlServer.IsOpenID(cardId))
                                    {
                                        // There is no "0"/"2" test here. With "1" excluded above,
                                        // any SendType that passes the gate sends a text.
                                        if (sendMessage.SendMessageByJxt(strParamtes, mobbile, out exs))//发送短信
                                        {
                                            // A successful send triggers two status updates:
                                            // UpdateStatus1 keyed by flow_id, then
                                            // Eshop5UpdateStatus10 keyed by flow_no and told
                                            // whether SendType is "2". Both columns must be in the
                                            // query result.
                                            bllDataOfSqlServer.UpdateStatus1(dt.Rows[i]["card_id"].ToString(), dt.Rows[i]["flow_id"].ToString());
                                            bllDataOfSqlServer.Eshop5UpdateStatus10(dt.Rows[i]["card_id"].ToString(), dt.Rows[i]["flow_no"].ToString(), GlobalVar.SendType == "2");
                                            //添加短信发送时记录
                                            bllDataOfSqlServer.InsertLog((strParamtes + userEnd).ToString(), mobbile, "退货自动发送", dt.Rows[i]["vip_name"].ToString(), dt.Rows[i]["card_id"].ToString());
                                        }
                                        else
                                        {
                                            // A false return is logged and sets isStart, and the
                                            // row is left unmarked.
                                            ErrorLog.WriteErrorLog("发送【退货】短信给运营商时报错：" + exs);
                                            isStart = true;
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Per-row exceptions are logged with the full exception text.
                                    ErrorLog.WriteErrorLog("发送【退货】短信给运营商时报错：" + ex.ToString());
                                    isStart = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Query failures end the batch.
                ErrorLog.WriteErrorLog("发送【退货】短信给运营商时报错：" + ex.ToString());
                isStart = true;
            }
        }

        /// <summary>
        /// 会员生日提前
        /// </summary>
        /// <param name="isOpenFlag"></param>
        /// <param name="day"></param>
        /// <param name="time_Start"></param>
        /// <param name="time_end"></param>
        /// <param name="vipbirthday_save"></param>
        /// <param name="sendContent"></param>
        public void VipBirthdayFrontDaySendMessage(int isOpenFlag, int day, string time_Start, string time_end, string vipbirthday_save, string sendContent, string userEnd, ref bool isStart)
        {
            // The outer try covers parsing of the time strings and the hour setting.
            try
            {
                // The exact-1 rule applies.
                if (isOpenFlag.Equals(1))
                {
                    // time_Start and time_end are parsed on every call. An unparsable value throws
                    // FormatException, which the outer catch logs before setting isStart.
                    DateTime timeStart = Convert.ToDateTime(time_Start);
                    DateTime timeEnd = Convert.ToDateTime(time_end);
                    DateTime timeNow = System.DateTime.Now;
                    // Both bounds are exclusive: the method goes on only when now is strictly
                    // after timeStart and strictly before timeEnd. Time-only strings are placed on
                    // today's date by Convert.ToDateTime. With "08:00" and "20:00", for example,
                    // it runs from just after 08:00 until just before 20:00.
                    if (DateTime.Compare(timeStart, timeNow) < 0 && DateTime.Compare(timeEnd, timeNow) > 0)
                    {
                        // vipbirthday_save holds a flag and an hour, separated by '/'. When the
                        // flag part is "1", nothing is sent before that hour. Example "1/10": the
                        // method returns at 09:59 and goes on at 10:00. A flag such as "0" skips
                        // the hour test. A bare "1" with no '/' makes str[1] throw, and the outer
                        // catch logs it.
                        string[] str = vipbirthday_save.Split('/');

                        int hour = System.DateTime.Now.Hour;
                        if (str[0].ToString().Equals("1"))
                        {
                            int hourMust = Convert.ToInt32(str[1].ToString());
                            if (hour < hourMust)
                            {
                                // An early return here leaves isStart unchanged and sends nothing.
                                return;
                            }
                        }
                        // day goes only to GetObjpoAllList2. After that, rows are filtered here
                        // only by mobile, template and the per-year check.
                        DataTable dt = bllDataOfSqlServer.GetObjpoAllList2(day);
                        for (int i = 0; i <= dt.Rows.Count - 1; i++)
                        {
                            string mobbile = dt.Rows[i]["mobile"].ToString();
                            string cardId = dt.Rows[i]["card_id"].ToString();
                            if (mobbile.Trim() != "")
                            {
                                // This trigger passes no flow number and a zero amount.
                                string strParamtes = bllDataOfSqlServer.SetParamtes(sendContent, mobbile, "", cardId, 0, "");
                                if (!string.IsNullOrEmpty(strParamtes))
                                {
                                    // The row is sent only when GetVipBirthdaySendYear returns
                                    // true for the card and the current four-digit year as text.
                                    // The Trim has no effect on Year.ToString output.
                                    if (bllDataOfSqlServer.GetVipBirthdaySendYear(cardId, Convert.ToString(System.DateTime.Now.Year).Trim()))
                                    {
                                        try
                                        {
                                            if (!GlobalVar.OnlySendWx ||
                                                GlobalVar.SendType != "2" ||
                                                !bllDataOfSqlServer.IsOpenID(cardId))
                                            {
                                                if (GlobalVar.SendType == "0" ||
                                                    GlobalVar.SendType == "2")
                                                {
                                                    string exs = string.Empty;
                                                    // The call and the record below run only for types
                                                    // "0" and "2".
                                                    bool flag = sendMessage.SendMessageByJxt(strParamtes,
                                                                                             mobbile, out exs);//发送短信
                                                    if (flag)
                                                    {
                                                        // The record stores the card, the current year and
                                                        // the code "7". The baby-birthday method writes
                                                        // through the same method with "B".
                                                        bllDataOfSqlServer.Eshop5InsertNewVipBirthday(cardId, System.DateTime.Now.Year.ToString(), "7");
                                                        //添加短信发送时记录
                                                        bllDataOfSqlServer.InsertLog((strParamtes + userEnd).ToString(), mobbile, "会员生日前自动发送", dt.Rows[i]["vip_name"].ToString(), cardId);
                                                    }
                                                    else
                                                    {
                                                        ErrorLog.WriteErrorLog("发送【会员生日前X天】短信给运营商时报错：" + exs);
                                                        isStart = true;
                                                    }
                                                }
                                            }
                                            // Types "1" and "2" queue an entry with the same year
                                            // and code. This happens even after a false return
                                            // from the sender.
                                            if (GlobalVar.SendType == "1"
                                            || GlobalVar.SendType == "2")
                                            {
                                                //添加微信待推送
                                                bllDataOfSqlServer.Eshop5InsertNewVipBirthdayWx(cardId, System.DateTime.Now.Year.ToString(), "7");
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // Per-row exceptions are logged with the full
                                            // exception text, and the loop continues.
                                            ErrorLog.WriteErrorLog("发送【会员生日前X天】短信给运营商时报错：" + ex.ToString());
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
                // Bad time strings, a bad hour setting or query failures end up here.
                ErrorLog.WriteErrorLog("发送【会员生日前X天】短信报错：" + ex.ToString());
                isStart = true;
            }
        }

        /// <summary>
        /// 宝宝生日提前
        /// </summary>
        /// <param name="isOpenFlag"></param>
        /// <param name="day"></param>
        /// <param name="time_Start"></param>
        /// <param name="time_end"></param>
        /// <param name="vipbirthday_save"></param>
        /// <param name="sendContent"></param>
        public void BabyBirthdayFrontDaySendMessage(int isOpenFlag, int day, string time_Start, string time_end, string vipbirthday_save, string sendContent, string userEnd, ref bool isStart)
        {
            // This method follows the member-birthday method step for step, with its own query,
            // check and code.
            try
            {
                if (isOpenFlag.Equals(1))
                {
                    // Parsing and the exclusive window work as in the member-birthday method.
                    DateTime timeStart = Convert.ToDateTime(time_Start);
                    DateTime timeEnd = Convert.ToDateTime(time_end);
                    DateTime timeNow = System.DateTime.Now;
                    if (DateTime.Compare(timeStart, timeNow) < 0 && DateTime.Compare(timeEnd, timeNow) > 0)
                    {
                        // The same flag/hour rule applies: with a flag of "1", nothing is sent
                        // before the hour.
                        string[] str = vipbirthday_save.Split('/');

                        int hour = System.DateTime.Now.Hour;
                        if (str[0].ToString().Equals("1"))
                        {
                            int hourMust = Convert.ToInt32(str[1].ToString());
                            if (hour < hourMust)
                            {
                                return;
                            }
                        }
                        // day goes to GetObjpoAllListBabyBirthday. The rows are then filtered here
                        // only by mobile, template and the per-year check.
                        DataTable dt = bllDataOfSqlServer.GetObjpoAllListBabyBirthday(day);
                        for (int i = 0; i <= dt.Rows.Count - 1; i++)
                        {
                            string mobbile = dt.Rows[i]["mobile"].ToString();
                            string cardId = dt.Rows[i]["card_id"].ToString();
                            if (mobbile.Trim() != "")
                            {
                                string strParamtes = bllDataOfSqlServer.SetParamtes(sendContent, mobbile, "", cardId, 0, "");
                                if (!string.IsNullOrEmpty(strParamtes))
                                {
                                    // The row is sent only when GetBabyBirthdaySendYear returns
                                    // true for the card and the current year.
                                    if (bllDataOfSqlServer.GetBabyBirthdaySendYear(cardId, Convert.ToString(System.DateTime.Now.Year).Trim()))
                                    {
                                        try
                                        {
                                            if (!GlobalVar.OnlySendWx ||
                                            GlobalVar.SendType != "2" ||
                                            !bllDataOfSqlServer.IsOpenID(cardId))
                                            {
                                                if (GlobalVar.SendType == "0" ||
                                            GlobalVar.SendType == "2")
                                                {
                                                    string exs = string.Empty;
                                                    bool flag = sendMessage.SendMessageByJxt(strParamtes,
                                                                                             mobbile, out exs);//发送短信
                                                    if (flag)
                                                    {
                                                        // The record uses the code "B" with the same method
                                                        // as the member-birthday record. The log entry after
                                                        // it is written without the card id.
                                                        bllDataOfSqlServer.Eshop5InsertNewVipBirthday(cardId, System.DateTime.Now.Year.ToString(), "B");
                                                        //添加短信发送时记录
                                                        bllDataOfSqlServer.InsertLog((strParamtes + userEnd).ToString(), mobbile, "宝宝生日前自动发送", dt.Rows[i]["vip_name"].ToString());
                                                    }
                                                    else
                                                    {
                                                        ErrorLog.WriteErrorLog("发送【宝宝生日前X天】短信给运营商时报错：" + exs);
                                                        isStart = true;
                                                    }
                                                }
                                            }
                                            // Types "1" and "2" queue an entry with the same year
                                            // and "B" code, whether or not the text went out.
                                            if (GlobalVar.SendType == "1"
                                            || GlobalVar.SendType == "2")
                                            {
                                                //添加微信待推送
                                                bllDataOfSqlServer.Eshop5InsertNewVipBirthdayWx(cardId, System.DateTime.Now.Year.ToString(), "B");
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // Per-row exceptions are logged and do not stop the
                                            // loop.
                                            ErrorLog.WriteErrorLog("发送【宝宝生日前X天】短信给运营商时报错：" + ex.ToString());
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
                // Failures outside the per-row try end the batch.
                ErrorLog.WriteErrorLog("发送【宝宝生日前X天】短信报错：" + ex.ToString());
                isStart = true;
            }
        }

        /// <summary>
        /// 会员账户积分满
        /// </summary>
        /// <param name="isOpenFlag"></param>
        /// <param name="accNum"></param>
        /// <param name="sendContent"></param>
        public void VipAccFullSendMessage(int isOpenFlag, int accNum, string sendContent, string userEnd, ref bool isStart)
        {
            try
            {
                if (isOpenFlag.Equals(1))
                {
                    // accNum goes to GetObjpoAllList5 and is used again for the per-card check and
                    // the record.
                    DataTable dt = bllDataOfSqlServer.GetObjpoAllList5(accNum);
                    for (int i = 0; i <= dt.Rows.Count - 1; i++)
                    {
                        string mobbile = dt.Rows[i]["mobile"].ToString();
                        string cardId = dt.Rows[i]["card_id"].ToString();
                        if (mobbile.Trim() != "")
                        {
                            // GetVipSendScore is queried for each member with the same threshold,
                            // and the member is sent to only when it returns no rows. This call
                            // and SetParamtes both run before that test, so they run for skipped
                            // members too. Exceptions from either are outside the per-row try and
                            // end the batch.
                            DataTable dtSded = bllDataOfSqlServer.GetVipSendScore(cardId, accNum);
                            string strParamtes = bllDataOfSqlServer.SetParamtes(sendContent, mobbile, "", cardId, 0, "");
                            if (dtSded.Rows.Count == 0 && !string.IsNullOrEmpty(strParamtes))
                            {
                                try
                                {
                                    if (!GlobalVar.OnlySendWx ||
                                        GlobalVar.SendType != "2" ||
                                        !bllDataOfSqlServer.IsOpenID(cardId))
                                    {
                                        if (GlobalVar.SendType == "0" ||
                                            GlobalVar.SendType == "2")
                                        {
                                            string exs = string.Empty;
                                            bool flag = sendMessage.SendMessageByJxt(strParamtes, mobbile, out exs);//发送短信
                                            if (flag)
                                            {
                                                // The record uses the same method as the balance
                                                // trigger, with code "J" and the threshold.
                                                bllDataOfSqlServer.Eshop5InsertNewVipScore(cardId, "J", accNum);
                                                //添加短信发送时记录
                                                bllDataOfSqlServer.InsertLog((strParamtes + userEnd).ToString(), mobbile, "会员积分满自动发送", dt.Rows[i]["vip_name"].ToString(), cardId);
                                            }
                                            else
                                            {
                                                // A false return is logged and sets isStart. The
                                                // queue step below still runs for type "2".
                                                ErrorLog.WriteErrorLog("发送【会员积分满X分】短信给运营商时报错：" + exs);
                                                isStart = true;
                                            }
                                        }
                                    }
                                    // Types "1" and "2" queue an entry with "J" and the threshold.
                                    if (GlobalVar.SendType == "1"
                                        || GlobalVar.SendType == "2")
                                    {
                                        //添加微信待推送
                                        bllDataOfSqlServer.Eshop5InsertNewVipScoreWx(cardId, "J", accNum);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Per-row exceptions are logged with ex.Message only.
                                    ErrorLog.WriteErrorLog("发送【会员积分满X分】短信给运营商时报错：" + ex.Message);
                                    isStart = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures outside the per-row try end the batch.
                ErrorLog.WriteErrorLog("发送【会员积分满X分】短信报错：" + ex.Message);
                isStart = true;
            }
        }

        /// <summary>
        /// 会员剩余积分
        /// </summary>
        /// <param name="isOpenFlag"></param>
        /// <param name="accNum"></param>
        /// <param name="sendContent"></param>
        public void VipResidualAccEqualsSendMessage(int isOpenFlag, int accNum, string sendContent, string userEnd, ref bool isStart)
        {
            try
            {
                if (isOpenFlag.Equals(1))
                {
                    // accNum goes only to GetRemainderIntegral. Each row's own RemainderIntegral
                    // value is what is checked and recorded.
                    DataTable dt = bllDataOfSqlServer.GetRemainderIntegral(accNum);
                    for (int i = 0; i <= dt.Rows.Count - 1; i++)
                    {
                        string mobbile = dt.Rows[i]["mobile"].ToString();
                        string cardId = dt.Rows[i]["card_id"].ToString();
                        if (mobbile.Trim() != "")
                        {
                            // The row is sent only when IsSendRemainderIntegralMessage returns
                            // false. Convert.ToInt32 on the raw column rounds a decimal to the
                            // nearest integer, ties to even: 120.5 gives 120 and 121.5 gives 122.
                            // A DBNull value throws outside the per-row try and ends the batch.
                            bool flag = bllDataOfSqlServer.IsSendRemainderIntegralMessage(cardId, Convert.ToInt32(dt.Rows[i]["RemainderIntegral"]));
                            string strParamtes = bllDataOfSqlServer.SetParamtes(sendContent, mobbile, "", cardId, 0, "");
                            if (!flag && !string.IsNullOrEmpty(strParamtes))
                            {
                                try
                                {
                                    int giveCredit = 0;
                                    // The value is parsed again from the column's text and rounded
                                    // the same way, so it matches the number passed to the check
                                    // above. decimal.Parse follows the current culture.
                                    giveCredit = Convert.ToInt32(decimal.Parse(dt.Rows[i]["RemainderIntegral"].ToString()));
                                    if (!GlobalVar.OnlySendWx ||
                                        GlobalVar.SendType != "2" ||
                                        !bllDataOfSqlServer.IsOpenID(cardId))
                                    {
                                        if (GlobalVar.SendType == "0" ||
                                            GlobalVar.SendType == "2")
                                        {
                                            string exs = string.Empty;
                                            // Only types "0" and "2" reach the sender.
                                            if (sendMessage.SendMessageByJxt(strParamtes, mobbile, out exs))//发送短信
                                            {
                                                // The record uses code "R" with the rounded
                                                // remaining points. The log entry after it is the
                                                // sent text alone, without userEnd.
                                                bllDataOfSqlServer.Eshop5InsertNewVipScore(cardId, "R", giveCredit);
                                                //添加短信发送时记录
                                                bllDataOfSqlServer.InsertLog(strParamtes.ToString(), mobbile, "会员剩余积分满自动发送", dt.Rows[i]["vip_name"].ToString(), cardId);
                                            }
                                            else
                                            {
                                                // A false return goes to a separate log through
                                                // WriteOtherLog, under "RemainderIntegral", with the
                                                // mobile number. The sender's error text in exs is
                                                // not logged.
                                                ErrorLog.WriteOtherLog("RemainderIntegral", "发送给手机号码为" + mobbile + "会员剩余积分短信失败！");
                                                isStart = true;
                                            }
                                        }
                                    }
                                    // Types "1" and "2" queue an entry with "R" and the same
                                    // rounded value.
                                    if (GlobalVar.SendType == "1"
                                        || GlobalVar.SendType == "2")
                                    {
                                        //添加微信待推送
                                        bllDataOfSqlServer.Eshop5InsertNewVipScoreWx(cardId, "R", giveCredit);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Per-row exceptions are logged with ex.Message only.
                                    ErrorLog.WriteErrorLog("发送【会员剩余积分满X分】短信给运营商时报错：" + ex.Message);
                                    isStart = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures outside the per-row try end the batch.
                ErrorLog.WriteErrorLog("发送【会员剩余积分满X分】短信报错：" + ex.Message);
                isStart = true;
            }
        }

        /// <summary>
        /// 储值卡消费
        /// </summary>
        /// <param name="isOpenFlag"></param>
        /// <param name="sendContent"></param>
        /// <param name="saveStartSendTiem"></param>
        /// <param name="saveEndSendTiem"></param>
        public void StoredCardConsumeSendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, ref bool isStart)
        {
            // The per-row try begins only after the template is filled.
            try
            {
                // Type "1" returns at once, and nothing is queued for this trigger.
                if (isOpenFlag.Equals(1) && GlobalVar.SendType != "1")
                {
                    DataTable dt = bllDataOfSqlServer.GetCardPay(saveStartSendTiem.ToString(), saveEndSendTiem.ToString());
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string mobbile = dt.Rows[i]["mobile"].ToString();
                        string flow_no = dt.Rows[i]["flow_no"].ToString();
                        // flow_id is read as YY_flow_no and passed as the last SetParamtes
                        // argument; PlusVipBuySendMessage does the same.
                        string YY_flow_no = dt.Rows[i]["flow_id"].ToString();
                        // Rows with no flow_no are skipped along with empty mobiles.
                        if (mobbile.Trim() != "" && !string.IsNullOrEmpty(flow_no))
                        {
                            string cardId = dt.Rows[i]["card_id"].ToString();
                            string strParamtes = bllDataOfSqlServer.SetParamtes(sendContent, mobbile, flow_no, cardId, 0, YY_flow_no);
                            if (!string.IsNullOrEmpty(strParamtes))
                            {
                                try
                                {
                                    // exs is used only when the sender returns false.
                                    string exs = string.Empty;
                                    if (!GlobalVar.OnlySendWx ||
                                        GlobalVar.SendType != "2" ||
                                        !bllDataOfSqlServer.IsOpenID(cardId))
                                    {
                                        // With "1" excluded above, any SendType that passes the
                                        // gate sends.
                                        if (sendMessage.SendMessageByJxt(strParamtes, mobbile, out exs))//发送短信
                                        {
                                            // On success, the card and flow_no are marked through
                                            // Eshop5UpdateSaveFlow_no, which is told whether
                                            // SendType is "2". Nothing is marked after a false
                                            // return or when the gate skips the text.
                                            bllDataOfSqlServer.Eshop5UpdateSaveFlow_no(dt.Rows[i]["card_id"].ToString(), dt.Rows[i]["flow_no"].ToString(), GlobalVar.SendType == "2");
                                            //添加短信发送时记录
                                            bllDataOfSqlServer.InsertLog((strParamtes + userEnd).ToString(), mobbile, "储值卡付款自动发送", dt.Rows[i]["vip_name"].ToString(), dt.Rows[i]["card_id"].ToString());
                                        }
                                        else
                                        {
                                            // A false return is logged and sets isStart, and the
                                            // row is left unmarked.
                                            ErrorLog.WriteErrorLog("发送【储值卡消费】短信给运营商时报错：" + exs);
                                            isStart = true;
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Per-row exceptions are logged with the full exception text.
                                    ErrorLog.WriteErrorLog("发送【储值卡消费】短信给运营商时报错：" + ex.ToString());
                                    isStart = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Query failures end the batch.
                ErrorLog.WriteErrorLog("发送【储值卡消费】短信报错：" + ex.ToString());
                isStart = true;
            }
        }

        /// <summary>
        /// 储值卡充值提醒
        /// </summary>
        /// <param name="isOpenFlag"></param>
        /// <param name="sendContent"></param>
        /// <param name="saveStartSendTiem"></param>
        /// <param name="saveEndSendTiem"></param>
        public void StoredCardRechargeSendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, ref bool isStart)
        {
            try
            {
                // Type "1" returns at once, and nothing is queued here.
                if (isOpenFlag.Equals(1) && GlobalVar.SendType != "1")
                {
                    // The window is passed as culture-formatted strings.
                    DataTable dt = bllDataOfSqlServer.GetCardSave(saveStartSendTiem.ToString(), saveEndSendTiem.ToString());
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string mobbile = dt.Rows[i]["mobile"].ToString();
                        string cardId = dt.Rows[i]["card_id"].ToString();
                        string flow_no = dt.Rows[i]["flow_no"].ToString();
                        // Both a mobile and a flow_no are required before the template is filled.
                        if (mobbile.Trim() != "" && !string.IsNullOrEmpty(flow_no))
                        {
                            string strParamtes = bllDataOfSqlServer.SetParamtes(sendContent, mobbile, flow_no, cardId, 0, "");
                            if (!string.IsNullOrEmpty(strParamtes))
                            {
                                try
                                {
                                    string exs = string.Empty;
                                    if (!GlobalVar.OnlySendWx ||
                                        GlobalVar.SendType != "2" ||
                                        !bllDataOfSqlServer.IsOpenID(cardId))
                                    {
                                        // Any SendType other than "1" that passes the gate sends.
                                        if (sendMessage.SendMessageByJxt(strParamtes, mobbile, out exs))//发送短信
                                        {
                                            // This Eshop5UpdateStatus2 overload is keyed by the
                                            // flow_id column and takes a SendType "2" flag. The
                                            // two-argument call in VipConsumeAmtAboveSendMessage
                                            // is keyed by flow_no instead.
                                            bllDataOfSqlServer.Eshop5UpdateStatus2(dt.Rows[i]["card_id"].ToString(), dt.Rows[i]["flow_id"].ToString(), GlobalVar.SendType == "2");
                                            //添加短信发送时记录
                                            bllDataOfSqlServer.InsertLog((strParamtes + userEnd).ToString(), mobbile, "储值卡充值自动发送", dt.Rows[i]["vip_name"].ToString(), dt.Rows[i]["card_id"].ToString());
                                        }
                                        else
                                        {
                                            // A false return is logged and sets isStart, and the
                                            // row is left unmarked.
                                            ErrorLog.WriteErrorLog("发送【储值卡充值】短信给运营商时报错：" + exs);
                                            isStart = true;
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Per-row exceptions are logged and do not stop the loop.
                                    ErrorLog.WriteErrorLog("发送【储值卡充值】短信给运营商时报错：" + ex.ToString());
                                    isStart = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Query failures end the batch.
                ErrorLog.WriteErrorLog("发送【储值卡充值】短信报错：" + ex.ToString());
                isStart = true;
            }
        }

        /// <summary>
        /// 计次充值
        /// </summary>
        /// <param name="isOpenFlag"></param>
        /// <param name="sendContent"></param>
        /// <param name="saveStartSendTiem"></param>
        /// <param name="saveEndSendTiem"></param>
        public void VipConsumeRechargeSendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, ref bool isStart)
        {
            try
            {
                // Type "1" is not excluded, because this trigger queues Wx entries.
                if (isOpenFlag.Equals(1))
                {
                    // The window is passed as culture-formatted strings.
                    DataTable dt = bllDataOfSqlServer.GetjiciSave(saveStartSendTiem.ToString(), saveEndSendTiem.ToString());
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string mobbile = dt.Rows[i]["mobile"].ToString();
                        string cardId = dt.Rows[i]["card_id"].ToString();
                        string flow_no = dt.Rows[i]["flow_no"].ToString();
                        // oper_date is converted before the mobile and flow_no tests. A DBNull
                        // date ends the batch even for a row that would have been skipped.
                        DateTime oper_date = Convert.ToDateTime(dt.Rows[i]["oper_date"]);
                        if (mobbile.Trim() != "" && !string.IsNullOrEmpty(flow_no))
                        {
                            string strParamtes = bllDataOfSqlServer.SetParamtes(sendContent, mobbile, flow_no, cardId, 0, "");
                            if (!string.IsNullOrEmpty(strParamtes))
                            {
                                // Same check-then-record pair as
                                // VipTimeConsumeNumAboveSendMessage, keyed by card, flow_no and
                                // oper_date.
                                if (bllDataOfSqlServer.GetjiciGrantFromMess(cardId, flow_no, oper_date))
                                {
                                    try
                                    {
                                        if (!GlobalVar.OnlySendWx ||
                                            GlobalVar.SendType != "2" ||
                                            !bllDataOfSqlServer.IsOpenID(cardId))
                                        {
                                            // Only types "0" and "2" send a text.
                                            if (GlobalVar.SendType == "0" ||
                                                GlobalVar.SendType == "2")
                                            {
                                                string exs = string.Empty;
                                                if (sendMessage.SendMessageByJxt(strParamtes, mobbile, out exs))//发送短信
                                                {
                                                    // The record is written only after a successful
                                                    // send, with oper_date converted again from the row.
                                                    bllDataOfSqlServer.Eshop5InsertNewjiciGrant(
                                                        dt.Rows[i]["card_id"].ToString(), dt.Rows[i]["flow_no"].ToString(), Convert.ToDateTime(dt.Rows[i]["oper_date"]));
                                                    //添加短信发送时记录
                                                    bllDataOfSqlServer.InsertLog((strParamtes + userEnd).ToString(), mobbile, "计次充值自动发送", dt.Rows[i]["vip_name"].ToString(), dt.Rows[i]["card_id"].ToString());
                                                }
                                                else
                                                {
                                                    // A false return is logged and sets isStart. The
                                                    // queue step still runs for type "2".
                                                    ErrorLog.WriteErrorLog("发送【计次充值】短信给运营商时报错：" + exs);
                                                    isStart = true;
                                                }
                                            }
                                        }
                                        // Types "1" and "2" queue an entry with the filled text.
                                        if (GlobalVar.SendType == "1"
                                            || GlobalVar.SendType == "2")
                                        {
                                            //添加微信待推送
                                            bllDataOfSqlServer.Eshop5InsertNewjiciGrantWX(dt.Rows[i]["card_id"].ToString(), dt.Rows[i]["flow_no"].ToString(), Convert.ToDateTime(dt.Rows[i]["oper_date"]), strParamtes);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Per-row exceptions are logged with the full exception
                                        // text.
                                        ErrorLog.WriteErrorLog("发送【计次充值】短信给运营商时报错：" + ex.ToString());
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
                // Failures outside the per-row try end the batch.
                ErrorLog.WriteErrorLog("发送【计次充值】短信报错：" + ex.ToString());
                isStart = true;
            }
        }

        /// <summary>
        /// 新办会员
        /// </summary>
        /// <param name="isOpenFlag"></param>
        /// <param name="sendContent"></param>
        /// <param name="saveStartSendTiem"></param>
        /// <param name="saveEndSendTiem"></param>
        public void VipNewHairpinSendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, ref bool isStart)
        {
            try
            {
                // Type "1" returns at once, and nothing is queued here.
                if (isOpenFlag.Equals(1) && GlobalVar.SendType != "1")
                {
                    // GetVipNewCard takes no window. The window is applied in memory below, so
                    // every returned row is read.
                    DataTable dt = bllDataOfSqlServer.GetVipNewCard();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // A DBNull oper_date throws outside the per-row try and ends the batch.
                        DateTime oper_date = Convert.ToDateTime(dt.Rows[i]["oper_date"]);
                        // The window is inclusive at both ends. For a window from 09:00 to 10:00,
                        // an oper_date of exactly 10:00:00 is kept and 10:00:01 is skipped.
                        if (!(oper_date < saveStartSendTiem || oper_date > saveEndSendTiem))
                        {
                            string mobbile = dt.Rows[i]["mobile"].ToString();
                            string cardId = dt.Rows[i]["card_id"].ToString();
                            if (mobbile.Trim() != "")
                            {
                                // This trigger passes no flow number and a zero amount.
                                string strParamtes = bllDataOfSqlServer.SetParamtes(sendContent, mobbile, "", cardId, 0, "");
                                if (!string.IsNullOrEmpty(strParamtes))
                                {
                                    try
                                    {
                                        string exs = string.Empty;
                                        if (!GlobalVar.OnlySendWx ||
                                            GlobalVar.SendType != "2" ||
                                            !bllDataOfSqlServer.IsOpenID(cardId))
                                        {
                                            // Any SendType other than "1" that passes the gate
                                            // sends.
                                            if (sendMessage.SendMessageByJxt(strParamtes, mobbile, out exs))//发送短信
                                            {
                                                // Success marks the row through UpdateStatus1, keyed
                                                // by card and flow_id.
                                                bllDataOfSqlServer.UpdateStatus1(dt.Rows[i]["card_id"].ToString(), dt.Rows[i]["flow_id"].ToString());
                                                //添加短信发送时记录
                                                bllDataOfSqlServer.InsertLog((strParamtes + userEnd).ToString(), mobbile, "新办会员自动发送", dt.Rows[i]["vip_name"].ToString(), dt.Rows[i]["card_id"].ToString());
                                            }
                                            else
                                            {
                                                // A false return is logged and sets isStart, and the
                                                // row is left unmarked.
                                                ErrorLog.WriteErrorLog("发送【会员新发卡】短信给运营商时报错：" + exs);
                                                isStart = true;
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Per-row exceptions are logged and the loop goes on.
                                        ErrorLog.WriteErrorLog("发送【会员新发卡】短信给运营商时报错：" + ex.ToString());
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
                // Query or date failures end the batch.
                ErrorLog.WriteErrorLog("发送【会员新发卡】短信报错：" + ex.ToString());
                isStart = true;
            }
        }

        /// <summary>
        /// 礼券生成发送
        /// </summary>
        /// <param name="isOpenFlag"></param>
        /// <param name="sendContent"></param>
        public void GiftCouponSendMessage(int isOpenFlag, string sendContent, string userEnd, ref bool isStart)
        {
            // There is no per-row try in this method, so any exception inside the loop ends the
            // rest of the batch through this outer try.
            try
            {
                if (isOpenFlag.Equals(1))
                {
                    // GetGiftBrantDataList takes no arguments and no window.
                    DataTable dt = bllDataOfSqlServer.GetGiftBrantDataList();
                    // A null table ends the method quietly, without setting isStart.
                    if (dt != null)
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            // This method has no empty-mobile test. Rows go to SetParamtes and the
                            // sender with whatever mobile they carry.
                            string mobbile = dr["mobile"].ToString();
                            string cardId = dr["card_id"].ToString();
                            string giftNoId = dr["giftcert_no"].ToString();
                            string strParamtes = bllDataOfSqlServer.SetParamtes(sendContent, mobbile, "", cardId, 0, "");
                            // An empty template result skips the row before the per-card check.
                            if (string.IsNullOrEmpty(strParamtes))
                            {
                                continue;
                            }
                            // gift_kind is read only for the queue decision at the end.
                            string sendType = dr["gift_kind"].ToString();
                            // The row is sent only when GetGiftGrantFromMess returns true for this
                            // card and certificate number. Eshop5InsertNewGiftGrant writes the
                            // card and number after a successful send.
                            if (bllDataOfSqlServer.GetGiftGrantFromMess(cardId, giftNoId))
                            {
                                // The gift placeholders are replaced after SetParamtes has filled
                                // the member fields, and each Replace covers every occurrence.
                                // Trailing commas are dropped from the week column, so "1,3,5,"
                                // becomes "1,3,5".
                                if (strParamtes.Contains("#gift_limit_date"))
                                {
                                    string week = dr["week"].ToString();
                                    strParamtes = strParamtes.Replace("#gift_limit_date",
                                        week.TrimEnd(new[] { ',' }));
                                }
                                if (strParamtes.Contains("#gift_limit_money"))
                                {
                                    // A consume_amt of 0 is shown as 不限. Any other value uses the
                                    // N2 format, so 1234.5 becomes "1,234.50" under a culture with
                                    // comma grouping. A non-numeric value throws and ends the
                                    // batch.
                                    decimal consume_amt = Convert.ToDecimal(dr["consume_amt"].ToString());
                                    strParamtes = strParamtes.Replace("#gift_limit_money",
                                        consume_amt == 0 ? "不限" : consume_amt.ToString("N2"));
                                }
                                if (strParamtes.Contains("#giftcert_no"))
                                {
                                    // The certificate number is substituted from the same column
                                    // used for the check and the record.
                                    strParamtes = strParamtes.Replace("#giftcert_no", dr["giftcert_no"].ToString());
                                }
                                if (strParamtes.Contains("#gift_money"))
                                {
                                    // gift_money is inserted as raw column text, with no number
                                    // format, unlike #gift_limit_money.
                                    strParamtes = strParamtes.Replace("#gift_money", dr["gift_money"].ToString());
                                }
                                if (strParamtes.Contains("#gift_begin_date"))
                                {
                                    // A DBNull begin date becomes empty text. Any other value is
                                    // formatted as yyyy-MM-dd.
                                    strParamtes = strParamtes.Replace("#gift_begin_date", dr["begin_date"].GetType() == typeof(DBNull) ? "" : Convert.ToDateTime(dr["begin_date"]).ToString("yyyy-MM-dd"));
                                }
                                if (strParamtes.Contains("#gift_end_date"))
                                {
                                    // The end date follows the same rule: DBNull becomes empty
                                    // text, otherwise yyyy-MM-dd.
                                    strParamtes = strParamtes.Replace("#gift_end_date", dr["end_date"].GetType() == typeof(DBNull) ? "" : Convert.ToDateTime(dr["end_date"]).ToString("yyyy-MM-dd"));
                                }
                                if (strParamtes.Contains("#gift_type"))
                                {
                                    // The placeholder takes the cert_type column, not gift_kind.
                                    strParamtes = strParamtes.Replace("#gift_type", dr["cert_type"].ToString());
                                }
                                if (strParamtes.Contains("#gift_memo"))
                                {
                                    strParamtes = strParamtes.Replace("#gift_memo", dr["memo"].ToString());
                                }
                                // The gate runs only after all substitutions, so the sender gets
                                // the fully replaced text.
                                if (!GlobalVar.OnlySendWx ||
                                    GlobalVar.SendType != "2" ||
                                    !bllDataOfSqlServer.IsOpenID(cardId))
                                {
                                    if (GlobalVar.SendType == "0" ||
                                        GlobalVar.SendType == "2")
                                    {
                                        string exs = string.Empty;
                                        // Only types "0" and "2" reach the sender.
                                        bool flag = sendMessage.SendMessageByJxt(strParamtes, mobbile, out exs);//发送短信
                                        if (flag)
                                        {
                                            // The record stores the card, certificate number and
                                            // gift_money, and is written only on success. The log
                                            // entry is the substituted text with userEnd appended.
                                            bllDataOfSqlServer.Eshop5InsertNewGiftGrant(cardId, dr["giftcert_no"].ToString(), dr["gift_money"].ToString());
                                            //添加短信发送时记录
                                            bllDataOfSqlServer.InsertLog(strParamtes + userEnd, mobbile, "赠送礼券后自动发送", dr["vip_name"].ToString(), cardId);
                                        }
                                        else
                                        {
                                            // A false return is logged and sets isStart. The queue
                                            // step below still runs.
                                            ErrorLog.WriteErrorLog("发送【礼券发送提醒】短信给运营商时报错：" + exs);
                                            isStart = true;
                                        }
                                    }
                                }
                                // For types "1" and "2", an entry is queued only when gift_kind is
                                // "0"; other kinds get none. This runs whether or not the text was
                                // sent.
                                if (GlobalVar.SendType == "1"
                                        || GlobalVar.SendType == "2")
                                {
                                    if (sendType == "0")//电子礼券
                                    {
                                        //添加微信待推送
                                        bllDataOfSqlServer.Eshop5InsertNewGiftGrantWX(cardId, dr["giftcert_no"].ToString(), dr["gift_money"].ToString());
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the loop lands here and ends the remaining rows.
                ErrorLog.WriteErrorLog("发送【礼券发送提醒】短信给运营商时报错" + ex.ToString());
                isStart = true;
            }
        }

        /// <summary>
        /// 冲减积分通知发送
        /// </summary>
        /// <param name="isOpenFlag"></param>
        /// <param name="sendContent"></param>
        public void GiftBlankingSendMessage(int isOpenFlag, string sendContent, string userEnd, ref bool isStart)
        {
            // There is no per-row try, so one failing member ends the batch.
            try
            {
                // Type "1" returns at once, and nothing is queued here.
                if (isOpenFlag.Equals(1) && GlobalVar.SendType != "1")
                {
                    // GetVipGift takes no window.
                    DataTable dt = bllDataOfSqlServer.GetVipGift();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string mobbile = dt.Rows[i]["mobile"].ToString();
                        string cardId = dt.Rows[i]["card_id"].ToString();
                        if (mobbile.Trim() != "")
                        {
                            decimal accNum = 0;
                            // A giv_acc_num that does not parse leaves accNum at 0. This is the
                            // only method here that passes a non-zero amount to SetParamtes.
                            decimal.TryParse(dt.Rows[i]["giv_acc_num"].ToString(), out accNum);
                            string strParamtes = bllDataOfSqlServer.SetParamtes(sendContent, mobbile, "", cardId, accNum, "");
                            if (!string.IsNullOrEmpty(strParamtes))
                            {
                                string exs = string.Empty;
                                // The same three-part gate applies. Past it, any SendType other
                                // than "1" sends.
                                if (!GlobalVar.OnlySendWx ||
                                    GlobalVar.SendType != "2" ||
                                    !bllDataOfSqlServer.IsOpenID(cardId))
                                {
                                    // Type "1" skips the whole method above, and there is no
                                    // chat queueing.
                                    if (sendMessage.SendMessageByJxt(strParamtes, mobbile, out exs))//发送短信
                                    {
                                        // Success marks the row through UpdateStatus1, keyed by
                                        // card and flow_id. The log entry after it is written
                                        // without the card id.
                                        bllDataOfSqlServer.UpdateStatus1(dt.Rows[i]["card_id"].ToString(), dt.Rows[i]["flow_id"].ToString());
                                        //添加短信发送时记录
                                        bllDataOfSqlServer.InsertLog((strParamtes + userEnd).ToString(), mobbile, "积分兑换自动发送", dt.Rows[i]["vip_name"].ToString());
                                    }
                                    else
                                    {
                                        // A false return is logged and sets isStart, and the row
                                        // is left unmarked.
                                        ErrorLog.WriteErrorLog("发送冲减积分通知错误：" + exs);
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
                // Any exception in the loop ends the batch here.
                ErrorLog.WriteErrorLog("冲减积分通知错误：" + ex.ToString());
                isStart = true;
            }
        }

        /// <summary>
        /// 会员自动升级短信
        /// </summary>
        /// <param name="sendContent"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="userEnd"></param>
        /// <param name="isStart"></param>
        public void VipAutoUpGradeMessage(string sendContent, DateTime startTime, DateTime endTime, string userEnd, ref bool isStart)
        {
            // There is no isOpenFlag and no SendType exclusion, so whether this trigger runs
            // depends on the caller.
            try
            {
                // The window is passed as culture-formatted strings.
                DataTable dataTable = bllDataOfSqlServer.GetVipUpgradeList(startTime.ToString(), endTime.ToString());
                // A null table or a table with no rows returns at once and leaves isStart
                // unchanged.
                if (dataTable == null || dataTable.Rows == null || dataTable.Rows.Count <= 0)
                {
                    return;
                }
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    // A database NULL arrives as DBNull, not null. Its ToString is empty, and the
                    // mobile test below then skips it.
                    string mobile = dataTable.Rows[i]["mobile"] != null ? dataTable.Rows[i]["mobile"].ToString() : string.Empty;
                    string cardId = dataTable.Rows[i]["card_id"] != null ? dataTable.Rows[i]["card_id"].ToString() : string.Empty;
                    string vipName = dataTable.Rows[i]["vip_name"] != null ? dataTable.Rows[i]["vip_name"].ToString() : string.Empty;
                    string branchNo = dataTable.Rows[i]["branch_no"] != null ? dataTable.Rows[i]["branch_no"].ToString() : string.Empty;
                    // A DBNull oper_date throws here and ends the batch through the catch below.
                    DateTime operDate = Convert.ToDateTime(dataTable.Rows[i]["oper_date"]);
                    if (!string.IsNullOrEmpty(mobile) && mobile.Trim() != "")
                    {
                        // The private overload catches exceptions from the send and record steps
                        // itself. Exceptions from its SetParamtes call or upgrade check come back
                        // here and end the batch.
                        VipAutoUpGradeMessage(cardId, vipName, mobile, branchNo, sendContent, userEnd, operDate, ref isStart);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures in the query, the row reads or the overload's unguarded steps end up
                // here.
                ErrorLog.WriteErrorLog("发送【会员升级】短信报错：" + ex.ToString());
                isStart = true;
            }
        }

        /// <summary>
        /// 会员自动升级短信
        /// </summary>
        /// <param name="mobbile"></param>
        /// <param name="vipName"></param>
        /// <param name="cardId"></param>
        /// <param name="sendContent"></param>
        /// <param name="userEnd"></param>
        /// <param name="isStart"></param>
        private void VipAutoUpGradeMessage(string cardId, string vipName, string mobbile, string branchNo, string sendContent, string userEnd, DateTime operdate, ref bool isStart)
        {

            // An empty template result returns before the upgrade check. Both steps sit outside
            // this method's try, so their exceptions reach the caller's catch.
            string strParamtes = bllDataOfSqlServer.SetParamtes(sendContent, mobbile, "", cardId, 0, "");
            if (string.IsNullOrEmpty(strParamtes))
            {
                return;
            }
            // Returns unless GetVipUpgradeGrantFromMess returns true for the card and operation
            // date. InsertNewVipUpgrade writes the card, branch and date after a successful send.
            if (!bllDataOfSqlServer.GetVipUpgradeGrantFromMess(cardId, operdate))
            {
                return;
            }
            try
            {
                string exs = string.Empty;
                // This gate is the only send-type condition on this path. A SendType of "1" still
                // sends a text here, and no Wx entry is queued.
                if (!GlobalVar.OnlySendWx ||
                        GlobalVar.SendType != "2" ||
                        !bllDataOfSqlServer.IsOpenID(cardId))
                {
                    if (sendMessage.SendMessageByJxt(strParamtes, mobbile, out exs))//发送短信
                    {
                        // branchNo is recorded as read from the row, with no four-character cut as
                        // in the deposit and pickup methods.
                        bllDataOfSqlServer.InsertNewVipUpgrade(cardId, branchNo, operdate);
                        //添加短信发送时记录
                        bllDataOfSqlServer.InsertLog((strParamtes + userEnd).ToString(), mobbile, "会员升级自动发送", vipName, cardId);
                    }
                    else
                    {
                        // A false return is logged and sets isStart, and no record is written.
                        ErrorLog.WriteErrorLog("发送【会员升级】短信给运营商时报错：" + exs);
                        isStart = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions in the send or record steps are logged here, and the caller's loop
                // goes on.
                ErrorLog.WriteErrorLog("发送【会员升级】短信给运营商时报错：" + ex.ToString());
                isStart = true;
            }
        }
        
        /// <summary>
        /// PLUS会员购买时发送
        /// </summary>
        /// <param name="isOpenFlag"></param>
        /// <param name="sendContent"></param>
        /// <param name="saveStartSendTiem"></param>
        /// <param name="saveEndSendTiem"></param>
        /// <param name="userEnd"></param>
        /// <param name="isStart"></param>
        public void PlusVipBuySendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, ref bool isStart)
        {
            // The per-row try begins only after the template is filled.
            try
            {
                // Type "1" returns at once, so the queue step below can only run for type "2".
                if (isOpenFlag.Equals(1) && GlobalVar.SendType != "1")
                {
                    DataTable dt = bllDataOfSqlServer.GetPlusVipBuy(saveStartSendTiem.ToString(), saveEndSendTiem.ToString());
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string mobbile = dt.Rows[i]["mobile"].ToString();
                        string cardId = dt.Rows[i]["card_id"].ToString();
                        string flow_no = dt.Rows[i]["flow_no"].ToString();
                        // flow_id is read as YY_flow_no. It is passed to SetParamtes and keys the
                        // status update.
                        string YY_flow_no = dt.Rows[i]["flow_id"].ToString();
                        // Both a mobile and a flow_no are required.
                        if (mobbile.Trim() != "" && !string.IsNullOrEmpty(flow_no))
                        {
                            string strParamtes = bllDataOfSqlServer.SetParamtes(sendContent, mobbile, flow_no, cardId, 0, YY_flow_no);
                            if (!string.IsNullOrEmpty(strParamtes))
                            {
                                try
                                {
                                    string exs = string.Empty;
                                    if (!GlobalVar.OnlySendWx ||
                                        GlobalVar.SendType != "2" ||
                                        !bllDataOfSqlServer.IsOpenID(cardId))
                                    {
                                        // Any SendType other than "1" that passes the gate sends.
                                        if (sendMessage.SendMessageByJxt(strParamtes, mobbile, out exs))//发送短信
                                        {
                                            // Success marks the purchase through
                                            // CalteNoUpdatePlusFlowStatus, keyed by card and
                                            // flow_id and told whether SendType is "2".
                                            bllDataOfSqlServer.CalteNoUpdatePlusFlowStatus(cardId, YY_flow_no, GlobalVar.SendType == "2");
                                            //添加短信发送时记录
                                            bllDataOfSqlServer.InsertLog((strParamtes + userEnd).ToString(), mobbile, "PLUS会员购买自动发送", dt.Rows[i]["vip_name"].ToString(), cardId);
                                        }
                                        else
                                        {
                                            // A false return is logged and sets isStart, and the
                                            // purchase is not marked.
                                            ErrorLog.WriteErrorLog("发送【PLUS会员购买】短信给运营商时报错：" + exs);
                                            isStart = true;
                                        }
                                    }
                                    else
                                    {
                                        // When the gate skips the text (OnlySendWx, type "2" and a
                                        // card with an open id), the purchase is still marked. The
                                        // other status-marking methods here leave the row unmarked
                                        // in that case.
                                        bllDataOfSqlServer.CalteNoUpdatePlusFlowStatus(cardId, YY_flow_no, GlobalVar.SendType == "2");
                                    }
                                    // The entry carries today's date as yyyy-MM-dd, the code "U"
                                    // and the filled text. It is queued even after a false return
                                    // from the sender.
                                    if (GlobalVar.SendType == "1"
                                        || GlobalVar.SendType == "2")
                                    {
                                        //添加微信待推送
                                        bllDataOfSqlServer.InsertPlusVipBuyWx(cardId, DateTime.Now.ToString("yyyy-MM-dd"), "U", strParamtes);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Per-row exceptions are logged and the loop continues.
                                    ErrorLog.WriteErrorLog("发送【PLUS会员购买】短信给运营商时报错：" + ex.ToString());
                                    isStart = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Query failures end the batch.
                ErrorLog.WriteErrorLog("发送【PLUS会员购买】短信报错：" + ex.ToString());
                isStart = true;
            }
        }

        /// <summary>
        /// PLUS会员到期前X天，发送
        /// </summary>
        /// <param name="isOpenFlag"></param>
        /// <param name="day"></param>
        /// <param name="time_Start"></param>
        /// <param name="time_end"></param>
        /// <param name="sendContent"></param>
        /// <param name="userEnd"></param>
        /// <param name="isStart"></param>
        public void PlusVipFrontDaySendMessage(int isOpenFlag, int day, string time_Start, string time_end, string sendContent, string userEnd, ref bool isStart)
        {
            try
            {
                // The exact-1 rule applies, and type "1" still reaches the queue step.
                if (isOpenFlag.Equals(1))
                {
                    DateTime timeStart = Convert.ToDateTime(time_Start);
                    DateTime timeEnd = Convert.ToDateTime(time_end);
                    DateTime timeNow = System.DateTime.Now;
                    // The same exclusive time window as the birthday methods, but with no hour
                    // setting.
                    if (DateTime.Compare(timeStart, timeNow) < 0 && DateTime.Compare(timeEnd, timeNow) > 0)
                    {
                        // day goes only to GetPlusVipFrontDay.
                        DataTable dt = bllDataOfSqlServer.GetPlusVipFrontDay(day);
                        for (int i = 0; i <= dt.Rows.Count - 1; i++)
                        {
                            string mobbile = dt.Rows[i]["mobile"].ToString();
                            string cardId = dt.Rows[i]["card_id"].ToString();
                            if (mobbile.Trim() != "")
                            {
                                // There is no per-card check before sending: every row with a
                                // mobile and a filled template goes on to the gate.
                                string strParamtes = bllDataOfSqlServer.SetParamtes(sendContent, mobbile, "", cardId, 0, "");
                                if (!string.IsNullOrEmpty(strParamtes))
                                {
                                    try
                                    {
                                        if (!GlobalVar.OnlySendWx ||
                                            GlobalVar.SendType != "2" ||
                                            !bllDataOfSqlServer.IsOpenID(cardId))
                                        {
                                            if (GlobalVar.SendType == "0" ||
                                                GlobalVar.SendType == "2")
                                            {
                                                string exs = string.Empty;
                                                // Only types "0" and "2" reach the sender.
                                                bool flag = sendMessage.SendMessageByJxt(strParamtes, mobbile, out exs);//发送短信
                                                if (flag)
                                                {
                                                    // The record stores the card, today as yyyy-MM-dd
                                                    // and the code "S". The queue call below uses the
                                                    // same date and code, plus the text.
                                                    bllDataOfSqlServer.InsertPlusVipFront(cardId, DateTime.Now.ToString("yyyy-MM-dd"), "S");
                                                    //添加短信发送时记录
                                                    bllDataOfSqlServer.InsertLog((strParamtes + userEnd).ToString(), mobbile, "PLUS会员到期前自动发送", dt.Rows[i]["vip_name"].ToString(), cardId);
                                                }
                                                else
                                                {
                                                    // A false return is logged and sets isStart. The
                                                    // queue step still runs for type "2".
                                                    ErrorLog.WriteErrorLog("发送【PLUS会员到期前X天】短信给运营商时报错：" + exs);
                                                    isStart = true;
                                                }
                                            }
                                        }
                                        // Types "1" and "2" queue an entry whether or not the text
                                        // was sent.
                                        if (GlobalVar.SendType == "1"
                                        || GlobalVar.SendType == "2")
                                        {
                                            //添加微信待推送
                                            bllDataOfSqlServer.InsertPlusVipFrontWx(cardId, DateTime.Now.ToString("yyyy-MM-dd"), "S", strParamtes);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Per-row exceptions are logged with the full exception
                                        // text.
                                        ErrorLog.WriteErrorLog("发送【PLUS会员到期前X天】短信给运营商时报错：" + ex.ToString());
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
                // Bad time strings or query failures end the batch here.
                ErrorLog.WriteErrorLog("发送【PLUS会员到期前X天】短信报错：" + ex.ToString());
                isStart = true;
            }
        }
    }
}
