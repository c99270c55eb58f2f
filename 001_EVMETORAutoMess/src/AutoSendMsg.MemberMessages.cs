/*
 * Handles each Elapsed of a System.Timers timer by running one pass of automatic member messaging.
 * It loads the rule settings and the SMS account settings, checks the account for SendType "0" and
 * "2", disables the timer, and then runs the rule sections of the first branch whose code test
 * matches GlobalVar.AppCode. Every rule reads a '/'-separated column of the settings row, acts
 * only when its first field is "1", and fills a template through SetParamtes for each member row
 * that a query returns. The FS branch builds supplier-specific POST bodies and URLs itself, the
 * eshop4 branch sends through sendMessage.SendMessageByJxt, the YYT6 branch mixes that call with
 * sendMesageService, and the eshop5 family hands most rules to sendMesageService along with a
 * shared is_send_error flag passed by ref. Each send is followed by records, status updates and a
 * log row written through bllDataOfSqlServer, and the timer is turned back on by catch blocks that
 * call Start or by the final Enabled assignment.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Threading;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Xml.Xsl;
using System.Net;
using System.Web;
using EVMETOR.AutoMess.BLL;
using EVMETOR.AutoMess.Comm;
using EVMETOR.AutoMess.Model;
using System.Timers;
using EVMETOR.AutoMess.Products;

namespace EVMETOR.AutoMess
{
    public partial class AutoSendMsg : Form
    {
        /// <summary>
        /// 会员自动发送短信
        /// </summary>
        private void SendMessageToCustomer(object sender, System.Timers.ElapsedEventArgs e)
        {
            // GetMessageInfoAuto supplies the rule settings, and every section below reads its own
            // column from Rows[0]. Each of those columns is a '/'-separated string whose first
            // field is the on switch. Because a DataTable is held in memory once it is filled, the
            // whole run works from the values loaded here, and a setting saved while the run is
            // going on is seen only on a later Elapsed. The empty DataTable created on this line
            // is replaced as soon as the call returns.
            DataTable dt_taitem = new DataTable();
            dt_taitem = bllDataOfSqlServer.GetMessageInfoAuto();

            // Rows[0] of GetMessageInfoAuto holds every rule setting used in this run. An empty
            // table throws here, before the timer is disabled. The value must have the form
            // "start/end": with no '/' the array has a single element, and reading index 1 throws.
            string[] sms_start_end = dt_taitem.Rows[0]["saleSMS_sendTitem"].ToString().Split('/'); //短信发送时间段

            // sms_start and sms_end are the two halves of the window text; for "08:00/21:30" they
            // are "08:00" and "21:30". Anything after a second '/' is ignored, since only indexes
            // 0 and 1 are read, so "08:00/21:30/x" gives the same window as "08:00/21:30".
            string sms_start = sms_start_end[0];
            string sms_end = sms_start_end[1];

            // If either half is empty, both halves come from the form's pickers, even when the
            // other half was set. Only the hour, minute and second of the result matter, because
            // each branch rebuilds the window on today's date.
            if (string.IsNullOrEmpty(sms_start_end[0]) || string.IsNullOrEmpty(sms_start_end[1]))
            {
                // The pattern "yyy" prints the year with at least three digits, so a four-digit
                // year comes out in full, and the text parses back with Convert.ToDateTime in
                // whichever branch runs. Only the clock part of the result is kept later, so the
                // date part printed here does not change which records are sent.
                sms_start = this.dtpbeginTitem.Value.ToString("yyy-MM-dd HH:mm");
                sms_end = this.dtpendTitem.Value.ToString("yyy-MM-dd HH:mm");
            }

            // This block runs before the credential checks, so it runs on every Elapsed, even when
            // a missing setting ends the method early. The constant is compared against the
            // lower-cased code, so it matches only if the constant itself is lower case.
            if (GlobalVar.AppCode.ToLower() == "eshop5" || GlobalVar.AppCode.ToLower() == Constant.ehop_EBEAUTY5_5_DB_Name)//5代更新-【会员营销管理页面添加配置】【短信营销模板，用以设置短信发送内容】
            {
                // A failure in ExecVipNormalMarkRun is logged with its message only, without the
                // stack trace, and the run then goes on to read the account settings and run the
                // product branch. The step runs only for the two codes tested above, and it runs
                // before any account check, so it does not depend on the SMS settings at all.
                try
                {
                    bllDataOfSqlServer.ExecVipNormalMarkRun();//执行会员普通营销业务处理
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("处理会员普通营销业务报错：" + ex.Message);
                    // The timer has not been disabled yet at this point, so Start leaves it
                    // running.
                    this._myTimer.Start();
                }
            }

            DataTable dt = new DataTable();
            // GetMessageInfo returns the SMS account settings, which are kept apart from the rule
            // settings in dt_taitem. Both tables are read only through Rows[0]. In the eshop5
            // family branch both tables are also handed to SendMessageToCustomerPart, so that call
            // works from the same loaded values as the sections before it.
            dt = bllDataOfSqlServer.GetMessageInfo();
            // Rows[0] of GetMessageInfo carries the supplier and account settings, and an empty
            // table throws here. link_net_year, built below, stays empty when link_net_messname is
            // empty and is otherwise wrapped in brackets, so "Shop" becomes "[Shop]". It is
            // appended to every logged message text.
            string mess_supplier = dt.Rows[0]["mess_supplier"].ToString();
            // The account and password are kept exactly as read. The checks below trim only for
            // the emptiness test, so any spaces around a value pass the check and then reach the
            // request bodies, the URLs and the GetMd5 input built from them unchanged.
            string link_net_user = dt.Rows[0]["link_net_user"].ToString();
            string link_net_pass = dt.Rows[0]["link_net_pass"].ToString();
            //短信内容结尾
            string link_net_year = string.IsNullOrEmpty(dt.Rows[0]["link_net_messname"].ToString()) ? dt.Rows[0]["link_net_messname"].ToString() : "[" + dt.Rows[0]["link_net_messname"].ToString() + "]";
            //通讯地址
            string link_net_ref = dt.Rows[0]["link_net_ref"].ToString();
            string link_net_id = dt.Rows[0]["link_net_id"].ToString();
            // SendType is compared as text. Only "0" and "2" run these checks; "1", an empty value
            // or any other code skips them and goes straight to disabling the timer. Under those
            // values a run can therefore reach the product branch with no supplier, account,
            // password or server configured.
            if (GlobalVar.SendType == "0" || GlobalVar.SendType == "2")
            {
                // These checks apply only to SendType "0" and "2"; SendType "1" skips them
                // entirely. Each check compares the trimmed value, so a value of only spaces also
                // ends the run. link_net_id is required only for the supplier named in the last
                // check.
                if (string.IsNullOrEmpty(mess_supplier.Trim()))
                {
                    // Each early return ends the run before the timer is disabled and before any
                    // section is tried, so the next Elapsed repeats the whole sequence, including
                    // the read of both settings tables. For the codes tested earlier,
                    // ExecVipNormalMarkRun has already run by this point, so that step happens on
                    // every Elapsed even while the SMS account is incomplete.
                    return;
                }
                //短信账户
                if (string.IsNullOrEmpty(link_net_user.Trim()))
                {
                    // The checks run in a fixed order: supplier, account, password, server, then
                    // the special number. Whichever is found empty first ends the run, and no log
                    // line records which one it was.
                    return;
                }
                //短信密码
                if (string.IsNullOrEmpty(link_net_pass.Trim()))
                {
                    return;
                }
                //通讯服务器
                if (string.IsNullOrEmpty(link_net_ref.Trim()))
                {
                    return;
                }
                //特服号
                if (mess_supplier == "三三得玖" && string.IsNullOrEmpty(link_net_id.Trim()))
                {
                    // mess_supplier is compared exactly and case-sensitively, here and in every
                    // request builder below, and it is never trimmed. A supplier name stored with
                    // a trailing space therefore counts as a different supplier: it passes this
                    // check without link_net_id and later takes the general body layout.
                    return;
                }
            }

            // The timer is switched off here, after the early returns. Those returns therefore
            // leave it running, and the next Elapsed tries the whole check again. From here on it
            // stays off until Enabled is set back at the end or a catch block calls Start. Start
            // sets Enabled to true at once, so a later Elapsed can begin while this run is still
            // sending. An exception that leaves a section with no catch of its own ends the method
            // before the end, and the timer stays off.
            _myTimer.Enabled = false;

            // The product branches are tested in order and at most one of them runs. This first
            // one matches two lower-cased codes; eshop4 and the YYT6 name are compared as they
            // are, and the eshop5 family and eweight5 are lower-cased again. A code that matches
            // none of them runs no section and falls straight through to the final Enabled
            // assignment.
            if (GlobalVar.AppCode.ToLower() == "ishopfs"
                || GlobalVar.AppCode.ToLower() == "eshopfs")
            {
                #region 销售短信

                // The parsed dates are discarded below and only the times are kept. For example,
                // "08:00/21:30" gives a window from 08:00:00 to 21:30:00 of the current day on
                // every run. The window never crosses midnight: "22:00/06:00" yields a begintime
                // later than endtime.
                DateTime begintime = Convert.ToDateTime(sms_start);
                // Convert.ToDateTime parses with the current culture. Text it cannot read throws
                // FormatException, and in this branch no try surrounds these two lines, so the
                // handler ends before any section runs and the timer stays disabled. A time-only
                // text such as "08:00" parses as that time on the current day.
                DateTime endtime = Convert.ToDateTime(sms_end);

                //当前发送短信时间
                var date_current = DateTime.Now;

                //当前活动开始与结束时间（限定当天）
                begintime = new DateTime(date_current.Year, date_current.Month, date_current.Day,
                    begintime.Hour, begintime.Minute, begintime.Second);
                // Seconds are carried over, so "08:00:30" keeps its 30 seconds, while fractions of
                // a second are dropped. The rebuilt pair is the window that every time-bounded
                // query of this branch receives, converted to text with DateTime.ToString().
                endtime = new DateTime(date_current.Year, date_current.Month, date_current.Day,
                    endtime.Hour, endtime.Minute, endtime.Second);

                #region 储值卡余额低于多少元

                {
                    // Each rule sits in its own brace block so that later rules can reuse names
                    // such as dt_list, content, msg_content and bt. Nothing inside a block carries
                    // over to the next rule; the blocks share only the account values,
                    // link_net_year and the window built above.
                    DataTable dt_listh = new DataTable();

                    // card_little has the form "flag/threshold/template", for example "1/200/Your
                    // balance is low". Fields 1 and 2 are read later, inside the loop, without a
                    // length check, so a value with too few fields throws IndexOutOfRangeException
                    // there, and this branch does not catch it. When the query returns no rows,
                    // those fields are never read.
                    string card_little = dt_taitem.Rows[0]["card_little"].ToString();
                    string[] acc_card_little = card_little.Split('/');

                    // The switch is an exact string match: only "1" turns the rule on. "01", " 1"
                    // or "true" leave it off, and then GetVipSaveScore is not called at all.
                    if (acc_card_little[0].ToString().Equals("1"))
                    {
                        // The argument passed is the flag field, which is always 1 inside this if.
                        // The threshold in acc_card_little[1] is applied in the loop below, not by
                        // the query.
                        dt_listh = bllDataOfSqlServer.GetVipSaveScore(Convert.ToInt32(acc_card_little[0]));

                        // With zero rows, Count - 1 is -1 and the body never runs; otherwise the
                        // bound visits the same rows as i < Count would.
                        for (int i = 0; i <= dt_listh.Rows.Count - 1; i++)
                        {
                            // residual_amt is stored encrypted. The decrypted text must parse with
                            // Convert.ToDecimal in the current culture. Otherwise a
                            // FormatException is thrown, which in this branch is outside any try
                            // and ends the handler.
                            decimal dd = Convert.ToDecimal(EncryptAndDecrypt.Decrypt(dt_listh.Rows[i]["residual_amt"].ToString()));
                            // Convert.ToInt32 rounds half to even, and the integer division then
                            // truncates. Decrypted 1234567.5 becomes 1234568, and 1234568 / 10000
                            // = 123, which is compared with the threshold; with a threshold of 200
                            // the member is selected. A value beyond the Int32 range throws
                            // OverflowException.
                            int dd_acc = (Convert.ToInt32(dd) / 10000);

                            // The threshold text is converted again on every row. A non-numeric
                            // threshold throws FormatException at the first row and ends the
                            // handler. With a threshold of 200, members whose value after the
                            // division above is below 200, including negative ones, are selected,
                            // and those at 200 or more are not.
                            if ((dd_acc) < Convert.ToInt32(acc_card_little[1]))
                            {
                                // The mobile and card are read only for members under the
                                // threshold, so rows above it cost only the decryption and the
                                // conversion.
                                string sa_mobile = dt_listh.Rows[i]["mobile"].ToString();
                                string sa_card_id = dt_listh.Rows[i]["card_id"].ToString();

                                // Trim serves only the emptiness test; the untrimmed number is
                                // what goes into the body, the URL and the log. Rows with an empty
                                // or all-space mobile are skipped without any record or log entry.
                                if (sa_mobile.Trim() != "")
                                {
                                    //----控制重复发送
                                    DataTable dt_listh1 = new DataTable();
                                    // GetVipStoredAmt is keyed by card and threshold. The "D"
                                    // record written after a successful send uses the same pair. A
                                    // row found here means the member is skipped.
                                    dt_listh1 = bllDataOfSqlServer.GetVipStoredAmt(sa_card_id, Convert.ToInt32(acc_card_little[1]));

                                    // The send is attempted only when GetVipStoredAmt returns no
                                    // rows. The lookup here and the "D" record written after the
                                    // send both take the card and the threshold converted from
                                    // field 1, and that shared pair is what links a later run's
                                    // check to this run's send.
                                    if (dt_listh1.Rows.Count == 0)
                                    {
                                        // SetParamtes receives the template from field 2, the
                                        // mobile, an empty flow number, the card and an amount of
                                        // 0. Sections that have a sale or an exchange pass flow_no
                                        // or the giv_acc_num value in those places instead, so the
                                        // same template call is used by every rule of this branch.
                                        string content = bllDataOfSqlServer.SetParamtes(acc_card_little[2].ToString(), sa_mobile, "", sa_card_id, 0, "");

                                        // info is only a copy of the plain password. It goes into
                                        // the general body and the query-string URL, while the MD5
                                        // layout below hashes link_net_pass directly and never
                                        // reads info.
                                        string info = link_net_pass;
                                        // A new StringBuilder is made for each member and holds
                                        // exactly one body, which is converted to text once for
                                        // the byte encoding below.
                                        StringBuilder msg_content = new StringBuilder();
                                        // There are three body layouts. The supplier excluded here
                                        // gets sn, GetMd5 of the account followed by the password,
                                        // and empty ext, rrid and stime. The supplier tested next
                                        // gets "link_net_id:link_net_user" as username and
                                        // from=001. Every other supplier gets id, the plain
                                        // password and the mobile.
                                        if (!mess_supplier.Equals("快易通"))
                                        {
                                            // Among the suppliers that reach this point, this name
                                            // is tested first. Every other name, including an
                                            // empty or unknown supplier accepted under SendType
                                            // "1", falls to the id/pwd/mobile layout in the else
                                            // part.
                                            if (mess_supplier.Equals("三三得玖"))
                                            {
                                                // The message and link_net_year are URL-encoded
                                                // together in gb2312, so the suffix becomes part of
                                                // the message text. Spaces become '+' and reserved
                                                // characters become lowercase escapes, so "a b&c"
                                                // turns into "a+b%26c". The account, password and
                                                // mobile go in without encoding.
                                                msg_content.Append("username=" + link_net_id + ":"
                                                              + link_net_user
                                                              + "&password=" + link_net_pass
                                                              + "&from=001&to=" + sa_mobile + "&content="
                                                              + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312"))
                                                              + "&presendTime=");
                                            }
                                            else
                                            {
                                                // The general layout uses id for the account, pwd
                                                // for the plain password and mobile for the member
                                                // number. Only the content field is URL-encoded, in
                                                // gb2312, and it carries the message with
                                                // link_net_year appended.
                                                msg_content.Append("id=" + link_net_user
                                                               + "&pwd=" + info + "&mobile=" + sa_mobile + "&content=" + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312")));
                                            }
                                        }
                                        else
                                        {
                                            // GetMd5 receives the account and password joined with
                                            // no separator: account "abc" and password "123" give
                                            // the input "abc123". The account itself also goes in
                                            // as sn, and the ext, rrid and stime fields are sent
                                            // with empty values.
                                            msg_content.Append("sn=" + link_net_user
                                                      + "&pwd=" + EncryptAndDecrypt.GetMd5(link_net_user + link_net_pass)
                                                      + "&mobile=" + sa_mobile
                                                      + "&content=" + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312"))
                                                      + "&ext=&rrid=&stime=");
                                        }
                                        // The message part is already made of ASCII escapes at
                                        // this point. Choosing gb2312 or GBK here only changes the
                                        // bytes for non-ASCII characters in the account, password
                                        // or mobile.
                                        byte[] bt = null;
                                        if (mess_supplier.Equals("快易通"))
                                        {
                                            bt = System.Text.Encoding.GetEncoding("gb2312").GetBytes(msg_content.ToString());
                                        }
                                        else
                                        {
                                            bt = System.Text.Encoding.GetEncoding("GBK").GetBytes(msg_content.ToString());
                                        }
                                        // link_net_ref is used as a prefix with no separator
                                        // added. For the two query-string layouts it therefore has
                                        // to end where a parameter can start, for example with '?'
                                        // or '&': a prefix ending in "send?" yields "send?id=...".
                                        // The third layout posts to link_net_ref as it is.
                                        string msg_url = "";
                                        if (mess_supplier.Equals("吉信通"))
                                        {
                                            // For the supplier named above, the same fields go
                                            // into the query string, each URL-encoded in gb2312,
                                            // and are also posted in the body.
                                            msg_url = link_net_ref + "id=" +
                                                        HttpUtility.UrlEncode(link_net_user, System.Text.Encoding.GetEncoding("gb2312")) +
                                                    "&pwd=" + HttpUtility.UrlEncode(info, System.Text.Encoding.GetEncoding("gb2312")) +
                                                     "&to=" + HttpUtility.UrlEncode(sa_mobile, System.Text.Encoding.GetEncoding("gb2312")) +
                                                     "&content=" + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312")) +
                                                     "&time=";
                                        }
                                        else if (mess_supplier.Equals("三三得玖"))
                                        {
                                            // For this supplier the query string repeats exactly
                                            // the fields of the body built above. The server
                                            // therefore receives username, password, from, to and
                                            // content both in the URL and in the posted form, and
                                            // the content in both places is the same
                                            // gb2312-encoded text.
                                            msg_url = link_net_ref + "username=" + link_net_id + ":"
                                                             + link_net_user
                                                             + "&password=" + link_net_pass
                                                             + "&from=001&to=" + sa_mobile + "&content="
                                                             + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312"))
                                                             + "&presendTime=";
                                        }
                                        else if (mess_supplier.Equals("快易通"))
                                        {
                                            // For this supplier the endpoint is link_net_ref
                                            // alone; every field, including the MD5 value, travels
                                            // only in the body.
                                            msg_url = link_net_ref;
                                        }
                                        else
                                        {
                                            msg_url = "";
                                        }
                                        try
                                        {
                                            // The cast to HttpWebRequest holds for http and https
                                            // prefixes. A new request object is created for each
                                            // member, so the timeout, method and headers set below
                                            // apply to this one send only.
                                            HttpWebRequest objWebRequest = (HttpWebRequest)WebRequest.Create(msg_url);
                                            // 5000 ms bounds the wait in GetRequestStream and in
                                            // GetResponse.
                                            objWebRequest.Timeout = 5000;
                                            // The body is declared as form data, so the server
                                            // reads it as name=value pairs joined by '&', the same
                                            // shape as the query strings built above.
                                            objWebRequest.Method = "POST";
                                            objWebRequest.ContentType = "application/x-www-form-urlencoded";
                                            // ContentLength must equal the number of bytes written
                                            // below. Writing a different count makes the request
                                            // fail with an exception, which the empty catch drops.
                                            objWebRequest.ContentLength = bt.Length;

                                            //提交请求数据
                                            System.IO.Stream stream;
                                            // The whole byte array is written in one call and the
                                            // stream is closed, which completes the body before
                                            // GetResponse asks for the reply.
                                            stream = objWebRequest.GetRequestStream();
                                            stream.Write(bt, 0, bt.Length);
                                            stream.Close();
                                            // Only the arrival of a response matters: it is closed
                                            // at once without reading its status or body, so any
                                            // reply that does not raise an exception counts as
                                            // sent. A status such as 404 or 500 makes GetResponse
                                            // throw WebException, which ends in the empty catch
                                            // and skips the records written after this line.
                                            objWebRequest.GetResponse().Close();
                                            //插入信息
                                            //--控制重复发送
                                            bllDataOfSqlServer.InsertNewVipScore(sa_card_id, "D", Convert.ToInt32(acc_card_little[1]));
                                            // The "D" record and the log are written only when
                                            // every step in the try completed without throwing.
                                            // The empty catch drops any failure, so no record is
                                            // written for the check above to find on the next run.
                                            bllDataOfSqlServer.InsertLog((content + link_net_year).ToString(), sa_mobile,
                                                        "储值卡余额提醒自动发送", dt_listh.Rows[i]["vip_name"].ToString());

                                        }
                                        catch (Exception er)
                                        {
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion

                #region 会员消费满X元
                {
                    // consumer_auto has the form "flag/amount/template". The amount in field 1
                    // goes to GetObjpoAllList4 together with today's window, so which sales
                    // qualify is decided by that query, not by any comparison in this loop.
                    DataTable dt_list = new DataTable();
                    string consumer_auto = dt_taitem.Rows[0]["consumer_auto"].ToString();
                    string[] acc_consumer_auto = consumer_auto.Split('/');

                    // Only the exact text "1" turns the single-sale mode on.
                    bool vip_sale_single = dt_taitem.Rows[0]["vip_sale_single"].ToString() == "1" ? true : false;

                    // The switch is tested before the query, so with the rule off,
                    // GetObjpoAllList4 is not called and the window is never converted to text for
                    // it.
                    if (acc_consumer_auto[0].ToString().Equals("1"))
                    {
                        // The window is passed as DateTime.ToString() text, so its format follows
                        // the culture settings of the machine.
                        dt_list = bllDataOfSqlServer.GetObjpoAllList4(Convert.ToInt32(acc_consumer_auto[1]), begintime.ToString(), endtime.ToString());

                        for (int j = 0; j < dt_list.Rows.Count; j++)
                        {
                            string ss_mobile = dt_list.Rows[j]["mobile"].ToString();

                            // Rows with an empty mobile are passed over without a status update,
                            // so they stay in whatever state the query found them.
                            if (ss_mobile.Trim() != "")
                            {
                                string ss_flow_no = dt_list.Rows[j]["flow_no"].ToString();//取得消费流水号,用于效果统计以及防止重复发送
                                string ss_card_id = dt_list.Rows[j]["card_id"].ToString();//会员卡卡号
                                // flow_no is passed to SetParamtes here, while the balance and
                                // birthday sections pass an empty string. The same flow_no later
                                // keys Eshop5UpdateStatus2 when the single-sale mode is on.
                                string content = bllDataOfSqlServer.SetParamtes(acc_consumer_auto[2].ToString(), ss_mobile, ss_flow_no, ss_card_id, 0, "");

                                string info = link_net_pass;
                                StringBuilder msg_content = new StringBuilder();
                                // The body, the byte encoding and the URL below are built exactly
                                // as in the low-balance section, with ss_mobile as the member
                                // number.
                                if (!mess_supplier.Equals("快易通"))
                                {
                                    if (mess_supplier.Equals("三三得玖"))
                                    {
                                        msg_content.Append("username=" + link_net_id + ":"
                                                      + link_net_user
                                                      + "&password=" + link_net_pass
                                                      + "&from=001&to=" + ss_mobile + "&content="
                                                      + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312"))
                                                      + "&presendTime=");
                                    }
                                    else
                                    {
                                        msg_content.Append("id=" + link_net_user
                                                    + "&pwd=" + info + "&mobile=" + ss_mobile + "&content=" + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312")));
                                    }
                                }
                                else
                                {
                                    msg_content.Append("sn=" + link_net_user
                                              + "&pwd=" + EncryptAndDecrypt.GetMd5(link_net_user + link_net_pass)
                                              + "&mobile=" + ss_mobile
                                              + "&content=" + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312"))
                                              + "&ext=&rrid=&stime=");
                                }
                                byte[] bt = null;
                                if (mess_supplier.Equals("快易通"))
                                {
                                    bt = System.Text.Encoding.GetEncoding("gb2312").GetBytes(msg_content.ToString());
                                }
                                else
                                {
                                    bt = System.Text.Encoding.GetEncoding("GBK").GetBytes(msg_content.ToString());
                                }
                                string msg_url = "";
                                if (mess_supplier.Equals("吉信通"))
                                {
                                    msg_url = link_net_ref + "id=" +
                                                HttpUtility.UrlEncode(link_net_user, System.Text.Encoding.GetEncoding("gb2312")) +
                                            "&pwd=" + HttpUtility.UrlEncode(info, System.Text.Encoding.GetEncoding("gb2312")) +
                                             "&to=" + HttpUtility.UrlEncode(ss_mobile, System.Text.Encoding.GetEncoding("gb2312")) +
                                             "&content=" + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312")) +
                                             "&time=";
                                }
                                else if (mess_supplier.Equals("三三得玖"))
                                {
                                    msg_url = link_net_ref + "username=" + link_net_id + ":"
                                                     + link_net_user
                                                     + "&password=" + link_net_pass
                                                     + "&from=001&to=" + ss_mobile + "&content="
                                                     + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312"))
                                                     + "&presendTime=";
                                }
                                else if (mess_supplier.Equals("快易通"))
                                {
                                    msg_url = link_net_ref;
                                }
                                else
                                {
                                    msg_url = "";
                                }
                                try
                                {
                                    // The request setup is identical to the low-balance section;
                                    // only the records written after the response differ.
                                    HttpWebRequest objWebRequest1 = (HttpWebRequest)WebRequest.Create(msg_url);
                                    objWebRequest1.Timeout = 5000;
                                    objWebRequest1.Method = "POST";
                                    objWebRequest1.ContentType = "application/x-www-form-urlencoded";
                                    objWebRequest1.ContentLength = bt.Length;

                                    //提交请求数据
                                    System.IO.Stream stream1;
                                    stream1 = objWebRequest1.GetRequestStream();
                                    stream1.Write(bt, 0, bt.Length);
                                    stream1.Close();
                                    // As in the low-balance section, reaching the line after
                                    // GetResponse is the only sign of success this rule uses
                                    // before writing its updates.
                                    objWebRequest1.GetResponse().Close();

                                    //是否开启单次消费满X元短信
                                    if (vip_sale_single)
                                    {
                                        // With the single-sale mode on, the row is also marked
                                        // through Eshop5UpdateStatus2, keyed by flow_no.
                                        // UpdateStatus1 below is keyed by flow_id and runs after
                                        // every send.
                                        bllDataOfSqlServer.Eshop5UpdateStatus2(dt_list.Rows[j]["card_id"].ToString(), dt_list.Rows[j]["flow_no"].ToString());
                                    }
                                    // The update is keyed by this row's card and flow_id, so a
                                    // member with two qualifying rows in the result gets two
                                    // messages and two updates in the same run.
                                    bllDataOfSqlServer.UpdateStatus1(dt_list.Rows[j]["card_id"].ToString(), dt_list.Rows[j]["flow_id"].ToString());
                                    bllDataOfSqlServer.InsertLog((content + link_net_year).ToString(), ss_mobile,
                                                "会员消费满自动发送", dt_list.Rows[j]["vip_name"].ToString());

                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
                #endregion

                #region 会员生日前X天
                {
                    DataTable dt_list = new DataTable();
                    // vip has the form "flag/number/template". Field 1 is converted and handed to
                    // GetObjpoAllList2, and field 2 is the template.
                    string vip = dt_taitem.Rows[0]["vip"].ToString();
                    string[] acc_vip = vip.Split('/');

                    if (acc_vip[0].ToString().Equals("1"))
                    {
                        // time_Start and time_end are read from the same settings row, and only
                        // when the rule is on. The member and baby birthday rules in the other
                        // branches read the same two columns.
                        string time_Start = dt_taitem.Rows[0]["time_Start"].ToString();
                        string time_end = dt_taitem.Rows[0]["time_end"].ToString();
                        // time_Start and time_end are compared as parsed and are not moved onto
                        // today's date, unlike the SMS window. Both bounds are exclusive: a send
                        // happens only strictly between them.
                        DateTime begintime1 = Convert.ToDateTime(time_Start);
                        DateTime endtime1 = Convert.ToDateTime(time_end);
                        DateTime endnowtime1 = DateTime.Now;
                        // Compare returns a negative value when its first argument is the earlier
                        // one. The query therefore runs only after time_Start and before time_end;
                        // once time_end has passed, this rule sends nothing on any run until the
                        // settings change.
                        if (System.DateTime.Compare(begintime1, endnowtime1) < 0 &&
                            System.DateTime.Compare(endtime1, endnowtime1) > 0)
                        {
                            // GetObjpoAllList2 is called only while the current moment lies inside
                            // the settings window, and it gets field 1 of vip as an integer. A
                            // non-numeric field 1 throws here, and nothing in this branch catches
                            // it.
                            dt_list = bllDataOfSqlServer.GetObjpoAllList2(Convert.ToInt32(acc_vip[1]));

                            for (int m = 0; m <= dt_list.Rows.Count - 1; m++)
                            {

                                string aa_mobile = dt_list.Rows[m]["mobile"].ToString();
                                string aa_card_id = dt_list.Rows[m]["card_id"].ToString();
                                // Members without a mobile are skipped before SetParamtes, so no
                                // template is filled and no year check is made for them.
                                if (aa_mobile.Trim() != "")
                                {
                                    // The content is built before the year check, so SetParamtes
                                    // also runs for members who are then skipped.
                                    string content = bllDataOfSqlServer.SetParamtes(acc_vip[2].ToString(), aa_mobile, "", aa_card_id, 0, "");

                                    // DateTime.Now is read again for the check and again for the
                                    // record written after a send. A run that crosses midnight on
                                    // 31 December can therefore check one year and record the
                                    // next.
                                    if (bllDataOfSqlServer.GetVipBirthdaySendYear(aa_card_id, DateTime.Now.Year.ToString().Trim()))
                                    {
                                        string info = link_net_pass;
                                        StringBuilder msg_content = new StringBuilder();
                                        if (!mess_supplier.Equals("快易通"))
                                        {
                                            if (mess_supplier.Equals("三三得玖"))
                                            {
                                                msg_content.Append("username=" + link_net_id + ":"
                                                              + link_net_user
                                                              + "&password=" + link_net_pass
                                                              + "&from=001&to=" + aa_mobile + "&content="
                                                              + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312"))
                                                              + "&presendTime=");
                                            }
                                            else
                                            {
                                                msg_content.Append("id=" + link_net_user
                                                            + "&pwd=" + info + "&mobile=" + aa_mobile + "&content=" + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312")));
                                            }
                                        }
                                        else
                                        {
                                            msg_content.Append("sn=" + link_net_user
                                                      + "&pwd=" + EncryptAndDecrypt.GetMd5(link_net_user + link_net_pass)
                                                      + "&mobile=" + aa_mobile
                                                      + "&content=" + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312"))
                                                      + "&ext=&rrid=&stime=");
                                        }
                                        byte[] bt = null;
                                        if (mess_supplier.Equals("快易通"))
                                        {
                                            bt = System.Text.Encoding.GetEncoding("gb2312").GetBytes(msg_content.ToString());
                                        }
                                        else
                                        {
                                            bt = System.Text.Encoding.GetEncoding("GBK").GetBytes(msg_content.ToString());
                                        }
                                        string msg_url = "";
                                        if (mess_supplier.Equals("吉信通"))
                                        {
                                            msg_url = link_net_ref + "id=" +
                                                        HttpUtility.UrlEncode(link_net_user, System.Text.Encoding.GetEncoding("gb2312")) +
                                                    "&pwd=" + HttpUtility.UrlEncode(info, System.Text.Encoding.GetEncoding("gb2312")) +
                                                     "&to=" + HttpUtility.UrlEncode(aa_mobile, System.Text.Encoding.GetEncoding("gb2312")) +
                                                     "&content=" + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312")) +
                                                     "&time=";
                                        }
                                        else if (mess_supplier.Equals("三三得玖"))
                                        {
                                            msg_url = link_net_ref + "username=" + link_net_id + ":"
                                                     + link_net_user
                                                     + "&password=" + link_net_pass
                                                     + "&from=001&to=" + aa_mobile + "&content="
                                                     + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312"))
                                                     + "&presendTime=";
                                        }
                                        else if (mess_supplier.Equals("快易通"))
                                        {
                                            msg_url = link_net_ref;
                                        }
                                        else
                                        {
                                            msg_url = "";
                                        }
                                        try
                                        {
                                            // A birthday send follows the same request pattern as
                                            // the other sections: one POST per member, form
                                            // content type, and a body whose length is set before
                                            // writing.
                                            HttpWebRequest objWebRequest2 = (HttpWebRequest)WebRequest.Create(msg_url);
                                            objWebRequest2.Timeout = 5000;
                                            objWebRequest2.Method = "POST";
                                            objWebRequest2.ContentType = "application/x-www-form-urlencoded";
                                            objWebRequest2.ContentLength = bt.Length;

                                            //提交请求数据
                                            System.IO.Stream stream2;
                                            stream2 = objWebRequest2.GetRequestStream();
                                            stream2.Write(bt, 0, bt.Length);
                                            stream2.Close();
                                            objWebRequest2.GetResponse().Close();
                                            //--插入生日记录到vip_birthday
                                            bllDataOfSqlServer.InsertNewVipBirthday(aa_card_id, DateTime.Now.Year.ToString(), "7");
                                            // The birthday record uses code "7". The baby-birthday
                                            // sections use "B" with the same InsertNewVipBirthday
                                            // method.
                                            bllDataOfSqlServer.InsertLog((content + link_net_year).ToString(), aa_mobile,
                                                        "会员生日前自动发送", dt_list.Rows[m]["vip_name"].ToString());
                                        }
                                        catch (Exception er)
                                        {
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
                #endregion

                #region 会员储值卡金额满X元
                {
                    DataTable dt_list = new DataTable();
                    // acc_num has the form "flag/threshold/template". The threshold in field 1 is
                    // used three times: to select members in GetObjpoAllList5, to look up earlier
                    // sends in GetVipSendScore, and as the value of the "J" record, so all three
                    // calls work with the same number.
                    string acc_num = dt_taitem.Rows[0]["acc_num"].ToString();
                    string[] acc_acc_num = acc_num.Split('/');

                    if (acc_acc_num[0].ToString().Equals("1"))
                    {
                        // GetObjpoAllList5 receives the threshold, and the loop then checks each
                        // selected member against earlier "J" records before sending.
                        dt_list = bllDataOfSqlServer.GetObjpoAllList5(Convert.ToInt32(acc_acc_num[1]));

                        for (int n = 0; n <= dt_list.Rows.Count - 1; n++)
                        {
                            string kk_mobile = dt_list.Rows[n]["mobile"].ToString();
                            string kk_card_id = dt_list.Rows[n]["card_id"].ToString();

                            if (kk_mobile.Trim() != "")
                            {
                                DataTable dt_list1 = new DataTable();
                                // The row count below decides whether to send, but the query and
                                // the content are produced for every member with a mobile. The "J"
                                // record written after a send uses the same card and threshold.
                                dt_list1 = bllDataOfSqlServer.GetVipSendScore(kk_card_id, Convert.ToInt32(acc_acc_num[1]));
                                string content = bllDataOfSqlServer.SetParamtes(acc_acc_num[2].ToString(), kk_mobile, "", kk_card_id, 0, "");
                                if (dt_list1.Rows.Count == 0)
                                {
                                    string info = link_net_pass;
                                    StringBuilder msg_content = new StringBuilder();
                                    if (!mess_supplier.Equals("快易通"))
                                    {
                                        if (mess_supplier.Equals("三三得玖"))
                                        {
                                            msg_content.Append("username=" + link_net_id + ":"
                                                          + link_net_user
                                                          + "&password=" + link_net_pass
                                                          + "&from=001&to=" + kk_mobile + "&content="
                                                          + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312"))
                                                          + "&presendTime=");
                                        }
                                        else
                                        {
                                            msg_content.Append("id=" + link_net_user
                                                            + "&pwd=" + info + "&mobile=" + kk_mobile + "&content=" + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312")));
                                        }
                                    }
                                    else
                                    {
                                        msg_content.Append("sn=" + link_net_user
                                                  + "&pwd=" + EncryptAndDecrypt.GetMd5(link_net_user + link_net_pass)
                                                  + "&mobile=" + kk_mobile
                                                  + "&content=" + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312"))
                                                  + "&ext=&rrid=&stime=");
                                    }
                                    byte[] bt = null;
                                    if (mess_supplier.Equals("快易通"))
                                    {
                                        bt = System.Text.Encoding.GetEncoding("gb2312").GetBytes(msg_content.ToString());
                                    }
                                    else
                                    {
                                        bt = System.Text.Encoding.GetEncoding("GBK").GetBytes(msg_content.ToString());
                                    }
                                    string msg_url = "";
                                    if (mess_supplier.Equals("吉信通"))
                                    {
                                        msg_url = link_net_ref + "id=" +
                                                    HttpUtility.UrlEncode(link_net_user, System.Text.Encoding.GetEncoding("gb2312")) +
                                                "&pwd=" + HttpUtility.UrlEncode(info, System.Text.Encoding.GetEncoding("gb2312")) +
                                                 "&to=" + HttpUtility.UrlEncode(kk_mobile, System.Text.Encoding.GetEncoding("gb2312")) +
                                                 "&content=" + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312")) +
                                                 "&time=";
                                    }
                                    else if (mess_supplier.Equals("三三得玖"))
                                    {
                                        msg_url = link_net_ref + "username=" + link_net_id + ":"
                                                 + link_net_user
                                                 + "&password=" + link_net_pass
                                                 + "&from=001&to=" + kk_mobile + "&content="
                                                 + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312"))
                                                 + "&presendTime=";
                                    }
                                    else if (mess_supplier.Equals("快易通"))
                                    {
                                        msg_url = link_net_ref;
                                    }
                                    else
                                    {
                                        msg_url = "";
                                    }
                                    try
                                    {
                                        HttpWebRequest objWebRequest3 = (HttpWebRequest)WebRequest.Create(msg_url);
                                        objWebRequest3.Timeout = 5000;
                                        objWebRequest3.Method = "POST";
                                        objWebRequest3.ContentType = "application/x-www-form-urlencoded";
                                        objWebRequest3.ContentLength = bt.Length;

                                        //提交请求数据
                                        System.IO.Stream stream3;
                                        stream3 = objWebRequest3.GetRequestStream();
                                        stream3.Write(bt, 0, bt.Length);
                                        stream3.Close();
                                        // A response without an exception is the only condition
                                        // for writing the "J" record, keyed by the same threshold
                                        // that selected the member.
                                        objWebRequest3.GetResponse().Close();

                                        //插入信息
                                        bllDataOfSqlServer.InsertNewVipScore(kk_card_id, "J", Convert.ToInt32(acc_acc_num[1]));

                                        bllDataOfSqlServer.InsertLog((content + link_net_year).ToString(), kk_mobile,
                                                    "会员积分满自动发送", dt_list.Rows[n]["vip_name"].ToString());

                                    }
                                    catch (Exception er)
                                    {
                                    }
                                }
                            }
                        }

                    }
                }
                #endregion

                #region 储值卡付款短信
                {
                    DataTable dt_list = new DataTable();
                    string savecard_pay = dt_taitem.Rows[0]["savecard_pay"].ToString();
                    string[] acc_savecard_pay = savecard_pay.Split('/');

                    if (acc_savecard_pay[0].ToString().Equals("1"))
                    {
                        // The settings value has the form "flag/template", so the template is
                        // field 1. Any text after a second '/' in the template is dropped by
                        // Split: "1/Paid/thanks" sends only "Paid".
                        dt_list = bllDataOfSqlServer.GetCardPay(begintime.ToString(), endtime.ToString());

                        for (int k = 0; k < dt_list.Rows.Count; k++)
                        {
                            string cz_mobile = dt_list.Rows[k]["mobile"].ToString();
                            string cz_flow_no = dt_list.Rows[k]["flow_no"].ToString();

                            if (cz_mobile.Trim() != "")
                            {
                                string cz_card_id = dt_list.Rows[k]["card_id"].ToString();
                                // Field 1 is the template, and the payment's flow_no is passed
                                // together with the card, as in the consumption section.
                                string content = bllDataOfSqlServer.SetParamtes(acc_savecard_pay[1].ToString(), cz_mobile, cz_flow_no, cz_card_id, 0, "");

                                string info = link_net_pass;
                                StringBuilder msg_content = new StringBuilder();
                                if (!mess_supplier.Equals("快易通"))
                                {
                                    if (mess_supplier.Equals("三三得玖"))
                                    {
                                        msg_content.Append("username=" + link_net_id + ":"
                                                      + link_net_user
                                                      + "&password=" + link_net_pass
                                                      + "&from=001&to=" + cz_mobile + "&content="
                                                      + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312"))
                                                      + "&presendTime=");
                                    }
                                    else
                                    {
                                        msg_content.Append("id=" + link_net_user
                                                    + "&pwd=" + info + "&mobile=" + cz_mobile + "&content=" + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312")));
                                    }
                                }
                                else
                                {
                                    msg_content.Append("sn=" + link_net_user
                                              + "&pwd=" + EncryptAndDecrypt.GetMd5(link_net_user + link_net_pass)
                                              + "&mobile=" + cz_mobile
                                              + "&content=" + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312"))
                                              + "&ext=&rrid=&stime=");
                                }
                                byte[] bt = null;
                                if (mess_supplier.Equals("快易通"))
                                {
                                    bt = System.Text.Encoding.GetEncoding("gb2312").GetBytes(msg_content.ToString());
                                }
                                else
                                {
                                    bt = System.Text.Encoding.GetEncoding("GBK").GetBytes(msg_content.ToString());
                                }

                                string msg_url = "";
                                if (mess_supplier.Equals("吉信通"))
                                {
                                    msg_url = link_net_ref + "id=" +
                                                HttpUtility.UrlEncode(link_net_user, System.Text.Encoding.GetEncoding("gb2312")) +
                                            "&pwd=" + HttpUtility.UrlEncode(info, System.Text.Encoding.GetEncoding("gb2312")) +
                                             "&to=" + HttpUtility.UrlEncode(cz_mobile, System.Text.Encoding.GetEncoding("gb2312")) +
                                             "&content=" + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312")) +
                                             "&time=";
                                }
                                else if (mess_supplier.Equals("三三得玖"))
                                {
                                    msg_url = link_net_ref + "username=" + link_net_id + ":"
                                                 + link_net_user
                                                 + "&password=" + link_net_pass
                                                 + "&from=001&to=" + cz_mobile + "&content="
                                                 + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312"))
                                                 + "&presendTime=";
                                }
                                else if (mess_supplier.Equals("快易通"))
                                {
                                    msg_url = link_net_ref;
                                }
                                else
                                {
                                    msg_url = "";
                                }
                                try
                                {
                                    HttpWebRequest objWebRequest4 = (HttpWebRequest)WebRequest.Create(msg_url);
                                    objWebRequest4.Timeout = 5000;
                                    objWebRequest4.Method = "POST";
                                    objWebRequest4.ContentType = "application/x-www-form-urlencoded";
                                    objWebRequest4.ContentLength = bt.Length;

                                    //提交请求数据
                                    System.IO.Stream stream4;
                                    stream4 = objWebRequest4.GetRequestStream();
                                    stream4.Write(bt, 0, bt.Length);
                                    stream4.Close();
                                    // After the response, the payment path writes three things in
                                    // order: InsertCardIdScore with "5", UpdateStatus2, then the
                                    // log. An exception in any one of them stops the rest for this
                                    // member and is dropped by the empty catch.
                                    objWebRequest4.GetResponse().Close();

                                    //修改不符条件的积分活动重复执行积分错误BUG  修改积分规则的更新值
                                    bllDataOfSqlServer.InsertCardIdScore(cz_card_id, "5");

                                    // UpdateStatus2 marks the row by card and flow_id after
                                    // InsertCardIdScore with "5". The top-up section makes the
                                    // same pair of calls with "4".
                                    bllDataOfSqlServer.UpdateStatus2(dt_list.Rows[k]["card_id"].ToString(), dt_list.Rows[k]["flow_id"].ToString());

                                    bllDataOfSqlServer.InsertLog((content + link_net_year).ToString(), cz_mobile,
                                                "储值卡付款自动发送", dt_list.Rows[k]["vip_name"].ToString());

                                }
                                catch (Exception er)
                                {

                                }
                            }
                        }
                    }
                }
                #endregion

                #region 储值卡充值短信
                {
                    DataTable dt_list = new DataTable();
                    // The local names repeat those of the payment section, but the value comes
                    // from card_save, whose form is also "flag/template". The brace block keeps
                    // the two sets of locals apart.
                    string savecard_pay = dt_taitem.Rows[0]["card_save"].ToString();
                    string[] acc_savecard_pay = savecard_pay.Split('/');

                    if (acc_savecard_pay[0].ToString().Equals("1"))
                    {
                        // GetCardSave gets the same window text as GetCardPay above, so top-ups
                        // and payments are limited to the same hours of the current day.
                        dt_list = bllDataOfSqlServer.GetCardSave(begintime.ToString(), endtime.ToString());

                        for (int k = 0; k < dt_list.Rows.Count; k++)
                        {
                            string chz_mobile = dt_list.Rows[k]["mobile"].ToString();
                            string chz_card_id = dt_list.Rows[k]["card_id"].ToString();
                            string chz_flow_no = dt_list.Rows[k]["flow_no"].ToString();

                            if (chz_mobile.Trim() != "")
                            {
                                string content = bllDataOfSqlServer.SetParamtes(acc_savecard_pay[1].ToString(), chz_mobile,
                                            chz_flow_no, chz_card_id, 0, "");

                                string info = link_net_pass;
                                StringBuilder msg_content = new StringBuilder();
                                if (!mess_supplier.Equals("快易通"))
                                {
                                    if (mess_supplier.Equals("三三得玖"))
                                    {
                                        msg_content.Append("username=" + link_net_id + ":"
                                                      + link_net_user
                                                      + "&password=" + link_net_pass
                                                      + "&from=001&to=" + chz_mobile + "&content="
                                                      + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312"))
                                                      + "&presendTime=");
                                    }
                                    else
                                    {
                                        msg_content.Append("id=" + link_net_user
                                                    + "&pwd=" + info + "&mobile=" + chz_mobile + "&content=" + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312")));
                                    }
                                }
                                else
                                {
                                    msg_content.Append("sn=" + link_net_user
                                              + "&pwd=" + EncryptAndDecrypt.GetMd5(link_net_user + link_net_pass)
                                              + "&mobile=" + chz_mobile
                                              + "&content=" + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312"))
                                              + "&ext=&rrid=&stime=");
                                }
                                byte[] bt = null;
                                if (mess_supplier.Equals("快易通"))
                                {
                                    bt = System.Text.Encoding.GetEncoding("gb2312").GetBytes(msg_content.ToString());
                                }
                                else
                                {
                                    bt = System.Text.Encoding.GetEncoding("GBK").GetBytes(msg_content.ToString());
                                }
                                string msg_url = "";
                                if (mess_supplier.Equals("吉信通"))
                                {
                                    msg_url = link_net_ref + "id=" +
                                                HttpUtility.UrlEncode(link_net_user, System.Text.Encoding.GetEncoding("gb2312")) +
                                            "&pwd=" + HttpUtility.UrlEncode(info, System.Text.Encoding.GetEncoding("gb2312")) +
                                             "&to=" + HttpUtility.UrlEncode(chz_mobile, System.Text.Encoding.GetEncoding("gb2312")) +
                                             "&content=" + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312")) +
                                             "&time=";
                                }
                                else if (mess_supplier.Equals("三三得玖"))
                                {
                                    msg_url = link_net_ref + "username=" + link_net_id + ":"
                                                 + link_net_user
                                                 + "&password=" + link_net_pass
                                                 + "&from=001&to=" + chz_mobile + "&content="
                                                 + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312"))
                                                 + "&presendTime=";
                                }
                                else if (mess_supplier.Equals("快易通"))
                                {
                                    msg_url = link_net_ref;
                                }
                                else
                                {
                                    msg_url = "";
                                }
                                try
                                {
                                    HttpWebRequest objWebRequest5 = (HttpWebRequest)WebRequest.Create(msg_url);
                                    objWebRequest5.Timeout = 5000;
                                    objWebRequest5.Method = "POST";
                                    objWebRequest5.ContentType = "application/x-www-form-urlencoded";
                                    objWebRequest5.ContentLength = bt.Length;

                                    //提交请求数据
                                    System.IO.Stream stream5;
                                    stream5 = objWebRequest5.GetRequestStream();
                                    stream5.Write(bt, 0, bt.Length);
                                    stream5.Close();
                                    // The top-up path writes in the same order as the payment
                                    // path, with "4" passed to InsertCardIdScore instead of "5".
                                    objWebRequest5.GetResponse().Close();

                                    //修改不符条件的积分活动重复执行积分错误BUG  修改积分规则的更新值
                                    bllDataOfSqlServer.InsertCardIdScore(chz_card_id, "4");

                                    // Top-ups and payments both mark their rows through
                                    // UpdateStatus2, while consumption, new cards and points
                                    // exchange use UpdateStatus1.
                                    bllDataOfSqlServer.UpdateStatus2(dt_list.Rows[k]["card_id"].ToString(), dt_list.Rows[k]["flow_id"].ToString());

                                    bllDataOfSqlServer.InsertLog((content + link_net_year).ToString(), chz_mobile,
                                                "储值卡充值自动发送", dt_list.Rows[k]["vip_name"].ToString());

                                }
                                catch
                                {

                                }
                            }
                        }
                    }
                }
                #endregion

                #region 新发卡
                {
                    DataTable dt_list = new DataTable();
                    string vip_new = dt_taitem.Rows[0]["vip_new"].ToString();
                    string[] acc_vip_new = vip_new.Split('/');

                    if (acc_vip_new[0].ToString().Equals("1"))
                    {
                        // In this branch every row from GetVipNewCard is sent, with no check on
                        // oper_date. The eshop4 and YYT6 branches keep only rows inside today's
                        // window.
                        dt_list = bllDataOfSqlServer.GetVipNewCard();

                        for (int v = 0; v < dt_list.Rows.Count; v++)
                        {
                            string kh_mobile = dt_list.Rows[v]["mobile"].ToString();
                            string kh_card_id = dt_list.Rows[v]["card_id"].ToString();

                            if (kh_mobile.Trim() != "")
                            {
                                // Field 1 of vip_new is the template. A setting of just "1" has no
                                // field 1, so reading it throws IndexOutOfRangeException at the
                                // first member with a mobile; nothing catches it in this branch,
                                // and the handler ends with the timer off.
                                string content = bllDataOfSqlServer.SetParamtes(acc_vip_new[1].ToString(), kh_mobile, "", kh_card_id, 0, "");
                                string info = link_net_pass;
                                StringBuilder msg_content = new StringBuilder();
                                if (!mess_supplier.Equals("快易通"))
                                {
                                    if (mess_supplier.Equals("三三得玖"))
                                    {
                                        msg_content.Append("username=" + link_net_id + ":"
                                                      + link_net_user
                                                      + "&password=" + link_net_pass
                                                      + "&from=001&to=" + kh_mobile + "&content="
                                                      + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312"))
                                                      + "&presendTime=");
                                    }
                                    else
                                    {
                                        msg_content.Append("id=" + link_net_user
                                                    + "&pwd=" + info + "&mobile=" + kh_mobile + "&content=" + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312")));
                                    }
                                }
                                else
                                {
                                    msg_content.Append("sn=" + link_net_user
                                              + "&pwd=" + EncryptAndDecrypt.GetMd5(link_net_user + link_net_pass)
                                              + "&mobile=" + kh_mobile
                                              + "&content=" + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312"))
                                              + "&ext=&rrid=&stime=");
                                }
                                byte[] bt = null;

                                if (mess_supplier.Equals("快易通"))
                                {
                                    bt = System.Text.Encoding.GetEncoding("gb2312").GetBytes(msg_content.ToString());
                                }
                                else
                                {
                                    bt = System.Text.Encoding.GetEncoding("GBK").GetBytes(msg_content.ToString());
                                }

                                string msg_url = "";
                                if (mess_supplier.Equals("吉信通"))
                                {
                                    msg_url = link_net_ref + "id=" +
                                                HttpUtility.UrlEncode(link_net_user, System.Text.Encoding.GetEncoding("gb2312")) +
                                            "&pwd=" + HttpUtility.UrlEncode(info, System.Text.Encoding.GetEncoding("gb2312")) +
                                             "&to=" + HttpUtility.UrlEncode(kh_mobile, System.Text.Encoding.GetEncoding("gb2312")) +
                                             "&content=" + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312")) +
                                             "&time=";
                                }
                                else if (mess_supplier.Equals("三三得玖"))
                                {
                                    msg_url = link_net_ref + "username=" + link_net_id + ":"
                                                 + link_net_user
                                                 + "&password=" + link_net_pass
                                                 + "&from=001&to=" + kh_mobile + "&content="
                                                 + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312"))
                                                 + "&presendTime=";
                                }
                                else if (mess_supplier.Equals("快易通"))
                                {
                                    msg_url = link_net_ref;
                                }
                                else
                                {
                                    msg_url = "";
                                }
                                try
                                {
                                    HttpWebRequest objWebRequest6 = (HttpWebRequest)WebRequest.Create(msg_url);
                                    objWebRequest6.Timeout = 5000;
                                    objWebRequest6.Method = "POST";
                                    objWebRequest6.ContentType = "application/x-www-form-urlencoded";
                                    objWebRequest6.ContentLength = bt.Length;

                                    //提交请求数据
                                    System.IO.Stream stream6;
                                    stream6 = objWebRequest6.GetRequestStream();
                                    stream6.Write(bt, 0, bt.Length);
                                    stream6.Close();
                                    objWebRequest6.GetResponse().Close();


                                    // No lookup guards a new-card send; this update of card and
                                    // flow_id is the only record written for the row apart from
                                    // the log.
                                    bllDataOfSqlServer.UpdateStatus1(dt_list.Rows[v]["card_id"].ToString(), dt_list.Rows[v]["flow_id"].ToString());

                                    bllDataOfSqlServer.InsertLog((content + link_net_year).ToString(), kh_mobile,
                                                "新办会员自动发送", dt_list.Rows[v]["vip_name"].ToString());

                                }
                                catch (Exception er)
                                {

                                }
                            }
                        }
                    }
                }

                {
                    DataTable dt_list = new DataTable();
                    // This block reads vip_giv3 and logs the send as a points exchange, even
                    // though it sits inside the new-card region.
                    string vip_grade = dt_taitem.Rows[0]["vip_giv3"].ToString();
                    // vip_giv3 is read in the form "flag/template" here: field 0 is the switch and
                    // field 1 the template.
                    string[] acc_vip_grade = vip_grade.Split('/');

                    if (acc_vip_grade[0].ToString().Equals("1"))
                    {
                        // GetVipGift takes no arguments, so neither today's window nor a threshold
                        // from the settings limits which rows come back.
                        dt_list = bllDataOfSqlServer.GetVipGift();

                        for (int p = 0; p <= dt_list.Rows.Count - 1; p++)
                        {
                            string kkP_mobile = dt_list.Rows[p]["mobile"].ToString();
                            string kkP_card_id = dt_list.Rows[p]["card_id"].ToString();

                            if (kkP_mobile.Trim() != "")
                            {
                                decimal giv_num = 0;
                                // An unparsable or empty giv_acc_num leaves giv_num at 0, and 0 is
                                // what SetParamtes receives.
                                decimal.TryParse(dt_list.Rows[p]["giv_acc_num"].ToString(), out giv_num);
                                // giv_num is the only non-zero amount this branch passes to
                                // SetParamtes; every other section of the branch passes 0.
                                string content = bllDataOfSqlServer.SetParamtes(acc_vip_grade[1].ToString(), kkP_mobile, "", kkP_card_id, giv_num, "");
                                string info = link_net_pass;
                                StringBuilder msg_content = new StringBuilder();
                                if (!mess_supplier.Equals("快易通"))
                                {
                                    if (mess_supplier.Equals("三三得玖"))
                                    {
                                        msg_content.Append("username=" + link_net_id + ":"
                                                      + link_net_user
                                                      + "&password=" + link_net_pass
                                                      + "&from=001&to=" + kkP_mobile + "&content="
                                                      + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312"))
                                                      + "&presendTime=");
                                    }
                                    else
                                    {
                                        msg_content.Append("id=" + link_net_user
                                                    + "&pwd=" + info + "&mobile=" + kkP_mobile + "&content=" + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312")));
                                    }
                                }
                                else
                                {
                                    msg_content.Append("sn=" + link_net_user
                                              + "&pwd=" + EncryptAndDecrypt.GetMd5(link_net_user + link_net_pass)
                                              + "&mobile=" + kkP_mobile
                                              + "&content=" + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312"))
                                              + "&ext=&rrid=&stime=");
                                }
                                byte[] bt = null;
                                if (mess_supplier.Equals("快易通"))
                                {
                                    bt = System.Text.Encoding.GetEncoding("gb2312").GetBytes(msg_content.ToString());
                                }
                                else
                                {
                                    bt = System.Text.Encoding.GetEncoding("GBK").GetBytes(msg_content.ToString());
                                }

                                string msg_url = "";
                                if (mess_supplier.Equals("吉信通"))
                                {
                                    msg_url = link_net_ref + "id=" +
                                                HttpUtility.UrlEncode(link_net_user, System.Text.Encoding.GetEncoding("gb2312")) +
                                            "&pwd=" + HttpUtility.UrlEncode(info, System.Text.Encoding.GetEncoding("gb2312")) +
                                             "&to=" + HttpUtility.UrlEncode(kkP_mobile, System.Text.Encoding.GetEncoding("gb2312")) +
                                             "&content=" + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312")) +
                                             "&time=";
                                }
                                else if (mess_supplier.Equals("三三得玖"))
                                {
                                    msg_url = link_net_ref + "username=" + link_net_id + ":"
                                                 + link_net_user
                                                 + "&password=" + link_net_pass
                                                 + "&from=001&to=" + kkP_mobile + "&content="
                                                 + HttpUtility.UrlEncode(content + link_net_year, System.Text.Encoding.GetEncoding("gb2312"))
                                                 + "&presendTime=";
                                }
                                else if (mess_supplier.Equals("快易通"))
                                {
                                    msg_url = link_net_ref;
                                }
                                else
                                {
                                    msg_url = "";
                                }
                                try
                                {
                                    HttpWebRequest objWebRequest7 = (HttpWebRequest)WebRequest.Create(msg_url);
                                    objWebRequest7.Timeout = 5000;
                                    objWebRequest7.Method = "POST";
                                    objWebRequest7.ContentType = "application/x-www-form-urlencoded";
                                    objWebRequest7.ContentLength = bt.Length;

                                    //提交请求数据
                                    System.IO.Stream stream7;
                                    stream7 = objWebRequest7.GetRequestStream();
                                    stream7.Write(bt, 0, bt.Length);
                                    stream7.Close();
                                    objWebRequest7.GetResponse().Close();
                                    // The row is marked by card and flow_id only after the body
                                    // was written without an exception. Until then it stays in
                                    // GetVipGift's result.
                                    bllDataOfSqlServer.UpdateStatus1(dt_list.Rows[p]["card_id"].ToString(), dt_list.Rows[p]["flow_id"].ToString());
                                    bllDataOfSqlServer.InsertLog((content + link_net_year).ToString(), kkP_mobile,
                                                "积分兑换自动发送", dt_list.Rows[p]["vip_name"].ToString());

                                }
                                catch (Exception er)
                                {

                                }
                            }
                        }
                    }
                }
                #endregion

                #region 发送待发短信

                // The pending rows carry a finished text in mess: no template, no SetParamtes call
                // and no link_net_year suffix are applied before it is sent.
                DataTable dt_waitforFlow = new DataTable();

                // Rows stay in this list until UpdateSendFlag is called for their flow_id, so a
                // failed row is retried on every run.
                dt_waitforFlow = bllDataOfSqlServer.GetWaitForSendFlow();

                // Every pending row returned is tried in this run; nothing here limits how many
                // are sent.
                foreach (DataRow row in dt_waitforFlow.Rows)
                {
                    string url = "";
                    string mobile = row["mobile"].ToString();
                    // mobile and mess are taken as stored. mess is the only value URL-encoded for
                    // all three named suppliers, and the account, password and mobile are encoded
                    // only for the first.
                    string mess = row["mess"].ToString();
                    // The unbox needs the column to be exactly decimal. An integer column or
                    // DBNull throws InvalidCastException here. That is before the try below, and
                    // this branch has no outer try, so it ends the whole handler with the timer
                    // off.
                    decimal flow_id = (decimal)row["flow_id"];
                    if (mess_supplier.Equals("吉信通"))
                    {
                        // Each value is URL-encoded in gb2312 and appended to link_net_ref, which
                        // again gets no separator of its own. Digits are not escaped by UrlEncode,
                        // so a mobile number passes through unchanged.
                        url = link_net_ref + "id=" + HttpUtility.UrlEncode(link_net_user, Encoding.GetEncoding("gb2312")) +
                                   "&pwd=" + HttpUtility.UrlEncode(link_net_pass, Encoding.GetEncoding("gb2312")) +
                                    "&to=" + HttpUtility.UrlEncode(mobile, Encoding.GetEncoding("gb2312")) +
                                    "&content=" + HttpUtility.UrlEncode(mess, Encoding.GetEncoding("gb2312")) + "&time=";
                    }
                    else if (mess_supplier.Equals("三三得玖"))
                    {
                        // For this supplier only mess is encoded; the id, account, password and
                        // mobile go into the URL as they are.
                        url = link_net_ref + "username=" + link_net_id + ":" + link_net_user + "&password=" + link_net_pass +
                                    "&from=001&to=" + mobile + "&content=" + HttpUtility.UrlEncode(mess, Encoding.GetEncoding("gb2312")) + "&presendTime=";
                    }
                    else if (mess_supplier.Equals("快易通"))
                    {
                        // The MD5 layout appears here as a query string on link_net_ref, while the
                        // sections above posted the same fields in a body to link_net_ref alone.
                        url = link_net_ref + "sn=" + link_net_user + "&pwd=" + EncryptAndDecrypt.GetMd5(link_net_user + link_net_pass) +
                                    "&mobile=" + mobile + "&content=" + HttpUtility.UrlEncode(mess, Encoding.GetEncoding("gb2312")) + "&ext=&rrid=&stime=";
                    }
                    else
                    {
                        url = "";
                    }
                    try
                    {
                        // This is a GET with every field in the query string, unlike the POST
                        // sends above. No Timeout is set, so each GetResponse can wait the library
                        // default of 100 seconds before the catch below is reached.
                        WebRequest hr = WebRequest.Create(url);
                        // GetResponse throws WebException for an error status, a refused
                        // connection or a timeout. The catch at the end of this loop swallows it,
                        // so the row stays pending and the loop moves on to the next one.
                        WebResponse hres = hr.GetResponse();
                        Stream hresp = hres.GetResponseStream();
                        StreamReader hreader = new StreamReader(hresp);
                        // StreamReader created without an encoding argument decodes the reply as
                        // UTF-8 unless a byte order mark says otherwise. The whole body is read,
                        // but only its first '/' field is used below.
                        string hrst = hreader.ReadToEnd();
                        hreader.Close();
                        hres.Close();
                        // Only the text before the first '/' decides the outcome. "0/123" gives
                        // res 0. "OK:5" passes the prefix test for the supplier below and res
                        // becomes 200. "-1/x" parses to -1, which matches no success code.
                        string[] feedback = hrst.Split('/');
                        // res starts at 0 and, for the first supplier tested below, is set only to
                        // 200. That starting 0 is never compared for that supplier, because a
                        // reply without "OK:" leaves through continue first.
                        int res = 0;
                        bool isNotError;
                        if (mess_supplier.Equals("三三得玖"))
                        {
                            // For the supplier named above, success is a reply starting with
                            // "OK:". It is mapped to 200 so that the shared code check below can
                            // treat it like a number.
                            isNotError = !feedback[0].StartsWith("OK:");
                            if (!isNotError)
                            {
                                res = 200;
                            }
                        }
                        else
                        {
                            // int.TryParse allows leading and trailing white space and a sign, so
                            // replies such as " 0", "+0", or "0" followed by a line break all give
                            // res 0.
                            isNotError = !int.TryParse(feedback[0], out res);
                        }
                        // A true value means the first field was not recognised, either as the
                        // "OK:" prefix or as an integer. The row keeps its pending state and is
                        // offered again by GetWaitForSendFlow on a later run.
                        if (isNotError)
                        {
                            continue;
                        }
                        // Success codes differ per supplier: 200 for the mapped "OK:" reply, 1 for
                        // the supplier tested next, and 0 for every other supplier. Any other
                        // parsed number leaves the row pending without any log entry.
                        if (mess_supplier.Equals("三三得玖"))
                        {
                            if (res == 200)
                            {
                                // In this method UpdateSendFlag is the only call that changes a
                                // pending row, and it is keyed by the decimal flow_id read at the
                                // top of the loop.
                                bllDataOfSqlServer.UpdateSendFlag(flow_id);
                            }
                        }
                        else if (mess_supplier.Equals("快易通"))
                        {
                            if (res == 1)
                            {
                                bllDataOfSqlServer.UpdateSendFlag(flow_id);
                            }
                        }
                        else
                        {
                            if (res == 0)
                            {
                                bllDataOfSqlServer.UpdateSendFlag(flow_id);
                            }
                        }
                    }
                    catch { }
                }
                #endregion

                #endregion
            }
            else if (GlobalVar.AppCode == "eshop4")
            {
                #region 销售短信

                // This comparison of AppCode is case-sensitive, unlike the lower-cased ones above.
                // Only the times of the window survive; they are rebuilt on today's date below.
                DateTime begintime = Convert.ToDateTime(sms_start);
                // These conversions are outside every try of this branch: a window that does not
                // parse ends the handler before the first section, with the timer still off.
                DateTime endtime = Convert.ToDateTime(sms_end);

                //当前发送短信的时间
                DateTime endnowtime = System.DateTime.Now;

                //当前活动开始结束时间（限定当天）
                begintime = new DateTime(endnowtime.Year, endnowtime.Month, endnowtime.Day, begintime.Hour, begintime.Minute, begintime.Second);
                endtime = new DateTime(endnowtime.Year, endnowtime.Month, endnowtime.Day, endtime.Hour, endtime.Minute, endtime.Second);

                #region 储值卡余额低于多少元

                // Each section has its own try, so one failing rule does not stop the later ones.
                // The catch logs the error and calls Start, which re-enables the timer while the
                // run continues.
                try
                {
                    // From here on this branch sends through sendMessage.SendMessageByJxt, passing
                    // only the message text and the mobile; no body, URL or encoding is built in
                    // this method.
                    DataTable dt_listh = new DataTable();

                    string card_little = dt_taitem.Rows[0]["card_little"].ToString();
                    string[] acc_card_little = card_little.Split('/');

                    if (acc_card_little[0].ToString().Equals("1"))
                    {
                        dt_listh = bllDataOfSqlServer.GetVipSaveScore(Convert.ToInt32(acc_card_little[0]));

                        for (int i = 0; i <= dt_listh.Rows.Count - 1; i++)
                        {
                            // A value that cannot be decrypted or parsed is caught by this
                            // section's outer try: the remaining low-balance rows are skipped, but
                            // the later rules still run.
                            decimal dd = Convert.ToDecimal(EncryptAndDecrypt.Decrypt(dt_listh.Rows[i]["residual_amt"].ToString()));
                            int dd_acc = (Convert.ToInt32(dd) / 10000);

                            // The same rounding and truncation apply as in the FS branch: a
                            // decrypted 1999999.9 rounds to 2000000, dividing by 10000 gives 200,
                            // and 200 is not below a threshold of 200, so that member is not
                            // selected.
                            if ((dd_acc) < Convert.ToInt32(acc_card_little[1]))
                            {
                                string sa_mobile = dt_listh.Rows[i]["mobile"].ToString();
                                string sa_card_id = dt_listh.Rows[i]["card_id"].ToString();

                                if (sa_mobile.Trim() != "")
                                {
                                    //----控制重复发送
                                    DataTable dt_listh1 = new DataTable();
                                    dt_listh1 = bllDataOfSqlServer.GetVipStoredAmt(sa_card_id, Convert.ToInt32(acc_card_little[1]));

                                    if (dt_listh1.Rows.Count == 0)
                                    {
                                        string content = bllDataOfSqlServer.SetParamtes(acc_card_little[2].ToString(), sa_mobile, "", sa_card_id, 0, "");
                                        // The inner try covers only the send and its records, so a
                                        // failure for one member is logged and the loop goes on to
                                        // the next one.
                                        try
                                        {
                                            // Only SendType "0" sends an SMS and writes the "D"
                                            // record, and "1" writes only the Wx record. "2"
                                            // writes nothing in this section of this branch.
                                            if (GlobalVar.SendType == "0")
                                            {
                                                string returnMsg = string.Empty;

                                                // The returned bool and returnMsg are not used here:
                                                // the "D" record and the log follow whenever the
                                                // call returns without throwing. The text sent is
                                                // the content alone; link_net_year is added only to
                                                // the logged copy.
                                                sendMessage.SendMessageByJxt(content, sa_mobile, out returnMsg);

                                                //插入信息
                                                //--控制重复发送
                                                bllDataOfSqlServer.InsertNewVipScore(sa_card_id, "D", Convert.ToInt32(acc_card_little[1]));
                                                // This InsertLog overload also receives the card
                                                // number, which the FS branch did not pass.
                                                bllDataOfSqlServer.InsertLog((content + link_net_year).ToString(), sa_mobile,
                                                            "储值卡余额提醒自动发送", dt_listh.Rows[i]["vip_name"].ToString(), sa_card_id);

                                            }
                                            else if (GlobalVar.SendType == "1")
                                            {
                                                // No SMS is sent for SendType "1". The Wx record
                                                // uses the same card, code and threshold as the SMS
                                                // record.
                                                bllDataOfSqlServer.InsertNewVipScoreWx(sa_card_id, "D", Convert.ToInt32(acc_card_little[1]));
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            ErrorLog.WriteErrorLog("发送【会员储值卡金额低于】短信给运营商时报错" + ex.Message);
                                            this._myTimer.Start();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // ex.ToString() includes the stack trace; most other catches in this branch
                    // log only ex.Message.
                    ErrorLog.WriteErrorLog("发送【会员储值卡金额低于】短信报错：" + ex.ToString());
                    this._myTimer.Start();
                }
                #endregion

                #region 会员消费满X元
                try
                {
                    DataTable dt_list = new DataTable();
                    // The settings are read inside the try, so a missing consumer_auto or
                    // vip_sale_single column throws ArgumentException that is caught, logged and
                    // followed by Start, and the birthday rules still run.
                    string consumer_auto = dt_taitem.Rows[0]["consumer_auto"].ToString();
                    string[] acc_consumer_auto = consumer_auto.Split('/');
                    bool vip_sale_single = dt_taitem.Rows[0]["vip_sale_single"].ToString() == "1" ? true : false;


                    // In this branch, consumption messages go out only for SendType "0"; any other
                    // value skips the whole section.
                    if (acc_consumer_auto[0].ToString().Equals("1") && GlobalVar.SendType == "0")
                    {
                        // GetObjpoAllListiShop4 takes the place of GetObjpoAllList4 used by the FS
                        // branch, with the same amount and window arguments.
                        dt_list = bllDataOfSqlServer.GetObjpoAllListiShop4(Convert.ToInt32(acc_consumer_auto[1]), begintime.ToString(), endtime.ToString());

                        for (int j = 0; j < dt_list.Rows.Count; j++)
                        {
                            string ss_mobile = dt_list.Rows[j]["mobile"].ToString();

                            if (ss_mobile.Trim() != "")
                            {
                                string ss_flow_no = dt_list.Rows[j]["flow_no"].ToString();//取得消费流水号,用于效果统计以及防止重复发送
                                string ss_card_id = dt_list.Rows[j]["card_id"].ToString();//会员卡卡号
                                string content = bllDataOfSqlServer.SetParamtes(acc_consumer_auto[2].ToString(), ss_mobile, ss_flow_no, ss_card_id, 0, "");
                                try
                                {
                                    string returnMsg = string.Empty;

                                    // The bool returned is not used: the status updates and the
                                    // log follow whenever the call returns without throwing.
                                    sendMessage.SendMessageByJxt(content, ss_mobile, out returnMsg);

                                    if (vip_sale_single)
                                    {
                                        // Eshop5UpdateStatus2 is called with two arguments here,
                                        // while the marketing section of the eshop5 family passes
                                        // a third argument, true only for SendType "2".
                                        bllDataOfSqlServer.Eshop5UpdateStatus2(dt_list.Rows[j]["card_id"].ToString(), dt_list.Rows[j]["flow_no"].ToString());
                                    }
                                    bllDataOfSqlServer.UpdateStatus1(dt_list.Rows[j]["card_id"].ToString(), dt_list.Rows[j]["flow_id"].ToString());
                                    bllDataOfSqlServer.InsertLog((content + link_net_year).ToString(), ss_mobile,
                                           "会员消费满自动发送", dt_list.Rows[j]["vip_name"].ToString(), dt_list.Rows[j]["card_id"].ToString());
                                }
                                catch (Exception ex)
                                {
                                    ErrorLog.WriteErrorLog("发送【会员消费X元以上】短信给运营商时报错" + ex.Message);
                                    this._myTimer.Start();
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("发送【会员消费X元以上】短信报错：" + ex.Message);
                    this._myTimer.Start();
                }
                #endregion

                #region 会员生日前X天
                try
                {
                    DataTable dt_list = new DataTable();
                    string vip = dt_taitem.Rows[0]["vip"].ToString();
                    string[] acc_vip = vip.Split('/');

                    if (acc_vip[0].ToString().Equals("1"))
                    {
                        string time_Start = dt_taitem.Rows[0]["time_Start"].ToString();
                        string time_end = dt_taitem.Rows[0]["time_end"].ToString();
                        // If time_Start or time_end cannot be parsed, the exception is caught by
                        // this section's try, logged, Start is called, and the baby birthday rule
                        // below still runs.
                        DateTime begintime1 = Convert.ToDateTime(time_Start);
                        DateTime endtime1 = Convert.ToDateTime(time_end);
                        DateTime endnowtime1 = DateTime.Now;
                        if (System.DateTime.Compare(begintime1, endnowtime1) < 0 &&
                            System.DateTime.Compare(endtime1, endnowtime1) > 0)
                        {
                            dt_list = bllDataOfSqlServer.GetObjpoAllList2(Convert.ToInt32(acc_vip[1]));

                            for (int m = 0; m <= dt_list.Rows.Count - 1; m++)
                            {

                                string aa_mobile = dt_list.Rows[m]["mobile"].ToString();
                                string aa_card_id = dt_list.Rows[m]["card_id"].ToString();
                                if (aa_mobile.Trim() != "")
                                {
                                    string content = bllDataOfSqlServer.SetParamtes(acc_vip[2].ToString(), aa_mobile, "", aa_card_id, 0, "");

                                    if (bllDataOfSqlServer.GetVipBirthdaySendYear(aa_card_id, DateTime.Now.Year.ToString().Trim()))
                                    {
                                        try
                                        {
                                            // SendType "0" sends the SMS and writes birthday
                                            // record "7", and "1" writes only the Wx record. "2"
                                            // writes nothing here.
                                            if (GlobalVar.SendType == "0")
                                            {
                                                string returnMsg = string.Empty;

                                                if (GlobalVar.SendType == "0")
                                                {
                                                    sendMessage.SendMessageByJxt(content, aa_mobile, out returnMsg);
                                                }
                                                //插入生日记录到vip_birthday
                                                bllDataOfSqlServer.InsertNewVipBirthday(aa_card_id, DateTime.Now.Year.ToString(), "7");
                                                bllDataOfSqlServer.InsertLog((content + link_net_year).ToString(), aa_mobile,
                                                            "会员生日前自动发送", dt_list.Rows[m]["vip_name"].ToString(), aa_card_id);
                                            }
                                            else if (GlobalVar.SendType == "1")
                                            {
                                                // With SendType "1", the Wx record takes the place
                                                // of both the SMS and the "7" record; the same year
                                                // check above decides whether it is written.
                                                bllDataOfSqlServer.InsertNewVipBirthdayWx(aa_card_id, DateTime.Now.Year.ToString(), "7");
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            ErrorLog.WriteErrorLog("发送【会员生日前X天】短信给运营商时报错" + ex.Message);
                                            this._myTimer.Start();
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("发送【会员生日前X天】短信报错：" + ex.Message);
                    this._myTimer.Start();
                }
                #endregion

                #region 宝宝生日前X天
                try
                {
                    DataTable dt_list = new DataTable();
                    // vipbabybirthday has the same "flag/number/template" form as vip, and it
                    // shares time_Start and time_end with the member birthday rule.
                    string vip = dt_taitem.Rows[0]["vipbabybirthday"].ToString();
                    string[] acc_vipbaby = vip.Split('/');

                    if (acc_vipbaby[0].ToString().Equals("1"))
                    {
                        string time_Start = dt_taitem.Rows[0]["time_Start"].ToString();
                        string time_end = dt_taitem.Rows[0]["time_end"].ToString();
                        // The window is parsed again for the baby rule; a bad value fails here too
                        // and is caught by this section's own try, so it does not stop the rules
                        // that follow.
                        DateTime begintime1 = Convert.ToDateTime(time_Start);
                        DateTime endtime1 = Convert.ToDateTime(time_end);
                        DateTime endnowtime1 = DateTime.Now;
                        if (System.DateTime.Compare(begintime1, endnowtime1) < 0 &&
                            System.DateTime.Compare(endtime1, endnowtime1) > 0)
                        {
                            dt_list = bllDataOfSqlServer.GetObjpoAllListBabyBirthday(Convert.ToInt32(acc_vipbaby[1]));

                            for (int m = 0; m <= dt_list.Rows.Count - 1; m++)
                            {

                                string aa_mobile = dt_list.Rows[m]["mobile"].ToString();
                                string aa_card_id = dt_list.Rows[m]["card_id"].ToString();
                                if (aa_mobile.Trim() != "")
                                {
                                    string content = bllDataOfSqlServer.SetParamtes(acc_vipbaby[2].ToString(), aa_mobile, "", aa_card_id, 0, "");

                                    // Baby birthdays have their own year check but record through
                                    // InsertNewVipBirthday with "B", the same method member
                                    // birthdays use with "7".
                                    if (bllDataOfSqlServer.GetBabyBirthdaySendYear(aa_card_id, DateTime.Now.Year.ToString().Trim()))
                                    {
                                        try
                                        {
                                            if (GlobalVar.SendType == "0")
                                            {
                                                string returnMsg = string.Empty;

                                                if (GlobalVar.SendType == "0")
                                                {
                                                    sendMessage.SendMessageByJxt(content, aa_mobile, out returnMsg);
                                                }
                                                //插入生日记录到vip_birthday
                                                bllDataOfSqlServer.InsertNewVipBirthday(aa_card_id, DateTime.Now.Year.ToString(), "B");
                                                // This log call passes no card number, while the
                                                // member birthday log above passes aa_card_id.
                                                bllDataOfSqlServer.InsertLog((content + link_net_year).ToString(), aa_mobile, "宝宝生日前自动发送", dt_list.Rows[m]["vip_name"].ToString());
                                            }
                                            else if (GlobalVar.SendType == "1")
                                            {
                                                // SendType "1" writes the Wx birthday record with
                                                // "B", the same code the SMS path records for "0".
                                                bllDataOfSqlServer.InsertNewVipBirthdayWx(aa_card_id, DateTime.Now.Year.ToString(), "B");
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            ErrorLog.WriteErrorLog("发送【宝宝生日前X天】短信给运营商时报错" + ex.Message);
                                            this._myTimer.Start();
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("发送【宝宝生日前X天】短信报错：" + ex.Message);
                    this._myTimer.Start();
                }
                #endregion

                #region 会员储值卡金额满X元
                try
                {
                    DataTable dt_list = new DataTable();
                    string acc_num = dt_taitem.Rows[0]["acc_num"].ToString();
                    string[] acc_acc_num = acc_num.Split('/');

                    if (acc_acc_num[0].ToString().Equals("1"))
                    {
                        // The threshold is converted inside the try, so a non-numeric field 1 ends
                        // only this section, with a log line and a call to Start.
                        dt_list = bllDataOfSqlServer.GetObjpoAllList5(Convert.ToInt32(acc_acc_num[1]));

                        for (int n = 0; n <= dt_list.Rows.Count - 1; n++)
                        {
                            string kk_mobile = dt_list.Rows[n]["mobile"].ToString();
                            string kk_card_id = dt_list.Rows[n]["card_id"].ToString();

                            if (kk_mobile.Trim() != "")
                            {
                                DataTable dt_list1 = new DataTable();
                                // The content and this lookup are produced for every member with a
                                // mobile. The row count below decides whether anything is sent.
                                dt_list1 = bllDataOfSqlServer.GetVipSendScore(kk_card_id, Convert.ToInt32(acc_acc_num[1]));
                                string content = bllDataOfSqlServer.SetParamtes(acc_acc_num[2].ToString(), kk_mobile, "", kk_card_id, 0, "");
                                if (dt_list1.Rows.Count == 0)
                                {
                                    try
                                    {
                                        if (GlobalVar.SendType == "0")
                                        {
                                            string returnMsg = string.Empty;

                                            if (GlobalVar.SendType == "0")
                                            {
                                                sendMessage.SendMessageByJxt(content, kk_mobile, out returnMsg);
                                            }
                                            //插入信息
                                            bllDataOfSqlServer.InsertNewVipScore(kk_card_id, "J", Convert.ToInt32(acc_acc_num[1]));
                                            bllDataOfSqlServer.InsertLog((content + link_net_year).ToString(), kk_mobile,
                                                        "会员积分满自动发送", dt_list.Rows[n]["vip_name"].ToString(), kk_card_id);
                                        }
                                        else if (GlobalVar.SendType == "1")
                                        {
                                            // For SendType "1", the Wx record uses the same "J"
                                            // code and threshold as the record written for "0".
                                            bllDataOfSqlServer.InsertNewVipScoreWx(kk_card_id, "J", Convert.ToInt32(acc_acc_num[1]));
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // The error line contains the message text and the mobile
                                        // number, followed directly by the exception message with
                                        // no separator.
                                        ErrorLog.WriteErrorLog("发送【会员积分满X分】短信给运营商时报错，短信地址内容为：" + content + ",手机号：" + kk_mobile + ex.Message);
                                        this._myTimer.Start();
                                    }
                                }
                            }
                        }

                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("发送【会员积分满X分】短信报错：" + ex.Message);
                    this._myTimer.Start();
                }
                #endregion

                #region 会员剩余积分满X分
                try
                {
                    DataTable dt_list = new DataTable();
                    // remainderIntegral has the form "flag/threshold/template".
                    string acc_num = dt_taitem.Rows[0]["remainderIntegral"].ToString();
                    string[] acc_acc_num = acc_num.Split('/');

                    // As in the other sections, the rule is enabled only when the first '/' field
                    // is exactly "1".
                    if (acc_acc_num[0].Equals("1"))
                    {
                        // GetRemainderIntegral receives the threshold from field 1; from there on,
                        // each row's own RemainderIntegral value is what the check and the record
                        // use.
                        dt_list = bllDataOfSqlServer.GetRemainderIntegral(Convert.ToInt32(acc_acc_num[1]));

                        for (int i = 0; i <= dt_list.Rows.Count - 1; i++)
                        {
                            string kk_mobile = dt_list.Rows[i]["mobile"].ToString();
                            string kk_card_id = dt_list.Rows[i]["card_id"].ToString();
                            if (kk_mobile.Trim() != "")
                            {
                                // Both this check and the "R" record written after a send use the
                                // member's current RemainderIntegral. The configured threshold in
                                // acc_acc_num[1] is used only to choose the rows.
                                bool result = bllDataOfSqlServer.IsSendRemainderIntegralMessage(kk_card_id, Convert.ToInt32(dt_list.Rows[i]["RemainderIntegral"]));
                                // The content is produced for every member with a mobile, even
                                // when the check above has already returned true and nothing will
                                // be sent.
                                string content = bllDataOfSqlServer.SetParamtes(acc_acc_num[2].ToString(), kk_mobile, "", kk_card_id, 0, "");
                                if (!result)
                                {
                                    try
                                    {
                                        // Unlike the other sections of this branch, this one also
                                        // sends for SendType "2" and has no Wx path. SendType "1"
                                        // does nothing here.
                                        if (GlobalVar.SendType == "0" || GlobalVar.SendType == "2")
                                        {
                                            string returnMsg = string.Empty;

                                            sendMessage.SendMessageByJxt(content, kk_mobile, out returnMsg);
                                            //插入信息
                                            bllDataOfSqlServer.InsertNewVipScore(kk_card_id, "R", Convert.ToInt32(dt_list.Rows[i]["RemainderIntegral"]));
                                            // The "R" record written above uses the same current
                                            // RemainderIntegral that the check was given. Neither
                                            // the text sent nor this logged copy has link_net_year
                                            // appended, unlike the other sections.
                                            bllDataOfSqlServer.InsertLog(content.ToString(), kk_mobile,
                                                        "会员剩余积分满自动发送", dt_list.Rows[i]["vip_name"].ToString(), kk_card_id);
                                        }

                                    }
                                    catch (Exception ex)
                                    {
                                        // This catch neither calls Start nor rethrows. A failure
                                        // leaves only a log entry, with no "R" record and no log
                                        // of the send.
                                        ErrorLog.WriteErrorLog("发送【会员剩余积分满X分】短信给运营商时报错：" + ex.Message);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // This outer catch does not call Start either; a failure of the whole section
                    // is only logged, and the timer comes back through another catch or the final
                    // Enabled.
                    ErrorLog.WriteErrorLog("发送【会员剩余积分满X分】短信报错：" + ex.Message);
                }
                #endregion

                #region 储值卡付款短信
                try
                {
                    DataTable dt_list = new DataTable();
                    string savecard_pay = dt_taitem.Rows[0]["savecard_pay"].ToString();
                    string[] acc_savecard_pay = savecard_pay.Split('/');

                    // In this branch, stored-card payment messages go out only for SendType "0".
                    if (acc_savecard_pay[0].ToString().Equals("1") && GlobalVar.SendType == "0")
                    {
                        dt_list = bllDataOfSqlServer.GetCardPay(begintime.ToString(), endtime.ToString());

                        for (int k = 0; k < dt_list.Rows.Count; k++)
                        {
                            string cz_mobile = dt_list.Rows[k]["mobile"].ToString();
                            string cz_flow_no = dt_list.Rows[k]["flow_no"].ToString();

                            if (cz_mobile.Trim() != "")
                            {
                                string cz_card_id = dt_list.Rows[k]["card_id"].ToString();
                                string content = bllDataOfSqlServer.SetParamtes(acc_savecard_pay[1].ToString(), cz_mobile, cz_flow_no, cz_card_id, 0, "");
                                try
                                {
                                    string returnMsg = string.Empty;

                                    // The send result is discarded; InsertCardIdScore with "5",
                                    // UpdateStatus2 and the log follow whenever no exception is
                                    // thrown.
                                    sendMessage.SendMessageByJxt(content, cz_mobile, out returnMsg);
                                    //修改不符条件的积分活动重复执行积分错误BUG  修改积分规则的更新值
                                    bllDataOfSqlServer.InsertCardIdScore(cz_card_id, "5");
                                    bllDataOfSqlServer.UpdateStatus2(dt_list.Rows[k]["card_id"].ToString(), dt_list.Rows[k]["flow_id"].ToString());
                                    bllDataOfSqlServer.InsertLog((content + link_net_year).ToString(), cz_mobile,
                                           "储值卡付款自动发送", dt_list.Rows[k]["vip_name"].ToString(), dt_list.Rows[k]["card_id"].ToString());
                                }
                                catch (Exception ex)
                                {
                                    ErrorLog.WriteErrorLog("发送【储值卡消费】短信给运营商时报错，短信地址内容为：" + content + ",手机号：" + cz_mobile + ex.Message);
                                    this._myTimer.Start();
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("发送【储值卡消费】短信报错：" + ex.Message);
                    this._myTimer.Start();
                }
                #endregion

                #region 储值卡充值短信
                try
                {
                    DataTable dt_list = new DataTable();
                    string savecard_pay = dt_taitem.Rows[0]["card_save"].ToString();
                    string[] acc_savecard_pay = savecard_pay.Split('/');
                    // card_save is read inside this section's try, so a missing column or a short
                    // value ends only the top-up rule, with a log line and Start.
                    if (acc_savecard_pay[0].ToString().Equals("1") && GlobalVar.SendType == "0")
                    {
                        dt_list = bllDataOfSqlServer.GetCardSave(begintime.ToString(), endtime.ToString());

                        for (int k = 0; k < dt_list.Rows.Count; k++)
                        {
                            string chz_mobile = dt_list.Rows[k]["mobile"].ToString();
                            string chz_card_id = dt_list.Rows[k]["card_id"].ToString();
                            string chz_flow_no = dt_list.Rows[k]["flow_no"].ToString();
                            if (chz_mobile.Trim() != "")
                            {
                                string content = bllDataOfSqlServer.SetParamtes(acc_savecard_pay[1].ToString(), chz_mobile,
                                            chz_flow_no, chz_card_id, 0, "");

                                try
                                {
                                    string returnMsg = string.Empty;

                                    sendMessage.SendMessageByJxt(content, chz_mobile, out returnMsg);

                                    //修改不符条件的积分活动重复执行积分错误BUG  修改积分规则的更新值
                                    bllDataOfSqlServer.InsertCardIdScore(chz_card_id, "4");
                                    bllDataOfSqlServer.UpdateStatus2(dt_list.Rows[k]["card_id"].ToString(), dt_list.Rows[k]["flow_id"].ToString());
                                    bllDataOfSqlServer.InsertLog((content + link_net_year).ToString(), chz_mobile,
                                           "储值卡充值自动发送", dt_list.Rows[k]["vip_name"].ToString(), dt_list.Rows[k]["card_id"].ToString());
                                }
                                catch (Exception ex)
                                {
                                    ErrorLog.WriteErrorLog("发送【储值卡充值】短信给运营商时报错" + ex.Message);
                                    this._myTimer.Start();
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("发送【储值卡充值】短信报错：" + ex.Message);
                    this._myTimer.Start();
                }
                #endregion

                #region 新办卡短信
                try
                {
                    DataTable dt_list = new DataTable();
                    string vip_new = dt_taitem.Rows[0]["vip_new"].ToString();
                    string[] acc_vip_new = vip_new.Split('/');

                    if (acc_vip_new[0].ToString().Equals("1") && GlobalVar.SendType == "0")
                    {
                        // GetVipNewCard receives no window; every new-card row is fetched on each
                        // run and filtered by oper_date in the loop below.
                        dt_list = bllDataOfSqlServer.GetVipNewCard();

                        for (int v = 0; v < dt_list.Rows.Count; v++)
                        {
                            // oper_date must convert to a date; a DBNull value throws
                            // InvalidCastException, which is caught by this section's try. Rows
                            // outside today's window, both ends inclusive, are skipped and left
                            // unmarked.
                            DateTime oper_date = Convert.ToDateTime(dt_list.Rows[v]["oper_date"]);
                            // For a window from 08:00 to 21:30, a card opened at 21:30:00 today is
                            // sent, one opened at 21:30:01 is not, and one opened at 10:00 on the
                            // previous day is not either.
                            if (oper_date >= begintime && oper_date <= endtime)
                            {
                                string kh_mobile = dt_list.Rows[v]["mobile"].ToString();
                                string kh_card_id = dt_list.Rows[v]["card_id"].ToString();
                                if (kh_mobile.Trim() != "")
                                {
                                    string content = bllDataOfSqlServer.SetParamtes(acc_vip_new[1].ToString(), kh_mobile, "", kh_card_id, 0, "");
                                    try
                                    {
                                        string returnMsg = string.Empty;

                                        sendMessage.SendMessageByJxt(content, kh_mobile, out returnMsg);
                                        bllDataOfSqlServer.UpdateStatus1(dt_list.Rows[v]["card_id"].ToString(), dt_list.Rows[v]["flow_id"].ToString());
                                        bllDataOfSqlServer.InsertLog((content + link_net_year).ToString(), kh_mobile,
                                                    "新办会员自动发送", dt_list.Rows[v]["vip_name"].ToString(), dt_list.Rows[v]["card_id"].ToString());

                                    }
                                    catch (Exception ex)
                                    {
                                        ErrorLog.WriteErrorLog("发送【会员新发卡】短信给运营商时报错" + ex.Message);
                                        this._myTimer.Start();
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("发送【会员新发卡】短信报错：" + ex.Message);
                    this._myTimer.Start();
                }
                #endregion

                #region 积分兑换
                // This section has no outer try. A failure reading vip_giv3 or inside GetVipGift
                // ends the handler with the timer off. Only the per-member send is guarded, and
                // its catch does not call Start.
                DataTable dt_list_duihuan = new DataTable();
                string vip_duihuan = dt_taitem.Rows[0]["vip_giv3"].ToString();
                string[] acc_vip_duihuan = vip_duihuan.Split('/');


                // Any SendType other than "1" runs this section, including "2" and codes that no
                // other test in this method recognises.
                if (acc_vip_duihuan[0].ToString().Equals("1") && GlobalVar.SendType != "1")
                {
                    dt_list_duihuan = bllDataOfSqlServer.GetVipGift();

                    for (int v = 0; v < dt_list_duihuan.Rows.Count; v++)
                    {
                        string kh_mobile = dt_list_duihuan.Rows[v]["mobile"].ToString();
                        string kh_card_id = dt_list_duihuan.Rows[v]["card_id"].ToString();

                        if (kh_mobile.Trim() != "")
                        {
                            decimal dc_giv1 = 0;
                            decimal.TryParse(dt_list_duihuan.Rows[v]["giv_acc_num"].ToString(), out dc_giv1);
                            string content = bllDataOfSqlServer.SetParamtes(acc_vip_duihuan[1].ToString(), kh_mobile, "", kh_card_id, dc_giv1, "");
                            try
                            {
                                string returnMsg = string.Empty;

                                // Send type "1" skips the whole section above.
                                sendMessage.SendMessageByJxt(content, kh_mobile, out returnMsg);
                                // As in the FS branch, the exchange row is marked by card and
                                // flow_id after the send, and the value returned by the send is
                                // not checked.
                                bllDataOfSqlServer.UpdateStatus1(dt_list_duihuan.Rows[v]["card_id"].ToString(), dt_list_duihuan.Rows[v]["flow_id"].ToString());
                                bllDataOfSqlServer.InsertLog((content + link_net_year).ToString(), kh_mobile,
                                            "积分兑换自动发送", dt_list_duihuan.Rows[v]["vip_name"].ToString());

                            }
                            catch (Exception ex)
                            {
                                ErrorLog.WriteErrorLog("冲减积分通知错误：" + ex.ToString());
                            }
                        }
                    }
                }
                #endregion

                #region 礼券信息发放时自动发送短信
                // There is no outer try here either. An error in GetGiftBrantDataList ends the
                // handler.
                DataTable dt_gift_grant = new DataTable();
                // gift_grant has the form "flag/template"; field 1 is the template passed to
                // SetParamtes for every row.
                string gift_grant = dt_taitem.Rows[0]["gift_grant"].ToString();
                string[] acc_gift_grant = gift_grant.Split('/');

                if (acc_gift_grant[0].ToString().Equals("1"))
                {
                    // A null table skips the rule, and an empty one runs the loop zero times.
                    dt_gift_grant = bllDataOfSqlServer.GetGiftBrantDataList();
                    if (dt_gift_grant != null)
                    {
                        foreach (DataRow row in dt_gift_grant.Rows)
                        {
                            var mobile = row["mobile"].ToString();
                            var card_id = row["card_id"].ToString();
                            var giftcert_no = row["giftcert_no"].ToString();
                            // No empty-mobile test is made in this section, unlike the others:
                            // every row from GetGiftBrantDataList reaches SetParamtes and the
                            // grant check.
                            var content = bllDataOfSqlServer.SetParamtes(acc_gift_grant[1].ToString(), mobile, "", card_id, 0, "");
                            // gift_kind is read for every row but matters only for SendType "1",
                            // where the Wx record is written only when it is "0".
                            var gift_kind = row["gift_kind"].ToString();
                            // Placeholders are filled only after GetGiftGrantFromMess returns true
                            // for the card and certificate pair. A false result skips the row
                            // without writing any record.
                            if (bllDataOfSqlServer.GetGiftGrantFromMess(card_id, giftcert_no))
                            {
                                if (content.Contains("#giftcert_no"))
                                {
                                    // Replace swaps every occurrence, so a token used twice in the
                                    // template is filled twice. With giftcert_no "A001", "Code
                                    // #giftcert_no" becomes "Code A001".
                                    content = content.Replace("#giftcert_no", row["giftcert_no"].ToString());
                                }
                                if (content.Contains("#gift_money"))
                                {
                                    // gift_money is inserted through the column's ToString, so its
                                    // text follows the column's type and the current culture.
                                    content = content.Replace("#gift_money", row["gift_money"].ToString());
                                }
                                // The Contains guard keeps Convert.ToDateTime from running when
                                // the template lacks the token. A DBNull date becomes empty text.
                                if (content.Contains("#gift_begin_date"))
                                {
                                    // The hyphens in the format are copied literally, giving a
                                    // four-digit year, a two-digit month and a two-digit day in
                                    // that order.
                                    content = content.Replace("#gift_begin_date", row["begin_date"].GetType() == typeof(DBNull) ? "" : Convert.ToDateTime(row["begin_date"]).ToString("yyyy-MM-dd"));
                                }
                                if (content.Contains("#gift_end_date"))
                                {
                                    content = content.Replace("#gift_end_date", row["end_date"].GetType() == typeof(DBNull) ? "" : Convert.ToDateTime(row["end_date"]).ToString("yyyy-MM-dd"));
                                }
                                try
                                {
                                    // SendType "0" sends the SMS and writes the grant record. "1"
                                    // writes only the Wx record, and only for gift_kind "0". "2"
                                    // writes nothing here.
                                    if (GlobalVar.SendType == "0")
                                    {
                                        var returnMsg = string.Empty;

                                        sendMessage.SendMessageByJxt(content, mobile, out returnMsg);

                                        // The grant record holds card, certificate and amount. It
                                        // is written after SendMessageByJxt returns without
                                        // throwing, whatever the call returned.
                                        bllDataOfSqlServer.InsertNewGiftGrant(card_id, row["giftcert_no"].ToString(), row["gift_money"].ToString());
                                        bllDataOfSqlServer.InsertLog((content + link_net_year).ToString(), mobile,
                                                "赠送礼券后自动发送", row["vip_name"].ToString(), card_id);
                                    }
                                    //激活卡类型才发送
                                    else if (GlobalVar.SendType == "1" && gift_kind == "0")
                                    {
                                        bllDataOfSqlServer.InsertNewGiftGrantWX(card_id, row["giftcert_no"].ToString(), row["gift_money"].ToString());
                                    }
                                }
                                catch (Exception ex)
                                {
                                    ErrorLog.WriteErrorLog("发送【礼券发送提醒】短信给运营商时报错" + ex.Message);
                                    this._myTimer.Start();
                                }
                            }
                        }
                    }
                }
                #endregion


                #region 发送待发短信
                try
                {
                    // In this branch, pending rows are retried only for SendType "0".
                    if (GlobalVar.SendType == "0")
                    {
                        DataTable dt_waitforFlow = new DataTable();

                        dt_waitforFlow = bllDataOfSqlServer.GetWaitForSendFlow();

                        // Rows are handled one at a time; an exception on one row is logged, Start
                        // is called, and the loop goes on to the next row.
                        foreach (DataRow row in dt_waitforFlow.Rows)
                        {
                            // url is never assigned in this loop; it appears only in the error
                            // text below, where it prints as empty brackets.
                            string url = "";
                            string mobile = row["mobile"].ToString();
                            string mess = row["mess"].ToString();
                            // The unbox is inside the outer try here, so a flow_id that is not a
                            // decimal ends the pending loop, is logged, and Start is called.
                            decimal flow_id = (decimal)row["flow_id"];

                            try
                            {
                                string returnMsg = string.Empty;

                                // Here the flag is set only when SendMessageByJxt returns true. A
                                // false result leaves the row pending for the next run without
                                // logging returnMsg.
                                if (sendMessage.SendMessageByJxt(mess, mobile, out returnMsg))
                                {
                                    // The flag is set for the decimal flow_id read at the top of
                                    // the loop, only after a true result.
                                    bllDataOfSqlServer.UpdateSendFlag(flow_id);
                                }
                            }
                            catch (Exception ex)
                            {
                                ErrorLog.WriteErrorLog("发送【待发送短信】给运营商时报错，短信地址【" + url + "】：" + ex.Message);
                                this._myTimer.Start();
                            }

                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("发送【待发送短信】短信报错：" + ex.Message);
                    this._myTimer.Start();
                }
                #endregion

                #endregion
            }
            else if (GlobalVar.AppCode == ProductInfo.ehopYYT6_DB_Name)
            {
                #region 销售短信
                // This comparison of AppCode is also case-sensitive. The window rule is the same
                // as in the branches above.
                DateTime begintime = Convert.ToDateTime(sms_start);
                // These two conversions sit outside every try of this branch, as in eshop4, so a
                // window that does not parse ends the handler before any rule.
                DateTime endtime = Convert.ToDateTime(sms_end);

                //当前发送短信的时间
                DateTime endnowtime = System.DateTime.Now;

                //当前活动开始结束时间（限定当天）
                begintime = new DateTime(endnowtime.Year, endnowtime.Month, endnowtime.Day, begintime.Hour, begintime.Minute, begintime.Second);
                endtime = new DateTime(endnowtime.Year, endnowtime.Month, endnowtime.Day, endtime.Hour, endtime.Minute, endtime.Second);
                // The flag collects failures that sendMesageService reports through ref. When it
                // is set, Start runs once, before the pending sends. Direct catch blocks in this
                // branch still call Start themselves.
                bool is_send_error = false;
                #region 储值卡余额低于多少元

                try
                {
                    DataTable dt_listh = new DataTable();

                    // card_little is read inside the section's try here, so a missing column or a
                    // short value is logged, Start is called, and the next rule still runs.
                    string card_little = dt_taitem.Rows[0]["card_little"].ToString();
                    string[] acc_card_little = card_little.Split('/');

                    if (acc_card_little[0].ToString().Equals("1"))
                    {
                        dt_listh = bllDataOfSqlServer.GetVipSaveScore(Convert.ToInt32(acc_card_little[0]));

                        for (int i = 0; i <= dt_listh.Rows.Count - 1; i++)
                        {
                            decimal dd = Convert.ToDecimal(EncryptAndDecrypt.Decrypt(dt_listh.Rows[i]["residual_amt"].ToString()));
                            int dd_acc = (Convert.ToInt32(dd) / 10000);

                            if ((dd_acc) < Convert.ToInt32(acc_card_little[1]))
                            {
                                string sa_mobile = dt_listh.Rows[i]["mobile"].ToString();
                                string sa_card_id = dt_listh.Rows[i]["card_id"].ToString();

                                if (sa_mobile.Trim() != "")
                                {
                                    //----控制重复发送
                                    DataTable dt_listh1 = new DataTable();
                                    dt_listh1 = bllDataOfSqlServer.GetVipStoredAmt(sa_card_id, Convert.ToInt32(acc_card_little[1]));

                                    if (dt_listh1.Rows.Count == 0)
                                    {
                                        string content = bllDataOfSqlServer.SetParamtes(acc_card_little[2].ToString(), sa_mobile, "", sa_card_id, 0, "");
                                        try
                                        {
                                            // With SendType "2" the first branch always runs, so
                                            // only "1" reaches InsertNewVipScoreWx.
                                            if (GlobalVar.SendType == "0" || GlobalVar.SendType == "2")
                                            {
                                                string returnMsg = string.Empty;

                                                sendMessage.SendMessageByJxt(content, sa_mobile, out returnMsg);
                                                //插入信息
                                                //--控制重复发送
                                                bllDataOfSqlServer.InsertNewVipScore(sa_card_id, "D", Convert.ToInt32(acc_card_little[1]));
                                                bllDataOfSqlServer.InsertLog((content + link_net_year).ToString(), sa_mobile,
                                                            "储值卡余额提醒自动发送", dt_listh.Rows[i]["vip_name"].ToString(), sa_card_id);

                                            }
                                            else if (GlobalVar.SendType == "1" || GlobalVar.SendType == "2")
                                            {
                                                bllDataOfSqlServer.InsertNewVipScoreWx(sa_card_id, "D", Convert.ToInt32(acc_card_little[1]));
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            ErrorLog.WriteErrorLog("发送【会员储值卡金额低于】短信给运营商时报错" + ex.Message);
                                            this._myTimer.Start();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("发送【会员储值卡金额低于】短信报错：" + ex.ToString());
                    this._myTimer.Start();
                }
                #endregion

                #region 会员消费满X元
                try
                {
                    // No table is loaded for this rule in this branch: selecting the sales,
                    // sending and recording are left to sendMesageService.
                    string consumer_auto = dt_taitem.Rows[0]["consumer_auto"].ToString();
                    string[] acc_consumer_auto = consumer_auto.Split('/');

                    bool vip_sale_single = dt_taitem.Rows[0]["vip_sale_single"].ToString() == "1" ? true : false;

                    if (acc_consumer_auto[0].ToString().Equals("1"))
                    {
                        // The threshold and template are the second and third '/' fields.
                        // "1/100/Thanks" passes 100 and "Thanks". A non-numeric threshold throws
                        // FormatException, which is caught below.
                        int Single = Convert.ToInt32(acc_consumer_auto[1]);
                        string Con = acc_consumer_auto[2].ToString();
                        // is_send_error goes by ref, so the service can set the flag that is
                        // checked just before the pending sends. Most service calls in this method
                        // receive a leading 1 in the same position.
                        sendMesageService.VipConsumeAmtAboveSendMessage(1, Single, Con, begintime, endtime, vip_sale_single, link_net_year, ref is_send_error);
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("发送【会员消费X元以上】短信报错：" + ex.Message);
                    this._myTimer.Start();
                }
                #endregion

                #region 会员计次消费X次
                try
                {
                    DataTable dt_list = new DataTable();
                    string consumer_jici = dt_taitem.Rows[0]["consumer_jici"].ToString();
                    string[] acc_consumer_jici = consumer_jici.Split('/');

                    if (acc_consumer_jici[0].ToString().Equals("1"))
                    {
                        // consumer_jici has the form "flag/number/template"; "1/5/Thanks" passes 5
                        // and "Thanks". A non-numeric number throws FormatException, which the
                        // catch below logs before calling Start.
                        int SingleJc = Convert.ToInt32(acc_consumer_jici[1]);
                        string ConJc = acc_consumer_jici[2].ToString();
                        sendMesageService.VipTimeConsumeNumAboveSendMessage(1, SingleJc, ConJc, begintime, endtime, link_net_year, ref is_send_error);
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("发送【会员计次消费X次以上】短信报错：" + ex.Message);
                    this._myTimer.Start();
                }
                #endregion

                #region 寄存
                DataTable dt_list_jc = new DataTable();
                // The deposit section has no outer try: a missing jc_save column, a short value or
                // a failure in GetCardJcList ends the handler with the timer off.
                string jc_save = dt_taitem.Rows[0]["jc_save"].ToString();
                string[] acc_jc_save = jc_save.Split('/');

                if (acc_jc_save[0].ToString().Equals("1"))
                {
                    // GetCardJcList gets today's window as DateTime.ToString() text, formatted by
                    // the machine's culture like the other window queries.
                    dt_list_jc = bllDataOfSqlServer.GetCardJcList(begintime.ToString(), endtime.ToString());

                    for (int k = 0; k < dt_list_jc.Rows.Count; k++)
                    {
                        string chz_mobile = dt_list_jc.Rows[k]["mobile"].ToString();
                        string chz_flow_no = dt_list_jc.Rows[k]["flow_no"].ToString();

                        if (chz_mobile.Trim() != "")
                        {
                            string chz_card_id = dt_list_jc.Rows[k]["card_no"].ToString();
                            string content = bllDataOfSqlServer.SetParamtes(acc_jc_save[1].ToString(), chz_mobile,
                                        chz_flow_no, chz_card_id, 0, "");
                            // oper_date is converted outside the try below; a DBNull value throws
                            // InvalidCastException and ends the handler. The same converted date
                            // is handed to the grant check and to both records.
                            DateTime oper_date = Convert.ToDateTime(dt_list_jc.Rows[k]["oper_date"]);
                            string branch_no = dt_list_jc.Rows[k]["branch_no"].ToString();
                            if (!string.IsNullOrEmpty(branch_no))
                            {
                                // A non-empty branch_no must have at least four characters. The
                                // first four are kept, so "00120305" becomes "0012". A shorter
                                // value throws ArgumentOutOfRangeException before the try below.
                                // This section has no outer try, so that ends the handler.
                                branch_no = branch_no.Substring(0, 4);
                            }
                            // The last argument, true, is the deposit case; the pickup section
                            // passes false to the same check and insert. The card number comes
                            // from card_no here, while the log below reads card_id.
                            if (bllDataOfSqlServer.GetjcqhGrantFromMess(chz_card_id, chz_flow_no, oper_date, true))
                            {
                                try
                                {
                                    string returnMsg = string.Empty;
                                    // The SMS is skipped only when all three hold: OnlySendWx is
                                    // on, SendType is "2", and IsOpenID is true for the card.
                                    // Because of short-circuiting, IsOpenID is queried only when
                                    // the first two already hold. The inner test then still limits
                                    // sending to SendType "0" and "2".
                                    if (!GlobalVar.OnlySendWx || (GlobalVar.SendType != "2") || !bllDataOfSqlServer.IsOpenID(chz_card_id))
                                    {
                                        if ((GlobalVar.SendType == "0" || GlobalVar.SendType == "2"))
                                        {
                                            // The deposit record is written only when the call
                                            // returns true. Otherwise returnMsg is logged and
                                            // nothing is recorded, so GetjcqhGrantFromMess is
                                            // asked again on the next run.
                                            if (sendMessage.SendMessageByJxt(content, chz_mobile, out returnMsg))
                                            {
                                                //插入信息
                                                bllDataOfSqlServer.Eshop5InsertNewjcqhGrant(dt_list_jc.Rows[k]["card_no"].ToString(), dt_list_jc.Rows[k]["flow_no"].ToString(), oper_date, branch_no, true);
                                                bllDataOfSqlServer.InsertLog((content + link_net_year).ToString(), chz_mobile,
                                                            "寄存短信自动发送", dt_list_jc.Rows[k]["vip_name"].ToString(), dt_list_jc.Rows[k]["card_id"].ToString());
                                            }
                                            else
                                            {
                                                // A false result logs returnMsg without calling
                                                // Start; only thrown exceptions reach the catch that
                                                // restarts the timer.
                                                ErrorLog.WriteErrorLog("发送【寄存】短信给运营商时报错：" + returnMsg);
                                            }
                                        }
                                    }
                                    // This runs for SendType "1" and "2" whatever happened to the
                                    // SMS above. With "2" and OnlySendWx off, a deposit produces
                                    // both an SMS and a Wx record. The Wx record carries the
                                    // content without link_net_year.
                                    if ((GlobalVar.SendType == "1" || GlobalVar.SendType == "2"))
                                    {
                                        //插入信息(远程控制消息)
                                        bllDataOfSqlServer.Eshop5InsertWXNewjcqhGrant(dt_list_jc.Rows[k]["card_no"].ToString(), dt_list_jc.Rows[k]["flow_no"].ToString(),
                                        oper_date, branch_no, true, content);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    ErrorLog.WriteErrorLog("发送【寄存】短信给运营商时报错：" + ex.ToString());
                                    this._myTimer.Start();
                                }
                            }
                        }
                    }
                }
                #endregion

                #region 取货
                // Pickup mirrors the deposit section, including the missing outer try and the use
                // of card_no as the card number.
                DataTable dt_list_qh = new DataTable();
                string qh_save = dt_taitem.Rows[0]["qh_save"].ToString();
                string[] acc_qh_save = qh_save.Split('/');

                if (acc_qh_save[0].ToString().Equals("1"))
                {
                    // GetCardQhList gets the same window text as the deposit list above.
                    dt_list_qh = bllDataOfSqlServer.GetCardQhList(begintime.ToString(), endtime.ToString());

                    for (int k = 0; k < dt_list_qh.Rows.Count; k++)
                    {
                        string chz_mobile = dt_list_qh.Rows[k]["mobile"].ToString();
                        string chz_flow_no = dt_list_qh.Rows[k]["flow_no"].ToString();

                        if (chz_mobile.Trim() != "")
                        {
                            // The card number comes from card_no, as in the deposit section, while
                            // the log below reads card_id.
                            string chz_card_id = dt_list_qh.Rows[k]["card_no"].ToString();
                            // #branch_name is replaced in the raw template, using this row's
                            // branch_name, before SetParamtes runs.
                            string temp_content = acc_qh_save[1].ToString();
                            if (temp_content.Contains("#branch_name"))
                            {
                                // For example, "Collect at #branch_name" with branch_name "North"
                                // becomes "Collect at North" before SetParamtes fills any other
                                // token.
                                temp_content = temp_content.Replace("#branch_name", dt_list_qh.Rows[k]["branch_name"].ToString());
                            }
                            string content = bllDataOfSqlServer.SetParamtes(temp_content, chz_mobile,
                                        chz_flow_no, chz_card_id, 0, "");
                            // As in the deposit section, a DBNull oper_date throws here outside
                            // any try and ends the handler.
                            DateTime oper_date = Convert.ToDateTime(dt_list_qh.Rows[k]["oper_date"]);
                            string branch_no = dt_list_qh.Rows[k]["branch_no"].ToString();
                            if (!string.IsNullOrEmpty(branch_no))
                            {
                                branch_no = branch_no.Substring(0, 4);
                            }
                            if (bllDataOfSqlServer.GetjcqhGrantFromMess(chz_card_id, chz_flow_no, oper_date, false))
                            {
                                try
                                {
                                    string returnMsg = string.Empty;
                                    // The same three-part condition as in the deposit section
                                    // decides whether the SMS path is taken.
                                    if (!GlobalVar.OnlySendWx || (GlobalVar.SendType != "2") || !bllDataOfSqlServer.IsOpenID(chz_card_id))
                                    {
                                        if ((GlobalVar.SendType == "0" || GlobalVar.SendType == "2"))
                                        {
                                            if (sendMessage.SendMessageByJxt(content, chz_mobile, out returnMsg))
                                            {
                                                bllDataOfSqlServer.Eshop5InsertNewjcqhGrant(dt_list_qh.Rows[k]["card_no"].ToString(), dt_list_qh.Rows[k]["flow_no"].ToString(), oper_date, branch_no, false);
                                                bllDataOfSqlServer.InsertLog((content + link_net_year).ToString(), chz_mobile,
                                                            "取货短信自动发送", dt_list_qh.Rows[k]["vip_name"].ToString(), dt_list_qh.Rows[k]["card_id"].ToString());
                                            }
                                            else
                                            {
                                                ErrorLog.WriteErrorLog("发送【取货】短信给运营商时报错：" + returnMsg);
                                            }
                                        }
                                    }
                                    // Pickups write the Wx record for "1" and "2" regardless of
                                    // the SMS result, with false marking the pickup case.
                                    if ((GlobalVar.SendType == "1" || GlobalVar.SendType == "2"))
                                    {
                                        //插入信息(远程控制消息)
                                        bllDataOfSqlServer.Eshop5InsertWXNewjcqhGrant(dt_list_qh.Rows[k]["card_no"].ToString(), dt_list_qh.Rows[k]["flow_no"].ToString(), oper_date, branch_no, false, content);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    ErrorLog.WriteErrorLog("发送【取货】短信给运营商时报错：" + ex.ToString());
                                    this._myTimer.Start();
                                }
                            }
                        }
                    }
                }
                #endregion

                #region 退货
                DataTable dt_list_th = new DataTable();
                string th_save = dt_taitem.Rows[0]["th_save"].ToString();
                string[] acc_th_save = th_save.Split('/');



                // The return section has no outer try. An error in GetCardThList or in reading a
                // row ends the handler.
                if (acc_th_save[0].ToString().Equals("1") && GlobalVar.SendType != "1")
                {
                    //退货短信
                    dt_list_th = bllDataOfSqlServer.GetCardThList(begintime.ToString(), endtime.ToString());

                    for (int k = 0; k < dt_list_th.Rows.Count; k++)
                    {
                        string chz_mobile = dt_list_th.Rows[k]["mobile"].ToString();
                        string chz_flow_no = dt_list_th.Rows[k]["flow_no"].ToString();

                        if (chz_mobile.Trim() != "")
                        {
                            string chz_card_id = dt_list_th.Rows[k]["card_id"].ToString();
                            string content = bllDataOfSqlServer.SetParamtes(acc_th_save[1].ToString(), chz_mobile, chz_flow_no, chz_card_id, 0, "");

                            try
                            {
                                string returnMsg = string.Empty;
                                // Send type "1" skips the whole section above.
                                if (!GlobalVar.OnlySendWx || (GlobalVar.SendType != "2") || !bllDataOfSqlServer.IsOpenID(chz_card_id))
                                {
                                    // With OnlySendWx on, SendType "2" and an OpenID for the card,
                                    // this test is false, and nothing is sent or recorded, since
                                    // the return section has no Wx path.
                                    if (sendMessage.SendMessageByJxt(content, chz_mobile, out returnMsg))
                                    {
                                        // The third argument is true only for SendType "2".
                                        bllDataOfSqlServer.Eshop5UpdateStatus10(dt_list_th.Rows[k]["card_id"].ToString(), dt_list_th.Rows[k]["flow_no"].ToString(), (GlobalVar.SendType == "2"));
                                        bllDataOfSqlServer.InsertLog((content + link_net_year).ToString(), chz_mobile,
                                                    "退货自动发送", dt_list_th.Rows[k]["vip_name"].ToString(), dt_list_th.Rows[k]["card_id"].ToString());
                                    }
                                    else
                                    {
                                        ErrorLog.WriteErrorLog("发送【退货】短信给运营商时报错：" + returnMsg);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                ErrorLog.WriteErrorLog("发送【退货】短信给运营商时报错：" + ex.ToString());
                                this._myTimer.Start();
                            }
                        }
                    }
                }
                #endregion

                #region 会员生日前X天
                try
                {
                    DataTable dt_list = new DataTable();
                    string vip = dt_taitem.Rows[0]["vip"].ToString();
                    string[] acc_vip = vip.Split('/');

                    if (acc_vip[0].ToString().Equals("1"))
                    {
                        string time_Start = dt_taitem.Rows[0]["time_Start"].ToString();
                        string time_end = dt_taitem.Rows[0]["time_end"].ToString();
                        DateTime begintime1 = Convert.ToDateTime(time_Start);
                        DateTime endtime1 = Convert.ToDateTime(time_end);
                        DateTime endnowtime1 = DateTime.Now;
                        if (System.DateTime.Compare(begintime1, endnowtime1) < 0 &&
                            System.DateTime.Compare(endtime1, endnowtime1) > 0)
                        {
                            dt_list = bllDataOfSqlServer.GetObjpoAllList2(Convert.ToInt32(acc_vip[1]));

                            for (int m = 0; m <= dt_list.Rows.Count - 1; m++)
                            {

                                string aa_mobile = dt_list.Rows[m]["mobile"].ToString();
                                string aa_card_id = dt_list.Rows[m]["card_id"].ToString();
                                if (aa_mobile.Trim() != "")
                                {
                                    string content = bllDataOfSqlServer.SetParamtes(acc_vip[2].ToString(), aa_mobile, "", aa_card_id, 0, "");

                                    if (bllDataOfSqlServer.GetVipBirthdaySendYear(aa_card_id, DateTime.Now.Year.ToString().Trim()))
                                    {
                                        try
                                        {
                                            // Only "0" sends here, while the baby section below
                                            // also sends for "2". "1" writes only the Wx record.
                                            if (GlobalVar.SendType == "0")
                                            {
                                                string returnMsg = string.Empty;

                                                if (GlobalVar.SendType == "0")
                                                {
                                                    sendMessage.SendMessageByJxt(content, aa_mobile, out returnMsg);
                                                }
                                                //插入生日记录到vip_birthday
                                                bllDataOfSqlServer.InsertNewVipBirthday(aa_card_id, DateTime.Now.Year.ToString(), "7");
                                                bllDataOfSqlServer.InsertLog((content + link_net_year).ToString(), aa_mobile,
                                                            "会员生日前自动发送", dt_list.Rows[m]["vip_name"].ToString(), aa_card_id);
                                            }
                                            else if (GlobalVar.SendType == "1")
                                            {
                                                bllDataOfSqlServer.InsertNewVipBirthdayWx(aa_card_id, DateTime.Now.Year.ToString(), "7");
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            ErrorLog.WriteErrorLog("发送【会员生日前X天】短信给运营商时报错" + ex.Message);
                                            this._myTimer.Start();
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("发送【会员生日前X天】短信报错：" + ex.Message);
                    this._myTimer.Start();
                }
                #endregion

                #region 宝宝生日前X天
                try
                {
                    DataTable dt_list = new DataTable();
                    string vip = dt_taitem.Rows[0]["vipbabybirthday"].ToString();
                    string[] acc_vipbaby = vip.Split('/');

                    if (acc_vipbaby[0].ToString().Equals("1"))
                    {
                        string time_Start = dt_taitem.Rows[0]["time_Start"].ToString();
                        string time_end = dt_taitem.Rows[0]["time_end"].ToString();
                        DateTime begintime1 = Convert.ToDateTime(time_Start);
                        DateTime endtime1 = Convert.ToDateTime(time_end);
                        DateTime endnowtime1 = DateTime.Now;
                        if (System.DateTime.Compare(begintime1, endnowtime1) < 0 &&
                            System.DateTime.Compare(endtime1, endnowtime1) > 0)
                        {
                            dt_list = bllDataOfSqlServer.GetObjpoAllListBabyBirthday(Convert.ToInt32(acc_vipbaby[1]));

                            for (int m = 0; m <= dt_list.Rows.Count - 1; m++)
                            {

                                string aa_mobile = dt_list.Rows[m]["mobile"].ToString();
                                string aa_card_id = dt_list.Rows[m]["card_id"].ToString();
                                if (aa_mobile.Trim() != "")
                                {
                                    string content = bllDataOfSqlServer.SetParamtes(acc_vipbaby[2].ToString(), aa_mobile, "", aa_card_id, 0, "");

                                    if (bllDataOfSqlServer.GetBabyBirthdaySendYear(aa_card_id, DateTime.Now.Year.ToString().Trim()))
                                    {
                                        try
                                        {
                                            // SendType "2" always takes the first branch, so only
                                            // "1" reaches InsertNewVipBirthdayWx.
                                            if (GlobalVar.SendType == "0" || GlobalVar.SendType == "2")
                                            {
                                                string returnMsg = string.Empty;

                                                if (GlobalVar.SendType == "0" || GlobalVar.SendType == "2")
                                                {
                                                    sendMessage.SendMessageByJxt(content, aa_mobile, out returnMsg);
                                                }
                                                //插入生日记录到vip_birthday
                                                bllDataOfSqlServer.InsertNewVipBirthday(aa_card_id, DateTime.Now.Year.ToString(), "B");
                                                bllDataOfSqlServer.InsertLog((content + link_net_year).ToString(), aa_mobile, "宝宝生日前自动发送", dt_list.Rows[m]["vip_name"].ToString());
                                            }
                                            else if (GlobalVar.SendType == "1" || GlobalVar.SendType == "2")
                                            {
                                                bllDataOfSqlServer.InsertNewVipBirthdayWx(aa_card_id, DateTime.Now.Year.ToString(), "B");
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            ErrorLog.WriteErrorLog("发送【宝宝生日前X天】短信给运营商时报错" + ex.Message);
                                            this._myTimer.Start();
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("发送【宝宝生日前X天】短信报错：" + ex.Message);
                    this._myTimer.Start();
                }
                #endregion

                #region 会员储值卡金额满X元
                try
                {
                    DataTable dt_list = new DataTable();
                    string acc_num = dt_taitem.Rows[0]["acc_num"].ToString();
                    string[] acc_acc_num = acc_num.Split('/');

                    if (acc_acc_num[0].ToString().Equals("1"))
                    {
                        dt_list = bllDataOfSqlServer.GetObjpoAllList5(Convert.ToInt32(acc_acc_num[1]));

                        for (int n = 0; n <= dt_list.Rows.Count - 1; n++)
                        {
                            string kk_mobile = dt_list.Rows[n]["mobile"].ToString();
                            string kk_card_id = dt_list.Rows[n]["card_id"].ToString();

                            if (kk_mobile.Trim() != "")
                            {
                                DataTable dt_list1 = new DataTable();
                                dt_list1 = bllDataOfSqlServer.GetVipSendScore(kk_card_id, Convert.ToInt32(acc_acc_num[1]));
                                string content = bllDataOfSqlServer.SetParamtes(acc_acc_num[2].ToString(), kk_mobile, "", kk_card_id, 0, "");
                                if (dt_list1.Rows.Count == 0)
                                {
                                    try
                                    {
                                        // SendType "2" takes the first branch, so the Wx record
                                        // below is written only for "1".
                                        if (GlobalVar.SendType == "0" || GlobalVar.SendType == "2")
                                        {
                                            string returnMsg = string.Empty;

                                            if (GlobalVar.SendType == "0" || GlobalVar.SendType == "2")
                                            {
                                                sendMessage.SendMessageByJxt(content, kk_mobile, out returnMsg);
                                            }
                                            //插入信息
                                            bllDataOfSqlServer.InsertNewVipScore(kk_card_id, "J", Convert.ToInt32(acc_acc_num[1]));
                                            bllDataOfSqlServer.InsertLog((content + link_net_year).ToString(), kk_mobile,
                                                        "会员积分满自动发送", dt_list.Rows[n]["vip_name"].ToString(), kk_card_id);
                                        }
                                        else if (GlobalVar.SendType == "1" || GlobalVar.SendType == "2")
                                        {
                                            bllDataOfSqlServer.InsertNewVipScoreWx(kk_card_id, "J", Convert.ToInt32(acc_acc_num[1]));
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        ErrorLog.WriteErrorLog("发送【会员积分满X分】短信给运营商时报错，短信地址内容为：" + content + ",手机号：" + kk_mobile + ex.Message);
                                        this._myTimer.Start();
                                    }
                                }
                            }
                        }

                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("发送【会员积分满X分】短信报错：" + ex.Message);
                    this._myTimer.Start();
                }
                #endregion

                #region 会员剩余积分满X分
                try
                {
                    DataTable dt_list = new DataTable();
                    string acc_num = dt_taitem.Rows[0]["remainderIntegral"].ToString();
                    string[] acc_acc_num = acc_num.Split('/');
                    if (acc_acc_num[0].Equals("1"))
                    {
                        dt_list = bllDataOfSqlServer.GetRemainderIntegral(Convert.ToInt32(acc_acc_num[1]));

                        for (int i = 0; i <= dt_list.Rows.Count - 1; i++)
                        {
                            string kk_mobile = dt_list.Rows[i]["mobile"].ToString();
                            string kk_card_id = dt_list.Rows[i]["card_id"].ToString();
                            if (kk_mobile.Trim() != "")
                            {
                                // Convert.ToInt32 of a decimal rounds half to even, so a
                                // RemainderIntegral of 150.5 gives 150 and 151.5 gives 152, and
                                // that integer is used for both the check and the "R" record.
                                bool result = bllDataOfSqlServer.IsSendRemainderIntegralMessage(kk_card_id, Convert.ToInt32(dt_list.Rows[i]["RemainderIntegral"]));
                                string content = bllDataOfSqlServer.SetParamtes(acc_acc_num[2].ToString(), kk_mobile, "", kk_card_id, 0, "");
                                if (!result)
                                {
                                    try
                                    {
                                        // Both "0" and "2" send. There is no Wx path, and SendType
                                        // "1" does nothing here.
                                        if (GlobalVar.SendType == "0" || GlobalVar.SendType == "2")
                                        {
                                            string returnMsg = string.Empty;

                                            // The send result is not examined; the "R" record and
                                            // the log follow whenever no exception is thrown.
                                            sendMessage.SendMessageByJxt(content, kk_mobile, out returnMsg);
                                            //插入信息
                                            bllDataOfSqlServer.InsertNewVipScore(kk_card_id, "R", Convert.ToInt32(dt_list.Rows[i]["RemainderIntegral"]));
                                            bllDataOfSqlServer.InsertLog(content.ToString(), kk_mobile,
                                                        "会员剩余积分满自动发送", dt_list.Rows[i]["vip_name"].ToString(), kk_card_id);
                                        }

                                    }
                                    catch (Exception ex)
                                    {
                                        ErrorLog.WriteErrorLog("发送【会员剩余积分满X分】短信给运营商时报错：" + ex.Message);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("发送【会员剩余积分满X分】短信报错：" + ex.Message);
                }
                #endregion

                #region 储值卡付款短信
                try
                {
                    string savecard_pay = dt_taitem.Rows[0]["savecard_pay"].ToString();
                    string[] acc_savecard_pay = savecard_pay.Split('/');

                    if (acc_savecard_pay[0].ToString().Equals("1"))
                    {
                        string Con_pay = acc_savecard_pay[1].ToString();
                        // This method applies no SendType test to the payment rule in this branch;
                        // the window and template are passed straight to the service.
                        sendMesageService.StoredCardConsumeSendMessage(1, Con_pay, begintime, endtime, link_net_year, ref is_send_error);
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("发送【储值卡消费】短信报错：" + ex.Message);
                    this._myTimer.Start();
                }
                #endregion

                #region 储值卡充值短信
                try
                {
                    // card_save is read inside the try, so a missing column is logged and Start is
                    // called; the flag is not touched.
                    string save_card = dt_taitem.Rows[0]["card_save"].ToString();
                    string[] acc_save_card = save_card.Split('/');
                    if (acc_save_card[0].ToString().Equals("1"))
                    {
                        string Con_card = acc_save_card[1].ToString();
                        sendMesageService.StoredCardRechargeSendMessage(1, Con_card, begintime, endtime, link_net_year, ref is_send_error);

                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("发送【储值卡充值】短信报错：" + ex.Message);
                    this._myTimer.Start();
                }
                #endregion

                #region 计次充值短信
                try
                {
                    string save_jici = dt_taitem.Rows[0]["jici_save"].ToString();
                    string[] acc_jici_card = save_jici.Split('/');

                    if (acc_jici_card[0].ToString().Equals("1"))
                    {
                        string Con_jici = acc_jici_card[1].ToString();
                        // jici_save has the form "flag/template"; the template is passed together
                        // with today's window.
                        sendMesageService.VipConsumeRechargeSendMessage(1, Con_jici, begintime, endtime, link_net_year, ref is_send_error);
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("发送【计次充值】短信报错：" + ex.ToString());
                    this._myTimer.Start();
                }
                #endregion

                #region 新办会员短信
                try
                {
                    DataTable dt_list = new DataTable();
                    string vip_new = dt_taitem.Rows[0]["vip_new"].ToString();
                    string[] acc_vip_new = vip_new.Split('/');

                    // New-card messages here need SendType "0". The eshop5 branch accepts any
                    // value except "1".
                    if (acc_vip_new[0].ToString().Equals("1") && GlobalVar.SendType == "0")
                    {
                        dt_list = bllDataOfSqlServer.GetVipNewCard();

                        for (int v = 0; v < dt_list.Rows.Count; v++)
                        {
                            // As in eshop4, a DBNull oper_date throws here and is caught by the
                            // section's try, which skips the remaining new-card rows.
                            DateTime oper_date = Convert.ToDateTime(dt_list.Rows[v]["oper_date"]);
                            if (oper_date >= begintime && oper_date <= endtime)
                            {
                                string kh_mobile = dt_list.Rows[v]["mobile"].ToString();
                                string kh_card_id = dt_list.Rows[v]["card_id"].ToString();
                                if (kh_mobile.Trim() != "")
                                {
                                    string content = bllDataOfSqlServer.SetParamtes(acc_vip_new[1].ToString(), kh_mobile, "", kh_card_id, 0, "");
                                    try
                                    {
                                        string returnMsg = string.Empty;

                                        sendMessage.SendMessageByJxt(content, kh_mobile, out returnMsg);
                                        bllDataOfSqlServer.UpdateStatus1(dt_list.Rows[v]["card_id"].ToString(), dt_list.Rows[v]["flow_id"].ToString());
                                        bllDataOfSqlServer.InsertLog((content + link_net_year).ToString(), kh_mobile,
                                                    "新办会员自动发送", dt_list.Rows[v]["vip_name"].ToString(), dt_list.Rows[v]["card_id"].ToString());

                                    }
                                    catch (Exception ex)
                                    {
                                        ErrorLog.WriteErrorLog("发送【会员新发卡】短信给运营商时报错" + ex.Message);
                                        this._myTimer.Start();
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("发送【会员新发卡】短信报错：" + ex.Message);
                    this._myTimer.Start();
                }
                #endregion

                #region 积分兑换
                DataTable dt_list_duihuan = new DataTable();
                string vip_duihuan = dt_taitem.Rows[0]["vip_giv3"].ToString();
                string[] acc_vip_duihuan = vip_duihuan.Split('/');


                if (acc_vip_duihuan[0].ToString().Equals("1") && GlobalVar.SendType != "1")
                {
                    dt_list_duihuan = bllDataOfSqlServer.GetVipGift();

                    for (int v = 0; v < dt_list_duihuan.Rows.Count; v++)
                    {
                        string kh_mobile = dt_list_duihuan.Rows[v]["mobile"].ToString();
                        string kh_card_id = dt_list_duihuan.Rows[v]["card_id"].ToString();

                        if (kh_mobile.Trim() != "")
                        {
                            decimal dc_giv1 = 0;
                            decimal.TryParse(dt_list_duihuan.Rows[v]["giv_acc_num"].ToString(), out dc_giv1);
                            string content = bllDataOfSqlServer.SetParamtes(acc_vip_duihuan[1].ToString(), kh_mobile, "", kh_card_id, dc_giv1, "");
                            try
                            {
                                string returnMsg = string.Empty;

                                sendMessage.SendMessageByJxt(content, kh_mobile, out returnMsg);
                                bllDataOfSqlServer.UpdateStatus1(dt_list_duihuan.Rows[v]["card_id"].ToString(), dt_list_duihuan.Rows[v]["flow_id"].ToString());
                                bllDataOfSqlServer.InsertLog((content + link_net_year).ToString(), kh_mobile,
                                            "积分兑换自动发送", dt_list_duihuan.Rows[v]["vip_name"].ToString());

                            }
                            catch (Exception ex)
                            {
                                ErrorLog.WriteErrorLog("冲减积分通知错误：" + ex.ToString());
                            }
                        }
                    }
                }
                #endregion

                #region 礼券信息发放时自动发送短信
                DataTable dt_gift_grant = new DataTable();
                string gift_grant = dt_taitem.Rows[0]["gift_grant"].ToString();
                string[] acc_gift_grant = gift_grant.Split('/');

                if (acc_gift_grant[0].ToString().Equals("1"))
                {
                    dt_gift_grant = bllDataOfSqlServer.GetGiftBrantDataList();
                    if (dt_gift_grant != null)
                    {
                        foreach (DataRow row in dt_gift_grant.Rows)
                        {
                            var mobile = row["mobile"].ToString();
                            var card_id = row["card_id"].ToString();
                            var giftcert_no = row["giftcert_no"].ToString();
                            var gift_kind = row["gift_kind"].ToString();
                            var content = bllDataOfSqlServer.SetParamtes(acc_gift_grant[1].ToString(), mobile, "", card_id, 0, "");
                            if (bllDataOfSqlServer.GetGiftGrantFromMess(card_id, giftcert_no))
                            {
                                if (content.Contains("#giftcert_no"))
                                {
                                    content = content.Replace("#giftcert_no", row["giftcert_no"].ToString());
                                }
                                if (content.Contains("#gift_money"))
                                {
                                    content = content.Replace("#gift_money", row["gift_money"].ToString());
                                }
                                if (content.Contains("#gift_begin_date"))
                                {
                                    content = content.Replace("#gift_begin_date", row["begin_date"].GetType() == typeof(DBNull) ? "" : Convert.ToDateTime(row["begin_date"]).ToString("yyyy-MM-dd"));
                                }
                                if (content.Contains("#gift_end_date"))
                                {
                                    content = content.Replace("#gift_end_date", row["end_date"].GetType() == typeof(DBNull) ? "" : Convert.ToDateTime(row["end_date"]).ToString("yyyy-MM-dd"));
                                }
                                // This branch fills three more placeholders than eshop4:
                                // #gift_type from cert_type, #gift_limit_date from week, and
                                // #gift_limit_money from consume_amt.
                                if (content.Contains("#gift_type"))
                                {
                                    // cert_type, week and consume_amt are inserted as stored text,
                                    // with no formatting applied.
                                    content = content.Replace("#gift_type", row["cert_type"].ToString());
                                }
                                if (content.Contains("#gift_limit_date"))
                                {
                                    content = content.Replace("#gift_limit_date", row["week"].ToString());
                                }
                                if (content.Contains("#gift_limit_money"))
                                {
                                    content = content.Replace("#gift_limit_money", row["consume_amt"].ToString());
                                }
                                try
                                {
                                    // SendType "2" takes the first branch, so only "1" with
                                    // gift_kind "0" writes the Wx grant record.
                                    if (GlobalVar.SendType == "0" || GlobalVar.SendType == "2")
                                    {
                                        var returnMsg = string.Empty;

                                        sendMessage.SendMessageByJxt(content, mobile, out returnMsg);
                                        bllDataOfSqlServer.InsertNewGiftGrant(card_id, row["giftcert_no"].ToString(), row["gift_money"].ToString());
                                        bllDataOfSqlServer.InsertLog((content + link_net_year).ToString(), mobile,
                                                "赠送礼券后自动发送", row["vip_name"].ToString(), card_id);
                                    }
                                    else if (GlobalVar.SendType == "1" || GlobalVar.SendType == "2")
                                    {
                                        //激活卡类型才发送
                                        if (gift_kind == "0")
                                        {
                                            bllDataOfSqlServer.InsertNewGiftGrantWX(card_id, row["giftcert_no"].ToString(), row["gift_money"].ToString());
                                        }
                                    }


                                }
                                catch (Exception ex)
                                {
                                    ErrorLog.WriteErrorLog("发送【礼券发送提醒】短信给运营商时报错" + ex.Message);
                                    this._myTimer.Start();
                                }
                            }
                        }
                    }
                }
                #endregion

                #region 会员升级短信
                try
                {
                    DataTable dt_list = new DataTable();
                    string vip_grade = dt_taitem.Rows[0]["vip_grade"].ToString();
                    string[] acc_vip_grade = vip_grade.Split('/');

                    if (acc_vip_grade[0].ToString().Equals("1"))
                    {
                        // A missing or empty template is passed as an empty string instead of
                        // throwing. The other sections read field 1 directly.
                        string Con_new = acc_vip_grade.Length >= 2 && !string.IsNullOrEmpty(acc_vip_grade[1])
                                         ? acc_vip_grade[1].ToString()
                                         : string.Empty;
                        // This is the only service call in the method that is not given a leading
                        // 1.
                        sendMesageService.VipAutoUpGradeMessage(Con_new, begintime, endtime, link_net_year, ref is_send_error);
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("发送【会员升级】短信报错：" + ex.ToString());
                    this._myTimer.Start();
                }
                #endregion

                #region   PLUS会员购买提醒
                try
                {
                    DataTable dt_list = new DataTable();
                    // plusvip_save has the form "flag/template"; field 1 is passed together with
                    // today's window.
                    string PlusVip_new = dt_taitem.Rows[0]["plusvip_save"].ToString();
                    string[] acc_PlusVip_new = PlusVip_new.Split('/');

                    if (acc_PlusVip_new[0].ToString().Equals("1"))
                    {
                        string Con_new = acc_PlusVip_new[1].ToString();
                        sendMesageService.PlusVipBuySendMessage(1, Con_new, begintime, endtime, link_net_year, ref is_send_error);
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("发送【PLUS会员购买提醒】短信报错：" + ex.Message);
                    this._myTimer.Start();
                }
                #endregion

                #region "PLUS会员到期提醒时间维度"
                try
                {
                    DataTable dt_list = new DataTable();
                    string PlusVip_time = dt_taitem.Rows[0]["plusvip_overdate"].ToString();
                    string[] acc_PlusVip_time = PlusVip_time.Split('/');

                    if (acc_PlusVip_time[0].ToString().Equals("1"))
                    {
                        // plusvip_overdate has the form "flag/days/template"; only the day count
                        // is converted, and a non-numeric value is caught below.
                        int day_time = Convert.ToInt32(acc_PlusVip_time[1]);
                        string time_Start = dt_taitem.Rows[0]["time_Start"].ToString();
                        string time_end = dt_taitem.Rows[0]["time_end"].ToString();
                        // Field 2 is passed as the template under the name content, without going
                        // through SetParamtes in this method.
                        string content = acc_PlusVip_time[2].ToString();
                        // time_Start and time_end are passed as raw strings, not as the rebuilt
                        // window.
                        sendMesageService.PlusVipFrontDaySendMessage(1, day_time, time_Start, time_end, content, link_net_year, ref is_send_error);
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("发送【PLUS会员购买提醒】短信报错：" + ex.Message);
                    this._myTimer.Start();
                }
                #endregion
                // Start runs here, before the pending sends, when any reported failure set the
                // flag.
                if (is_send_error)
                    this._myTimer.Start();
                #region 发送待发短信
                try
                {
                    if (GlobalVar.SendType == "0")
                    {
                        DataTable dt_waitforFlow = new DataTable();

                        dt_waitforFlow = bllDataOfSqlServer.GetWaitForSendFlow();

                        foreach (DataRow row in dt_waitforFlow.Rows)
                        {
                            string url = "";
                            string mobile = row["mobile"].ToString();
                            string mess = row["mess"].ToString();
                            // The unbox is inside the outer try; a non-decimal flow_id ends the
                            // pending loop, and the outer catch calls Start.
                            decimal flow_id = (decimal)row["flow_id"];

                            try
                            {
                                string returnMsg = string.Empty;

                                // The pending flag is updated only on a true result.
                                if (sendMessage.SendMessageByJxt(mess, mobile, out returnMsg))
                                {
                                    bllDataOfSqlServer.UpdateSendFlag(flow_id);
                                }
                            }
                            catch (Exception ex)
                            {
                                ErrorLog.WriteErrorLog("发送【待发送短信】给运营商时报错，短信地址【" + url + "】：" + ex.Message);
                                this._myTimer.Start();
                            }

                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("发送【待发送短信】短信报错：" + ex.Message);
                    this._myTimer.Start();
                }
                #endregion

                #endregion
            }
            else if (GlobalVar.AppCode.ToLower() == "eshop5"
                || GlobalVar.AppCode.ToLower() == "ebeauty5"
                || GlobalVar.AppCode.ToLower() == Constant.ehop_EBEAUTY5_5_DB_Name
                || GlobalVar.AppCode.ToLower() == EVMETOR.AutoMess.Model.ProductInfo.ehopFS5_DB_Name)
            {
                #region 销售短信
                // This branch matches four lower-cased codes. The precision marketing section near
                // the end runs for only two of them.
                DateTime begintime = Convert.ToDateTime(sms_start);
                DateTime endtime = Convert.ToDateTime(sms_end);

                //当前发送短信的时间
                DateTime endnowtime = System.DateTime.Now;

                //当前活动开始结束时间（限定当天）
                begintime = new DateTime(endnowtime.Year, endnowtime.Month, endnowtime.Day, begintime.Hour, begintime.Minute, begintime.Second);
                endtime = new DateTime(endnowtime.Year, endnowtime.Month, endnowtime.Day, endtime.Hour, endtime.Minute, endtime.Second);
                // In this branch, section failures set this flag instead of calling Start, so the
                // timer is restarted once near the end. The pending-send loop still calls Start
                // directly on each failed row.
                bool is_send_error = false;
                #region 储值卡余额低于多少元

                try
                {
                    DataTable dt_listh = new DataTable();

                    // card_little is read inside the try; any failure here sets the flag instead
                    // of calling Start.
                    string card_little = dt_taitem.Rows[0]["card_little"].ToString();
                    string[] acc_card_little = card_little.Split('/');

                    if (acc_card_little[0].ToString().Equals("1"))
                    {
                        // Only the threshold and the template are passed; the decryption and
                        // integer division done by the other branches do not appear in this method
                        // for this rule.
                        int amt_Acc = Convert.ToInt32(acc_card_little[1]);
                        string amt_Con = acc_card_little[2].ToString();
                        sendMesageService.VipStoredCardAmtLowerSendMessage(1, amt_Acc, amt_Con, link_net_year, ref is_send_error);
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("发送【会员储值卡金额低于】短信报错：" + ex.ToString());
                    // Setting the flag instead of calling Start keeps the timer off until the
                    // final check.
                    is_send_error = true;
                }
                #endregion

                #region 会员消费满X元
                try
                {
                    // These entries go to the error log on every run, whether or not the rule is
                    // on.
                    ErrorLog.WriteErrorLog("会员消费X元以上:序号1--" + dt_taitem.Rows[0]["consumer_auto"]);
                    string consumer_auto = dt_taitem.Rows[0]["consumer_auto"].ToString();
                    string[] acc_consumer_auto = consumer_auto.Split('/');
                    bool vip_sale_single = dt_taitem.Rows[0]["vip_sale_single"].ToString() == "1" ? true : false;
                    ErrorLog.WriteErrorLog("会员消费X元以上:序号2--" + dt_taitem.Rows[0]["vip_sale_single"]);
                    if (acc_consumer_auto[0].ToString().Equals("1"))
                    {
                        int Single = Convert.ToInt32(acc_consumer_auto[1]);
                        string Con = acc_consumer_auto[2].ToString();
                        sendMesageService.VipConsumeAmtAboveSendMessage(1, Single, Con, begintime, endtime,
                                                    vip_sale_single, link_net_year, ref is_send_error);
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("发送【会员消费X元以上】短信报错：" + ex.Message);
                    is_send_error = true;
                }

                #endregion

                #region 会员计次消费X次
                try
                {
                    ErrorLog.WriteErrorLog("会员计次消费X次以上:序号1--" + dt_taitem.Rows[0]["consumer_jici"]);
                    string consumer_jici = dt_taitem.Rows[0]["consumer_jici"].ToString();
                    string[] acc_consumer_jici = consumer_jici.Split('/');

                    if (acc_consumer_jici[0].ToString().Equals("1"))
                    {
                        int SingleJc = Convert.ToInt32(acc_consumer_jici[1]);
                        string ConJc = acc_consumer_jici[2].ToString();
                        sendMesageService.VipTimeConsumeNumAboveSendMessage(1, SingleJc, ConJc, begintime, endtime, link_net_year, ref is_send_error);
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("发送【会员计次消费X次以上】短信报错：" + ex.Message);
                    is_send_error = true;
                }
                #endregion

                #region 寄存
                // The deposit, pickup and return sections have no try. An exception thrown by the
                // service call ends the handler before the later sections run.
                string jc_save = dt_taitem.Rows[0]["jc_save"].ToString();
                // jc_save is read and split outside any try; a missing column throws
                // ArgumentException here and ends the handler before pickups and returns.
                string[] acc_jc_save = jc_save.Split('/');

                if (acc_jc_save[0].ToString().Equals("1"))
                {
                    string Send_Content = acc_jc_save[1].ToString();
                    sendMesageService.VipDepositSendMessage(1, Send_Content, begintime, endtime, link_net_year, ref is_send_error);
                }
                #endregion

                #region 取货
                string qh_save = dt_taitem.Rows[0]["qh_save"].ToString();
                string[] acc_qh_save = qh_save.Split('/');

                if (acc_qh_save[0].ToString().Equals("1"))
                {
                    string Send_Content = acc_qh_save[1].ToString();
                    sendMesageService.VipPickupSendMessage(1, Send_Content, begintime, endtime, link_net_year, ref is_send_error);
                }
                #endregion

                #region 退货
                // th_save is read outside any try like jc_save and qh_save. This method applies no
                // SendType test to returns, while the YYT6 branch skips them for "1".
                string th_save = dt_taitem.Rows[0]["th_save"].ToString();
                string[] acc_th_save = th_save.Split('/');



                if (acc_th_save[0].ToString().Equals("1"))
                {
                    string Send_Content = acc_th_save[1].ToString();
                    sendMesageService.VipReturnGoodsSendMessage(1, Send_Content, begintime, endtime, link_net_year, ref is_send_error);
                }
                #endregion

                #region 会员生日前X天
                try
                {
                    string vip = dt_taitem.Rows[0]["vip"].ToString();
                    string[] acc_vip = vip.Split('/');

                    if (acc_vip[0].ToString().Equals("1"))
                    {
                        // time_Acc is the number field; time_Start, time_end and ShiftHuanDay are
                        // passed as raw strings, so any parsing of them happens inside the
                        // service.
                        int time_Acc = Convert.ToInt32(acc_vip[1]);
                        string time_Start = dt_taitem.Rows[0]["time_Start"].ToString();
                        string time_end = dt_taitem.Rows[0]["time_end"].ToString();
                        // The same vipbirthday_save value goes to both the member and the baby
                        // birthday services.
                        string ShiftHuanDay = dt_taitem.Rows[0]["vipbirthday_save"].ToString();
                        string Con_Value = acc_vip[2].ToString();

                        sendMesageService.VipBirthdayFrontDaySendMessage(1, time_Acc, time_Start, time_end,
                                                ShiftHuanDay, Con_Value, link_net_year, ref is_send_error);
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("发送【会员生日前X天】短信报错：" + ex.ToString());
                    is_send_error = true;
                }
                #endregion

                #region 宝宝生日前X天
                try
                {
                    string vip = dt_taitem.Rows[0]["vipbabybirthday"].ToString();
                    string[] acc_vipbaby = vip.Split('/');

                    if (acc_vipbaby[0].ToString().Equals("1"))
                    {
                        int time_Acc = Convert.ToInt32(acc_vipbaby[1]);
                        string time_Start = dt_taitem.Rows[0]["time_Start"].ToString();
                        string time_end = dt_taitem.Rows[0]["time_end"].ToString();
                        // ShiftHuanDay is read again from the same vipbirthday_save column for the
                        // baby rule.
                        string ShiftHuanDay = dt_taitem.Rows[0]["vipbirthday_save"].ToString();
                        string Con_Value = acc_vipbaby[2].ToString();

                        sendMesageService.BabyBirthdayFrontDaySendMessage(1, time_Acc, time_Start, time_end,
                                                ShiftHuanDay, Con_Value, link_net_year, ref is_send_error);
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("发送【宝宝生日前X天】短信报错：" + ex.ToString());
                    is_send_error = true;
                }
                #endregion

                #region 会员储值卡金额满X元
                try
                {
                    string acc_num = dt_taitem.Rows[0]["acc_num"].ToString();
                    string[] acc_acc_num = acc_num.Split('/');

                    if (acc_acc_num[0].ToString().Equals("1"))
                    {
                        string Acc_num = acc_acc_num[1].ToString();
                        string Con = acc_acc_num[2].ToString();
                        // Acc_num is converted in the argument list; a non-numeric value throws
                        // FormatException, which the catch below logs before setting the flag.
                        sendMesageService.VipAccFullSendMessage(1, Convert.ToInt32(Acc_num), Con, link_net_year, ref is_send_error);
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("发送【会员积分满X分】短信报错：" + ex.Message);
                    is_send_error = true;
                }
                #endregion

                #region 会员剩余积分满X分
                try
                {
                    string acc_num = dt_taitem.Rows[0]["remainderIntegral"].ToString();
                    string[] acc_acc_num = acc_num.Split('/');
                    if (acc_acc_num[0].Equals("1"))
                    {
                        string Acc = acc_acc_num[1].ToString();
                        string Con = acc_acc_num[2].ToString();
                        sendMesageService.VipResidualAccEqualsSendMessage(1, Convert.ToInt32(Acc), Con, link_net_year, ref is_send_error);
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("发送【会员剩余积分满X分】短信报错：" + ex.Message);
                    is_send_error = true;
                }
                #endregion

                #region 储值卡付款短信
                try
                {
                    string savecard_pay = dt_taitem.Rows[0]["savecard_pay"].ToString();
                    string[] acc_savecard_pay = savecard_pay.Split('/');

                    if (acc_savecard_pay[0].ToString().Equals("1"))
                    {
                        string Con_pay = acc_savecard_pay[1].ToString();
                        sendMesageService.StoredCardConsumeSendMessage(1, Con_pay, begintime, endtime, link_net_year, ref is_send_error);
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("发送【储值卡消费】短信报错：" + ex.ToString());
                    is_send_error = true;
                }
                #endregion

                #region 储值卡充值短信
                try
                {
                    string savecard_pay = dt_taitem.Rows[0]["card_save"].ToString();
                    string[] acc_savecard_pay = savecard_pay.Split('/');
                    if (acc_savecard_pay[0].ToString().Equals("1"))
                    {
                        string Con_save = acc_savecard_pay[1].ToString();
                        sendMesageService.StoredCardRechargeSendMessage(1, Con_save, begintime, endtime, link_net_year, ref is_send_error);
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("发送【储值卡充值】短信报错：" + ex.ToString());
                    is_send_error = true;
                }
                #endregion

                #region 计次充值
                try
                {
                    string save_jici = dt_taitem.Rows[0]["jici_save"].ToString();
                    string[] acc_jici_card = save_jici.Split('/');
                    if (acc_jici_card[0].ToString().Equals("1"))
                    {
                        string Con_jici = acc_jici_card[1].ToString();
                        sendMesageService.VipConsumeRechargeSendMessage(1, Con_jici, begintime, endtime, link_net_year, ref is_send_error);
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("发送【计次充值】短信报错：" + ex.ToString());
                    is_send_error = true;
                }
                #endregion

                #region 新办卡短信
                try
                {
                    string vip_new = dt_taitem.Rows[0]["vip_new"].ToString();
                    string[] acc_vip_new = vip_new.Split('/');

                    // Any SendType other than "1" sends, including "2" and any unknown value.
                    if (acc_vip_new[0].ToString().Equals("1") && GlobalVar.SendType != "1")
                    {
                        string Con_new = acc_vip_new[1].ToString();
                        sendMesageService.VipNewHairpinSendMessage(1, Con_new, begintime, endtime, link_net_year, ref is_send_error);
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("发送【会员新发卡】短信报错：" + ex.ToString());
                    is_send_error = true;
                }
                #endregion

                #region 礼券信息发放时自动发送短信
                DataTable dt_gift_grant = new DataTable();
                string gift_grant = dt_taitem.Rows[0]["gift_grant"].ToString();
                string[] acc_gift_grant = gift_grant.Split('/');

                if (acc_gift_grant[0].ToString().Equals("1"))
                {
                    string Grant = acc_gift_grant[1].ToString();
                    // GiftCouponSendMessage gets no window from this method, and this call has no
                    // try around it.
                    sendMesageService.GiftCouponSendMessage(1, Grant, link_net_year, ref is_send_error);
                }
                #endregion

                #region 营销送积分/储值
                DataTable dt_marking_send = new DataTable();
                // marking_send has the form "flag/template", and it is read outside any try.
                string marking_send = dt_taitem.Rows[0]["marking_send"].ToString();
                string[] acc_marking_send = marking_send.Split('/');

                if (acc_marking_send[0].ToString().Equals("1"))
                {
                    // A null table skips the section. An empty table simply runs no iterations.
                    dt_marking_send = bllDataOfSqlServer.GetMarkingSendDataList(begintime.ToString(), endtime.ToString());
                    if (dt_marking_send != null)
                    {
                        for (int i = 0; i < dt_marking_send.Rows.Count; i++)
                        {
                            // For a DBNull column, ToString gives an empty string. A missing flow
                            // id therefore reaches the IsNullOrEmpty tests below as "", and the
                            // matching status update is skipped.
                            string save_flow_no = dt_marking_send.Rows[i]["sav_flow_id"] == null ? "" : dt_marking_send.Rows[i]["sav_flow_id"].ToString();
                            string acc_flow_no = dt_marking_send.Rows[i]["acc_flow_id"] == null ? "" : dt_marking_send.Rows[i]["acc_flow_id"].ToString();
                            string mobile = dt_marking_send.Rows[i]["mobile"].ToString();
                            string card_id = dt_marking_send.Rows[i]["card_id"].ToString();
                            // Both amounts must parse as numbers in the current culture. A DBNull
                            // column becomes "", and decimal.Parse of "" throws FormatException.
                            // There is no try around this loop, so that ends the handler. The f2
                            // format below always prints two decimals, so 12.5 becomes "12.50".
                            decimal consum_amt = decimal.Parse(dt_marking_send.Rows[i]["consum_amt"].ToString());
                            decimal acc_num = decimal.Parse(dt_marking_send.Rows[i]["acc_num"].ToString());
                            // Both amounts are parsed before this mobile test, so a row with no
                            // mobile can still end the handler when its amounts are empty.
                            if (mobile.Trim() != "")
                            {
                                // An empty content skips the row with no status update.
                                string content = bllDataOfSqlServer.SetParamtes(acc_marking_send[1].ToString(), mobile, "", card_id, 0, "");
                                if (!string.IsNullOrEmpty(content))
                                {
                                    if (content.Contains("#market_send_amt"))
                                    {
                                        // f2 rounds to two places, so 3.456 prints as "3.46", and
                                        // the decimal separator follows the current culture.
                                        content = content.Replace("#market_send_amt", consum_amt.ToString("f2"));
                                    }
                                    if (content.Contains("#market_send_point"))
                                    {
                                        // #market_send_point gets acc_num, also formatted with two
                                        // decimals, so 100 points print as "100.00".
                                        content = content.Replace("#market_send_point", acc_num.ToString("f2"));
                                    }

                                    try
                                    {
                                        string returnMsg = string.Empty;
                                        // When this test is false, no SMS is sent and neither flow
                                        // id is marked; the row is left as it was.
                                        if (!GlobalVar.OnlySendWx || (GlobalVar.SendType != "2") || !bllDataOfSqlServer.IsOpenID(card_id))
                                        {
                                            if (sendMessage.SendMessageByJxt(content, mobile, out returnMsg))
                                            {
                                                if (!string.IsNullOrEmpty(save_flow_no))
                                                {
                                                    // A row can carry both flow ids. Each non-empty one
                                                    // is marked through its own update, with the last
                                                    // argument true only for SendType "2".
                                                    bllDataOfSqlServer.Eshop5UpdateStatus2(dt_marking_send.Rows[i]["card_id"].ToString(), save_flow_no, (GlobalVar.SendType == "2"));
                                                }
                                                if (!string.IsNullOrEmpty(acc_flow_no))
                                                {
                                                    bllDataOfSqlServer.Eshop5UpdateStatus3(dt_marking_send.Rows[i]["card_id"].ToString(), acc_flow_no, (GlobalVar.SendType == "2"));
                                                }

                                                // The log is written after both updates; an
                                                // exception from either update skips the log and
                                                // sets the flag in the catch.
                                                bllDataOfSqlServer.InsertLog((content + link_net_year).ToString(), mobile,
                                                        "营销送积分/储值自动发送", dt_marking_send.Rows[i]["vip_name"].ToString(), dt_marking_send.Rows[i]["card_id"].ToString());
                                            }
                                            else
                                            {
                                                ErrorLog.WriteErrorLog("发送【营销送积分/储值】短信给运营商时报错：" + returnMsg);
                                                is_send_error = true;
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        ErrorLog.WriteErrorLog("发送【营销送积分/储值】短信给运营商时报错：" + ex.ToString());
                                        is_send_error = true;
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion

                #region 会员返利
                DataTable dt_list_vipfanli = new DataTable();
                string vip_fanli = dt_taitem.Rows[0]["vip_giv3"].ToString();
                string[] acc_vip_fanli = vip_fanli.Split('/');


                // This reads vip_giv3, the same setting the other branches treat as points
                // exchange.
                if (acc_vip_fanli[0].ToString().Equals("1") && GlobalVar.SendType != "1")
                {
                    // Only the template in field 1 is passed; GiftBlankingSendMessage gets no
                    // window.
                    string Con_Gift = acc_vip_fanli[1].ToString();
                    sendMesageService.GiftBlankingSendMessage(1, Con_Gift, link_net_year, ref is_send_error);
                }
                #endregion

                #region 会员返利(card_flow)
                try
                {
                    DataTable dt_fanli = new DataTable();
                    // fanli_save has the form "flag/template"; reading it inside the try limits a
                    // failure to this section.
                    string fanli_flow = dt_taitem.Rows[0]["fanli_save"].ToString();
                    string[] acc_fanli_flow = fanli_flow.Split('/');
                    if (acc_fanli_flow[0].ToString().Equals("1") && GlobalVar.SendType != "1")
                    {
                        // GetObjpoAllListfanli receives today's window as text.
                        dt_fanli = bllDataOfSqlServer.GetObjpoAllListfanli(begintime.ToString(), endtime.ToString());

                        for (int k = 0; k < dt_fanli.Rows.Count; k++)
                        {
                            string chz_mobile = dt_fanli.Rows[k]["mobile"].ToString();

                            if (chz_mobile.Trim() != "")
                            {
                                string chz_flow_no = dt_fanli.Rows[k]["flow_no"].ToString();
                                string chz_card_id = dt_fanli.Rows[k]["card_id"].ToString();
                                // mess is passed only to GetfanliGrantFromMess; the text sent is
                                // content built from the fanli_save template.
                                string mess = dt_fanli.Rows[k]["mess"].ToString();
                                string content = bllDataOfSqlServer.SetParamtes(acc_fanli_flow[1].ToString(), chz_mobile,
                                            chz_flow_no, chz_card_id, 0, "");

                                if (!string.IsNullOrEmpty(content))
                                {
                                    // A DBNull oper_date throws here, inside the section's try; it
                                    // is logged, the flag is set, and the remaining rebate rows
                                    // are skipped.
                                    DateTime oper_date = Convert.ToDateTime(dt_fanli.Rows[k]["oper_date"]);

                                    // GetfanliGrantFromMess gets the row's mess along with card,
                                    // flow number and date. A false result skips the row without
                                    // any update.
                                    if (bllDataOfSqlServer.GetfanliGrantFromMess(chz_card_id, chz_flow_no, oper_date, mess))
                                    {
                                        try
                                        {
                                            if (!GlobalVar.OnlySendWx || (GlobalVar.SendType != "2") || !bllDataOfSqlServer.IsOpenID(chz_card_id))
                                            {
                                                if (GlobalVar.SendType == "0" || GlobalVar.SendType == "2")
                                                {
                                                    string returnMsg = string.Empty;
                                                    // Only a true result updates the row and writes the
                                                    // log; false logs returnMsg and sets the flag.
                                                    if (sendMessage.SendMessageByJxt(content, chz_mobile, out returnMsg))
                                                    {
                                                        bllDataOfSqlServer.UpdateStatus1(dt_fanli.Rows[k]["card_id"].ToString(), dt_fanli.Rows[k]["flow_id"].ToString());
                                                        bllDataOfSqlServer.InsertLog((content + link_net_year).ToString(), chz_mobile,
                                                                     "会员返利自动发送", dt_fanli.Rows[k]["vip_name"].ToString(), dt_fanli.Rows[k]["card_id"].ToString());
                                                    }
                                                    else
                                                    {
                                                        ErrorLog.WriteErrorLog("发送【会员返利】短信给运营商时报错：" + returnMsg);
                                                        is_send_error = true;
                                                    }
                                                }
                                            }
                                            // With SendType "2" and a successful SMS,
                                            // UpdateStatus1 runs a second time for the same row
                                            // before the Wx insert.
                                            if (GlobalVar.SendType == "1" || GlobalVar.SendType == "2")
                                            {
                                                //插入信息(远程控制消息)
                                                bllDataOfSqlServer.UpdateStatus1(dt_fanli.Rows[k]["card_id"].ToString(), dt_fanli.Rows[k]["flow_id"].ToString());
                                                // oper_date is converted again from the same column
                                                // rather than taken from the local above; both hold
                                                // the same value.
                                                bllDataOfSqlServer.Eshop5InsertCZfanliWX(chz_card_id, chz_flow_no, Convert.ToDateTime(dt_fanli.Rows[k]["oper_date"]), content);
                                            }
                                        }
                                        catch (Exception ex)
                                        {


                                            ErrorLog.WriteErrorLog("发送【会员返利】短信给运营商时报错：" + ex.Message);
                                            is_send_error = true;
                                        }
                                    }
                                }

                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("发送【会员返利】短信报错：" + ex.Message);
                    is_send_error = true;
                }

                #endregion;

                #region 会员礼券还有N天到期，自动发送短信提醒
                try
                {
                    DataTable dt_list = new DataTable();
                    // gift_overdate has the form "flag/number/template".
                    string gift_overdate = dt_taitem.Rows[0]["gift_overdate"].ToString();
                    string[] acc_gift_overdate = gift_overdate.Split('/');

                    if (acc_gift_overdate[0].ToString().Equals("1"))
                    {
                        // The send window here is today's SMS window, exclusive at both ends, not
                        // time_Start and time_end as the birthday rules use.
                        DateTime begintime1 = begintime;
                        DateTime endtime1 = endtime;
                        DateTime endnowtime1 = DateTime.Now;
                        if (System.DateTime.Compare(begintime1, endnowtime1) < 0 &&
                            System.DateTime.Compare(endtime1, endnowtime1) > 0)
                        {
                            // Field 1 of gift_overdate is converted and passed to
                            // GetObjpoAllList13, and field 2 is the template.
                            dt_list = bllDataOfSqlServer.GetObjpoAllList13(Convert.ToInt32(acc_gift_overdate[1]));

                            for (int m = 0; m <= dt_list.Rows.Count - 1; m++)
                            {

                                string mobile = dt_list.Rows[m]["mobile"].ToString();
                                string card_id = dt_list.Rows[m]["card_id"].ToString();
                                string giftcert_no = dt_list.Rows[m]["giftcert_no"].ToString();
                                var gift_kind = dt_list.Rows[m]["gift_kind"].ToString();
                                if (mobile.Trim() != "")
                                {
                                    string content = bllDataOfSqlServer.SetParamtes(acc_gift_overdate[2].ToString(), mobile, "", card_id, 0, "");
                                    if (!string.IsNullOrEmpty(content))
                                    {
                                        if (content.Contains("#giftcert_no"))
                                        {
                                            content = content.Replace("#giftcert_no", dt_list.Rows[m]["giftcert_no"].ToString());
                                        }
                                        if (content.Contains("#gift_money"))
                                        {
                                            content = content.Replace("#gift_money", dt_list.Rows[m]["gift_money"].ToString());
                                        }
                                        if (content.Contains("#gift_begin_date"))
                                        {
                                            // A DBNull date becomes empty text instead of
                                            // throwing, unlike the gift-grant sections of the
                                            // other branches.
                                            content = content.Replace("#gift_begin_date", dt_list.Rows[m]["begin_date"].GetType() != typeof(System.DBNull) ? Convert.ToDateTime(dt_list.Rows[m]["begin_date"]).ToString("yyyy-MM-dd") : "");
                                        }
                                        if (content.Contains("#gift_end_date"))
                                        {
                                            content = content.Replace("#gift_end_date", dt_list.Rows[m]["end_date"].GetType() != typeof(System.DBNull) ? Convert.ToDateTime(dt_list.Rows[m]["end_date"]).ToString("yyyy-MM-dd") : "");
                                        }
                                        if (content.Contains("#gift_type"))
                                        {
                                            content = content.Replace("#gift_type", dt_list.Rows[m]["cert_type"].ToString());
                                        }
                                        if (content.Contains("#gift_memo"))
                                        {
                                            // #gift_memo is filled only in this section.
                                            content = content.Replace("#gift_memo", dt_list.Rows[m]["gift_memo"].ToString());
                                        }
                                        // All placeholders are already replaced before this check,
                                        // so the same text is used for the SMS and the Wx record.
                                        if (bllDataOfSqlServer.GetVipGift_Overdate(card_id, giftcert_no))
                                        {
                                            try
                                            {
                                                //插入信息
                                                if (!GlobalVar.OnlySendWx || (GlobalVar.SendType != "2") || !bllDataOfSqlServer.IsOpenID(card_id))
                                                {
                                                    if (GlobalVar.SendType == "0" || GlobalVar.SendType == "2")
                                                    {
                                                        string returnMsg = string.Empty;


                                                        bool result = sendMessage.SendMessageByJxt(content, mobile, out returnMsg);
                                                        if (result)
                                                        {
                                                            // The "T" record is written only after a true
                                                            // result. A false one sets is_send_error and leaves
                                                            // no record.
                                                            bllDataOfSqlServer.Eshop5InsertNewGift_Overdate(card_id, giftcert_no, "T", dt_list.Rows[m]["gift_money"].ToString());
                                                            bllDataOfSqlServer.InsertLog((content + link_net_year).ToString(), mobile,
                                                                        "会员礼券还有N天到期", dt_list.Rows[m]["vip_name"].ToString(), card_id);
                                                        }
                                                        else
                                                        {
                                                            ErrorLog.WriteErrorLog("发送【会员礼券还有N天到期，自动发送短信提醒】短信给运营商时报错：" + returnMsg);
                                                            is_send_error = true;
                                                        }
                                                    }
                                                }
                                                // The Wx expiry record is written for "1" and "2"
                                                // whatever happened to the SMS, so with "2" and a
                                                // false SMS result the Wx record is still created.
                                                if (GlobalVar.SendType == "1" || GlobalVar.SendType == "2")
                                                {
                                                    if (gift_kind == "0")
                                                    {
                                                        // As in the grant sections, the Wx expiry record is
                                                        // limited to gift_kind "0".
                                                        bllDataOfSqlServer.Eshop5InsertNewGift_OverdateWX(card_id, giftcert_no, "T", dt_list.Rows[m]["gift_money"].ToString());
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                ErrorLog.WriteErrorLog("发送【会员礼券还有N天到期，自动发送短信提醒】短信给运营商时报错：" + ex.ToString());
                                                is_send_error = true;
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
                    ErrorLog.WriteErrorLog("发送【会员礼券还有N天到期，自动发送短信提醒】短信报错：" + ex.ToString());
                    is_send_error = true;
                }

                #endregion

                #region "会员升级"

                try
                {

                    DataTable dt_list = new DataTable();
                    // vip_grade has the form "flag/template" here, and field 1 is read directly; a
                    // missing field throws and is caught below.
                    string vip_grade = dt_taitem.Rows[0]["vip_grade"].ToString();
                    string[] acc_vip_grade = vip_grade.Split('/');

                    if (acc_vip_grade[0].ToString().Equals("1"))
                    {
                        // Upgrade rows are fetched for today's window; GetVipUpgradeGrantFromMess
                        // on card and oper_date then decides, row by row, whether to send.
                        dt_list = bllDataOfSqlServer.GetVipUpgradeList(begintime.ToString(), endtime.ToString());

                        for (int m = 0; m < dt_list.Rows.Count; m++)
                        {

                            string mobile = dt_list.Rows[m]["mobile"].ToString();

                            if (mobile.Trim() != "")
                            {
                                string card_id = dt_list.Rows[m]["card_id"].ToString();
                                string content = bllDataOfSqlServer.SetParamtes(acc_vip_grade[1].ToString(), mobile, "", card_id, 0, "");
                                if (!string.IsNullOrEmpty(content))
                                {
                                    // A DBNull oper_date throws inside the section's try, which
                                    // logs the error, sets the flag and ends the upgrade loop.
                                    DateTime oper_date = Convert.ToDateTime(dt_list.Rows[m]["oper_date"]);

                                    if (bllDataOfSqlServer.GetVipUpgradeGrantFromMess(card_id, oper_date))
                                    {
                                        try
                                        {
                                            string returnMsg = string.Empty;
                                            if (!GlobalVar.OnlySendWx || (GlobalVar.SendType != "2") || !bllDataOfSqlServer.IsOpenID(card_id))
                                            {
                                                // There is no SendType test here, so SendType "1"
                                                // also sends an SMS unless OnlySendWx, SendType "2"
                                                // and IsOpenID all hold.
                                                if (sendMessage.SendMessageByJxt(content, mobile, out returnMsg))
                                                {

                                                    // The upgrade record holds card, branch_no and the
                                                    // same oper_date that the check above was given.
                                                    bllDataOfSqlServer.InsertNewVipUpgrade(dt_list.Rows[m]["card_id"].ToString(), dt_list.Rows[m]["branch_no"].ToString(), oper_date);

                                                    bllDataOfSqlServer.InsertLog((content + link_net_year).ToString(), mobile,
                                                                "会员升级自动发送", dt_list.Rows[m]["vip_name"].ToString(), dt_list.Rows[m]["card_id"].ToString());
                                                }
                                                else
                                                {
                                                    ErrorLog.WriteErrorLog("发送【会员升级】短信给运营商时报错：" + returnMsg);
                                                    is_send_error = true;
                                                }
                                            }
                                            if (GlobalVar.SendType == "1" || GlobalVar.SendType == "2")
                                            {
                                                // The Wx record is written for "1" and "2" whatever
                                                // the SMS result, with the content but without
                                                // link_net_year.
                                                bllDataOfSqlServer.Eshop5InsertNewVipGradeWX(dt_list.Rows[m]["card_id"].ToString(), dt_list.Rows[m]["branch_no"].ToString(), oper_date, content);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            ErrorLog.WriteErrorLog("发送【会员升级】短信给运营商时报错：" + ex.ToString());
                                            is_send_error = true;

                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("发送【会员升级】短信报错：" + ex.ToString());
                    is_send_error = true;
                }
                #endregion

                #region "16、清除会员信息短信、流水信息短信" ';会员信息流水信息短信过期自动删除

                try
                {
                    // clearmsg_save has the form "flag/number".
                    string clearmsg_save = dt_taitem.Rows[0]["clearmsg_save"].ToString();
                    string[] acc_clearmsg_save = clearmsg_save.Split('/');

                    if (acc_clearmsg_save[0].ToString().Equals("1"))
                    {
                        DateTime begintime1 = begintime;
                        DateTime endtime1 = endtime;
                        DateTime endnowtime1 = DateTime.Now;
                        // The deletion runs only strictly inside today's SMS window. It is
                        // repeated on every run that falls inside that window.
                        if (System.DateTime.Compare(begintime1, endnowtime1) < 0 &&
                            System.DateTime.Compare(endtime1, endnowtime1) > 0)
                        {
                            // The number in field 1 is converted twice, once for the list and once
                            // for the delete; a non-numeric value throws at the first and is
                            // caught below.
                            DataTable dt_vipmsg = bllDataOfSqlServer.GetVipMsgAllList(Convert.ToInt32(acc_clearmsg_save[1]));
                            // Member rows are deleted only when the list query finds any. The
                            // second field of clearmsg_save is passed unchanged to both the query
                            // and the delete.
                            if (dt_vipmsg.Rows.Count > 0)
                            {
                                bllDataOfSqlServer.DeleteVipMsgAllList(Convert.ToInt32(acc_clearmsg_save[1]));
                            }
                            //由mess_vip_msg_all生成的mess_flow_msg_all数据
                            DataTable temp_flowmsg_dt = bllDataOfSqlServer.GetFlowMsgAllList();
                            // The flow rows are checked separately, so they are deleted even when
                            // no member rows were found.
                            if (temp_flowmsg_dt.Rows.Count > 0)
                            {
                                bllDataOfSqlServer.DeleteFlowMsgAllList();
                            }
                        }

                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("自动清除短信记录报错：" + ex.ToString());
                    is_send_error = true;
                }
                #endregion

                #region  自动导购短信说明
                //Eweight5----自动导购短信说明          开始

                SendMessageToCustomerPart(dt_taitem, dt);
                //Eweight5----自动导购短信说明           结束

                #endregion
                #region 发送待发短信
                try
                {
                    // Any SendType except "1" retries pending rows.
                    if (GlobalVar.SendType != "1")
                    {
                        DataTable dt_waitforFlow = new DataTable();

                        dt_waitforFlow = bllDataOfSqlServer.GetWaitForSendFlow();

                        foreach (DataRow row in dt_waitforFlow.Rows)
                        {
                            string url = "";
                            string mobile = row["mobile"].ToString();
                            string mess = row["mess"].ToString();
                            // A flow_id that is not a decimal throws here, outside the per-row
                            // try; the outer catch sets the flag, and the remaining pending rows
                            // are skipped.
                            decimal flow_id = (decimal)row["flow_id"];
                            if (mess_supplier.Equals("吉信通"))
                            {
                                // The query-string URL is built only for the supplier named above.
                                // The filter value appended at the end, DateTime.Now.ToString(),
                                // differs per call, so no two requests share a URL.
                                url = link_net_ref + "id=" + HttpUtility.UrlEncode(link_net_user, Encoding.GetEncoding("gb2312")) +
                                           "&pwd=" + HttpUtility.UrlEncode(link_net_pass, Encoding.GetEncoding("gb2312")) +
                                            "&to=" + HttpUtility.UrlEncode(mobile, Encoding.GetEncoding("gb2312")) +
                                            "&content=" + HttpUtility.UrlEncode(mess, Encoding.GetEncoding("gb2312")) + "&time=&filter=" + DateTime.Now.ToString();
                            }
                            else
                            {
                                url = "";
                            }
                            try
                            {
                                // The reply is read and judged exactly as in the FS branch: the
                                // first '/' field is compared with each supplier's success code.
                                WebRequest wr = WebRequest.Create(url);
                                WebResponse wres = wr.GetResponse();
                                Stream resp = wres.GetResponseStream();
                                StreamReader reader = new StreamReader(resp);
                                string rst = reader.ReadToEnd();
                                reader.Close();
                                wres.Close();
                                string[] feedback = rst.Split('/');
                                int res = 0;
                                bool isNotError;
                                if (mess_supplier.Equals("三三得玖"))
                                {
                                    isNotError = !feedback[0].StartsWith("OK:");
                                    if (!isNotError)
                                    {
                                        res = 200;
                                    }
                                }
                                else
                                {
                                    isNotError = !int.TryParse(feedback[0], out res);
                                }
                                if (isNotError)
                                {
                                    continue;
                                }
                                if (mess_supplier.Equals("三三得玖"))
                                {
                                    if (res == 200)
                                    {
                                        bllDataOfSqlServer.UpdateSendFlag(flow_id);
                                    }
                                }
                                else if (mess_supplier.Equals("快易通"))
                                {
                                    if (res == 1)
                                    {
                                        bllDataOfSqlServer.UpdateSendFlag(flow_id);
                                    }
                                }
                                else
                                {
                                    if (res == 0)
                                    {
                                        bllDataOfSqlServer.UpdateSendFlag(flow_id);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                ErrorLog.WriteErrorLog("发送【待发送短信】给运营商时报错，手机号【" + mobile + "】：" + ex.Message);
                                this._myTimer.Start();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("发送【待发送短信】短信报错：" + ex.Message);
                    is_send_error = true;
                }
                #endregion

                #region 发送精准营销活动文本发送
                try
                {
                    // Only eshop5 and the ebeauty5_5 name reach this section. ebeauty5 and the FS5
                    // name share the branch but skip it.
                    if (GlobalVar.AppCode.ToLower() == "eshop5" || GlobalVar.AppCode.ToLower() == Constant.ehop_EBEAUTY5_5_DB_Name)
                    {
                        // GetMkSendContent takes no arguments; each row carries its own mobile,
                        // card, flow_id and finished text.
                        DataTable dt_mkp = bllDataOfSqlServer.GetMkSendContent();
                        // Null and empty results are both skipped before the loop.
                        if (dt_mkp != null && dt_mkp.Rows.Count > 0)
                        {
                            foreach (DataRow row in dt_mkp.Rows)
                            {
                                string mobile = row["mobile"].ToString();
                                string card_id = row["card_id"].ToString();
                                string flow_id = row["flow_id"].ToString();
                                // A DBNull vip_name is not equal to null and gives "" through
                                // ToString, so an empty name reaches InsertLog.
                                var vip_name = row["vip_name"] == null ? "" : row["vip_name"].ToString();
                                if (!string.IsNullOrEmpty(mobile.Trim()))
                                {
                                    string mess = row["mess"] == null ? "" : row["mess"].ToString();
                                    var plan_no = row["plan_no"] == null ? "" : row["plan_no"].ToString();
                                    if (!GlobalVar.OnlySendWx || (GlobalVar.SendType != "2") || !bllDataOfSqlServer.IsOpenID(card_id))
                                    {
                                        if (GlobalVar.SendType == "0" || GlobalVar.SendType == "2")
                                        {
                                            try
                                            {
                                                string returnMsg = string.Empty;

                                                // mess is sent exactly as stored. link_net_year
                                                // appears only in the logged copy.
                                                if (sendMessage.SendMessageByJxt(mess, mobile, out returnMsg))
                                                {
                                                    // The status is updated only on a true result. A
                                                    // false result logs returnMsg and leaves the row's
                                                    // status unchanged.
                                                    bllDataOfSqlServer.UpdateStatus1(card_id, flow_id);
                                                    bllDataOfSqlServer.InsertLog((mess + link_net_year).ToString(), mobile,
                                                            "精准营销短信文本自动发送", vip_name, card_id);
                                                }
                                                else
                                                {
                                                    // A false result is logged without setting
                                                    // is_send_error, so it does not by itself cause the
                                                    // Start below.
                                                    ErrorLog.WriteErrorLog("发送精准营销短信通知错误：" + returnMsg);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // This catch neither sets is_send_error nor calls
                                                // Start; a thrown failure is only logged.
                                                ErrorLog.WriteErrorLog("精准营销文本短信错误：" + ex.ToString());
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
                    ErrorLog.WriteErrorLog("发送精准营销-营销文本信息错误：" + ex.ToString());
                    is_send_error = true;
                }
                #endregion

                // Start runs once here when any section reported a failure. The Enabled = true at
                // the very end has the same effect.
                if (is_send_error)
                    this._myTimer.Start();

                #endregion
            }
            else if (GlobalVar.AppCode.ToLower() == "eweight5")//设备重量短信
            {
                // None of the settings read above are passed in, and none of the rule sections of
                // the other branches run for this code.
                Products.Base ws = new Products.eWeight5();
                // A new eWeight5 is created on each Elapsed and used through the Products.Base
                // type.
                ws.StartSendMessage();


            }
            // This is reached only when no exception escaped the branch that ran. Setting Enabled
            // here is what lets the next Elapsed run. The Start calls inside the catch blocks have
            // the same effect, only earlier in the run.
            _myTimer.Enabled = true;
        }
    }
}
