/*
 * Runs scheduled member messaging and maintenance jobs against SQL Server. Each reminder method
 * first returns unless the current time lies strictly between its start and end settings. It then
 * loads candidate rows through bllDataOfSqlServer, fills the template with SetParamtes and '#'
 * placeholders, and either sends an SMS through sendMessage or records the text for WeChat
 * delivery. Model.GlobalVar.SendType and OnlySendWx choose between these; a successful SMS is
 * followed by a record or status write and an InsertLog entry. VipConsumeAmtAboveSendMessage takes
 * its mode from a SettingModel instead of GlobalVar. The remaining methods run stored procedures
 * and delete old message rows in batches.
 */
using JalviNo.eShop.CloudVIpService.WinOpenApi;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using WxMessageSend.Model;
using DAL;

namespace BLL
{
    public partial class BaseSendMessageService:IBaseSendMessageService
    {
        /// <summary>
        /// The reminder methods and the two push-message runners use this instance to read member
        /// rows, fill templates, write send records and statuses, and log. vip_plus_run,
        /// branch_auto_delivery and the cleanup methods go through SqlHelper and DBHelper instead.
        /// </summary>
        public DataOfSqlServer bllDataOfSqlServer = new DataOfSqlServer();
        /// <summary>
        /// SMS sender for the reminder methods. SendMessageByJxt returns true on success and hands
        /// back an error text in its out parameter, which some of the failure logs append.
        /// </summary>
        public SendMessage sendMessage = new SendMessage();
        /*以下是短信发送类型 isOpenId：指判断会员是否绑定公众号*/
        /// <summary>
        ///  会员礼券还有N天到期，自动发送短信提醒
        /// </summary>
        public void vip_VoucherDaySend(string caretimestart, string caretimeend, string sendContent, int dayNum, string userEnd)
        {          
            // isOpenId is set to true and not reassigned below, so in the WeChat-first branch the
            // IsOpenID lookup alone decides between WeChat and SMS.
            bool isOpenId = true;          //绑定公众号标志
            try
            {
                string strChaTimeStart = caretimestart;
                string strChaTimeEnd = caretimeend;
                DateTime dtChaTimeStart = System.Convert.ToDateTime(strChaTimeStart);
                DateTime dtChaTimeEnd = System.Convert.ToDateTime(strChaTimeEnd);
                DateTime dtn = DateTime.Now;
                // Sending continues only when start < now < end; being equal to either bound also
                // returns. A time-only string such as "08:00" parses to that time today, so with
                // an 08:00–21:00 window a call at 07:30 or at exactly 21:00 sends nothing.
                if (DateTime.Compare(dtChaTimeStart, dtn) >= 0 || DateTime.Compare(dtChaTimeEnd, dtn) <= 0)
                    return;

                // Each row is handled on its own with its own giftcert_no, so the sent-record
                // check and the inserts below work per member and voucher number.
                DataTable dtVip = bllDataOfSqlServer.GetObjpoAllList13(dayNum);
                List<WxMessageSend.Model.SettingMessing.SendVipMessing> sendVipMessing = new List<WxMessageSend.Model.SettingMessing.SendVipMessing>();
               
                // Unlike the other reminder methods, this loop has no early skip for an empty
                // mobile and no per-row try. An empty mobile only blocks the SMS branches, and an
                // exception in any row ends the whole run through the outer catch.
                foreach (DataRow dr in dtVip.Rows)
                {
                    string VipNo, VipName, Mobile; //获取会员卡号，名称，手机号
                    VipNo = dr["card_id"].ToString();
                    VipName = dr["vip_name"].ToString();
                    Mobile = dr["mobile"].ToString();      
                    string GiftNo = dr["giftcert_no"].ToString();//券号
                    string GiftKind = dr["gift_kind"].ToString();//类别
                    string GiftMoney = dr["gift_money"].ToString();//券额                                     
                    // SetParamtes fills the general member placeholders from sendContent, and an
                    // empty result skips the row. The voucher-specific tokens are then replaced
                    // from this row; Replace changes every occurrence, not just the first.
                    string Messing = bllDataOfSqlServer.SetParamtes(sendContent, Mobile, "", VipNo, 0, "", "");//获得会员消息内容
                    if (string.IsNullOrEmpty(Messing))
                        continue;
                    if (Messing.Contains("#giftcert_no"))
                    {
                        Messing = Messing.Replace("#giftcert_no", dr["giftcert_no"].ToString());
                    }
                    if (Messing.Contains("#gift_money"))
                    {
                        Messing = Messing.Replace("#gift_money", dr["gift_money"].ToString());
                    }
                    if (Messing.Contains("#gift_begin_date"))
                    {
                        // A DBNull begin_date becomes an empty string. Any other value is
                        // formatted as yyyy-MM-dd, so its time part is dropped.
                        Messing = Messing.Replace("#gift_begin_date", dr["begin_date"].GetType() == typeof(DBNull) ? "" : System.Convert.ToDateTime(dr["begin_date"]).ToString("yyyy-MM-dd"));
                    }
                    if (Messing.Contains("#gift_end_date"))
                    {
                        Messing = Messing.Replace("#gift_end_date", dr["end_date"].GetType() == typeof(DBNull) ? "" : System.Convert.ToDateTime(dr["end_date"]).ToString("yyyy-MM-dd"));
                    }
                    if (Messing.Contains("#gift_type"))
                    {
                        // #gift_type takes its text from the cert_type column, not from gift_kind.
                        Messing = Messing.Replace("#gift_type", dr["cert_type"].ToString());
                    }
                    if (Messing.Contains("#gift_memo"))
                    {
                        Messing = Messing.Replace("#gift_memo", dr["gift_memo"].ToString());
                    }
                    
                    // Rows for which GetVipGift_Overdate returns false are skipped before any send
                    // or insert. The same card and voucher number are later passed to the
                    // Eshop5InsertNewGift_Overdate inserts.
                    if (!bllDataOfSqlServer.GetVipGift_Overdate(VipNo, GiftNo))
                        continue;

                    string err = string.Empty;
                    // A SendType other than "0", "1" or "2" matches none of these branches, so the
                    // row is neither sent nor recorded.
                    if (Model.GlobalVar.SendType == "0")//只发送短信
                    {
                        // This branch uses IsNullOrWhiteSpace, so a mobile made only of spaces is
                        // skipped here, while the mode-2 branches below use IsNullOrEmpty.
                        if (string.IsNullOrWhiteSpace(Mobile))//手机为空不发送短信
                            continue;
                        if (sendMessage.SendMessageByJxt(Messing, Mobile,out err))
                        {
                            // The sent record, with flag "T" and the voucher amount, is inserted
                            // only after the SMS call returns true; a failed send inserts nothing.
                            bllDataOfSqlServer.Eshop5InsertNewGift_Overdate(VipNo, GiftNo, Messing, "T", GiftMoney);
                            // The log text gets userEnd appended, while the SMS itself went out
                            // without it.
                            bllDataOfSqlServer.InsertLog((Messing + userEnd).ToString(), Mobile, "会员礼券还有N天到期", VipName, VipNo);
                        }
                        else
                            ErrorLog.WriteErrorLog("发送【会员礼券还有N天到期，自动发送短信提醒】短信给运营商时报错：" + err);
                    }
                    else if (Model.GlobalVar.SendType == "1")//只发微信信息
                    {
                        // WeChat-only mode writes the record through the WX insert with no SMS, no
                        // InsertLog and no mobile check.
                        bllDataOfSqlServer.Eshop5InsertNewGift_OverdateWX(VipNo, GiftNo, Messing, "T", GiftMoney);
                    }
                    else if (Model.GlobalVar.SendType == "2")//发短信+微信
                    {
                        // With OnlySendWx false, mode 2 sends SMS only and never writes a WeChat
                        // record. With it true, WeChat is tried first and SMS is the fallback.
                        if (!Model.GlobalVar.OnlySendWx)//先发短信
                        {
                            if (!string.IsNullOrEmpty(Mobile))//手机不为空
                            {
                                if (sendMessage.SendMessageByJxt(Messing, Mobile, out err))
                                {
                                    bllDataOfSqlServer.Eshop5InsertNewGift_Overdate(VipNo, GiftNo, Messing, "T", GiftMoney);
                                    bllDataOfSqlServer.InsertLog((Messing + userEnd).ToString(), Mobile, "会员礼券还有N天到期", VipName, VipNo);
                                }
                                else
                                    ErrorLog.WriteErrorLog("发送【会员礼券还有N天到期，自动发送短信提醒】短信给运营商时报错：" + err);
                            }
                        }
                        else//先微信
                        {
                            if (isOpenId)//绑定了微信
                            {
                                // A member for whom IsOpenID returns true gets the WX record.
                                // Otherwise the SMS fallback below runs, provided a mobile is
                                // present.
                                if (bllDataOfSqlServer.IsOpenID(VipNo))//绑定公众号
                                {
                                    bllDataOfSqlServer.Eshop5InsertNewGift_OverdateWX(VipNo, GiftNo, Messing, "T", GiftMoney);
                                }
                                else//微信发送失败则发送短信
                                {
                                    if (!string.IsNullOrEmpty(Mobile))//手机不为空
                                    {
                                        if (sendMessage.SendMessageByJxt(Messing, Mobile,out err))
                                        {
                                            bllDataOfSqlServer.Eshop5InsertNewGift_Overdate(VipNo, GiftNo, Messing, "T", GiftMoney);
                                            bllDataOfSqlServer.InsertLog((Messing + userEnd).ToString(), Mobile, "会员礼券还有N天到期", VipName, VipNo);
                                        }
                                        else
                                            ErrorLog.WriteErrorLog("发送【会员礼券还有N天到期，自动发送短信提醒】短信给运营商时报错：" + err);
                                    }
                                }
                            }
                        }
                    }
                }           
            }
            catch (Exception ex)
            {
                // Logs the full exception text for any failure, including a start or end string
                // that Convert.ToDateTime cannot parse.
                ErrorLog.WriteErrorLog("发送【会员礼券还有N天到期，自动发送短信提醒】短信报错：" + ex.ToString());
            }   
        }

