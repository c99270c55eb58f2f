/*
 * Turns newly granted gift certificates into notices for members and sends them, then records each
 * grant and moves a stored breakpoint so the same certificate rows are not picked up again.
 * GiftCouponSendMessage reads one batch of rows, and the template decides the path. With
 * #giftcert_num it builds one message per member, carrying the member's gift count and the details
 * of its first row. Without it, each row is filled in, and a member's rows are packed into
 * messages split at a 400-character limit. GlobalVar.SendType and GlobalVar.OnlySendWx then choose
 * between text messages through sendMessage and recording only. A local failure flag stops later
 * messages from moving the breakpoint, and isStart is set on send failures in the counted path and
 * on any exception.
 */
using JalviNo.eShop.CloudVIpService;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WxMessageSend.Model.SettingMessing;
using System.Data;
using WxMessageSend.Model;
using Model;
namespace BLL
{
    public partial class BaseSendMessageService : IBaseSendMessageService
    {
        /// <summary>
        /// 礼券发送消息
        /// </summary>
        /// <param name="isOpenFlag"></param>
        /// <param name="sendContent"></param>
        public void GiftCouponSendMessage(int isOpenFlag, string sendContent, string userEnd, int allsalehh, string onlymsg, ref bool isStart)
        {
            // Any exception ends the whole run in the catch below, including a FormatException
            // from a Flow_id or consume_amt that is not a number. Grants and breakpoints written
            // before it stay written.
            try
            {
                // Any flag other than 1 makes the call do nothing, and isStart keeps its value.
                if (isOpenFlag == 1)
                {
                    // A null table also ends the call with nothing done; an empty table runs
                    // through either path without building any message.
                    DataTable dataTable = bllDataOfSqlServer.GetGiftBrantDataList(allsalehh);
                    if (dataTable != null)
                    {
                        // The template alone picks the path: a #giftcert_num placeholder means one
                        // counted notice per member, otherwise every certificate row is written
                        // out.
                        if (sendContent.Contains("#giftcert_num"))
                        {
                            // The range is taken from the first and last row as returned, not from
                            // the smallest and largest values, and the same pair goes with every
                            // member's grant record. With no rows both stay 0.
                            string maxflowid = "0";
                            string minflowid = "0";
                            if (dataTable.Rows.Count > 0)
                            {
                                minflowid = dataTable.Rows[0]["Flow_id"].ToString();
                                maxflowid = dataTable.Rows[dataTable.Rows.Count - 1]["Flow_id"].ToString();
                            }

                            int giftCount = 0;
                            List<SendVipMessing> listModel = new List<SendVipMessing>();
                            string giftTemplate = sendContent;
                            Dictionary<string, string> giftContents = new Dictionary<string, string>();
                            // sendContent is refilled from the template for each row. Each member
                            // keeps the gift details of its own first row.
                            foreach (DataRow item in dataTable.Rows)
                            {
                                // A model is made for every row but kept only when its card_id is
                                // new; for a repeated card it just supplies the Flow_id that the
                                // merge below needs.
                                SendVipMessing model = new SendVipMessing();
                                sendContent = giftTemplate;
                                model.card_id = item["card_id"].ToString();
                                model.mobile = item["mobile"].ToString();
                                model.gift_kind = item["gift_kind"].ToString();
                                // Flow_id must parse as an int; text such as 12.0 throws and ends
                                // the run through the catch.
                                model.flow_id = Convert.ToInt32(item["Flow_id"].ToString());
                                model.maxflow_id = Convert.ToInt32(item["Flow_id"].ToString());
                                giftCount = giftCount + 1;
                                // Each Replace swaps every occurrence of its placeholder. The week
                                // column is inserted with trailing commas removed, so 1,3,5,
                                // becomes 1,3,5.
                                if (sendContent.Contains("#gift_limit_date"))
                                {
                                    var weekStr = item["week"].ToString();
                                    sendContent = sendContent.Replace("#gift_limit_date", weekStr.TrimEnd(','));
                                }
                                // A consume_amt of 0 is shown as 不限; any other amount uses N2 in
                                // the current culture, so 1234.5 reads 1,234.50 under en-US
                                // formatting.
                                if (sendContent.Contains("#gift_limit_money"))
                                {
                                    var limitMoney = Convert.ToDecimal(item["consume_amt"].ToString());
                                    sendContent = sendContent.Replace("#gift_limit_money", limitMoney == 0 ? "不限" : limitMoney.ToString("N2"));
                                }
                                if (sendContent.Contains("#giftcert_no"))
                                {
                                    sendContent = sendContent.Replace("#giftcert_no", item["giftcert_no"].ToString());
                                }
                                if (sendContent.Contains("#gift_money"))
                                {
                                    sendContent = sendContent.Replace("#gift_money", item["gift_money"].ToString());
                                }
                                if (sendContent.Contains("#gift_begin_date"))
                                {
                                    // A DBNull begin_date leaves the placeholder empty; otherwise
                                    // only the date part is kept, in yyyy-MM-dd form, dropping any
                                    // time of day.
                                    sendContent = sendContent.Replace("#gift_begin_date", item["begin_date"].GetType() == typeof(DBNull) ? "" : Convert.ToDateTime(item["begin_date"]).ToString("yyyy-MM-dd"));
                                }
                                if (sendContent.Contains("#gift_end_date"))
                                {
                                    // end_date follows the same DBNull rule as begin_date.
                                    sendContent = sendContent.Replace("#gift_end_date", item["end_date"].GetType() == typeof(DBNull) ? "" : Convert.ToDateTime(item["end_date"]).ToString("yyyy-MM-dd"));
                                }
                                if (sendContent.Contains("#gift_type"))
                                {
                                    sendContent = sendContent.Replace("#gift_type", item["cert_type"].ToString());
                                }
                                if (sendContent.Contains("#gift_memo"))
                                {
                                    sendContent = sendContent.Replace("#gift_memo", item["memo"].ToString());
                                }
                                // Members are merged by card_id. For card 7 with rows of Flow_id
                                // 10 and 12, the entry has giftCount 2. maxflow_id of the member
                                // added last is moved to each later row, so it stays below the
                                // next member's first row: 12 here, or 10 when card 8 has row 11.
                                if (listModel.Exists(p => p.card_id == model.card_id))
                                {
                                    SendVipMessing sendModel = listModel.Find(p => p.card_id == model.card_id);
                                    sendModel.giftCount = sendModel.giftCount + 1;
                                    listModel[listModel.Count - 1].maxflow_id = model.maxflow_id;
                                }
                                else
                                {
                                    // Only here is the filled text stored for the member, which is
                                    // why later rows of the same card change just the count and
                                    // maxflow_id.
                                    model.giftCount = 1;
                                    model.maxflow_id = model.flow_id;
                                    listModel.Add(model);
                                    giftContents[model.card_id] = sendContent;
                                }
                            }
                            // Once set by a failed send, this flag keeps each later member from
                            // moving the breakpoint, though those members are still sent to and
                            // recorded.
                            bool giftSendFailed = false;
                            foreach (var item in listModel)
                            {
                                item.content = giftContents[item.card_id];

                                // SetParamtes is applied to the member's filled template, never to the
                                // content from the previous line. Only the result of the last call
                                // is kept.
                                item.content = bllDataOfSqlServer.SetParamtes(giftContents[item.card_id], item.mobile, "", item.card_id, 0, "", "");
                                item.content = bllDataOfSqlServer.SetParamtes(giftContents[item.card_id], item.mobile, "", item.card_id, 0, "", "");
                                // The count goes in last, after the member parameters: a card with
                                // rows of Flow_id 10, 12 and 15 gets 3.
                                item.content = item.content.Replace("#giftcert_num", item.giftCount.ToString());
                                string exceptionInfo = string.Empty;
                                // SendType 0 sends text messages only: a member without a mobile
                                // is skipped, with nothing recorded and the breakpoint left alone.
                                if (GlobalVar.SendType == "0")
                                {
                                    if (!string.IsNullOrEmpty(item.mobile))
                                    {
                                        if (sendMessage.SendMessageByJxt(item.content, item.mobile, out exceptionInfo))
                                        {
                                            // On success the grant is recorded with the batch-wide
                                            // first and last Flow_id, not the member's own rows.
                                            bllDataOfSqlServer.Eshop5InsertNewGiftGrantNew("G", "1", item.card_id, minflowid, maxflowid, "2", item.content);
                                            // The breakpoint advances to this member's maxflow_id,
                                            // but only after a successful send. A failed
                                            // member leaves it where the previous member set it,
                                            // and later members no longer move it.
                                            if (!giftSendFailed) bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_gift_certificate", item.maxflow_id.ToString(), "线下发送礼券", "0");
                                            // userEnd is added only to the logged text, not to the
                                            // message that was sent.
                                            bllDataOfSqlServer.InsertLog(item.content + userEnd, item.mobile, "赠送礼券后自动发送", "", item.card_id);
                                        }
                                        else
                                        {
                                            // A failed send records no grant; isStart is set to
                                            // true for the caller, and the flag freezes the
                                            // breakpoint for the rest of the batch.
                                            ErrorLog.WriteErrorLog("发送【礼券发送提醒】短信给运营商时报错：" + exceptionInfo);
                                            isStart = true;
                                            giftSendFailed = true;
                                        }
                                    }
                                }
                                else if (GlobalVar.SendType == "1")
                                {
                                    // SendType 1 sends nothing here: every member is recorded and
                                    // the breakpoint moves without checking the failure flag,
                                    // whether or not the member has a mobile.
                                    bllDataOfSqlServer.Eshop5InsertNewGiftGrantNew("G", "2", item.card_id, minflowid, maxflowid, "0", item.content);
                                    bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_gift_certificate", item.maxflow_id.ToString(), "线下发送礼券", "0");
                                }
                                else if (GlobalVar.SendType == "2")
                                {
                                    // With OnlySendWx on, a member found by IsOpenID is only
                                    // recorded; other members fall back to a text message when
                                    // they have a mobile, and members with neither get no record.
                                    if (GlobalVar.OnlySendWx)
                                    {
                                        //仅发送微信后发送短信
                                        if (bllDataOfSqlServer.IsOpenID(item.card_id))
                                        {
                                            // A member with an open ID is recorded with 2 as the
                                            // second argument and 0 as the sixth, the same values
                                            // SendType 1 uses, and no text message is sent.
                                            bllDataOfSqlServer.Eshop5InsertNewGiftGrantNew("G", "2", item.card_id, minflowid, maxflowid, "0", item.content);
                                            if (!giftSendFailed) bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_gift_certificate", item.maxflow_id.ToString(), "线下发送礼券", "0");
                                        }
                                        else if (!string.IsNullOrEmpty(item.mobile))
                                        {
                                            if (sendMessage.SendMessageByJxt(item.content, item.mobile, out exceptionInfo))
                                            {
                                                bllDataOfSqlServer.Eshop5InsertNewGiftGrantNew("G", "1", item.card_id, minflowid, maxflowid, "2", item.content);
                                                if (!giftSendFailed) bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_gift_certificate", item.maxflow_id.ToString(), "线下发送礼券", "0");
                                                bllDataOfSqlServer.InsertLog(item.content + userEnd, item.mobile, "赠送礼券后自动发送", "", item.card_id);
                                            }
                                            else
                                            {
                                                ErrorLog.WriteErrorLog("发送【礼券发送提醒】短信给运营商时报错：" + exceptionInfo);
                                                isStart = true;
                                                giftSendFailed = true;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // With OnlySendWx off, this branch works like SendType 0,
                                        // except that the grant is recorded with 0 rather than 2
                                        // as the sixth argument and members without a mobile are
                                        // still recorded.
                                        if (!string.IsNullOrEmpty(item.mobile))
                                        {
                                            if (sendMessage.SendMessageByJxt(item.content, item.mobile, out exceptionInfo))
                                            {
                                                bllDataOfSqlServer.Eshop5InsertNewGiftGrantNew("G", "1", item.card_id, minflowid, maxflowid, "0", item.content);
                                                if (!giftSendFailed) bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_gift_certificate", item.maxflow_id.ToString(), "线下发送礼券", "0");
                                                bllDataOfSqlServer.InsertLog(item.content + userEnd, item.mobile, "赠送礼券后自动发送", "", item.card_id);
                                            }
                                            else
                                            {
                                                ErrorLog.WriteErrorLog("发送【礼券发送提醒】短信给运营商时报错：" + exceptionInfo);
                                                isStart = true;
                                                giftSendFailed = true;
                                            }
                                        }
                                        else
                                        {
                                            // With no mobile and OnlySendWx off, the grant is
                                            // still recorded and, unless a send failed before, the
                                            // breakpoint moved, so these rows are not picked up
                                            // again.
                                            bllDataOfSqlServer.Eshop5InsertNewGiftGrantNew("G", "1", item.card_id, minflowid, maxflowid, "0", item.content);
                                            if (!giftSendFailed) bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_gift_certificate", item.maxflow_id.ToString(), "线下发送礼券", "0");
                                        }
                                    }
                                }

                            }

                        }
                        else
                        {
                            // Members are collected in the order their first row appears, one
                            // entry per card_id. Only name and mobile are kept, since the gift
                            // rows are looked up again for each member below.
                            List<SendVipMessing> listVip = new List<SendVipMessing>();
                            foreach (DataRow row in dataTable.Rows)
                            {
                                //先通过会员去重
                                var cardId = row["card_id"].ToString();
                                var vipname = row["vip_name"].ToString();
                                var mobile = row["mobile"].ToString();
                                if (listVip.Exists(p => p.card_id == cardId))
                                {
                                    continue;
                                }
                                else
                                {
                                    SendVipMessing vipModel = new SendVipMessing();
                                    vipModel.card_id = cardId;
                                    vipModel.vipname = vipname;
                                    vipModel.mobile = mobile;
                                    listVip.Add(vipModel);
                                }
                            }
                            // As in the counted path, the range starts from the first and last
                            // row; maxflowid may be raised below, while minflowid never changes.
                            string maxflowid = "0";
                            string minflowid = "0";
                            if (dataTable.Rows.Count > 0)
                            {
                                minflowid = dataTable.Rows[0]["Flow_id"].ToString();
                                maxflowid = dataTable.Rows[dataTable.Rows.Count - 1]["Flow_id"].ToString();
                            }
                            List<MessingModel> listMessing = new List<MessingModel>();
                            // A message moves the breakpoint only to the highest Flow_id up to
                            // which every row has been read, never to the batch-wide maxflowid.
                            Dictionary<MessingModel, string> giftBreakpoints = new Dictionary<MessingModel, string>();
                            // readflowid is the Flow_id of the last row in the longest run of
                            // table rows, counted from the top, that have all been read; readupto
                            // is the index just past that run.
                            string readflowid = "0";
                            HashSet<DataRow> readRows = new HashSet<DataRow>();
                            int readupto = 0;
                            foreach (var vip in listVip)
                            {
                                //找出上面会员的礼券
                                DataRow[] giftRows = dataTable.Select("card_id= '" + (vip.card_id ?? "").Replace("'", "''") + "'");

                                StringBuilder builder = new StringBuilder();
                                // didCount and currChangedIntCount let the loop spot the member's
                                // last row, where the remaining text is emitted.
                                int didCount = giftRows.Count();
                                int currChangedIntCount = 0;
                                foreach (DataRow row in giftRows)
                                {
                                    currChangedIntCount += 1;
                                    // Member parameters are filled from the raw template for every
                                    // row, and the gift placeholders after them, so each row
                                    // yields one complete piece of text.
                                    string sendGift = bllDataOfSqlServer.SetParamtes(sendContent, vip.mobile, "", vip.card_id, 0, "", "");

                                    // The comparison is numeric, so maxflowid only grows: from 15,
                                    // a row of 20 raises it and a row of 9 does not. Each message
                                    // takes the value reached so far, including its current row.
                                    if (Convert.ToInt32(maxflowid) < Convert.ToInt32(row["Flow_id"].ToString()))
                                    {
                                        maxflowid = row["Flow_id"].ToString();
                                    }

                                    string giftCode = row["giftcert_no"].ToString();
                                    string giftKind = row["gift_kind"].ToString();

                                    if (sendGift.Contains("#gift_limit_date"))
                                    {
                                        var weekStr = row["week"].ToString();
                                        sendGift = sendGift.Replace("#gift_limit_date", weekStr.TrimEnd(','));
                                    }
                                    if (sendGift.Contains("#gift_limit_money"))
                                    {
                                        var limitMoney = Convert.ToDecimal(row["consume_amt"].ToString());
                                        sendGift = sendGift.Replace("#gift_limit_money", limitMoney == 0 ? "不限" : limitMoney.ToString("N2"));
                                    }
                                    if (sendGift.Contains("#giftcert_no"))
                                    {
                                        sendGift = sendGift.Replace("#giftcert_no", row["giftcert_no"].ToString());
                                    }
                                    if (sendGift.Contains("#gift_money"))
                                    {
                                        sendGift = sendGift.Replace("#gift_money", row["gift_money"].ToString());
                                    }
                                    if (sendGift.Contains("#gift_begin_date"))
                                    {
                                        sendGift = sendGift.Replace("#gift_begin_date", row["begin_date"].GetType() == typeof(DBNull) ? "" : Convert.ToDateTime(row["begin_date"]).ToString("yyyy-MM-dd"));
                                    }
                                    if (sendGift.Contains("#gift_end_date"))
                                    {
                                        sendGift = sendGift.Replace("#gift_end_date", row["end_date"].GetType() == typeof(DBNull) ? "" : Convert.ToDateTime(row["end_date"]).ToString("yyyy-MM-dd"));
                                    }
                                    if (sendGift.Contains("#gift_type"))
                                    {
                                        sendGift = sendGift.Replace("#gift_type", row["cert_type"].ToString());
                                    }
                                    if (sendGift.Contains("#gift_memo"))
                                    {
                                        sendGift = sendGift.Replace("#gift_memo", row["memo"].ToString());
                                    }
                                    //如果将要发送的礼券长度与现在礼券长度大于400,分两次发送
                                    if ((builder.ToString().Length + (sendGift + ";").Length) > 400)
                                    {
                                        // The text gathered so far becomes one message before the
                                        // current piece would push it past 400, and that piece
                                        // starts the next message. With 390 characters held, a
                                        // 20-character piece plus ; gives 411, so the 390 go out
                                        // on their own.
                                        MessingModel model = new MessingModel();
                                        model.mobile = vip.mobile;
                                        model.content = builder.ToString();
                                        model.minflowid = minflowid;
                                        model.maxflowid = maxflowid;
                                        model.cardId = vip.card_id;
                                        model.vipname = vip.vipname;
                                        listMessing.Add(model);
                                        // The breakpoint is read before the current row is marked
                                        // as read, so it never covers a row whose text lands in a
                                        // later message.
                                        giftBreakpoints[model] = readflowid;

                                        builder.Clear();
                                        builder.Append(sendGift + ";");
                                    }
                                    else
                                    {
                                        builder.Append(sendGift + ";");
                                    }
                                    readRows.Add(row);
                                    // Take table rows of Flow_id 10 (card A), 11 (card B) and 12
                                    // (card A). After A's rows only row 10 is in the unbroken run,
                                    // so A's message keeps breakpoint 10. Reading B's row 11 lets
                                    // the run reach 12, so B's message gets 12.
                                    while (readupto < dataTable.Rows.Count && readRows.Contains(dataTable.Rows[readupto]))
                                    {
                                        readflowid = dataTable.Rows[readupto++]["Flow_id"].ToString();
                                    }
                                    // On the member's last row, whatever is held is emitted if it
                                    // fits in 400 characters, so a member's remaining pieces go
                                    // out as one final message.
                                    if (currChangedIntCount == didCount && builder.ToString() != null)
                                    {
                                        if (builder.ToString().Length <= 400)
                                        {
                                            MessingModel model = new MessingModel();
                                            model.mobile = vip.mobile;
                                            model.content = builder.ToString();
                                            model.minflowid = minflowid;
                                            model.maxflowid = maxflowid;
                                            model.cardId = vip.card_id;
                                            model.vipname = vip.vipname;
                                            listMessing.Add(model);
                                            giftBreakpoints[model] = readflowid;
                                        }
                                    }
                                }
                            }
                            // The sort compares maxflowid as text, and OrderBy is stable, so
                            // messages with equal values keep the order they were built in.
                            listMessing = listMessing.OrderBy(p => p.maxflowid).ToList();
                            // After a failed send this flag keeps later messages from moving the
                            // breakpoint; those messages are still sent and recorded.
                            bool giftSendFailed = false;
                            foreach (var item in listMessing)
                            {
                                string exceptionInfo = string.Empty;
                                if (GlobalVar.SendType == "0")
                                {
                                    // An empty mobile returns from the whole method, so no later
                                    // message in the list is sent or recorded.
                                    if (item.mobile == "")
                                    {
                                        return;
                                    }
                                    if (sendMessage.SendMessageByJxt(item.content, item.mobile, out exceptionInfo))
                                    {
                                        //is_check=2 通过短信通知,0默认值为不通知
                                        bllDataOfSqlServer.Eshop5InsertNewGiftGrantNew("G", "1", item.cardId, item.minflowid, item.maxflowid, "2", item.content);
                                        //更新断点值
                                        if (!giftSendFailed) bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_gift_certificate", giftBreakpoints[item], "线下发送礼券", "0");
                                        bllDataOfSqlServer.InsertLog(item.content + userEnd, item.mobile, "赠送礼券后自动发送", item.vipname, item.cardId);
                                    }
                                    else
                                    {
                                        // Unlike the counted path, a failure here sets only the
                                        // local flag; isStart keeps its value.
                                        ErrorLog.WriteErrorLog("发送【礼券发送提醒】短信给运营商时报错：" + exceptionInfo);
                                        giftSendFailed = true;
                                    }
                                }
                                else if (GlobalVar.SendType == "1")
                                {
                                    // SendType 1 records only members found by IsOpenID. It moves
                                    // the breakpoint to the batch maxflowid rather than the
                                    // message's stored value, and does not check the failure flag.
                                    if (bllDataOfSqlServer.IsOpenID(item.cardId))
                                    {
                                        bllDataOfSqlServer.Eshop5InsertNewGiftGrantNew("G", "2", item.cardId, item.minflowid, item.maxflowid, "0", item.content);
                                        bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_gift_certificate", maxflowid, "线下发送礼券", "0");
                                    }
                                }
                                else if (GlobalVar.SendType == "2")
                                {
                                    // SendType 2 sends text messages here as SendType 0 does, but
                                    // a member without a mobile is skipped instead of ending the
                                    // run, and OnlySendWx is not consulted in this path.
                                    if (!string.IsNullOrEmpty(item.mobile))
                                    {
                                        if (sendMessage.SendMessageByJxt(item.content, item.mobile, out exceptionInfo))
                                        {
                                            bllDataOfSqlServer.Eshop5InsertNewGiftGrantNew("G", "1", item.cardId, item.minflowid, item.maxflowid, "2", item.content);
                                            //更新断点值
                                            if (!giftSendFailed) bllDataOfSqlServer.Putmess_t_sys_breakpoint("t_rm_gift_certificate", giftBreakpoints[item], "线下发送礼券", "0");
                                            bllDataOfSqlServer.InsertLog(item.content + userEnd, item.mobile, "赠送礼券后自动发送", item.vipname, item.cardId);
                                        }
                                        else
                                        {
                                            ErrorLog.WriteErrorLog("发送【礼券发送提醒】短信给运营商时报错：" + exceptionInfo);
                                            giftSendFailed = true;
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
                // Any exception lands here, is logged with its full text and sets isStart to true;
                // rows already handled keep their records and breakpoint.
                ErrorLog.WriteErrorLog("发送【礼券发送提醒】短信给运营商时报错" + ex.ToString());
                isStart = true;
            }
        }
    }
}
