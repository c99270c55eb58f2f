/*
 * Sends SMS notices to the mobile numbers on member card rows. Most handlers read a
 * slash-separated setting from MessageAutoModel and do nothing unless its first field is "1". They
 * then query candidate rows through DataBll, fill a template per row with SetParamtes, and send
 * the text through one of three gateway names chosen by MessageAgentModel.messageSend. The
 * automatic handlers post a form body, and only after GetResponse returns do they write the
 * DataBll records that mark the card or flow and add a send log. SpecialInfo sends queued rows by
 * GET and flags each row only when the reply parses as that gateway's success code, while
 * SendMessageToDecisionMaker sends a sales summary at a configured minute. Exceptions inside a
 * send set IsStart (IsStartju for the summary) and the next row proceeds.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;

namespace BLL.ProductBLL
{
    /// <summary>
    /// 信来店的短信类
    /// </summary>
    public class ProductIshopfs : SendMessingBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="p">产品信息</param>
        public ProductIshopfs(Model.ProductDataInfo p)
            : base(p)
        {
            // The same product model handed to the base constructor is also stored in
            // ProductModel.
            ProductModel = p;
        }
        #region 储值余额不足自动发送
        /// <summary>
        /// 储值余额不足自动发送
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_CardLowerAmountSend(object sender, System.Timers.ElapsedEventArgs e)
        {
            // GetMessageInfo is the guard for this handler, and a false result ends the tick
            // before MessageAutoModel or MessageAgentModel is read. The other handlers only test
            // MessageAgentModel for null.
            if (!GetMessageInfo())
            {
                return;
            }
            DataTable dtobjpo = new DataTable();
            #region 储值余额不足
            // card_little is a slash-separated setting. Field 0 is the switch and only "1" enables
            // it, field 1 is an integer threshold compared with the scaled balance, and field 2 is
            // the message template. For example "1/5/text" considers cards whose scaled balance is
            // under 5.
            string objpocartype = this.MessageAutoModel.card_little;
            // Split keeps empty fields, so "1//text" yields an empty threshold. Convert.ToInt32 on
            // that empty string raises a FormatException outside any try, which leaves the handler
            // for this tick.
            string[] cartype = objpocartype.Split('/');
            if (cartype[0].ToString().Equals("1"))
            {
                // GetVipSaveScore receives field 0 converted to an int, which after the
                // Equals("1") test is always 1. The threshold from field 1 is applied in the loop
                // below, not by this query.
                dtobjpo = DataBll.GetVipSaveScore(Convert.ToInt32(cartype[0]));
                // An empty result skips the loop, so nothing is sent, recorded or logged on this
                // tick.
                if (dtobjpo.Rows.Count > 0)
                {
                    #region 最小余额,发送内容，更新数据
                    // Each row gets its own HTTP request, and the request stream and the response
                    // each have a 5-second limit. A slow gateway can therefore cost up to about
                    // ten seconds per row, run one after another.
                    for (int i = 0; i <= dtobjpo.Rows.Count - 1; i++)
                    {
                        // residual_amt is stored encrypted. It is decrypted to a string and parsed
                        // as a decimal outside the try, so a value that fails to decrypt or parse
                        // throws out of the handler and skips every remaining row.
                        decimal resi_amt = Convert.ToDecimal(EncryptAndDecrypt.Decrypt(dtobjpo.Rows[i]["residual_amt"].ToString()));
                        // Convert.ToInt32(decimal) first rounds to the nearest integer, with ties
                        // going to the even one, and then the integer division truncates. A
                        // decrypted 49999.5 rounds to 50000 and gives 5, while 49999.4 gives 49999
                        // and then 4.
                        int resi_amt0 = Convert.ToInt32(resi_amt) / 10000; //将金额单位为整，防止重复发送
                        // The comparison is strict. With a threshold of 5, a scaled balance of 4
                        // qualifies, but a scaled balance of exactly 5 sends nothing.
                        if (resi_amt0 < Convert.ToInt32(cartype[1]))
                        {
                            string mobile = dtobjpo.Rows[i]["mobile"].ToString();
                            string cardid = dtobjpo.Rows[i]["card_id"].ToString();
                            // A blank or whitespace-only mobile is skipped before the lookup, so
                            // such a card never gets the record written after a send either.
                            if (mobile.Trim() == "") continue;
                            // A non-empty result skips the card. After a successful send,
                            // InsertNewVipScore is called with the card, "D" and the same
                            // threshold, so both calls take the card and the threshold from field
                            // 1. Raising the threshold in the settings therefore looks up a
                            // different pair.
                            DataTable dtobjpo0 = DataBll.GetVipStoredAmt(cardid, Convert.ToInt32(cartype[1])); //获到是否发送，防止重复发送
                            if (dtobjpo0.Rows.Count != 0) continue;
                            // The template in field 2 is filled for this mobile and card. The flow
                            // argument is empty and the amount argument is 0 because no
                            // transaction is involved.
                            string messcontent = DataBll.SetParamtes(cartype[2].ToString(), mobile, "", cardid, 0, "", "");
                            string g_20_UserPwd = this.MessageAgentModel.userPwd;
                            StringBuilder sb4 = new StringBuilder();
                            // There are three body formats. The sn format carries an MD5 password
                            // for one gateway name, the username format joins linkID and userId
                            // for another, and the id/pwd format is used for every other name.
                            // Only the content is URL-encoded, so userId, the password and the
                            // mobile must not contain '&', '=' or non-ASCII characters.
                            if (!this.MessageAgentModel.messageSend.Equals("快易通"))
                            {
                                if (this.MessageAgentModel.messageSend.Equals("三三得玖"))
                                {
                                    // The text sent is the template plus userEnd, URL-encoded from
                                    // GB2312 bytes so Chinese characters travel as percent
                                    // escapes. presendTime is sent empty.
                                    sb4.Append("username=" + this.MessageAgentModel.linkID + ":" + this.MessageAgentModel.userId + "&password=" + this.MessageAgentModel.userPwd + "&from=001&to=" + mobile + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")) + "&presendTime=");
                                }
                                else
                                {
                                    // This id/pwd body is the fallback for any gateway name other
                                    // than the two tested here. That includes the name that is
                                    // given a fixed host URL below.
                                    sb4.Append("id=" + this.MessageAgentModel.userId + "&pwd=" + g_20_UserPwd + "&mobile=" + mobile + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")));
                                }
                            }
                            else
                            {
                                // The sn format never sends userPwd in plain form. pwd is whatever
                                // GetMd5 returns for userId and userPwd joined into one string, so
                                // userId "u1" with password "p1" hashes "u1p1". ext, rrid and
                                // stime are sent empty.
                                sb4.Append("sn=" + this.MessageAgentModel.userId + "&pwd=" + EncryptAndDecrypt.GetMd5(this.MessageAgentModel.userId + this.MessageAgentModel.userPwd) + "&mobile=" + mobile + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")) + "&ext=&rrid=&stime=");
                            }
                            // After URL-encoding, the content is ASCII. The choice between gb2312
                            // and GBK therefore affects only raw userId, password or mobile
                            // characters. The byte count produced here becomes ContentLength.
                            byte[] mybytes4 = null;
                            if (MessageAgentModel.messageSend.Equals("快易通"))
                                mybytes4 = Encoding.GetEncoding("gb2312").GetBytes(sb4.ToString());
                            else mybytes4 = Encoding.GetEncoding("GBK").GetBytes(sb4.ToString());
                            string url = "";
                            // Three gateway names get a URL in this handler: the first a fixed
                            // host, the other two linkRef, the gateway address of the settings.
                            // For the first two, every parameter is also placed in the query
                            // string, as well as in the posted body.
                            if (this.MessageAgentModel.messageSend.Equals("吉信通"))
                            {
                                //吉信通接口
                                url = "http://service.winic.org:8009/sys_port/gateway/?id=" + System.Web.HttpUtility.UrlEncode(this.MessageAgentModel.userId, Encoding.GetEncoding("gb2312")) + "&pwd=" + System.Web.HttpUtility.UrlEncode(g_20_UserPwd, System.Text.Encoding.GetEncoding("gb2312")) + "&to=" + System.Web.HttpUtility.UrlEncode(mobile, System.Text.Encoding.GetEncoding("gb2312")) + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")) + "&time=";
                            }
                            else if (this.MessageAgentModel.messageSend.Equals("三三得玖"))
                            {
                                // linkRef is prefixed with nothing in between, so it must already
                                // end with the '?' or '&' that the query needs. The same fields
                                // are then sent both in the query and in the body.
                                url = this.MessageAgentModel.linkRef + "username=" + this.MessageAgentModel.linkID + ":" + this.MessageAgentModel.userId + "&password=" + this.MessageAgentModel.userPwd + "&from=001&to=" + mobile + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")) + "&presendTime=";
                            }
                            else if (this.MessageAgentModel.messageSend.Equals("快易通"))
                            {
                                // For the sn gateway the URL is linkRef alone, and every field
                                // travels only in the posted body.
                                url = this.MessageAgentModel.linkRef;
                            }
                            else url = "";

                            //定义从URL读取网页源代码的方法
                            try
                            {
                                // Any gateway name outside the three leaves url empty.
                                // WebRequest.Create then throws inside the try, and the catch
                                // handles it, so the row is passed over without any record or log.
                                System.Net.HttpWebRequest myReq = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
                                // The 5-second timeout covers getting the request stream and the
                                // response. The response is closed unread, so the gateway's reply
                                // is not checked.
                                myReq.Timeout = 5000;
                                myReq.Method = "POST";
                                myReq.ContentType = "application/x-www-form-urlencoded";
                                // ContentLength has to be set before GetRequestStream, because
                                // HttpWebRequest rejects a change once the stream is open. The
                                // bytes written must match it exactly, which mybytes4.Length
                                // guarantees.
                                myReq.ContentLength = mybytes4.Length;
                                System.IO.Stream stream = myReq.GetRequestStream();
                                stream.Write(mybytes4, 0, mybytes4.Length);
                                stream.Close();
                                // GetResponse throws a WebException for an HTTP error status or a
                                // timeout. The database writes below therefore run only after the
                                // gateway answered with a success status.
                                myReq.GetResponse().Close();
                                // The card record is written before the log. If InsertNewVipScore
                                // throws, the catch runs and no log row is written, although the
                                // message has already gone out.
                                DataBll.InsertNewVipScore(cardid, "D", Convert.ToInt32(cartype[1]));
                                // The log stores the full text including userEnd, the mobile, a
                                // fixed category string and the row's vip_name. A missing vip_name
                                // column throws here and lands in the catch.
                                DataBll.InsertLog((messcontent + this.MessageAgentModel.userEnd).ToString(), mobile, "储值卡余额提醒自动发送", dtobjpo.Rows[i]["vip_name"].ToString());
                            }
                            catch (Exception e1)
                            {
                                // Every failure in the request or in the two writes ends here. The
                                // exception is discarded, IsStart is set, and the loop moves on to
                                // the next row.
                                this.IsStart = true;
                            }
                        }
                    }
                    #endregion
                }
            }
            #endregion
        }
        #endregion

        #region 会员消费满自动发送
        /// <summary>
        /// 会员消费满自动发送
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_CheckConsumptionSend(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The only guard here is a non-null MessageAgentModel. MessageAutoModel is read
            // without a check, unlike in the low-balance handler.
            if (this.MessageAgentModel == null) { return; }
            DataTable dtobjpo = new DataTable();
            // The empty table made here is replaced by the query result before it is read.
            dtobjpo = new DataTable();
            #region 会员消费满
            // consumer_auto uses the flag/threshold/template layout. Field 1 goes to the query as
            // an int, and field 2 is the template.
            string objpocartype = this.MessageAutoModel.consumer_auto;
            string[] cartype = objpocartype.Split('/');
            // The extra Eshop5 status update after each send happens only when vip_sale_single is
            // "1". Any other value, including null, leaves IsSaleSingle false.
            bool IsSaleSingle = (this.MessageAutoModel.vip_sale_single == "1") ? true : false;

            if (cartype[0].ToString().Equals("1"))
            {
                // The query receives the threshold together with saveStartSendTiem and
                // saveEndSendTiem as strings. Any filtering by time window or amount happens
                // inside GetObjpoAllList4.
                dtobjpo = DataBll.GetObjpoAllList4(Convert.ToInt32(cartype[1]), this.MessageAutoModel.saveStartSendTiem.ToString(), this.MessageAutoModel.saveEndSendTiem.ToString());    //取要发送的记录
                if (dtobjpo.Rows.Count > 0)
                {
                    #region
                    // No per-card lookup precedes a send, unlike the low-balance and points
                    // handlers. Whether a row is offered again depends on the query and on the
                    // status updates made after a successful send.
                    for (int i = 0; i < dtobjpo.Rows.Count; i++)
                    {
                        string mobile = dtobjpo.Rows[i]["mobile"].ToString();
                        if (mobile.Trim() == "") continue;
                        // flow_no fills the template's flow argument and the Eshop5UpdateStatus2
                        // call. UpdateStatus1 reads the flow_id column instead, so the query must
                        // return both columns.
                        string flowid = dtobjpo.Rows[i]["flow_no"].ToString();
                        string cardid = dtobjpo.Rows[i]["card_id"].ToString();
                        string messcontent = DataBll.SetParamtes(cartype[2].ToString(), mobile, flowid, cardid, 0, "", "");
                        string g_20_UserPwd = this.MessageAgentModel.userPwd;
                        StringBuilder sb4 = new StringBuilder();
                        // The body is built in the same three formats as in the low-balance
                        // handler. Only the template and the row data differ.
                        if (!this.MessageAgentModel.messageSend.Equals("快易通"))
                        {
                            if (this.MessageAgentModel.messageSend.Equals("三三得玖"))
                            {
                                sb4.Append("username=" + this.MessageAgentModel.linkID + ":" + this.MessageAgentModel.userId + "&password=" + this.MessageAgentModel.userPwd + "&from=001&to=" + mobile + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")) + "&presendTime=");
                            }
                            else
                            {
                                sb4.Append("id=" + this.MessageAgentModel.userId + "&pwd=" + g_20_UserPwd + "&mobile=" + mobile + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")));
                            }
                        }
                        else
                        {
                            sb4.Append("sn=" + this.MessageAgentModel.userId + "&pwd=" + EncryptAndDecrypt.GetMd5(this.MessageAgentModel.userId + this.MessageAgentModel.userPwd) + "&mobile=" + mobile + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")) + "&ext=&rrid=&stime=");
                        }
                        byte[] mybytes4 = null;
                        if (MessageAgentModel.messageSend.Equals("快易通"))
                            mybytes4 = Encoding.GetEncoding("gb2312").GetBytes(sb4.ToString());
                        else mybytes4 = Encoding.GetEncoding("GBK").GetBytes(sb4.ToString());
                        string url = "";

                        //吉信通接口
                        if (this.MessageAgentModel.messageSend.Equals("吉信通"))
                        {
                            url = "http://service.winic.org:8009/sys_port/gateway/?id=" + System.Web.HttpUtility.UrlEncode(this.MessageAgentModel.userId, Encoding.GetEncoding("gb2312")) + "&pwd=" + System.Web.HttpUtility.UrlEncode(g_20_UserPwd, System.Text.Encoding.GetEncoding("gb2312")) + "&to=" + System.Web.HttpUtility.UrlEncode(mobile, System.Text.Encoding.GetEncoding("gb2312")) + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")) + "&time=";
                        }
                        else if (this.MessageAgentModel.messageSend.Equals("三三得玖"))
                        {
                            // For this gateway the URL is linkRef followed by the same fields as
                            // the body, as in the low-balance handler. The later handlers use a
                            // fixed host instead of linkRef.
                            url = this.MessageAgentModel.linkRef + "username=" + this.MessageAgentModel.linkID + ":" + this.MessageAgentModel.userId + "&password=" + this.MessageAgentModel.userPwd + "&from=001&to=" + mobile + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")) + "&presendTime=";
                        }
                        else if (this.MessageAgentModel.messageSend.Equals("快易通"))
                        {
                            // In this handler the sn gateway posts to a fixed host instead of
                            // linkRef. The query part ends at '?' with no fields, because every
                            // field is in the body.
                            url = "http://sdk2.zucp.net:8060/z_mdsmssend.aspx?";
                        }
                        else
                        {
                            url = "";
                        }

                        //定义从URL读取网页源代码的方法
                        try
                        {
                            // The request setup repeats the low-balance handler: an empty url
                            // throws inside the try, and ContentLength is set before the stream is
                            // opened.
                            System.Net.HttpWebRequest myReq = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
                            myReq.Timeout = 5000;
                            myReq.Method = "POST";
                            myReq.ContentType = "application/x-www-form-urlencoded";
                            myReq.ContentLength = mybytes4.Length;
                            System.IO.Stream stream = myReq.GetRequestStream();
                            stream.Write(mybytes4, 0, mybytes4.Length);
                            stream.Close();
                            myReq.GetResponse().Close();
                            // When IsSaleSingle is set, the Eshop5 update runs first. If it
                            // throws, UpdateStatus1 and the log are skipped for that row even
                            // though the SMS has been sent.
                            if (IsSaleSingle)
                            {
                                DataBll.Eshop5UpdateStatus2(dtobjpo.Rows[i]["card_id"].ToString(), dtobjpo.Rows[i]["flow_no"].ToString());
                            }
                            // UpdateStatus1 stores messcontent, the text without userEnd, while
                            // the log below stores the text with userEnd appended.
                            DataBll.UpdateStatus1(dtobjpo.Rows[i]["card_id"].ToString(), dtobjpo.Rows[i]["flow_id"].ToString(), messcontent);
                            DataBll.InsertLog((messcontent + this.MessageAgentModel.userEnd).ToString(), mobile, "会员消费满自动发送", dtobjpo.Rows[i]["vip_name"].ToString());
                        }
                        catch
                        {
                            // This bare catch discards the exception, so the only trace of a
                            // failed row is IsStart being set.
                            this.IsStart = true;
                        }
                    }
                    #endregion
                }
            }
            #endregion
        }
        #endregion

        #region 会员累计积分满自动发送
        /// <summary>
        /// 会员累计积分满自动发送
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_CumulativeIntegralSend(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (this.MessageAgentModel == null) { return; }
            DataTable dtobjpo = new DataTable();
            dtobjpo = new DataTable();
            #region 会员累计积分满
            // acc_num uses the flag/threshold/template layout. The threshold feeds both the query
            // and the per-card lookup, and the template is field 2.
            string objpocartype = this.MessageAutoModel.acc_num;
            string[] cartype = objpocartype.Split('/');

            if (cartype[0].ToString().Equals("1"))
            {
                // GetObjpoAllList5 receives only the threshold, with no time window and no
                // allsalehh value.
                dtobjpo = DataBll.GetObjpoAllList5(Convert.ToInt32(cartype[1]));
                if (dtobjpo.Rows.Count > 0)
                {
                    #region
                    for (int i = 0; i <= dtobjpo.Rows.Count - 1; i++)
                    {
                        string mobile = dtobjpo.Rows[i]["mobile"].ToString();
                        string cardid = dtobjpo.Rows[i]["card_id"].ToString();
                        if (mobile.Trim() == "") continue;
                        // The lookup runs before the template is filled, but the skip test comes
                        // after it. A non-empty result still skips the card, and the filled text
                        // is simply discarded.
                        DataTable dtobjpo0 = DataBll.GetVipSendScore(cardid, Convert.ToInt32(cartype[1]));
                        string messcontent = DataBll.SetParamtes(cartype[2].ToString(), mobile, "", cardid, 0, "", "");
                        if (dtobjpo0.Rows.Count != 0) continue;
                        string g_20_UserPwd = this.MessageAgentModel.userPwd;
                        StringBuilder sb4 = new StringBuilder();
                        if (!this.MessageAgentModel.messageSend.Equals("快易通"))
                        {
                            if (this.MessageAgentModel.messageSend.Equals("三三得玖"))
                            {
                                sb4.Append("username=" + this.MessageAgentModel.linkID + ":" + this.MessageAgentModel.userId + "&password=" + this.MessageAgentModel.userPwd + "&from=001&to=" + mobile + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")) + "&presendTime=");
                            }
                            else
                            {
                                sb4.Append("id=" + this.MessageAgentModel.userId + "&pwd=" + g_20_UserPwd + "&mobile=" + mobile + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")));
                            }
                        }
                        else
                        {
                            sb4.Append("sn=" + this.MessageAgentModel.userId + "&pwd=" + EncryptAndDecrypt.GetMd5(this.MessageAgentModel.userId + this.MessageAgentModel.userPwd) + "&mobile=" + mobile + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")) + "&ext=&rrid=&stime=");
                        }
                        byte[] mybytes4 = null;
                        if (MessageAgentModel.messageSend.Equals("快易通"))
                            mybytes4 = Encoding.GetEncoding("gb2312").GetBytes(sb4.ToString());
                        else mybytes4 = Encoding.GetEncoding("GBK").GetBytes(sb4.ToString());
                        string url = "";

                        //吉信通接口
                        if (this.MessageAgentModel.messageSend.Equals("吉信通"))
                        {
                            url = "http://service.winic.org:8009/sys_port/gateway/?id=" + System.Web.HttpUtility.UrlEncode(this.MessageAgentModel.userId, Encoding.GetEncoding("gb2312")) + "&pwd=" + System.Web.HttpUtility.UrlEncode(g_20_UserPwd, System.Text.Encoding.GetEncoding("gb2312")) + "&to=" + System.Web.HttpUtility.UrlEncode(mobile, System.Text.Encoding.GetEncoding("gb2312")) + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")) + "&time=";
                        }
                        else if (this.MessageAgentModel.messageSend.Equals("三三得玖"))
                        {
                            // Here the username gateway gets a fixed host with every field also in
                            // the query string, rather than the linkRef prefix used by the
                            // low-balance handler.
                            url = "http://GATEWAY.IEMS.NET.CN/GsmsHttp?username=" + this.MessageAgentModel.linkID + ":" + this.MessageAgentModel.userId + "&password=" + this.MessageAgentModel.userPwd + "&from=001&to=" + mobile + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")) + "&presendTime=";
                        }
                        else if (this.MessageAgentModel.messageSend.Equals("快易通"))
                        {
                            // The sn gateway posts to the same fixed host as in the consumption
                            // handler, with its fields only in the body.
                            url = "http://sdk2.zucp.net:8060/z_mdsmssend.aspx?";
                        }
                        else
                        {
                            url = "";
                        }

                        //定义从URL读取网页源代码的方法
                        try
                        {
                            System.Net.HttpWebRequest myReq = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
                            myReq.Timeout = 5000;
                            myReq.Method = "POST";
                            myReq.ContentType = "application/x-www-form-urlencoded";
                            myReq.ContentLength = mybytes4.Length;
                            System.IO.Stream stream = myReq.GetRequestStream();
                            stream.Write(mybytes4, 0, mybytes4.Length);
                            stream.Close();
                            myReq.GetResponse().Close();
                            // On success the card is recorded with "J" and the threshold, through
                            // the same InsertNewVipScore that the low-balance handler calls with
                            // "D". The two handlers differ only in that letter and in where the
                            // threshold comes from.
                            DataBll.InsertNewVipScore(cardid, "J", Convert.ToInt32(cartype[1]));
                            DataBll.InsertLog((messcontent + this.MessageAgentModel.userEnd).ToString(), mobile, "会员积分满自动发送", dtobjpo.Rows[i]["vip_name"].ToString());
                        }
                        catch (Exception e1)
                        {
                            // A failure leaves no "J" record for the card. Whether the card is
                            // offered again depends on GetObjpoAllList5 and GetVipSendScore.
                            this.IsStart = true;
                        }
                    }
                    #endregion
                }
            }
            #endregion
        }
        #endregion

        #region 会员生日前自动发送
        /// <summary>
        /// 会员生日前自动发送
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_BirthdaySend(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (this.MessageAgentModel == null) { return; }
            DataTable dtobjpo = new DataTable();
            dtobjpo = new DataTable();
            #region 会员生日
            // vip is the flag, an integer and the template. Field 1 goes to GetObjpoAllList2 as an
            // int, and field 2 is filled for each card.
            string objpocartype = this.MessageAutoModel.vip;
            string[] cartype = objpocartype.Split('/');
            if (cartype[0].ToString().Equals("1"))
            {
                #region 会员生日
                string time_start = this.MessageAutoModel.time_Start;
                string time_end = this.MessageAutoModel.time_end;
                // Convert.ToDateTime parses with the current culture. A string holding only a time
                // of day gets today's date, so "08:00" and "21:00" form a daily window. An empty
                // or unparseable value throws before any send.
                DateTime t1 = Convert.ToDateTime(time_start);
                DateTime t2 = Convert.ToDateTime(time_end);
                DateTime t3 = System.DateTime.Now;
                // Both bounds are exclusive, meaning t1 < now < t2. With a start of "08:00", a
                // call at exactly 08:00:00 sends nothing, and if t2 is not later than t1 no moment
                // qualifies.
                if (DateTime.Compare(t1, t3) < 0 && DateTime.Compare(t2, t3) > 0)
                {
                    // The query runs only inside the window, so no database work happens on ticks
                    // outside it.
                    dtobjpo = DataBll.GetObjpoAllList2(Convert.ToInt32(cartype[1]));
                    if (dtobjpo.Rows.Count > 0)
                    {
                        #region 会员生日发送短信
                        for (int i = 0; i <= dtobjpo.Rows.Count - 1; i++)
                        {
                            string mobile = dtobjpo.Rows[i]["mobile"].ToString();
                            string cardid = dtobjpo.Rows[i]["card_id"].ToString();
                            if (mobile.Trim() == "") continue;
                            string messcontent = DataBll.SetParamtes(cartype[2].ToString(), mobile, "", cardid, 0, "", "");
                            // The card is skipped when GetVipBirthdaySendYear returns false for
                            // this card and the current year. The template is filled before this
                            // test either way.
                            if (!DataBll.GetVipBirthdaySendYear(cardid, Convert.ToString(System.DateTime.Now.Year).Trim())) continue;
                            string g_20_UserPwd = this.MessageAgentModel.userPwd;
                            StringBuilder sb4 = new StringBuilder();
                            if (!this.MessageAgentModel.messageSend.Equals("快易通"))
                            {
                                if (this.MessageAgentModel.messageSend.Equals("三三得玖"))
                                {
                                    sb4.Append("username=" + this.MessageAgentModel.linkID + ":" + this.MessageAgentModel.userId + "&password=" + this.MessageAgentModel.userPwd + "&from=001&to=" + mobile + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")) + "&presendTime=");
                                }
                                else
                                {
                                    sb4.Append("id=" + this.MessageAgentModel.userId + "&pwd=" + g_20_UserPwd + "&mobile=" + mobile + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")));
                                }
                            }
                            else
                            {
                                sb4.Append("sn=" + this.MessageAgentModel.userId + "&pwd=" + EncryptAndDecrypt.GetMd5(this.MessageAgentModel.userId + this.MessageAgentModel.userPwd) + "&mobile=" + mobile + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")) + "&ext=&rrid=&stime=");
                            }
                            byte[] mybytes4 = null;
                            if (MessageAgentModel.messageSend.Equals("快易通"))
                                mybytes4 = Encoding.GetEncoding("gb2312").GetBytes(sb4.ToString());
                            else mybytes4 = Encoding.GetEncoding("GBK").GetBytes(sb4.ToString());
                            string url = "";

                            //吉信通接口
                            if (this.MessageAgentModel.messageSend.Equals("吉信通"))
                            {
                                url = "http://service.winic.org:8009/sys_port/gateway/?id=" + System.Web.HttpUtility.UrlEncode(this.MessageAgentModel.userId, Encoding.GetEncoding("gb2312")) + "&pwd=" + System.Web.HttpUtility.UrlEncode(g_20_UserPwd, System.Text.Encoding.GetEncoding("gb2312")) + "&to=" + System.Web.HttpUtility.UrlEncode(mobile, System.Text.Encoding.GetEncoding("gb2312")) + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")) + "&time=";
                            }
                            else if (this.MessageAgentModel.messageSend.Equals("三三得玖"))
                            {
                                url = "http://GATEWAY.IEMS.NET.CN/GsmsHttp?username=" + this.MessageAgentModel.linkID + ":" + this.MessageAgentModel.userId + "&password=" + this.MessageAgentModel.userPwd + "&from=001&to=" + mobile + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")) + "&presendTime=";
                            }
                            else if (this.MessageAgentModel.messageSend.Equals("快易通"))
                            {
                                url = "http://sdk2.zucp.net:8060/z_mdsmssend.aspx?";
                            }
                            else
                            {
                                url = "";
                            }

                            //定义从URL读取网页源代码的方法
                            try
                            {

                                System.Net.HttpWebRequest myReq = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
                                myReq.Timeout = 5000;
                                myReq.Method = "POST";
                                myReq.ContentType = "application/x-www-form-urlencoded";
                                myReq.ContentLength = mybytes4.Length;
                                System.IO.Stream stream = myReq.GetRequestStream();
                                stream.Write(mybytes4, 0, mybytes4.Length);
                                stream.Close();
                                myReq.GetResponse().Close();
                                // After a send, InsertNewVipBirthday stores the card with the
                                // current year string, the same value given to
                                // GetVipBirthdaySendYear, plus the literal "7".
                                DataBll.InsertNewVipBirthday(cardid, DateTime.Now.Year.ToString(), "7");
                                DataBll.InsertLog((messcontent + this.MessageAgentModel.userEnd).ToString(), mobile, "会员生日前自动发送", dtobjpo.Rows[i]["vip_name"].ToString());
                            }
                            catch (Exception e1)
                            {
                                // On failure no birthday record is written for the card. IsStart
                                // is set and the loop continues.
                                this.IsStart = true;
                            }
                        }
                        #endregion
                    }
                }
                #endregion
            }
            #endregion
        }
        #endregion

        #region 储值卡消费后自动发送
        /// <summary>
        /// 储值卡消费后自动发送
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_CardConsumptionSend(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (this.MessageAgentModel == null) { return; }
            DataTable dtobjpo = new DataTable();
            dtobjpo = new DataTable();
            #region 储值卡
            // savecard_pay uses only two fields: the flag, and the template in field 1. There is
            // no threshold, so every row the query returns is messaged.
            string objpocartype = this.MessageAutoModel.savecard_pay;
            string[] cartype = objpocartype.Split('/');
            if (cartype[0].ToString().Equals("1"))
            {
                // The query receives the saveStartSendTiem to saveEndSendTiem window, together
                // with allsalehh.
                dtobjpo = DataBll.GetCardPay(this.MessageAutoModel.saveStartSendTiem.ToString(), this.MessageAutoModel.saveEndSendTiem.ToString(), this.MessageAutoModel.allsalehh);   //取要发送的记录
                // An empty result ends the handler with no send and no IsStart change.
                if (dtobjpo.Rows.Count > 0)
                {
                    for (int i = 0; i < dtobjpo.Rows.Count; i++)
                    {
                        string mobile = dtobjpo.Rows[i]["mobile"].ToString();
                        string flowid = dtobjpo.Rows[i]["flow_no"].ToString();
                        if (mobile.Trim() == "") continue;
                        string cardid = dtobjpo.Rows[i]["card_id"].ToString();
                        // The template is field 1 here, where the threshold handlers use field 2.
                        // flow_no is passed as the flow argument.
                        string messcontent = DataBll.SetParamtes(cartype[1].ToString(), mobile, flowid, cardid, 0, "", "");
                        string g_20_UserPwd = this.MessageAgentModel.userPwd;
                        StringBuilder sb4 = new StringBuilder();
                        if (!this.MessageAgentModel.messageSend.Equals("快易通"))
                        {
                            if (this.MessageAgentModel.messageSend.Equals("三三得玖"))
                            {
                                sb4.Append("username=" + this.MessageAgentModel.linkID + ":" + this.MessageAgentModel.userId + "&password=" + this.MessageAgentModel.userPwd + "&from=001&to=" + mobile + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")) + "&presendTime=");
                            }
                            else
                            {
                                sb4.Append("id=" + this.MessageAgentModel.userId + "&pwd=" + g_20_UserPwd + "&mobile=" + mobile + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")));
                            }
                        }
                        else
                        {
                            sb4.Append("sn=" + this.MessageAgentModel.userId + "&pwd=" + EncryptAndDecrypt.GetMd5(this.MessageAgentModel.userId + this.MessageAgentModel.userPwd) + "&mobile=" + mobile + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")) + "&ext=&rrid=&stime=");
                        }
                        byte[] mybytes4 = null;
                        if (MessageAgentModel.messageSend.Equals("快易通"))
                            mybytes4 = Encoding.GetEncoding("gb2312").GetBytes(sb4.ToString());
                        else mybytes4 = Encoding.GetEncoding("GBK").GetBytes(sb4.ToString());
                        string url = "";

                        //吉信通接口
                        if (this.MessageAgentModel.messageSend.Equals("吉信通"))
                        {
                            url = "http://service.winic.org:8009/sys_port/gateway/?id=" + System.Web.HttpUtility.UrlEncode(this.MessageAgentModel.userId, Encoding.GetEncoding("gb2312")) + "&pwd=" + System.Web.HttpUtility.UrlEncode(g_20_UserPwd, System.Text.Encoding.GetEncoding("gb2312")) + "&to=" + System.Web.HttpUtility.UrlEncode(mobile, System.Text.Encoding.GetEncoding("gb2312")) + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")) + "&time=";
                        }
                        else if (this.MessageAgentModel.messageSend.Equals("三三得玖"))
                        {
                            url = "http://GATEWAY.IEMS.NET.CN/GsmsHttp?username=" + this.MessageAgentModel.linkID + ":" + this.MessageAgentModel.userId + "&password=" + this.MessageAgentModel.userPwd + "&from=001&to=" + mobile + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")) + "&presendTime=";
                        }
                        else if (this.MessageAgentModel.messageSend.Equals("快易通"))
                        {
                            // The sn gateway uses the fixed host, so linkRef plays no part in this
                            // handler.
                            url = "http://sdk2.zucp.net:8060/z_mdsmssend.aspx?";
                        }
                        else
                        {
                            url = "";
                        }

                        //定义从URL读取网页源代码的方法
                        try
                        {
                            System.Net.HttpWebRequest myReq = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
                            myReq.Timeout = 5000;
                            myReq.Method = "POST";
                            myReq.ContentType = "application/x-www-form-urlencoded";
                            myReq.ContentLength = mybytes4.Length;
                            System.IO.Stream stream = myReq.GetRequestStream();
                            stream.Write(mybytes4, 0, mybytes4.Length);
                            stream.Close();
                            myReq.GetResponse().Close();
                            // The card is recorded with the literal "5". The recharge handler
                            // makes the same call with "4".
                            DataBll.InsertCardIdScore(cardid, "5");
                            // UpdateStatus2 marks the flow by card_id and flow_id. flow_no, the
                            // value used in the template, is not passed here.
                            DataBll.UpdateStatus2(dtobjpo.Rows[i]["card_id"].ToString(), dtobjpo.Rows[i]["flow_id"].ToString());
                            // The log is written last, so a failure in either update means the
                            // sent message is never logged.
                            DataBll.InsertLog((messcontent + this.MessageAgentModel.userEnd).ToString(), mobile, "储值卡付款自动发送", dtobjpo.Rows[i]["vip_name"].ToString());

                        }
                        catch (Exception e1)
                        {
                            this.IsStart = true;
                        }
                    }
                }
            }
            #endregion
        }
        #endregion

        #region 储值卡充值后自动发送
        /// <summary>
        /// 储值卡充值后自动发送
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_RechargeSend(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (this.MessageAgentModel == null) { return; }
            DataTable dtobjpo = new DataTable();
            dtobjpo = new DataTable();
            #region  储值卡
            // card_save has the same two-field layout as savecard_pay: the flag, and the template
            // in field 1.
            string objpocartype = this.MessageAutoModel.card_save;
            string[] cartype = objpocartype.Split('/');
            if (cartype[0].ToString().Equals("1"))
            {
                // This query gets the same window and allsalehh inputs as the card-payment query,
                // but through GetCardSave.
                dtobjpo = DataBll.GetCardSave(this.MessageAutoModel.saveStartSendTiem.ToString(), this.MessageAutoModel.saveEndSendTiem.ToString(), this.MessageAutoModel.allsalehh);   //取要发送的记录
                if (dtobjpo.Rows.Count > 0)
                {
                    for (int i = 0; i < dtobjpo.Rows.Count; i++)
                    {
                        string mobile = dtobjpo.Rows[i]["mobile"].ToString();
                        if (mobile.Trim() == "") continue;
                        string cardid = dtobjpo.Rows[i]["card_id"].ToString();
                        string flowid = dtobjpo.Rows[i]["flow_no"].ToString();
                        // flow_no feeds the template, while the status update below keys on the
                        // flow_id column.
                        string messcontent = DataBll.SetParamtes(cartype[1].ToString(), mobile, flowid, cardid, 0, "", "");
                        string g_20_UserPwd = this.MessageAgentModel.userPwd;
                        StringBuilder sb4 = new StringBuilder();
                        if (!this.MessageAgentModel.messageSend.Equals("快易通"))
                        {
                            if (this.MessageAgentModel.messageSend.Equals("三三得玖"))
                            {
                                sb4.Append("username=" + this.MessageAgentModel.linkID + ":" + this.MessageAgentModel.userId + "&password=" + this.MessageAgentModel.userPwd + "&from=001&to=" + mobile + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")) + "&presendTime=");
                            }
                            else
                            {
                                sb4.Append("id=" + this.MessageAgentModel.userId + "&pwd=" + g_20_UserPwd + "&mobile=" + mobile + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")));
                            }
                        }
                        else
                        {
                            sb4.Append("sn=" + this.MessageAgentModel.userId + "&pwd=" + EncryptAndDecrypt.GetMd5(this.MessageAgentModel.userId + this.MessageAgentModel.userPwd) + "&mobile=" + mobile + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")) + "&ext=&rrid=&stime=");
                        }
                        byte[] mybytes4 = null;
                        if (MessageAgentModel.messageSend.Equals("快易通"))
                            mybytes4 = Encoding.GetEncoding("gb2312").GetBytes(sb4.ToString());
                        else mybytes4 = Encoding.GetEncoding("GBK").GetBytes(sb4.ToString());
                        string url = "";

                        //吉信通接口
                        if (this.MessageAgentModel.messageSend.Equals("吉信通"))
                        {
                            url = "http://service.winic.org:8009/sys_port/gateway/?id=" + System.Web.HttpUtility.UrlEncode(this.MessageAgentModel.userId, Encoding.GetEncoding("gb2312")) + "&pwd=" + System.Web.HttpUtility.UrlEncode(g_20_UserPwd, System.Text.Encoding.GetEncoding("gb2312")) + "&to=" + System.Web.HttpUtility.UrlEncode(mobile, System.Text.Encoding.GetEncoding("gb2312")) + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")) + "&time=";
                        }
                        else if (this.MessageAgentModel.messageSend.Equals("三三得玖"))
                        {
                            url = "http://GATEWAY.IEMS.NET.CN/GsmsHttp?username=" + this.MessageAgentModel.linkID + ":" + this.MessageAgentModel.userId + "&password=" + this.MessageAgentModel.userPwd + "&from=001&to=" + mobile + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")) + "&presendTime=";
                        }
                        else if (this.MessageAgentModel.messageSend.Equals("快易通"))
                        {
                            url = "http://sdk2.zucp.net:8060/z_mdsmssend.aspx?";
                        }
                        else
                        {
                            url = "";
                        }

                        //定义从URL读取网页源代码的方法
                        try
                        {
                            System.Net.HttpWebRequest myReq = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
                            myReq.Timeout = 5000;
                            myReq.Method = "POST";
                            myReq.ContentType = "application/x-www-form-urlencoded";
                            myReq.ContentLength = mybytes4.Length;
                            System.IO.Stream stream = myReq.GetRequestStream();
                            stream.Write(mybytes4, 0, mybytes4.Length);
                            stream.Close();
                            myReq.GetResponse().Close();
                            // The recharge record uses "4". It is otherwise identical to the
                            // card-payment handler's "5" call.
                            DataBll.InsertCardIdScore(cardid, "4");
                            // UpdateStatus2 is shared with the card-payment handler, so both kinds
                            // of flow are marked by the same call.
                            DataBll.UpdateStatus2(dtobjpo.Rows[i]["card_id"].ToString(), dtobjpo.Rows[i]["flow_id"].ToString());
                            DataBll.InsertLog((messcontent + this.MessageAgentModel.userEnd).ToString(), mobile, "储值卡充值自动发送", dtobjpo.Rows[i]["vip_name"].ToString());
                        }
                        catch (Exception e1)
                        {
                            this.IsStart = true;
                        }
                    }
                }
            }
            #endregion
        }
        #endregion

        #region 新办会员自动发送
        /// <summary>
        /// 新办会员自动发送
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_NewEstablish(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (this.MessageAgentModel == null) { return; }
            DataTable dtobjpo = new DataTable();
            dtobjpo = new DataTable();
            #region 新办会员
            // vip_new holds the flag and, in field 1, the template. There is no threshold.
            string objpocartype = this.MessageAutoModel.vip_new;
            string[] cartype = objpocartype.Split('/');
            if (cartype[0].ToString().Equals("1"))
            {
                // GetVipNewCard takes no parameters, so which cards count as new is decided
                // entirely inside the query.
                dtobjpo = DataBll.GetVipNewCard();   //取要发送的记录
                if (dtobjpo.Rows.Count > 0)
                {
                    for (int i = 0; i < dtobjpo.Rows.Count; i++)
                    {
                        string mobile = dtobjpo.Rows[i]["mobile"].ToString();
                        if (mobile.Trim() == "") continue;
                        string cardid = dtobjpo.Rows[i]["card_id"].ToString();
                        // No flow number goes to the template, yet UpdateStatus1 below still reads
                        // flow_id from the row. The query must therefore return that column.
                        string messcontent = DataBll.SetParamtes(cartype[1].ToString(), mobile, "", cardid, 0, "", "");
                        string g_20_UserPwd = this.MessageAgentModel.userPwd;
                        StringBuilder sb4 = new StringBuilder();
                        if (!this.MessageAgentModel.messageSend.Equals("快易通"))
                        {
                            if (this.MessageAgentModel.messageSend.Equals("三三得玖"))
                            {
                                sb4.Append("username=" + this.MessageAgentModel.linkID + ":" + this.MessageAgentModel.userId + "&password=" + this.MessageAgentModel.userPwd + "&from=001&to=" + mobile + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")) + "&presendTime=");
                            }
                            else
                            {
                                sb4.Append("id=" + this.MessageAgentModel.userId + "&pwd=" + g_20_UserPwd + "&mobile=" + mobile + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")));
                            }
                        }
                        else
                        {
                            sb4.Append("sn=" + this.MessageAgentModel.userId + "&pwd=" + EncryptAndDecrypt.GetMd5(this.MessageAgentModel.userId + this.MessageAgentModel.userPwd) + "&mobile=" + mobile + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")) + "&ext=&rrid=&stime=");
                        }
                        byte[] mybytes4 = null;
                        if (MessageAgentModel.messageSend.Equals("快易通"))
                            mybytes4 = Encoding.GetEncoding("gb2312").GetBytes(sb4.ToString());
                        else mybytes4 = Encoding.GetEncoding("GBK").GetBytes(sb4.ToString());
                        string url = "";

                        //吉信通接口
                        if (this.MessageAgentModel.messageSend.Equals("吉信通"))
                        {
                            url = "http://service.winic.org:8009/sys_port/gateway/?id=" + System.Web.HttpUtility.UrlEncode(this.MessageAgentModel.userId, Encoding.GetEncoding("gb2312")) + "&pwd=" + System.Web.HttpUtility.UrlEncode(g_20_UserPwd, System.Text.Encoding.GetEncoding("gb2312")) + "&to=" + System.Web.HttpUtility.UrlEncode(mobile, System.Text.Encoding.GetEncoding("gb2312")) + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")) + "&time=";
                        }
                        else if (this.MessageAgentModel.messageSend.Equals("三三得玖"))
                        {
                            url = "http://GATEWAY.IEMS.NET.CN/GsmsHttp?username=" + this.MessageAgentModel.linkID + ":" + this.MessageAgentModel.userId + "&password=" + this.MessageAgentModel.userPwd + "&from=001&to=" + mobile + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")) + "&presendTime=";
                        }
                        else if (this.MessageAgentModel.messageSend.Equals("快易通"))
                        {
                            url = "http://sdk2.zucp.net:8060/z_mdsmssend.aspx?";
                        }
                        else
                        {
                            url = "";
                        }

                        //定义从URL读取网页源代码的方法
                        try
                        {

                            System.Net.HttpWebRequest myReq = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
                            myReq.Timeout = 5000;
                            myReq.Method = "POST";
                            myReq.ContentType = "application/x-www-form-urlencoded";
                            myReq.ContentLength = mybytes4.Length;
                            System.IO.Stream stream = myReq.GetRequestStream();
                            stream.Write(mybytes4, 0, mybytes4.Length);
                            stream.Close();
                            myReq.GetResponse().Close();
                            // UpdateStatus1 stores the card, the flow and the text without
                            // userEnd, as in the consumption handler.
                            DataBll.UpdateStatus1(dtobjpo.Rows[i]["card_id"].ToString(), dtobjpo.Rows[i]["flow_id"].ToString(), messcontent);
                            DataBll.InsertLog((messcontent + this.MessageAgentModel.userEnd).ToString(), mobile, "新办会员自动发送", dtobjpo.Rows[i]["vip_name"].ToString());
                        }
                        catch (Exception e1)
                        {
                            this.IsStart = true;
                        }
                    }
                }
            }
            #endregion
        }
        #endregion

        #region 会员积分兑换自动发送
        /// <summary>
        /// 会员积分兑换自动发送
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void vip_GiftExchangeSend(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (this.MessageAgentModel == null) { return; }
            DataTable dtobjpo = new DataTable();
            dtobjpo = new DataTable();
            #region 积分兑换
            // vip_giv3 holds the flag and, in field 1, the template.
            string objpocartype = this.MessageAutoModel.vip_giv3;
            string[] cartype = objpocartype.Split('/');
            if (cartype[0].ToString().Equals("1"))
            {
                // Only allsalehh is passed, with no time window.
                dtobjpo = DataBll.GetVipGift(this.MessageAutoModel.allsalehh);   //取要发送的记录
                if (dtobjpo.Rows.Count > 0)
                {
                    for (int i = 0; i < dtobjpo.Rows.Count; i++)
                    {
                        string mobile = dtobjpo.Rows[i]["mobile"].ToString();
                        if (mobile.Trim() == "") continue;
                        string cardid = dtobjpo.Rows[i]["card_id"].ToString();
                        decimal giv_acc_num = 0;
                        // The amount is parsed leniently. TryParse leaves 0 for a blank, a DBNull
                        // (which prints as an empty string) or a malformed value, so the message
                        // still goes out with 0. For example "120.5" passes 120.5.
                        decimal.TryParse(dtobjpo.Rows[i]["giv_acc_num"].ToString(), out giv_acc_num);
                        // This is the only handler that passes a non-zero amount argument to
                        // SetParamtes; the others pass 0.
                        string messcontent = DataBll.SetParamtes(cartype[1].ToString(), mobile, "", cardid, giv_acc_num, "", "");
                        string g_20_UserPwd = this.MessageAgentModel.userPwd;
                        StringBuilder sb4 = new StringBuilder();
                        if (!this.MessageAgentModel.messageSend.Equals("快易通"))
                        {
                            if (this.MessageAgentModel.messageSend.Equals("三三得玖"))
                            {
                                sb4.Append("username=" + this.MessageAgentModel.linkID + ":" + this.MessageAgentModel.userId + "&password=" + this.MessageAgentModel.userPwd + "&from=001&to=" + mobile + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")) + "&presendTime=");
                            }
                            else
                            {
                                sb4.Append("id=" + this.MessageAgentModel.userId + "&pwd=" + g_20_UserPwd + "&mobile=" + mobile + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")));
                            }
                        }
                        else
                        {
                            sb4.Append("sn=" + this.MessageAgentModel.userId + "&pwd=" + EncryptAndDecrypt.GetMd5(this.MessageAgentModel.userId + this.MessageAgentModel.userPwd) + "&mobile=" + mobile + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")) + "&ext=&rrid=&stime=");
                        }
                        byte[] mybytes4 = null;
                        if (MessageAgentModel.messageSend.Equals("快易通"))
                            mybytes4 = Encoding.GetEncoding("gb2312").GetBytes(sb4.ToString());
                        else mybytes4 = Encoding.GetEncoding("GBK").GetBytes(sb4.ToString());
                        string url = "";

                        //吉信通接口
                        if (this.MessageAgentModel.messageSend.Equals("吉信通"))
                        {
                            url = "http://service.winic.org:8009/sys_port/gateway/?id=" + System.Web.HttpUtility.UrlEncode(this.MessageAgentModel.userId, Encoding.GetEncoding("gb2312")) + "&pwd=" + System.Web.HttpUtility.UrlEncode(g_20_UserPwd, System.Text.Encoding.GetEncoding("gb2312")) + "&to=" + System.Web.HttpUtility.UrlEncode(mobile, System.Text.Encoding.GetEncoding("gb2312")) + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")) + "&time=";
                        }
                        else if (this.MessageAgentModel.messageSend.Equals("三三得玖"))
                        {
                            url = "http://GATEWAY.IEMS.NET.CN/GsmsHttp?username=" + this.MessageAgentModel.linkID + ":" + this.MessageAgentModel.userId + "&password=" + this.MessageAgentModel.userPwd + "&from=001&to=" + mobile + "&content=" + System.Web.HttpUtility.UrlEncode(messcontent + this.MessageAgentModel.userEnd, System.Text.Encoding.GetEncoding("gb2312")) + "&presendTime=";
                        }
                        else if (this.MessageAgentModel.messageSend.Equals("快易通"))
                        {
                            url = "http://sdk2.zucp.net:8060/z_mdsmssend.aspx?";
                        }
                        else
                        {
                            url = "";
                        }

                        //定义从URL读取网页源代码的方法
                        try
                        {
                            System.Net.HttpWebRequest myReq = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
                            myReq.Timeout = 5000;
                            myReq.Method = "POST";
                            myReq.ContentType = "application/x-www-form-urlencoded";
                            myReq.ContentLength = mybytes4.Length;
                            System.IO.Stream stream = myReq.GetRequestStream();
                            stream.Write(mybytes4, 0, mybytes4.Length);
                            stream.Close();
                            myReq.GetResponse().Close();
                            // UpdateStatus1 marks the exchange row with its card, flow_id and the
                            // text without userEnd.
                            DataBll.UpdateStatus1(dtobjpo.Rows[i]["card_id"].ToString(), dtobjpo.Rows[i]["flow_id"].ToString(), messcontent);
                            DataBll.InsertLog((messcontent + this.MessageAgentModel.userEnd).ToString(), mobile, "积分兑换自动发送", dtobjpo.Rows[i]["vip_name"].ToString());
                        }
                        catch (Exception e1)
                        {
                            this.IsStart = true;
                        }
                    }
                }
            }
            #endregion
        }
        #endregion

        #region 特殊提示信息发送
        /// <summary>
        /// 特殊提示信息发送
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void SpecialInfo(object sender, System.Timers.ElapsedEventArgs e)
        {
            DataTable dt = new DataTable();
            // The null guard runs after the empty table is made. GetWaitForSendFlow then supplies
            // the queued rows with their mobile, mess and flow_id columns.
            if (this.MessageAgentModel == null) { return; }
            dt = DataBll.GetWaitForSendFlow();

            // Each queued row gets its own GET request, and one row's failure does not stop the
            // rest.
            foreach (DataRow dr in dt.Rows)
            {
                string url = "";
                string mobile_no = dr["mobile"].ToString();
                string mess = dr["mess"].ToString();
                // The unboxing cast needs flow_id to be a decimal column. Any other type or DBNull
                // throws here, outside the try, which ends the whole handler and leaves the
                // remaining rows unsent on this call.
                decimal flow_id = (decimal)dr["flow_id"];
                if (this.MessageAgentModel.messageSend.Equals("吉信通"))
                {
                    // The three gateway names get a URL here. Each is built from linkRef with a
                    // GET query, so the message text must fit the URL length the gateway accepts.
                    url = this.MessageAgentModel.linkRef + "id=" + System.Web.HttpUtility.UrlEncode(this.MessageAgentModel.userId, Encoding.GetEncoding("gb2312")) + "&pwd=" + System.Web.HttpUtility.UrlEncode(this.MessageAgentModel.userPwd, System.Text.Encoding.GetEncoding("gb2312")) + "&to=" + System.Web.HttpUtility.UrlEncode(mobile_no, System.Text.Encoding.GetEncoding("gb2312")) + "&content=" + System.Web.HttpUtility.UrlEncode(mess, System.Text.Encoding.GetEncoding("gb2312")) + "&time=";
                }
                else if (this.MessageAgentModel.messageSend.Equals("三三得玖"))
                {
                    // Only mess is URL-encoded here. The mobile and linkID go into the query raw.
                    url = this.MessageAgentModel.linkRef + "username=" + this.MessageAgentModel.linkID + ":" + this.MessageAgentModel.userId + "&password=" + this.MessageAgentModel.userPwd + "&from=001&to=" + mobile_no + "&content=" + System.Web.HttpUtility.UrlEncode(mess, System.Text.Encoding.GetEncoding("gb2312")) + "&presendTime=";
                }
                else if (this.MessageAgentModel.messageSend.Equals("快易通"))
                {
                    // The sn gateway gets the same MD5 password as in the posted bodies, but here
                    // inside a GET query after linkRef.
                    url = this.MessageAgentModel.linkRef + "sn=" + this.MessageAgentModel.userId + "&pwd=" + EncryptAndDecrypt.GetMd5(this.MessageAgentModel.userId + this.MessageAgentModel.userPwd) + "&mobile=" + mobile_no + "&content=" + System.Web.HttpUtility.UrlEncode(mess, System.Text.Encoding.GetEncoding("gb2312")) + "&ext=&rrid=&stime=";
                }
                else
                {
                    // Any other gateway name leaves url empty. Create then throws inside the try,
                    // and the row stays unflagged.
                    url = "";
                }
                try
                {
                    //定义从URL读取网页源代码的方法
                    System.Net.WebRequest myReq = System.Net.WebRequest.Create(url);
                    // Unlike the automatic notices, this reads the reply, with the default
                    // WebRequest timeout.
                    System.Net.WebResponse wResp = myReq.GetResponse();
                    // The reply is read in full with the StreamReader's default encoding, which is
                    // enough because only its leading characters are judged.
                    System.IO.Stream Stream = wResp.GetResponseStream();
                    System.IO.StreamReader sr = new System.IO.StreamReader(Stream);
                    string sbody = sr.ReadToEnd();
                    sr.Close();
                    wResp.Close();
                    // Only the first '/'-separated field is judged. A reply of "0/5" gives r[0] of
                    // "0", and a reply with no '/' is judged as a whole.
                    string[] r = sbody.Split('/');
                    int Return = 0;
                    bool isnumeric = false;
                    if (MessageAgentModel.messageSend.Equals("三三得玖"))
                    {
                        // For the username gateway, "OK:1234" starts with "OK:" and sets Return to
                        // 200. Anything else, including a bare "OK", counts as an error.
                        isnumeric = !(r[0].StartsWith("OK:"));
                        if (!isnumeric)
                            Return = 200;//三三得玖，成功信息上海分公司为OK:,O 为大写字母O 北京分公司为OK；分：为半角冒号。
                    }
                    else
                    {
                        // Other gateways must start the reply with an integer. "-4/x" parses to -4
                        // and goes on to the code check, while "ERR" fails to parse and the row is
                        // skipped.
                        isnumeric = !(int.TryParse(r[0], out Return));//转换不成功表示错误
                    }
                    // The continue skips UpdateSendFlag, so the row is left without the flag that
                    // marks it sent.
                    if (isnumeric) continue;

                    if (MessageAgentModel.messageSend.Equals("三三得玖"))
                    {
                        if (Return == 200)//三三得玖，成功信息上海分公司为OK:,O 为大写字母O 北京分公司为OK；分：为半角冒号。
                            DataBll.UpdateSendFlag(flow_id);

                    }
                    else if (MessageAgentModel.messageSend.Equals("快易通"))
                    {
                        // The sn gateway counts only 1 as success. Any other integer, such as -2,
                        // leaves the row unflagged.
                        if (Return == 1)
                            DataBll.UpdateSendFlag(flow_id);
                    }
                    else
                    {
                        // The remaining gateway name, the only one left after the two above, needs
                        // exactly 0. Every other parsed integer leaves the row unflagged.
                        if (Return == 0)//吉信通成功信息为0/元；其他错误信息为非法支付、余额不足、价格关键字包含不允许的关键字。
                            DataBll.UpdateSendFlag(flow_id);
                    }

                }
                catch
                {
                    // A timeout, an HTTP error status or an empty URL ends here. The row stays
                    // unflagged and IsStart is set.
                    this.IsStart = true;
                }
            }
        }
        #endregion

        #region 将昨日营业情况发送给老板
        /// <summary>
        /// 将昨日营业情况发送给老板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void SendMessageToDecisionMaker(object sender, System.Timers.ElapsedEventArgs e)
        {
            // daysum has three fields. Field 0 enables the SMS branch, field 1 is a time such as
            // "22:30", and field 2 is the recipient mobile.
            string daysum = this.MessageAutoModel.daysum;
            string[] tempStr = daysum.Split('/');
            // Convert.ToDateTime fills in today's date for a time-only value. An empty or
            // unparseable field throws before anything is sent, since no try surrounds it.
            DateTime dt = Convert.ToDateTime(tempStr[1].ToString().Trim());
            string hour = dt.ToString("HH");
            string minute = dt.ToString("mm");
            DateTime dtNow = System.DateTime.Now;
            // Only the hour and the minute are compared, so with "22:30" any call from 22:30:00 to
            // 22:30:59 qualifies. Each call inside that minute runs the report again, since
            // nothing here records a finished run.
            if ((Convert.ToInt32(hour) == Convert.ToInt32(dtNow.Hour)) && (Convert.ToInt32(minute) == Convert.ToInt32(dtNow.Minute)))
            {
                //记录Juggle调用日志
                ErrorLog.WriteOtherLog("JugleInfo", "执行时间：" + dtNow.ToString() + "\r\n");

                DataTable dt_first = new DataTable();
                // SDate and EDate are both today's date formatted yyyy-MM-dd. GetBranchSaleData
                // receives the end date first, then the start date, then the literals "0000" and
                // "0".
                string SDate = System.DateTime.Now.ToString("yyyy-MM-dd");
                string EDate = System.DateTime.Now.ToString("yyyy-MM-dd");
                DataTable dt_second = new DataTable();
                dt_second = DataBll.GetBranchSaleData(EDate, SDate, "0000", "0");
                string str = "";
                // A null or empty result produces a fixed sentence saying there was no business,
                // instead of figures.
                if (dt_second == null || dt_second.Rows.Count < 1)
                {
                    str = "今天没有营业。";
                }
                else
                {
                    for (int i = 0; i <= dt_second.Rows.Count - 1; i++)
                    {
                        // Each row appends sales, cost and margin from columns 0, 1 and 2 with no
                        // separator between rows. A single row of 1000, 700 and 300 gives one
                        // sentence carrying those three numbers.
                        str = str + "总销售金额为：" + dt_second.Rows[i][0].ToString() + "，总销售成本为：" + dt_second.Rows[i][1].ToString() + "，总销售毛利为：" + dt_second.Rows[i][2].ToString();
                    }
                }
                //微信发送
                if (SIGfunc.GetSysParm("send_type", "0") == "1")
                {
                    // When send_type is "1", the summary is queued for WeChat. The mobile in field
                    // 2 is mapped to a card id, and InsertJugleWX stores it with "K". The field 0
                    // flag is not consulted on this branch.
                    string cardid = SIGfunc.GetCardIDByMobile(tempStr[2]);
                    DataBll.InsertJugleWX(cardid, "K", str);
                }
                else //短信发送
                {
                    // Field 0 gates only the SMS branch, so a value other than "1" silences the
                    // SMS without affecting the WeChat path.
                    if (tempStr[0].ToString().Equals("1"))
                    {
                        string url = "";
                        // Only the gateway name with the fixed host can carry this report. The
                        // filter parameter appends DateTime.Now.ToString() without URL-encoding.
                        // Any other name leaves url empty, so Create throws and the catch logs the
                        // error.
                        if (MessageAgentModel.messageSend.Equals("吉信通"))
                        {
                            //吉信通接口
                            url = "http://service.winic.org:8009/sys_port/gateway/?id=" + System.Web.HttpUtility.UrlEncode(MessageAgentModel.userId, System.Text.Encoding.GetEncoding("gb2312"))
                                + "&pwd=" + System.Web.HttpUtility.UrlEncode(MessageAgentModel.userPwd, System.Text.Encoding.GetEncoding("gb2312")) + "&to="
                                + System.Web.HttpUtility.UrlEncode(tempStr[2].ToString(), System.Text.Encoding.GetEncoding("gb2312")) + "&content="
                                + System.Web.HttpUtility.UrlEncode(str, System.Text.Encoding.GetEncoding("gb2312"))
                                + "&time=&filter=" + System.DateTime.Now.ToString() + "";
                        }
                        else
                        {
                            url = "";
                        }
                        try
                        {
                            // This is a GET with the default WebRequest timeout, and the reply
                            // body is read to judge the result.
                            System.Net.WebRequest myReq = System.Net.WebRequest.Create(url);
                            //定义从URL读取网页源代码的方法
                            System.Net.WebResponse wResp = myReq.GetResponse();
                            System.IO.Stream Stream = wResp.GetResponseStream();
                            System.IO.StreamReader sr = new System.IO.StreamReader(Stream);
                            string sbody = sr.ReadToEnd();
                            string[] r = sbody.Split('/');
                            int Return = 0;
                            bool isnumeric = false;
                            // Any integer at the start of the reply counts as sent and is logged,
                            // not just 0. A non-numeric reply is neither logged nor retried here.
                            isnumeric = !(int.TryParse(r[0], out Return));//转换不成功表示错误
                            if (!isnumeric)
                            {
                                // The log records the summary text, the field 2 mobile, a fixed
                                // category and a fixed recipient name.
                                DataBll.InsertLog(str, tempStr[2].ToString(), "每日营业情况自动发送", "决策者");
                            }
                            Stream.Close();
                        }
                        catch (Exception es)
                        {
                            // The error log appends the exception's full ToString, stack trace
                            // included, to the summary text.
                            DataBll.InsertLog(str + "错误" + es.ToString(), tempStr[2].ToString(), "每日营业情况自动发送", "决策者");
                            // This handler sets IsStartju on failure, not the IsStart used by
                            // every other handler.
                            this.IsStartju = true;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
