/*
 * Sends member notifications for three kinds of events: coupons granted, point deductions (judging
 * by the log texts) and VIP grade upgrades. Each routine reads pending rows through
 * bllDataOfSqlServer and fills the template with SetParamtes and the #gift_* placeholders. It then
 * picks a channel from GlobalVar.SendType ("0" SMS through sendMessage.SendMessageByJxt, "1"
 * WeChat, "2" choose per member) and GlobalVar.OnlySendWx. Results are written back as grant or
 * message records, a checkpoint through Putmess_t_sys_breakpoint and a send log through InsertLog.
 * Errors go to ErrorLog, and the routines report problems to the caller by setting the ref flag
 * isStart to true.
 */
using Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using WxMessageSend.BLL.Comm;
using WxMessageSend.Model;
using WxMessageSend.Model.SettingMessing;

namespace BLL
{
    public partial class BaseSendMessageService : IBaseSendMessageService
    {
        /// <summary>
        /// 线上赠送礼券后消费发送短信
        /// </summary>
        /// <param name="isOpenFlag"></param>
        /// <param name="sendContent"></param>
        /// <param name="userEnd"></param>
        /// <param name="allsalehh"></param>
        /// <param name="onlymsg"></param>
        /// <param name="isStart"></param>
        public void GiftOnlineCounpSendMessage(int isOpenFlag, string sendContent, string userEnd, int allsalehh, string onlymsg, ref bool isStart)
        {
            // isReplaceOpenID is never changed in this method, so every branch guarded by it
            // always runs the IsOpenID check.
            bool isReplaceOpenID = true;
            // An exception anywhere in the batch jumps to the catch at the end. Sends, grant
            // records and checkpoints already written for earlier members stay in place, and the
            // remaining members are not processed in this call.
            try
            {
                // With any flag other than 1 the method returns without reading data and leaves
                // isStart untouched.
                if (isOpenFlag.Equals(1))//赠送礼券后消费发送短信提醒是否开启标记,1为开启，其它为关闭
                {
                    int maxflowid = 0;

                    // allsalehh goes straight to the query. A null table skips the whole batch
                    // silently, while an empty table runs both modes with nothing to send.
                    DataTable dtusercard = bllDataOfSqlServer.GetOnlineGiftBrantDataList(allsalehh);
                    if (dtusercard != null)
                    {
                        #region 线上发送礼券提醒
                        // The template picks the mode. If it holds #giftcert_num, each member gets
                        // one message with a coupon count. Otherwise each member gets the per-row
                        // texts joined with ";" and split into messages of at most 400 characters.
                        if (sendContent.Contains("#giftcert_num"))//发送短信模板中包含#giftcert_num字符串
                        {
                            // Forflowid and Afterflowid are the Flow_id of the first and last row,
                            // in table order. For rows 101, 102 and 105 they are "101" and "105";
                            // for an empty table both stay "0". Every member's grant record in
                            // this batch gets this same pair.
                            string Forflowid = "0";
                            string Afterflowid = "0";
                            if (dtusercard.Rows.Count > 0)
                            {
                                Forflowid = dtusercard.Rows[0]["Flow_id"].ToString();
                                Afterflowid = dtusercard.Rows[dtusercard.Rows.Count - 1]["Flow_id"].ToString();
                            }
                            List<SendVipMessing> modelList = new List<SendVipMessing>();
                            string templateContent = sendContent;
                            foreach (DataRow dr in dtusercard.Rows)
                            {

                                SendVipMessing model = new SendVipMessing();
                                model.card_id = dr["card_id"].ToString();
                                model.mobile = dr["mobile"].ToString();
                                model.gift_kind = dr["gift_kind"].ToString();
                                // Flow_id must parse as an integer. A non-numeric or empty value
                                // throws here and ends the batch in the catch.
                                model.maxflow_id = Convert.ToInt32(dr["Flow_id"].ToString());
                                model.vipname = dr["vip_name"].ToString();
                                maxflowid = maxflowid + 1;
                                // giftCount starts at 1 on every row's model. Only the first model
                                // per card_id is kept, so later rows add to that one instead.
                                model.giftCount = 1;
                                #region 整合内容
                                {
                                    // sendContent is reset to the template for each row, and the
                                    // filled text is kept on the row's model.
                                    sendContent = templateContent;
                                    if (sendContent.Contains("#gift_limit_date"))
                                    {
                                        string limitlimit_date = "";
                                        // The week text is trimmed of trailing commas before it is
                                        // used, so "1,3,5," becomes "1,3,5".
                                        string week = dr["week"].ToString();
                                        limitlimit_date = week;
                                        sendContent = sendContent.Replace("#gift_limit_date", limitlimit_date.TrimEnd(new char[] { ',' }));
                                    }
                                    if (sendContent.Contains("#gift_limit_money"))//使用条件
                                    {
                                        // A DBNull consume_amt becomes "" and fails to convert,
                                        // which ends the batch. Zero prints 不限. Any other amount
                                        // uses N2 in the current culture, so 1234.5 prints as
                                        // "1,234.50".
                                        decimal consume_amt = Convert.ToDecimal(dr["consume_amt"].ToString());
                                        sendContent = sendContent.Replace("#gift_limit_money", (consume_amt == 0 ? "不限" : consume_amt.ToString("N2")));
                                    }
                                    if (sendContent.Contains("#giftcert_no"))//卡券编码
                                    {
                                        sendContent = sendContent.Replace("#giftcert_no", dr["giftcert_no"].ToString());
                                    }
                                    if (sendContent.Contains("#gift_money"))//卡券金额
                                    {
                                        sendContent = sendContent.Replace("#gift_money", dr["gift_money"].ToString());
                                    }
                                    if (sendContent.Contains("#gift_begin_date"))//开始日期
                                    {
                                        // A DBNull date becomes an empty string rather than
                                        // throwing. Other values are converted and printed as
                                        // yyyy-MM-dd.
                                        sendContent = sendContent.Replace("#gift_begin_date", dr["begin_date"].GetType() == typeof(DBNull) ? "" : Convert.ToDateTime(dr["begin_date"]).ToString("yyyy-MM-dd"));
                                    }
                                    if (sendContent.Contains("#gift_end_date"))//结束日期
                                    {
                                        sendContent = sendContent.Replace("#gift_end_date", dr["end_date"].GetType() == typeof(DBNull) ? "" : Convert.ToDateTime(dr["end_date"]).ToString("yyyy-MM-dd"));
                                    }
                                    if (sendContent.Contains("#gift_type"))//卡券类型
                                    {
                                        sendContent = sendContent.Replace("#gift_type", dr["cert_type"].ToString());
                                    }
                                    if (sendContent.Contains("#gift_memo"))//卡券说明
                                    {
                                        sendContent = sendContent.Replace("#gift_memo", dr["memo"].ToString());
                                    }

                                }
                                #endregion
                                // For a card already in modelList this model is dropped below,
                                // together with the text just filled from this row.
                                model.content = sendContent;

                                // Rows are merged per card_id. A member who received several
                                // coupons gets a single message, and giftCount holds the number of
                                // rows for that card. maxflow_id of the member added last is moved
                                // to each later row, so it is the highest Flow_id below the next
                                // member's first row: rows 1 and 3 for card A and row 2 for card B
                                // give A 1 and B 3.
                                if (!modelList.Exists(a => a.card_id == model.card_id))
                                {
                                    modelList.Add(model);
                                }
                                else
                                {
                                    var data = modelList.Find(a => a.card_id == model.card_id);
                                    data.giftCount += 1;
                                    modelList[modelList.Count - 1].maxflow_id = model.maxflow_id;
                                }


                            }
                            // Once set, giftSendFailed stays true for the rest of this loop. Later
                            // members are still sent, recorded and logged, but the checkpoint
                            // stays at the last member that succeeded before the first failure.
                            bool giftSendFailed = false;
                            foreach (var item in modelList)
                            {
                                // The template was already filled from the member's first row
                                // in the first loop and is kept in item.content.
                                item.content = bllDataOfSqlServer.SetParamtes(item.content, item.mobile, "", item.card_id, 0, "", "");
                                // The count replaces #giftcert_num only after SetParamtes, so a
                                // member with three coupon rows reads "3" in the message.
                                item.content = item.content.Replace("#giftcert_num", item.giftCount.ToString());//判断√卡券编码替换
                                //发送通知短信
                                string errormess = string.Empty;
                                // In SMS mode a member with an empty mobile is skipped completely:
                                // no grant record, no log and no checkpoint. Because
                                // giftSendFailed is not set, later members can still move the
                                // checkpoint past that member's rows.
                                if (GlobalVar.SendType == "0")//接口短信
                                {
                                    if (!string.IsNullOrEmpty(item.mobile))
                                    {
                                        if (sendMessage.SendMessageByJxt(item.content, item.mobile, out errormess))
                                        {
                                            // The grant record is written only after the provider
                                            // accepts the SMS. The batch's Forflowid and
                                            // Afterflowid are stored with it.
                                            bllDataOfSqlServer.Eshop5InsertNewGiftGrantNew("G", "1", item.card_id, Forflowid, Afterflowid, "2", item.content);
                                            // The checkpoint is advanced per member to its
                                            // maxflow_id, below every row of the members after
                                            // it. It is not moved once a send in this batch has
                                            // failed.
                                            if (!giftSendFailed) bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_gift_certificate", item.maxflow_id.ToString(), "线上发送礼券", "1");
                                            // The log entry is the sent text with userEnd
                                            // appended, under the category 赠送礼券后自动发送.
                                            bllDataOfSqlServer.InsertLog(item.content + userEnd, item.mobile, "赠送礼券后自动发送", item.vipname, item.card_id);
                                        }
                                        else
                                        {
                                            // A failed send only logs the provider's error and
                                            // sets giftSendFailed; isStart is changed only by the
                                            // catch.
                                            ErrorLog.WriteErrorLog("发送【礼券发送提醒】短信给运营商时报错：" + errormess);
                                            giftSendFailed = true;
                                        }
                                    }
                                }
                                else
                                {
                                    if (GlobalVar.SendType == "1")//微信
                                    {
                                        // In WeChat mode, when onlymsg is not "1" nothing is sent
                                        // here. A grant record with channel value "2" is written
                                        // and the checkpoint moved, but no send log is written.
                                        // When onlymsg is "1" the SMS path is used instead.
                                        if (onlymsg != "1")
                                        {
                                            bllDataOfSqlServer.Eshop5InsertNewGiftGrantNew("G", "2", item.card_id, Forflowid, Afterflowid, "0", item.content);
                                            if (!giftSendFailed) bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_gift_certificate", item.maxflow_id.ToString(), "线上发送礼券", "1");
                                        }
                                        else
                                        {
                                            if (!string.IsNullOrEmpty(item.mobile))
                                            {
                                                if (sendMessage.SendMessageByJxt(item.content, item.mobile, out errormess))
                                                {
                                                    bllDataOfSqlServer.Eshop5InsertNewGiftGrantNew("G", "1", item.card_id, Forflowid, Afterflowid, "2", item.content);
                                                    if (!giftSendFailed) bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_gift_certificate", item.maxflow_id.ToString(), "线上发送礼券", "1");
                                                    bllDataOfSqlServer.InsertLog(item.content + userEnd, item.mobile, "赠送礼券后自动发送", item.vipname, item.card_id);
                                                }
                                                else
                                                {
                                                    ErrorLog.WriteErrorLog("发送【礼券发送提醒】短信给运营商时报错：" + errormess);
                                                    giftSendFailed = true;
                                                }
                                            }
                                        }

                                    }
                                    else
                                    {
                                        // In mode "2", onlymsg "1" forces SMS. Otherwise
                                        // OnlySendWx decides: when it is off, SMS goes to members
                                        // with a mobile and the rest get a WeChat grant record;
                                        // when it is on, members bound to WeChat get a record and
                                        // the others get an SMS.
                                        if (GlobalVar.SendType == "2")//智能判断
                                        {
                                            if (onlymsg == "1")
                                            {
                                                if (!string.IsNullOrEmpty(item.mobile))
                                                {
                                                    if (sendMessage.SendMessageByJxt(item.content, item.mobile, out errormess))
                                                    {
                                                        bllDataOfSqlServer.Eshop5InsertNewGiftGrantNew("G", "1", item.card_id, Forflowid, Afterflowid, "2", item.content);
                                                        if (!giftSendFailed) bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_gift_certificate", item.maxflow_id.ToString(), "线上发送礼券", "1");
                                                        bllDataOfSqlServer.InsertLog(item.content + userEnd, item.mobile, "赠送礼券后自动发送", item.vipname, item.card_id);
                                                    }
                                                    else
                                                    {
                                                        ErrorLog.WriteErrorLog("发送【礼券发送提醒】短信给运营商时报错：" + errormess);
                                                        giftSendFailed = true;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                //没有设置只发微信
                                                if (!GlobalVar.OnlySendWx)
                                                {
                                                    if (!string.IsNullOrEmpty(item.mobile))
                                                    {
                                                        if (sendMessage.SendMessageByJxt(item.content, item.mobile, out errormess))
                                                        {
                                                            // This SMS success passes "0" as the sixth grant
                                                            // argument, where the SendType "0" path passes "2".
                                                            bllDataOfSqlServer.Eshop5InsertNewGiftGrantNew("G", "1", item.card_id, Forflowid, Afterflowid, "0", item.content);
                                                            if (!giftSendFailed) bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_gift_certificate", item.maxflow_id.ToString(), "线上发送礼券", "1");
                                                            bllDataOfSqlServer.InsertLog(item.content + userEnd, item.mobile, "赠送礼券后自动发送", item.vipname, item.card_id);
                                                        }
                                                        else
                                                        {
                                                            ErrorLog.WriteErrorLog("发送【礼券发送提醒】短信给运营商时报错：" + errormess);
                                                            giftSendFailed = true;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // A member without a mobile is not sent anything.
                                                        // Only a grant record with channel value "2" is
                                                        // written, and the checkpoint can still move.
                                                        bllDataOfSqlServer.Eshop5InsertNewGiftGrantNew("G", "2", item.card_id, Forflowid, Afterflowid, "0", item.content);
                                                        if (!giftSendFailed) bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_gift_certificate", item.maxflow_id.ToString(), "线上发送礼券", "1");
                                                    }
                                                }
                                                else
                                                {
                                                    if (isReplaceOpenID == true)
                                                    {
                                                        // IsOpenID is asked per card. A true result writes a
                                                        // WeChat grant record without any SMS and without a
                                                        // send log.
                                                        if (bllDataOfSqlServer.IsOpenID(item.card_id))
                                                        {
                                                            //已经绑定微信号，发微信
                                                            bllDataOfSqlServer.Eshop5InsertNewGiftGrantNew("G", "2", item.card_id, Forflowid, Afterflowid, "0", item.content);
                                                            if (!giftSendFailed) bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_gift_certificate", item.maxflow_id.ToString(), "线上发送礼券", "1");
                                                        }
                                                        else
                                                        {
                                                            // An unbound member with an empty mobile gets
                                                            // nothing: no record, no log and no checkpoint.
                                                            // giftSendFailed is left unchanged.
                                                            if (!string.IsNullOrEmpty(item.mobile))
                                                            {
                                                                if (sendMessage.SendMessageByJxt(item.content, item.mobile, out errormess))
                                                                {
                                                                    // After this SMS succeeds, the grant record is still
                                                                    // written with "2" as its second argument.
                                                                    bllDataOfSqlServer.Eshop5InsertNewGiftGrantNew("G", "2", item.card_id, Forflowid, Afterflowid, "0", item.content);
                                                                    if (!giftSendFailed) bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_gift_certificate", item.maxflow_id.ToString(), "线上发送礼券", "1");
                                                                    bllDataOfSqlServer.InsertLog(item.content + userEnd, item.mobile, "赠送礼券后自动发送", item.vipname, item.card_id);
                                                                }
                                                                else
                                                                {
                                                                    ErrorLog.WriteErrorLog("发送【礼券发送提醒】短信给运营商时报错：" + errormess);
                                                                    giftSendFailed = true;
                                                                }
                                                            }

                                                        }
                                                    }
                                                }
                                            }

                                        }
                                    }
                                }

                            }
                        }
                        else
                        {
                            // Builds the list of distinct members in the order their card_id first
                            // appears. Later rows for the same card do not change the stored name
                            // or mobile.
                            List<SendVipMessing> modelList = new List<SendVipMessing>();
                            foreach (DataRow dr in dtusercard.Rows)
                            {
                                string vipcardid = dr["card_id"].ToString();
                                string vipname = dr["vip_name"].ToString();
                                string mobbile = dr["mobile"].ToString();
                                if (!modelList.Exists(a => a.card_id == vipcardid))
                                {
                                    SendVipMessing model = new SendVipMessing();
                                    model.card_id = vipcardid;
                                    model.vipname = vipname;
                                    model.mobile = mobbile;
                                    modelList.Add(model);
                                }
                            }
                            string Forflowid = "0";
                            string Afterflowid = "0";
                            // Same first and last Flow_id range as in the other mode. Afterflowid
                            // can still be raised below when a row's Flow_id is higher than the
                            // last row's.
                            if (dtusercard.Rows.Count > 0)
                            {
                                Forflowid = dtusercard.Rows[0]["Flow_id"].ToString();
                                Afterflowid = dtusercard.Rows[dtusercard.Rows.Count - 1]["Flow_id"].ToString();
                            }
                            List<MessingModel> modellist = new List<MessingModel>();
                            // A message moves the checkpoint only to the highest Flow_id up to
                            // which every row has been read, never to the batch-wide Afterflowid.
                            // Rows come in Flow_id order, so a later member's lower row stays
                            // above the checkpoint until that member's message is read.
                            Dictionary<MessingModel, string> giftBreakpoints = new Dictionary<MessingModel, string>();
                            // readflowid is the Flow_id of the last row in the unbroken run of
                            // read rows from the top of the table, and readupto is the index just
                            // after that run. Example with rows A 101, B 102, A 103 read member by
                            // member: after A, only row 0 is in the run, so A's message gets 101.
                            // After B, rows 1 and 2 join the run, so B's message gets 103.
                            string readflowid = "0";
                            HashSet<DataRow> readRows = new HashSet<DataRow>();
                            int readupto = 0;
                            foreach (var item in modelList)
                            {

                                // Single quotes in card_id are doubled so the DataTable filter
                                // expression stays a valid string literal.
                                var mlist = dtusercard.Select("card_id= '" + item.card_id.Replace("'", "''") + "'");
                                StringBuilder sbtemp = new StringBuilder();
                                // coun is the member's row count and numa counts rows from 1, so
                                // numa == coun marks the member's last row.
                                int coun = mlist.Count(); int numa = 0;
                                foreach (var dr in mlist)
                                {
                                    numa = numa + 1;
                                    // The full template goes through SetParamtes again for every
                                    // row, and each row then fills its own #gift_* placeholders.
                                    string msgContent1 = bllDataOfSqlServer.SetParamtes(sendContent, item.mobile, "", item.card_id, 0, "", "");
                                    // Afterflowid only ever grows. If the last row has 105 and a
                                    // member's row has 107, every message created from here on
                                    // stores 107 as maxflowid. A non-numeric Flow_id throws and
                                    // ends the batch.
                                    if (Convert.ToInt32(Afterflowid) < Convert.ToInt32(dr["Flow_id"].ToString()))
                                    {
                                        Afterflowid = dr["Flow_id"].ToString();
                                    }

                                    if (msgContent1.Contains("#gift_limit_date"))
                                    {

                                        string limitlimit_date = "";
                                        string week = dr["week"].ToString();
                                        limitlimit_date = week;
                                        msgContent1 = msgContent1.Replace("#gift_limit_date", limitlimit_date.TrimEnd(new char[] { ',' }));
                                    }
                                    if (msgContent1.Contains("#gift_limit_money"))//使用条件
                                    {
                                        decimal consume_amt = Convert.ToDecimal(dr["consume_amt"].ToString());
                                        msgContent1 = msgContent1.Replace("#gift_limit_money", (consume_amt == 0 ? "不限" : consume_amt.ToString("N2")));
                                    }
                                    if (msgContent1.Contains("#giftcert_no"))//卡券编码
                                    {
                                        msgContent1 = msgContent1.Replace("#giftcert_no", dr["giftcert_no"].ToString());
                                    }
                                    if (msgContent1.Contains("#gift_money"))//卡券金额
                                    {
                                        msgContent1 = msgContent1.Replace("#gift_money", dr["gift_money"].ToString());
                                    }
                                    if (msgContent1.Contains("#gift_begin_date"))//开始日期
                                    {
                                        msgContent1 = msgContent1.Replace("#gift_begin_date", dr["begin_date"].GetType() == typeof(DBNull) ? "" : Convert.ToDateTime(dr["begin_date"]).ToString("yyyy-MM-dd"));
                                    }
                                    if (msgContent1.Contains("#gift_end_date"))//结束日期
                                    {
                                        msgContent1 = msgContent1.Replace("#gift_end_date", dr["end_date"].GetType() == typeof(DBNull) ? "" : Convert.ToDateTime(dr["end_date"]).ToString("yyyy-MM-dd"));
                                    }
                                    if (msgContent1.Contains("#gift_type"))//卡券类型
                                    {
                                        msgContent1 = msgContent1.Replace("#gift_type", dr["cert_type"].ToString());
                                    }
                                    if (msgContent1.Contains("#gift_memo"))//卡券说明
                                    {
                                        msgContent1 = msgContent1.Replace("#gift_memo", dr["memo"].ToString());
                                    }

                                    // The length test includes the ";" separator. With 380
                                    // characters buffered and a 30-character row, 380 + 31 = 411 >
                                    // 400, so the 380 characters become one message and the buffer
                                    // restarts with the 31 new characters.
                                    if ((sbtemp.ToString().Length + (msgContent1 + ";").Length) > 400)//大于最大长度时
                                    {
                                        //发送并保存
                                        MessingModel mmodel = new MessingModel();
                                        mmodel.mobile = item.mobile;
                                        mmodel.content = sbtemp.ToString();
                                        mmodel.minflowid = Forflowid;
                                        mmodel.maxflowid = Afterflowid;
                                        mmodel.cardId = item.card_id;
                                        mmodel.vipname = item.vipname;
                                        modellist.Add(mmodel);
                                        // This row is not yet in readRows, so the flushed
                                        // message's checkpoint does not cover the row that moved
                                        // to the next message.
                                        giftBreakpoints[mmodel] = readflowid;
                                        sbtemp.Clear();
                                        sbtemp.Append(msgContent1 + ";");
                                    }
                                    else { sbtemp.Append(msgContent1 + ";"); }
                                    // The row is marked read before the loop advances, so the last
                                    // message of this member can include it in its checkpoint.
                                    readRows.Add(dr);
                                    while (readupto < dtusercard.Rows.Count && readRows.Contains(dtusercard.Rows[readupto]))
                                    {
                                        readflowid = dtusercard.Rows[readupto++]["Flow_id"].ToString();
                                    }
                                    // The member's last buffer becomes a message only if it is at
                                    // most 400 characters long.
                                    if ((numa == coun) && (sbtemp.ToString() != null) && sbtemp.ToString().Length <= 400)
                                    {
                                        //发送并保存
                                        MessingModel mmodel = new MessingModel();
                                        mmodel.mobile = item.mobile;
                                        mmodel.content = sbtemp.ToString();
                                        mmodel.minflowid = Forflowid;
                                        mmodel.maxflowid = Afterflowid;
                                        mmodel.cardId = item.card_id;
                                        mmodel.vipname = item.vipname;
                                        modellist.Add(mmodel);
                                        giftBreakpoints[mmodel] = readflowid;
                                    }

                                }
                            }
                            // Same rule as in the other mode: after the first failed send, no
                            // later message in this batch moves the checkpoint.
                            bool giftSendFailed = false;
                            foreach (var item in modellist)
                            {
                                //发送通知短信
                                string errormess = string.Empty;
                                if (GlobalVar.SendType == "0")//接口短信
                                {
                                    // In SMS mode this path calls the provider without first
                                    // checking for an empty mobile.
                                    if (sendMessage.SendMessageByJxt(item.content, item.mobile, out errormess))
                                    {
                                        bllDataOfSqlServer.Eshop5InsertNewGiftGrantNew("G", "1", item.cardId, Forflowid, Afterflowid, "2", item.content);
                                        // The checkpoint is written with the highest Flow_id up
                                        // to which every row was read by this message, and not
                                        // once a send in this batch has failed.
                                        if (!giftSendFailed) bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_gift_certificate", giftBreakpoints[item], "线下发送礼券", "1");
                                        // The log uses the message's cardId and vipname, which
                                        // were copied from the member when the message was built.
                                        bllDataOfSqlServer.InsertLog(item.content + userEnd, item.mobile, "赠送礼券后自动发送", item.vipname, item.cardId);
                                    }
                                    else
                                    {
                                        ErrorLog.WriteErrorLog("发送【礼券发送提醒】短信给运营商时报错：" + errormess);
                                        giftSendFailed = true;
                                    }
                                }
                                else
                                {
                                    if (GlobalVar.SendType == "1")//微信
                                    {


                                        // In WeChat mode without onlymsg "1", no SMS is sent. The
                                        // record is written and the checkpoint is set to
                                        // Afterflowid, the batch-wide highest Flow_id, without the
                                        // giftSendFailed check and with a different label text.
                                        if (onlymsg != "1")
                                        {
                                            bllDataOfSqlServer.Eshop5InsertNewGiftGrantNew("G", "2", item.cardId, Forflowid, Afterflowid, "0", item.content);
                                            bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_gift_certificate", Afterflowid, "赠送礼券后自动发送", "1");
                                        }
                                        else
                                        {
                                            if (sendMessage.SendMessageByJxt(item.content, item.mobile, out errormess))
                                            {
                                                bllDataOfSqlServer.Eshop5InsertNewGiftGrantNew("G", "1", item.cardId, Forflowid, Afterflowid, "2", item.content);
                                                if (!giftSendFailed) bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_gift_certificate", giftBreakpoints[item], "线上发送礼券", "1");
                                                bllDataOfSqlServer.InsertLog(item.content + userEnd, item.mobile, "赠送礼券后自动发送", item.vipname, item.cardId);
                                            }
                                            else
                                            {
                                                ErrorLog.WriteErrorLog("发送【礼券发送提醒】短信给运营商时报错：" + errormess);
                                                giftSendFailed = true;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (GlobalVar.SendType == "2")//智能判断
                                        {
                                            // Mode "2" takes the same three routes as in the
                                            // per-member mode: forced SMS, SMS with a WeChat
                                            // fallback when there is no mobile, or WeChat for
                                            // bound members and SMS for the rest.
                                            if (onlymsg == "1")
                                            {
                                                if (sendMessage.SendMessageByJxt(item.content, item.mobile, out errormess))
                                                {
                                                    bllDataOfSqlServer.Eshop5InsertNewGiftGrantNew("G", "1", item.cardId, Forflowid, Afterflowid, "2", item.content);
                                                    if (!giftSendFailed) bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_gift_certificate", giftBreakpoints[item], "线上发送礼券", "1");
                                                    bllDataOfSqlServer.InsertLog(item.content + userEnd, item.mobile, "赠送礼券后自动发送", item.vipname, item.cardId);
                                                }
                                                else
                                                {
                                                    ErrorLog.WriteErrorLog("发送【礼券发送提醒】短信给运营商时报错：" + errormess);
                                                    giftSendFailed = true;
                                                }
                                            }
                                            else
                                            {
                                                //没有设置只发微信
                                                if (!GlobalVar.OnlySendWx)
                                                {
                                                    if (!string.IsNullOrEmpty(item.mobile))
                                                    {
                                                        if (sendMessage.SendMessageByJxt(item.content, item.mobile, out errormess))
                                                        {
                                                            bllDataOfSqlServer.Eshop5InsertNewGiftGrantNew("G", "1", item.cardId, Forflowid, Afterflowid, "0", item.content);
                                                            if (!giftSendFailed) bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_gift_certificate", giftBreakpoints[item], "线上发送礼券", "1");
                                                            bllDataOfSqlServer.InsertLog(item.content + userEnd, item.mobile, "赠送礼券后自动发送", item.vipname, item.cardId);
                                                        }
                                                        else
                                                        {
                                                            ErrorLog.WriteErrorLog("发送【礼券发送提醒】短信给运营商时报错：" + errormess);
                                                            giftSendFailed = true;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // This WeChat-only record passes Afterflowid as both
                                                        // range arguments instead of Forflowid and
                                                        // Afterflowid.
                                                        bllDataOfSqlServer.Eshop5InsertNewGiftGrantNew("G", "2", item.cardId, Afterflowid, Afterflowid, "0", item.content);
                                                        if (!giftSendFailed) bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_gift_certificate", giftBreakpoints[item], "赠送礼券后自动发送", "1");
                                                    }
                                                }
                                                else
                                                {
                                                    if (isReplaceOpenID == true)
                                                    {
                                                        // A bound member gets a WeChat grant record and the
                                                        // message's checkpoint, but no SMS and no send log.
                                                        if (bllDataOfSqlServer.IsOpenID(item.cardId))
                                                        {
                                                            //已经绑定微信号，发微信
                                                            bllDataOfSqlServer.Eshop5InsertNewGiftGrantNew("G", "2", item.cardId, Afterflowid, Afterflowid, "0", item.content);
                                                            if (!giftSendFailed) bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_gift_certificate", giftBreakpoints[item], "赠送礼券后自动发送", "1");
                                                        }
                                                        else
                                                        {
                                                            // An unbound member with an empty mobile gets no
                                                            // record, and the message's checkpoint is not
                                                            // written.
                                                            if (!string.IsNullOrEmpty(item.mobile))
                                                            {
                                                                if (sendMessage.SendMessageByJxt(item.content, item.mobile, out errormess))
                                                                {
                                                                    bllDataOfSqlServer.Eshop5InsertNewGiftGrantNew("G", "1", item.cardId, Forflowid, Afterflowid, "2", item.content);
                                                                    if (!giftSendFailed) bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_gift_certificate", giftBreakpoints[item], "线上发送礼券", "1");
                                                                    bllDataOfSqlServer.InsertLog(item.content + userEnd, item.mobile, "赠送礼券后自动发送", item.vipname, item.cardId);
                                                                }
                                                                else
                                                                {
                                                                    ErrorLog.WriteErrorLog("发送【礼券发送提醒】短信给运营商时报错：" + errormess);
                                                                    giftSendFailed = true;
                                                                }
                                                            }
                                                        }
                                                    }


                                                }
                                            }

                                        }
                                    }
                                }



                            }
                        }
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception text is logged, and isStart tells the caller that this batch
                // ended with an error.
                ErrorLog.WriteErrorLog("发送【礼券发送提醒】短信给运营商时报错" + ex.ToString());
                isStart = true;
            }

        }
        /// <summary>
        /// For each row from GetVipGift, fills the template with SetParamtes, passing the row's
        /// giv_acc_num as the amount. It sends or routes the text per row and records the outcome
        /// on that row's flow_id through Updatemess_t_vip_message: "1" after an SMS, "2" for a
        /// bound WeChat member. A failed send sets isStart but the loop goes on to the next row.
        /// </summary>
        public void GiftBlankingSendMessage(int isOpenFlag, string sendContent, string userEnd, int allsalehh, ref bool isStart)
        {
            bool isReplaceOpenID = true;
            try
            {
                if (isOpenFlag.Equals(1))//赠送礼券后消费发送短信提醒是否开启标记,1为开启，其它为关闭
                {
                    // The table is not checked for null. A null result throws on Rows and ends in
                    // the catch, which logs and sets isStart.
                    DataTable dt = bllDataOfSqlServer.GetVipGift(allsalehh);
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string mobile = dt.Rows[i]["mobile"].ToString();
                            string cardId = dt.Rows[i]["card_id"].ToString();
                            decimal num = 0;
                            // TryParse leaves num at 0 when the value is not a number, so "abc"
                            // becomes 0, while "12.5" parses in the current culture.
                            decimal.TryParse(dt.Rows[i]["giv_acc_num"].ToString(), out num);

                            string msgContent = bllDataOfSqlServer.SetParamtes(sendContent, mobile, "", cardId, num, "", "");
                            // An empty result from SetParamtes skips the row, leaving it without
                            // any update.
                            if (string.IsNullOrEmpty(msgContent))
                            {
                                continue;
                            }

                            string errormess;
                            // In SMS mode a blank or whitespace-only mobile skips the row.
                            // ToString on the cell never yields null, so Trim is always safe to
                            // call here.
                            if (GlobalVar.SendType == "0")//接口短信
                            {
                                if (mobile.Trim() == "")
                                {
                                    continue;
                                }
                                if (sendMessage.SendMessageByJxt(msgContent, mobile, out errormess))
                                {
                                    bllDataOfSqlServer.Updatemess_t_vip_message(dt.Rows[i]["flow_id"].ToString(), msgContent, "1", "", "");
                                    bllDataOfSqlServer.InsertLog((msgContent + userEnd).ToString(), mobile, "积分兑换自动发送", dt.Rows[i]["vip_name"].ToString());
                                }
                                else
                                {
                                    ErrorLog.WriteErrorLog("发送冲减积分通知错误：" + errormess);
                                    isStart = true;
                                }
                            }
                            else
                            {
                                // Only modes "0" and "2" are handled. With SendType "1", rows are
                                // neither sent nor updated.
                                if (GlobalVar.SendType == "2")//智能判断
                                {
                                    //没有设置只发微信
                                    if (!GlobalVar.OnlySendWx)
                                    {
                                        if (!string.IsNullOrEmpty(mobile))
                                        {
                                            if (sendMessage.SendMessageByJxt(msgContent, mobile, out errormess))
                                            {
                                                bllDataOfSqlServer.Updatemess_t_vip_message(dt.Rows[i]["flow_id"].ToString(), msgContent, "1", "", "");
                                                bllDataOfSqlServer.InsertLog((msgContent + userEnd).ToString(), mobile, "积分兑换自动发送", dt.Rows[i]["vip_name"].ToString());
                                            }
                                            else
                                            {
                                                ErrorLog.WriteErrorLog("发送冲减积分通知错误：" + errormess);
                                                isStart = true;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // isReplaceOpenID is always true here, so every row is
                                        // checked for a bound WeChat account.
                                        if (isReplaceOpenID == true)
                                        {
                                            if (bllDataOfSqlServer.IsOpenID(cardId))
                                            {
                                                // Marks the row "2" without sending anything and
                                                // without a send log.
                                                bllDataOfSqlServer.Updatemess_t_vip_message(dt.Rows[i]["flow_id"].ToString(), msgContent, "2", "", "");
                                            }
                                            else
                                            {
                                                // An unbound member with no mobile is left unsent
                                                // and unmarked.
                                                if (!string.IsNullOrEmpty(mobile))
                                                {
                                                    if (sendMessage.SendMessageByJxt(msgContent, mobile, out errormess))
                                                    {
                                                        bllDataOfSqlServer.Updatemess_t_vip_message(dt.Rows[i]["flow_id"].ToString(), msgContent, "1", "", "");
                                                        bllDataOfSqlServer.InsertLog((msgContent + userEnd).ToString(), mobile, "积分兑换自动发送", dt.Rows[i]["vip_name"].ToString());
                                                    }
                                                    else
                                                    {
                                                        ErrorLog.WriteErrorLog("发送冲减积分通知错误：" + errormess);
                                                        isStart = true;
                                                    }
                                                }
                                            }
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
                // Any exception stops the remaining rows, is logged, and sets isStart.
                ErrorLog.WriteErrorLog("冲减积分通知错误：" + ex.ToString());
                isStart = true;
            }

        }
        /// <summary>
        /// VIP自动升级发送短信
        /// </summary>
        /// <param name="sendContent"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="userEnd"></param>
        /// <param name="allsalehh"></param>
        /// <param name="isStart"></param>
        public void VipAutoUpGradeMessage(string sendContent, DateTime startTime, DateTime endTime, string userEnd, int allsalehh, ref bool isStart)
        {
            // Lists upgrade rows for the time window and hands each row that has a mobile to the
            // private overload, which sends and records one member.
            try
            {
                // The two DateTime values are passed as text in the current culture's default
                // format.
                DataTable dtusercard = bllDataOfSqlServer.GetVipUpgradeList(startTime.ToString(), endTime.ToString(), allsalehh);
                // No rows, or a null table, ends the method without changing isStart.
                if (dtusercard == null || dtusercard.Rows == null || dtusercard.Rows.Count <= 0)
                {
                    return;
                }
                for (int i = 0; i < dtusercard.Rows.Count; i++)
                {
                    // A DataRow cell holds DBNull rather than null, so these checks do not catch
                    // it. DBNull.ToString still yields an empty string.
                    string mobbile = dtusercard.Rows[i]["mobile"] == null ? string.Empty : dtusercard.Rows[i]["mobile"].ToString();
                    string cardId = dtusercard.Rows[i]["card_id"] == null ? string.Empty : dtusercard.Rows[i]["card_id"].ToString();
                    string vipName = dtusercard.Rows[i]["vip_name"] == null ? string.Empty : dtusercard.Rows[i]["vip_name"].ToString();
                    string branchNo = dtusercard.Rows[i]["branch_no"] == null ? string.Empty : dtusercard.Rows[i]["branch_no"].ToString();
                    string flow_id = dtusercard.Rows[i]["flow_id"].ToString();
                    // A DBNull or unparsable oper_date throws and ends the loop in the catch
                    // below. Rows before it have already been handled.
                    DateTime operdate = Convert.ToDateTime(dtusercard.Rows[i]["oper_date"]);
                    // Rows without a mobile are skipped before the overload is called, so they get
                    // no record and no checkpoint.
                    if (string.IsNullOrEmpty(mobbile) || mobbile.Trim() == "")
                    {
                        continue;
                    }

                    // The overload catches its own exceptions and sets isStart, so one member's
                    // failure does not stop the remaining rows.
                    VipAutoUpGradeMessage(cardId, vipName, mobbile, branchNo, sendContent, userEnd, operdate, flow_id, ref isStart);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送【会员升级】短信报错：" + ex.ToString());
                isStart = true;
            }
        }
        /// <summary>
        /// 会员升级发送短信
        /// </summary>
        /// <param name="cardId">卡号</param>
        /// <param name="vipName">会员姓名</param>
        /// <param name="mobbile">手机号</param>
        /// <param name="sendContent">发送内容</param>
        ///  <param name="userEnd">用户描述</param>
        private void VipAutoUpGradeMessage(string cardId, string vipName, string mobbile, string branchNo,
                                          string sendContent, string userEnd, DateTime operdate, string flow_id, ref bool isStart)
        {
            // The template is filled for this card with amount 0. An empty result skips the member
            // before any database check.
            string msgContent = bllDataOfSqlServer.SetParamtes(sendContent, mobbile, "", cardId, 0, "", "");
            if (string.IsNullOrEmpty(msgContent))
            {
                return;
            }

            // When the check for this card and operation time returns false, the member is neither
            // sent nor recorded.
            if (!bllDataOfSqlServer.GetVipUpgradeGrantFromMess(cardId, operdate))
            {
                return;
            }

            try
            {

                string errormess = string.Empty;
                // The SMS path is taken unless all three hold: OnlySendWx is on, SendType is "2"
                // and the card has an OpenID. IsOpenID is called only when the first two already
                // hold. For example, SendType "1" with OnlySendWx off sends an SMS.
                if (!GlobalVar.OnlySendWx || !(GlobalVar.SendType == "2") || !bllDataOfSqlServer.IsOpenID(cardId))
                {
                    if (sendMessage.SendMessageByJxt(msgContent, mobbile, out errormess))
                    {
                        {
                            // After success, the upgrade is recorded with GlobalVar.Send_flag_wx.
                            // The t_rm_vipupgrade_record checkpoint is set to this row's flow_id,
                            // and the send is logged.
                            bllDataOfSqlServer.InsertNewVipUpgrade(cardId, branchNo, operdate, GlobalVar.Send_flag_wx, msgContent);
                            bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vipupgrade_record", flow_id, "会员升级", "0");
                            bllDataOfSqlServer.InsertLog((msgContent + userEnd).ToString(), mobbile, "会员升级自动发送", vipName, cardId);
                        }
                    }
                    else
                    {
                        // Retries happen only when ErrorTimerCanllbak is set. The callback gets a
                        // "Stop" message for _myTimer, then up to three more sends are tried until
                        // one succeeds, then a "Start" message reports the result.
                        bool resend = false;
                        if (ErrorTimerCanllbak != null)
                        {
                            ErrorTimerCanllbak.GetMessing("短信发送失败:失败短信为t_rm_vipupgrade_record表中" + flow_id + "的项,开始重新发送", "_myTimer", "Stop");
                            int time = 0;//设置只发送3次
                            while (!resend && time < 3)
                            {
                                resend = sendMessage.SendMessageByJxt(msgContent, mobbile, out errormess);
                                time++;
                            }
                            string resendsty = resend ? "成功" : "失败";
                            ErrorTimerCanllbak.GetMessing("重新发送短信" + resendsty + ":" + resendsty + "短信为t_rm_vipupgrade_record表中" + flow_id + "的项", "_myTimer", "Start");

                        }
                        // Without a callback, resend stays false, so the first failure is only
                        // logged. Nothing is recorded and the checkpoint does not move.
                        if (resend == false)
                        {
                            ErrorLog.WriteErrorLog("发送【会员升级】短信给运营商时报错：" + errormess);
                        }
                        else
                        {
                            // After a successful retry, the record and checkpoint are written as
                            // on a first-try success, but no send log entry is added.
                            bllDataOfSqlServer.InsertNewVipUpgrade(cardId, branchNo, operdate, GlobalVar.Send_flag_wx, msgContent);
                            bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_vipupgrade_record", flow_id, "会员升级", "0");
                        }
                    }

                }
                else
                {
                    // This branch is reached only when OnlySendWx is on, so the condition always
                    // holds here. The member gets a WeChat upgrade record with no SMS and no
                    // checkpoint update.
                    if (GlobalVar.SendType == "1" || GlobalVar.OnlySendWx)
                    {
                        bllDataOfSqlServer.Eshop5InsertNewVipGradeWX(cardId, branchNo, operdate, msgContent);

                        // No SMS was attempted on this path, so errormess is still empty when it
                        // is written to the log.
                        ErrorLog.WriteErrorLog("发送【会员升级】短信给运营商时报错：" + errormess);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from the database or send calls is logged with its full text and
                // sets isStart. The calling loop then goes on to the next row.
                ErrorLog.WriteErrorLog("发送【会员升级】短信给运营商时报错：" + ex.ToString());
                isStart = true;
            }
        }
    }

}