        /// <summary>
        ///  会员购买的商品根据推算使用天数(2020-09-15)，提前N天自动发送短信提醒
        /// </summary>
        public void vip_PurchaseItemDaySend(string caretimestart, string caretimeend, string sendContent,int allsalehh, string userEnd)
        {           
            bool isOpenId = true;          //绑定公众号标志
            try
            {
                // Writes a start marker to the main_run log on every call, before the time window
                // is checked.
                ErrorLog.WriteOtherLog("main_run", string.Format("会员购买的商品根据推算使用天数，提前N天自动发送短信提醒 ...... 时间:{0}" + Environment.NewLine, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")));

                //加上前置动作
                DataTable prepareData = bllDataOfSqlServer.GetVipUseDays(0);
                // The GetVipUseDays query and this row-count log run before the window check, so
                // they happen even when the check below then returns without sending.
                ErrorLog.WriteOtherLog("main_run", string.Format("会员购买的商品根据推算使用天数，提前N天自动发送短信提醒 本次处理数据行数：{0}...... 时间:{1}" + Environment.NewLine, prepareData.Rows.Count, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")));


                string strChaTimeStart = caretimestart;
                string strChaTimeEnd = caretimeend;
                DateTime dtChaTimeStart = System.Convert.ToDateTime(strChaTimeStart);
                DateTime dtChaTimeEnd = System.Convert.ToDateTime(strChaTimeEnd);
                DateTime dtn = DateTime.Now;
                // Same window rule as the other reminders: only start < now < end continues.
                if (DateTime.Compare(dtChaTimeStart, dtn) >= 0 || DateTime.Compare(dtChaTimeEnd, dtn) <= 0)
                    return;
                // Each row carries its own flow_id, which identifies the record updated with the
                // final text and status.
                for (int i = 0; i <= prepareData.Rows.Count - 1; i++)
                {
                    string VipNo, Messing, VipName, Mobile, item, item_name, flowId; //获取会员卡号，会员消息,会员名称，手机号
                    Mobile = prepareData.Rows[i]["mobile"].ToString();
                    VipNo = prepareData.Rows[i]["card_id"].ToString();
                    item = prepareData.Rows[i]["item_no"].ToString();
                    item_name = prepareData.Rows[i]["item_name"].ToString();
                    flowId = prepareData.Rows[i]["flow_id"].ToString();

                    // Members whose mobile is empty or only spaces are skipped before any mode is
                    // checked, so even WeChat-only mode writes nothing for them.
                    if (Mobile.Trim() == "")
                        continue;
                    Messing = bllDataOfSqlServer.SetParamtes(sendContent, Mobile, "", VipNo, 0, "", "");
                    if (string.IsNullOrEmpty(Messing))
                        continue;
                    if (Messing.Contains("#use_item"))
                    {
                        // #use_item becomes "name(code)"; for example, item_name Milk with item_no
                        // 1001 gives "Milk(1001)".
                        Messing = Messing.Replace("#use_item", string.Format("{0}({1})", item_name, item));
                    }
                    if (Messing.Contains("#use_day"))
                    {
                        // use_day is copied as the column's text form.
                        Messing = Messing.Replace("#use_day", prepareData.Rows[i]["use_day"].ToString());
                    }
                    // A per-row try keeps one failing member from stopping the rest. The outer
                    // catch logs errors that end the run.
                    try
                    {
                        string err = string.Empty;
                        if (Model.GlobalVar.SendType == "0")//只发送短信
                        {
                            if (sendMessage.SendMessageByJxt(Messing, Mobile, out err))
                            {
                                // Updatemess_t_vip_message takes flowId, text, status and two
                                // empty strings. Status "1" is written only after SendMessageByJxt
                                // returns true, so a failed send leaves the record's status as it
                                // was.
                                bllDataOfSqlServer.Updatemess_t_vip_message(flowId, Messing, "1", "", "");
                                bllDataOfSqlServer.InsertLog((Messing + userEnd).ToString(), Mobile, "会员购买的商品根据推算使用天数，提前N天自动发送短信提醒", prepareData.Rows[i]["vip_name"].ToString(), VipNo);
                            }
                            else
                                ErrorLog.WriteErrorLog("发送【会员购买的商品根据推算使用天数，提前N天自动发送短信提醒】短信给运营商时报错：" + err);
                        }
                        else if (Model.GlobalVar.SendType == "1")//只发微信信息
                        {
                            // WeChat-only mode writes status "2" with the filled text, with no
                            // send and no InsertLog.
                            bllDataOfSqlServer.Updatemess_t_vip_message(flowId, Messing, "2", "", "");
                        }
                        else if (Model.GlobalVar.SendType == "2")//发短信+微信
                        {
                            if (!Model.GlobalVar.OnlySendWx)//先发短信
                            {
                                // Always true here, because rows with an empty mobile were skipped
                                // above.
                                if (!string.IsNullOrEmpty(Mobile))//手机不为空
                                {
                                    if (sendMessage.SendMessageByJxt(Messing, Mobile, out err))
                                    {
                                        bllDataOfSqlServer.Updatemess_t_vip_message(flowId, Messing, "1", "", "");
                                        bllDataOfSqlServer.InsertLog((Messing + userEnd).ToString(), Mobile, "会员购买的商品根据推算使用天数，提前N天自动发送短信提醒", prepareData.Rows[i]["vip_name"].ToString(), VipNo);
                                    }
                                    else
                                        ErrorLog.WriteErrorLog("发送【会员购买的商品根据推算使用天数，提前N天自动发送短信提醒】短信给运营商时报错：" + err);
                                }
                            }
                            else//先微信
                            {
                                if (isOpenId)//绑定了微信
                                {
                                    // IsOpenID decides the path: true writes status "2" for
                                    // WeChat, false falls through to the SMS attempt.
                                    if (bllDataOfSqlServer.IsOpenID(VipNo))//绑定公众号
                                    {
                                        bllDataOfSqlServer.Updatemess_t_vip_message(flowId, Messing, "2", "", "");
                                    }
                                    else//微信发送失败则发送短信
                                    {
                                        if (!string.IsNullOrEmpty(Mobile))//手机不为空
                                        {
                                            if (sendMessage.SendMessageByJxt(Messing, Mobile, out err))
                                            {
                                                bllDataOfSqlServer.Updatemess_t_vip_message(flowId, Messing, "1", "", "");
                                                bllDataOfSqlServer.InsertLog((Messing + userEnd).ToString(), Mobile, "会员购买的商品根据推算使用天数，提前N天自动发送短信提醒", prepareData.Rows[i]["vip_name"].ToString(), VipNo);
                                            }
                                            else
                                                ErrorLog.WriteErrorLog("发送【会员购买的商品根据推算使用天数，提前N天自动发送短信提醒】短信给运营商时报错：" + err);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logs the full exception and moves on to the next row.
                        ErrorLog.WriteErrorLog("发送【会员购买的商品根据推算使用天数，提前N天自动发送短信提醒】短信给运营商时报错：" + ex.ToString());
                    }
                }
            }
            catch(Exception e)
            {
                // Reached for errors outside the per-row try, such as an unparsable window string
                // or a failing query.
                ErrorLog.WriteErrorLog("发送【会员购买的商品根据推算使用天数，提前N天自动发送短信提醒】短信报错：" + e.ToString());
            }
        }


        /// <summary>
        /// plus会员生日前X天自动发送短信
        /// </summary>
        public void vip_PlusBirthdaySend(string caretimestart, string caretimeend, string sendContent, int allsalehh, string userEnd)
        {         
            bool isOpenId = true;          //绑定公众号标志
            try
            {
                string strChaTimeStart = caretimestart;
                string strChaTimeEnd = caretimeend;
                DateTime dtChaTimeStart = System.Convert.ToDateTime(strChaTimeStart);
                DateTime dtChaTimeEnd = System.Convert.ToDateTime(strChaTimeEnd);
                DateTime dtn = DateTime.Now;
                if (DateTime.Compare(dtChaTimeStart, dtn) >= 0 || DateTime.Compare(dtChaTimeEnd, dtn) <= 0)
                    return;
                // GetPlusVipInfo(0) supplies the members, and each row's flow_id identifies the
                // record to update.
                DataTable dtVip = bllDataOfSqlServer.GetPlusVipInfo(0);
                for (int iVip = 0; iVip <= dtVip.Rows.Count - 1; iVip++)
                {
                    string VipNo, Messing, VipName, Mobile; //获取会员卡号，会员消息,会员名称，手机号
                    Mobile = dtVip.Rows[iVip]["mobile"].ToString();
                    VipNo = dtVip.Rows[iVip]["card_id"].ToString();
                    string flowId = dtVip.Rows[iVip]["flow_id"].ToString();
                    // Members without a mobile are skipped in every mode, including WeChat-only.
                    if (Mobile.Trim() == "")
                        continue;
                    Messing = bllDataOfSqlServer.SetParamtes(sendContent, Mobile, "", VipNo, 0, "", "");
                    if (string.IsNullOrEmpty(Messing))
                        continue;
                    try
                    {
                        string err = string.Empty;

                        if (Model.GlobalVar.SendType == "0")//只发送短信
                        {
                            if (sendMessage.SendMessageByJxt(Messing, Mobile, out err))
                            {
                                // UpdateMess_t_vip_message (capital M) takes flowId, status and
                                // text in that order. The Updatemess_t_vip_message used by the
                                // other reminders takes flowId, text and status instead.
                                bllDataOfSqlServer.UpdateMess_t_vip_message(flowId, "1", Messing);
                                bllDataOfSqlServer.InsertLog((Messing + userEnd).ToString(), Mobile, "PLUS会员生日前自动发送", dtVip.Rows[iVip]["vip_name"].ToString(), VipNo);
                            }
                            else
                                ErrorLog.WriteErrorLog("发送【会员生日前X天】短信给运营商时报错");
                        }
                        else if (Model.GlobalVar.SendType == "1")//只发微信信息
                        {
                            // WeChat-only mode writes status "2" and no log entry.
                            bllDataOfSqlServer.UpdateMess_t_vip_message(flowId, "2", Messing);
                        }
                        else if (Model.GlobalVar.SendType == "2")//发短信+微信
                        {
                            if (!Model.GlobalVar.OnlySendWx)//先发短信
                            {
                                if (!string.IsNullOrEmpty(Mobile))//手机不为空
                                {
                                    if (sendMessage.SendMessageByJxt(Messing, Mobile, out err))
                                    {
                                        bllDataOfSqlServer.UpdateMess_t_vip_message(flowId, "1", Messing);
                                        bllDataOfSqlServer.InsertLog((Messing + userEnd).ToString(), Mobile, "PLUS会员生日前自动发送", dtVip.Rows[iVip]["vip_name"].ToString(), VipNo);
                                    }
                                    else
                                        ErrorLog.WriteErrorLog("发送【会员生日前X天】短信给运营商时报错");
                                }
                            }
                            else//先微信
                            {
                                if (isOpenId)//绑定了微信
                                {
                                    // IsOpenID true writes status "2"; false tries SMS, which
                                    // writes "1" only on success.
                                    if (bllDataOfSqlServer.IsOpenID(VipNo))//绑定公众号
                                    {
                                        bllDataOfSqlServer.UpdateMess_t_vip_message(flowId, "2", Messing);
                                    }
                                    else//微信发送失败则发送短信
                                    {
                                        if (!string.IsNullOrEmpty(Mobile))//手机不为空
                                        {
                                            if (sendMessage.SendMessageByJxt(Messing, Mobile, out err))
                                            {
                                                bllDataOfSqlServer.UpdateMess_t_vip_message(flowId, "1", Messing);
                                                bllDataOfSqlServer.InsertLog((Messing + userEnd).ToString(), Mobile, "PLUS会员生日前自动发送", dtVip.Rows[iVip]["vip_name"].ToString(), VipNo);
                                            }
                                            else
                                                ErrorLog.WriteErrorLog("发送【会员生日前X天】短信给运营商时报错");
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        // Per-row catch logs only ex.Message and continues with the next member.
                        ErrorLog.WriteErrorLog("发送【会员生日前X天】短信给运营商时报错" + ex.Message);
                    }
                }
            }
            catch(Exception e)
            {
                // Outer catch logs the full exception; any rows not yet reached are not processed.
                ErrorLog.WriteErrorLog("发送【PLUS会员生日前X天】短信报错：" + e.ToString());
            }
        }

       /// <summary>
       /// 写消费信息推送(由POS产生的)
       /// </summary>
        public void write_consume_push_msg()
        {
            try
            {
                // Runs the stored procedure through RunProcedure with no parameters. Errors are
                // logged with the message only and not rethrown, so the caller sees no failure.
                bllDataOfSqlServer.RunProcedure("pr_wxsf_write_consume_push_msg");
            }
            catch (Exception e)
            {
                ErrorLog.WriteErrorLog("调用pr_wxsf_write_consume_push_msg出错:" + e.Message);
            }
        }

        /// <summary>
        /// Runs pr_wxsf_write_push_msg the same way as write_consume_push_msg: no parameters, and
        /// errors are logged by message and not rethrown.
        /// </summary>
        public void write_push_msg()
        {
            try
            {
                bllDataOfSqlServer.RunProcedure("pr_wxsf_write_push_msg");
            }
            catch (Exception e)
            {
                ErrorLog.WriteErrorLog("调用pr_wxsf_write_push_msg出错:" + e.Message);
            }
        }


        /// <summary>
        /// PLUS会员定时送券处理
        /// </summary>
        public void vip_plus_run()
        {
           
            try
            {
                // Writes a start marker to the PlusCert log before the procedure runs.
                ErrorLog.WriteOtherLog("PlusCert", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ":PLUS会员定时送券处理" + "\r\n");
                // The procedure is called with a fixed text argument embedded in the SQL string.
                String strSql = "exec pr_vip_plus_gen_coupon '微信通定时调用' ";
                object obj = SqlHelper.GetScalarTran(strSql, 1800, null);
                // A non-null, non-empty result is written to the PlusCert log; a null or empty
                // result logs nothing further.
                if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
                {
                    ErrorLog.WriteOtherLog("PlusCert", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + string.Format("存储过程【pr_vip_plus_gen_coupon】返回信息：{0}" + Environment.NewLine, obj));
                }
            }
            catch (Exception e)
            {
                ErrorLog.WriteErrorLog("调用vip_plus_run出错:" + e.Message);
            }
        }

        /// <summary>
        /// 分店自动收货处理
        /// </summary>
        public void branch_auto_delivery()
        {
            try
            {
                ErrorLog.WriteOtherLog("AutoDelivery", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ":分店自动收货处理" + "\r\n");
                String strSql = "exec pr_auto_delivery  ";
                // Passes 600 here, where vip_plus_run passes 1800, along with the SQL text and
                // null.
                object obj = SqlHelper.GetScalarTran(strSql, 600, null);
                if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
                {
                    ErrorLog.WriteOtherLog("AutoDelivery", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + string.Format("存储过程【pr_auto_delivery】返回信息：{0}" + Environment.NewLine, obj));
                }
                // The end marker is written only when the call completes without an exception; on
                // an error only the error log gets an entry.
                ErrorLog.WriteOtherLog("AutoDelivery", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ":分店自动收货结束" + "\r\n");
            }
            catch (Exception e)
            {
                ErrorLog.WriteErrorLog("调用pr_auto_delivery出错:" + e.Message);
            }
        }


        /// <summary>
        /// 会员消费X元以上
        /// </summary>
        /// <param name="sendmodel">发送设置（发送方式0：只发送短信1：只发微信2：两者都发）</param>
        /// <param name="Price">消费金额</param>
        public void VipConsumeAmtAboveSendMessage(SettingModel sendmodel, decimal Price)
        {
            try
            {
                // Nothing is queried or sent unless IsSend is set.
                if (sendmodel.IsSend)
                {
                    // Only IsMessingorWeiXin and IsMessing get past this check; any other SendType
                    // returns without querying.
                    if (sendmodel.SendType == SendEnum.SendType.IsMessingorWeiXin || sendmodel.SendType == SendEnum.SendType.IsMessing)
                    {
                        // Begin and end times are passed as DateTime.ToString() text, so their
                        // format follows the current culture.
                        DataTable dtVip = bllDataOfSqlServer.GetObjpoAllListiShop4(Price, sendmodel.BeginDateTime.ToString(), sendmodel.EndDateTime.ToString(), sendmodel.Allsalehh);
                        for (int iVip = 0; iVip <= dtVip.Rows.Count - 1; iVip++)
                        {
                            string Mobile, DocumentNo, VipNo, Messing, FlowId;
                            Mobile = dtVip.Rows[iVip]["mobile"].ToString();
                            // Rows whose mobile is empty or only spaces are skipped before a
                            // message is built.
                            if (Mobile.Trim() == "")
                                continue;
                            DocumentNo = dtVip.Rows[iVip]["flow_no"].ToString();
                            VipNo = dtVip.Rows[iVip]["card_id"].ToString();
                            FlowId = dtVip.Rows[iVip]["flow_id"].ToString();
                            // SetParamtes receives the row's flow_no as the document number here,
                            // where the other reminder methods pass an empty string.
                            Messing = bllDataOfSqlServer.SetParamtes(sendmodel.SendContent, Mobile, DocumentNo, VipNo, 0, "", "");
                            if (string.IsNullOrEmpty(Messing))
                                continue;
                            try
                            {
                                switch (sendmodel.SendType)
                                {
                                    case SendEnum.SendType.IsMessing:
                                        // User, Password and MessSupplier are only checked for
                                        // being non-empty, and SendMessageByJxt is called with the
                                        // text and mobile alone. If any of the three is empty,
                                        // nothing is sent and the row's status is left unchanged.
                                        if (!string.IsNullOrEmpty(sendmodel.User) && !string.IsNullOrEmpty(sendmodel.Password) && !string.IsNullOrEmpty(sendmodel.MessSupplier))
                                        {
                                            string err = string.Empty;
                                            if (sendMessage.SendMessageByJxt(Messing, Mobile,out err))
                                            {
                                                // Status "1" is written by UppdateVip_messStatus
                                                // only after a successful send, and the log text has
                                                // sendmodel.Messname appended.
                                                bllDataOfSqlServer.UppdateVip_messStatus(FlowId, "1", Messing);
                                                bllDataOfSqlServer.InsertLog((Messing + sendmodel.Messname).ToString(), Mobile, "会员消费满自动发送", dtVip.Rows[iVip]["vip_name"].ToString(), dtVip.Rows[iVip]["card_id"].ToString());
                                            }
                                            else
                                                ErrorLog.WriteErrorLog("发送【会员消费X元以上】短信给运营商时报错：" + err);
                                        }
                                        break;
                                    case SendEnum.SendType.IsWeixin:
                                        bllDataOfSqlServer.UppdateVip_messStatus(FlowId, "2", Messing);
                                        bllDataOfSqlServer.InsertLog((Messing + sendmodel.Messname).ToString(), Mobile, "会员消费满自动发送", dtVip.Rows[iVip]["vip_name"].ToString(), dtVip.Rows[iVip]["card_id"].ToString());
                                        break;
                                    case SendEnum.SendType.IsMessingorWeiXin:
                                        // Same credential check as the SMS-only case, but when it
                                        // fails the row is marked for WeChat below instead of
                                        // being left alone.
                                        if (!string.IsNullOrEmpty(sendmodel.User) && !string.IsNullOrEmpty(sendmodel.Password) && !string.IsNullOrEmpty(sendmodel.MessSupplier))
                                        {
                                            string err = string.Empty;
                                            if (sendMessage.SendMessageByJxt(Messing, Mobile, out err))
                                            {
                                                bllDataOfSqlServer.UppdateVip_messStatus(FlowId, "1", Messing);
                                                bllDataOfSqlServer.InsertLog((Messing + sendmodel.Messname).ToString(), Mobile, "会员消费满自动发送", dtVip.Rows[iVip]["vip_name"].ToString(), dtVip.Rows[iVip]["card_id"].ToString());
                                            }
                                            else
                                                ErrorLog.WriteErrorLog("发送【会员消费X元以上】短信给运营商时报错：" + err);
                                        }
                                        else
                                        {
                                            // Without SMS credentials in this mode, the row is
                                            // marked "2" for WeChat delivery and logged.
                                            bllDataOfSqlServer.UppdateVip_messStatus(FlowId, "2", Messing);
                                            bllDataOfSqlServer.InsertLog((Messing + sendmodel.Messname).ToString(), Mobile, "会员消费满自动发送", dtVip.Rows[iVip]["vip_name"].ToString(), dtVip.Rows[iVip]["card_id"].ToString());
                                        }
                                        break;
                                    case SendEnum.SendType.IsOnlyWeiXIn:
                                        bllDataOfSqlServer.UppdateVip_messStatus(FlowId, "2", Messing);
                                        bllDataOfSqlServer.InsertLog((Messing + sendmodel.Messname).ToString(), Mobile, "会员消费满自动发送", dtVip.Rows[iVip]["vip_name"].ToString(), dtVip.Rows[iVip]["card_id"].ToString());
                                        break;
                                }
                            }
                            catch(Exception e)
                            {
                                // Per-row catch logs the message and continues with the next row.
                                ErrorLog.WriteErrorLog("发送【会员消费X元以上】短信给运营商时报错：" + e.Message);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Outer catch covers the query and setup; rows not yet reached are not processed.
                ErrorLog.WriteErrorLog("发送【会员消费X元以上】短信报错：" + ex.Message);
            }
        }

        /// <summary>
        /// 清理流程消息
        /// </summary>
        public void ClearMessFlowMsg(int day = 7,int top = 2000)
        {
            // A day below 1 falls back to 7, so the cutoff always lies at least one day before the
            // server date.
            if (day < 1)
                day = 7;
            int toptimes = top;//最多执行次数
            // Deletes in batches of top rows for at most 100 passes, so one call removes at most
            // 100 × top rows (200,000 with the defaults). It stops early once a pass deletes fewer
            // than top rows.
            for (int i = 0; i < 100; i++)
            {
                int count = 0;
                SqlParameter[] sqlParameter = new SqlParameter[2]
                {
                    new SqlParameter("@top",SqlDbType.Int),
                    new SqlParameter("@day",SqlDbType.Int)
                };
                sqlParameter[0].Value = top;
                // @day is sent negated so that DATEADD moves back in time. CONVERT with style 20
                // into varchar(10) keeps yyyy-mm-dd, and ' 00:00:00' is appended, giving midnight
                // of that day. With day 7, rows whose oper_date is at or before midnight seven
                // days before GETDATE() are deleted.
                sqlParameter[1].Value = -day;
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append("delete top(@top)  FROM t_ms_mess_flow WHERE oper_date<=CONVERT(varchar(10),DATEADD(DAY,@day,GETDATE()),20)+' 00:00:00' ");
                try
                {
                    // If the delete throws, the error is discarded and count stays 0, which ends
                    // the loop at the check below.
                    count = DBHelper.ExecuteCommand(stringBuilder.ToString(), sqlParameter); //count是受影响|删除的行数
                }
                catch (Exception ex)
                {

                }
                // A short batch ends the cleanup. For example, with 4,500 old rows and top 2000,
                // the passes delete 2000, 2000 and 500, and the third pass returns.
                if (count < top)
                {
                    return;
                }
            }
        }


        /// <summary>
        /// 清理会员短信消息
        /// </summary>
        public void ClearMessVipMsg(int day = 7, int top = 2000)
        {
            if (day < 1)
                day = 7;
            int toptimes = top;//最多执行次数
            for (int i = 0; i < 100; i++)
            {
                int count = 0;
                SqlParameter[] sqlParameter = new SqlParameter[2]
                {
                    new SqlParameter("@top",SqlDbType.Int),
                    new SqlParameter("@day",SqlDbType.Int)
                };
                sqlParameter[0].Value = top;
                sqlParameter[1].Value = -day;
                StringBuilder stringBuilder = new StringBuilder();
                // Same cutoff and batching as ClearMessFlowMsg, applied to mess_t_vip_message.
                stringBuilder.Append("delete top(@top)  FROM mess_t_vip_message WHERE oper_date<=CONVERT(varchar(10),DATEADD(DAY,@day,GETDATE()),20)+' 00:00:00' ");
                try
                {
                    // A failed delete leaves count at 0, so the method returns after the first
                    // error.
                    count = DBHelper.ExecuteCommand(stringBuilder.ToString(), sqlParameter); //count是受影响|删除的行数
                }
                catch (Exception ex)
                {

                }
                // Fewer than top rows deleted means no more old rows matched at that moment.
                if (count < top)
                {
                    return;
                }
            }
        }

        /// <summary>
        ///  会员积分有效期还有N天到期，自动发送短信提醒
        /// </summary>
        public void vip_OverdaySend(string caretimestart, string caretimeend, string sendContent, int allsalehh, string userEnd)
        {

            bool isOpenId = true;          //绑定公众号标志
            try
            {
                string strChaTimeStart = caretimestart;
                string strChaTimeEnd = caretimeend;
                DateTime dtChaTimeStart = System.Convert.ToDateTime(strChaTimeStart);
                DateTime dtChaTimeEnd = System.Convert.ToDateTime(strChaTimeEnd);
                DateTime dtn = DateTime.Now;
                // Same window rule as the other reminders: only start < now < end continues.
                if (DateTime.Compare(dtChaTimeStart, dtn) >= 0 || DateTime.Compare(dtChaTimeEnd, dtn) <= 0)
                    return;
                // GetVipEndDate takes no arguments, and each returned row's flow_id identifies the
                // record updated below.
                DataTable dtVip = bllDataOfSqlServer.GetVipEndDate();
                for (int iVip = 0; iVip <= dtVip.Rows.Count - 1; iVip++)
                {
                    string VipNo, Messing, VipName, Mobile; //获取会员卡号，会员消息,会员名称，手机号
                    Mobile = dtVip.Rows[iVip]["mobile"].ToString();
                    VipNo = dtVip.Rows[iVip]["card_id"].ToString();
                    string flowId = dtVip.Rows[iVip]["flow_id"].ToString();
                    // Members without a mobile are skipped in every mode.
                    if (Mobile.Trim() == "")
                        continue;
                    Messing = bllDataOfSqlServer.SetParamtes(sendContent, Mobile, "", VipNo, 0,"","");
                    if (string.IsNullOrEmpty(Messing))
                        continue;
                    try
                    {
                        string err = string.Empty;
                        if (Model.GlobalVar.SendType == "0")//只发送短信
                        {
                            if (sendMessage.SendMessageByJxt(Messing, Mobile, out err))
                            {
                                // Uses Updatemess_t_vip_message (flowId, text, status), as the
                                // purchase reminder does. Status "1" is written only after a
                                // successful send.
                                bllDataOfSqlServer.Updatemess_t_vip_message(flowId, Messing, "1", "", "");
                                bllDataOfSqlServer.InsertLog((Messing + userEnd).ToString(), Mobile, "会员积分有效期还有N天到期，自动发送短信提醒", dtVip.Rows[iVip]["vip_name"].ToString(), VipNo);
                            }
                            else
                                ErrorLog.WriteErrorLog("发送【会员积分有效期还有N天到期，自动发送短信提醒】短信给运营商时报错");
                        }
                        else if (Model.GlobalVar.SendType == "1")//只发微信信息
                        {
                            // WeChat-only mode writes status "2" with no send and no log entry.
                            bllDataOfSqlServer.Updatemess_t_vip_message(flowId, Messing, "2", "", "");
                        }
                        else if (Model.GlobalVar.SendType == "2")//发短信+微信
                        {
                            if (!Model.GlobalVar.OnlySendWx)//先发短信
                            {
                                if (!string.IsNullOrEmpty(Mobile))//手机不为空
                                {
                                    if (sendMessage.SendMessageByJxt(Messing, Mobile, out err))
                                    {
                                        bllDataOfSqlServer.Updatemess_t_vip_message(flowId, Messing, "1", "", "");
                                        bllDataOfSqlServer.InsertLog((Messing + userEnd).ToString(), Mobile, "会员积分有效期还有N天到期，自动发送短信提醒", dtVip.Rows[iVip]["vip_name"].ToString(), VipNo);
                                    }
                                    else
                                        ErrorLog.WriteErrorLog("发送【会员积分有效期还有N天到期，自动发送短信提醒】短信给运营商时报错");
                                }
                            }
                            else//先微信
                            {
                                if (isOpenId)//绑定了微信
                                {
                                    // IsOpenID true writes status "2"; false tries SMS, which
                                    // records "1" only on success.
                                    if (bllDataOfSqlServer.IsOpenID(VipNo))//绑定公众号
                                    {
                                        bllDataOfSqlServer.Updatemess_t_vip_message(flowId, Messing, "2", "", "");
                                    }
                                    else//微信发送失败则发送短信
                                    {
                                        if (!string.IsNullOrEmpty(Mobile))//手机不为空
                                        {
                                            if (sendMessage.SendMessageByJxt(Messing, Mobile, out err))
                                            {
                                                bllDataOfSqlServer.Updatemess_t_vip_message(flowId, Messing, "1", "", "");
                                                bllDataOfSqlServer.InsertLog((Messing + userEnd).ToString(), Mobile, "会员积分有效期还有N天到期，自动发送短信提醒", dtVip.Rows[iVip]["vip_name"].ToString(), VipNo);
                                            }
                                            else
                                                ErrorLog.WriteErrorLog("发送【会员积分有效期还有N天到期，自动发送短信提醒】短信给运营商时报错");
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Per-row catch logs only the message and continues with the next member.
                        ErrorLog.WriteErrorLog("发送【会员积分有效期还有N天到期，自动发送短信提醒】短信给运营商时报错" + ex.Message);
                    }
                }
            }
            catch (Exception e)
            {
                // Logs the full exception for failures outside the per-row try, such as an
                // unparsable window string or a failing query.
                ErrorLog.WriteErrorLog("发送【会员积分有效期还有N天到期，自动发送短信提醒】短信报错：" + e.ToString());
            }
        }
    }
}
