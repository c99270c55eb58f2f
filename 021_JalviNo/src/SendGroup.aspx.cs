/*
 * Sends a group SMS from an ASP.NET page. The user builds a recipient grid, either from a
 * member-selection dialog or from an Excel import, then enters a subject, text and fixed tail, and
 * posts it to whichever SMS gateway the system settings name. The recipient table lives in session
 * under one of two keys, chosen by whether the Seamil query value is present, so every handler
 * that reads or edits it must pick the same key. GetSetInfo loads gateway settings into fields on
 * each request before the event handlers run. btnSend_Click reads numbers back from the rendered
 * grid through GetPhoneNum, batches them and calls SendMessage per request, and InsertNewLog then
 * writes one log row per number with a status flag.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EVMETOR.ISHOP4.MODEL;
using System.Net;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.Common;
using System.IO;
using System.Xml;
using System.Security.Cryptography;
using System.Text;
using JalviNo.CalteNo.Entity;
using EVMETOR.ISHOP4.WEBSERVICE;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Common.Extensions;
using System.Data.SqlTypes;
using System.Collections.Generic;
using JalviNo.CalteNo.Web.Controllers;
using t_ms_mess_flow = EVMETOR.ISHOP4.MODEL.t_ms_mess_flow;

public partial class ProCode_Sms_SendGroup : BaseController
{
    string smsSupplier = "";    //短信供应商(吉信通、久宁短信、三三得玖)
    string userId = "";         //企业账号(Id)
    string userPwd = "";        //企业账号(pwd)
    string userEnd = "";        //限制短信结尾
    string linkID = "";         //连接地址参数(Id)
    string linkRef = "";        //连接地址参数(ref)
    /// <summary>
    /// Shared by SendMessage, which turns gateway replies into error text and treats empty text as
    /// success, and by InsertNewLog, which writes the log rows.
    /// </summary>
    MSMessFlowBll _mfb = new MSMessFlowBll();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, because ASP.NET builds a new page instance
        // per request; the send handlers depend on these fields being filled.
        GetSetInfo();
        if (!IsPostBack)
        {
            // Without Seamil the page starts from a one-row empty table so the grid renders its
            // columns. With Seamil it is shown in a dialog and rebinds whatever the member
            // selection left in session.
            if (Request.QueryString["Seamil"] == null)
            {
                //创建表
                DataTable dtInit = new DataTable();
                DataColumn dcName = new DataColumn();
                dcName.ColumnName = "name";
                DataColumn dcMobel = new DataColumn();
                dcMobel.ColumnName = "mobelNmu";
                DataColumn dcCard = new DataColumn();
                dcCard.ColumnName = "cardId";

                dtInit.Columns.Add(dcName);
                dtInit.Columns.Add(dcMobel);
                dtInit.Columns.Add(dcCard);

                // A freshly created table has no rows, so this always adds the single blank
                // placeholder row.
                if (dtInit.Rows.Count <= 0)
                {
                    dtInit.Rows.Add(dtInit.NewRow());
                }
                gvPhoneNum.DataSource = dtInit;
                gvPhoneNum.DataBind();
            }
            else
            {
                // In dialog mode the return button closes the parent window instead of navigating.
                this.btnReturn.Attributes.Add("onclick", "parent.close(function(){try{}catch(e){}});");
                hidBtn_Click(sender, e);
            }
            //回车事件
            btnSendAF.Attributes.Add("onkeydown", "if(event.keyCode==13) {$('#" + btnSendAF.ClientID + "').click();}");
            // The tail comes from the settings and is shown read-only, so every message carries
            // the configured tail.
            txtEnd.Text = userEnd;
            txtEnd.Enabled = false;
        }
        //定高度
        BasePage.RegisterJs2("divHegith", "SetDivHegith(2, '', 'divQuery');" + "$('#divTree').height(window.screen.availHeight - 350);" + "$('#firBorder').height(window.screen.availHeight - 356);", this.Page);
        // Columns 0 and 3 are hidden only through CSS, so their cells are still rendered and
        // GetPhoneNum can still read the card id from column 3.
        gvPhoneNum.Columns[0].HeaderStyle.CssClass = "hidden";
        gvPhoneNum.Columns[0].ItemStyle.CssClass = "hidden";
        gvPhoneNum.Columns[0].FooterStyle.CssClass = "hidden";
        gvPhoneNum.Columns[3].HeaderStyle.CssClass = "hidden";
        gvPhoneNum.Columns[3].ItemStyle.CssClass = "hidden";
        gvPhoneNum.Columns[3].FooterStyle.CssClass = "hidden";
        // Counts characters, while btnSend_Click limits the content by encoded bytes, so the two
        // numbers can differ.
        lblLen.Text = string.Format("已输入{0}字", txtContent.Text.Length);

        BasePage.RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvPhoneNum', 'SheetDetailDiv') ; ", this.Page);
    }

    /// <summary>
    /// 选择联系人
    /// </summary>
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        Session["gvOrderList"] = null;
        // The menu id is URL-encoded and then JavaScript-escaped because it is placed inside a
        // JavaScript string literal in the dialog URL.
        String menuId = HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Request.QueryString["menuId"].ToString().Trim()));
        string dialogSizeScript = "var iWidth=600;var iHeight=540;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";

        if (Request.QueryString["Seamil"] == null)
        {
            // Passes hidBtn's client id as Refreshid in the dialog URL; the random filter value
            // gives each dialog URL a distinct query string.
            System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW1", "<script>" + dialogSizeScript +
            "window.showModalDialog('SelectVipNum.aspx?isAllvip=1&Refreshid=" + hidBtn.ClientID + "&menuId=" + menuId + "&filter='+Math.random()" +
            ", window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px;title=" + Title + "会员选择; center=yes; scroll=no; resizable=no; status=no');</script>", false);

        }
        else
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW1", "<script>" + dialogSizeScript +
            "window.showModalDialog('../Sms/SelectVipNum.aspx?Seamil=1&Refreshid=" + hidBtn.ClientID + "&menuId=" + menuId + "&filter='+Math.random()" +
            ", window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px;title=" + Title + "会员选择; center=yes; scroll=no; resizable=no; status=no');</script>", false);
        }
    }
    /// <summary>
    /// 绑定联系人DataGrid
    /// </summary>
    protected void hidBtn_Click(object sender, EventArgs e)
    {
        DataTable dt = new DataTable();
        if (this.Request.QueryString["Seamil"] != null)
        {
            // The dialog mode and the standalone mode keep separate selection tables, so both
            // modes can exist in one session without overwriting each other.
            dt = (DataTable)Session["seldt"];
        }
        else
        {
            dt = (DataTable)Session["GSseldt"];
        }
        gvPhoneNum.DataSource = dt;
        // With no table, or an empty one, DataBind is skipped and the grid keeps the rows it
        // already had.
        if (dt != null && dt.Rows.Count > 0)
            gvPhoneNum.DataBind();
        

        if (this.Request.QueryString["Seamil"] != null)
        {
            // Writes back the same table reference; a null read from session is stored as null
            // again.
            Session["seldt"] = dt;
        }
        else
        {
            Session["GSseldt"] = dt;
        }
    }
           



    /// <summary>
    /// 发送短信
    /// </summary>
    protected void btnSend_Click(object sender, EventArgs e)
    {
        string posturl = null;
        // The blank placeholder row still yields "++,", so this check passes for it; the check on
        // stripped mobiles further down catches that case.
        string phone = GetPhoneNum();
        if (phone.Length == 0)
        { BasePage.Alert("请选择联系人!", this.Page); return; }
        if (String.IsNullOrEmpty(txtMemo.Text))
        {
            BasePage.Alert("发送主题不能为空！", this.Page);
            txtMemo.Focus();
            return;
        }
        if (string.IsNullOrEmpty(txtContent.Text))
        {
            BasePage.Alert("发送内容不能为空！", this.Page);
            txtContent.Focus();
            return;
        }


        // Length is counted in bytes of the server's default code page, so with a double-byte code
        // page a character can count as two and about 75 of them reach the 150 limit.
        byte[] str = System.Text.Encoding.Default.GetBytes(txtContent.Text.Trim());
        int ll = str.Length;
        if (ll > 150)
        {
            BasePage.Alert("发送失败！发送内容字数过多，请删减！", this.Page);
            txtContent.Focus();
            return;
        }
        //编辑短信结尾
        string strEnd = txtEnd.Text.ToString();
        if (!String.IsNullOrEmpty(strEnd))
        {
            if (smsSupplier.Equals("久宁短信"))
            {
                strEnd = "【" + strEnd.Trim().ToString() + "】";
            }
            else
            {
                strEnd = "[" + strEnd.Trim().ToString() + "]";
            }
        }
        string contentSms = txtContent.Text.ToString().Replace('【', '[').Replace('】', ']') + strEnd;

        //组成发送集
        string toMobles = "";
        string toMoble = string.Empty;
        try
        {
            // The grid is read again here; each "name+mobile+card" entry gives its middle part to
            // toMobles.
            string MyMobilephoneNum = GetPhoneNum();
            //拆分分机号
            string[] phonesArray = null;
            string[] phonearr = null;
            string[] stretch = null;

            if (MyMobilephoneNum.Contains(","))
            {
                phonesArray = MyMobilephoneNum.Split(',');
            }
            // GetPhoneNum ends every row with a comma, so a list that passed the empty check above
            // always splits here.
            for (int i = 0; i < phonesArray.Count(); i++)
            {
                if (phonesArray[i] != "" && phonesArray[i].Contains("+"))
                {
                    phonearr = phonesArray[i].Split('+');
                    // Index 1 is the mobile, so a row without a mobile still adds a lone ",".
                    toMobles += phonearr[1] + ",";
                }
            }
            // Example: only the placeholder row gives "++,", then toMobles is ",", which strips to
            // empty and is rejected here.
            if (toMobles.Replace(",", "").Trim().Length == 0)
            { BasePage.Alert("请选择联系人!", this.Page); return; }
            //检测数组中是否包含逗号(英文)
            if (toMobles.Contains(","))
            {
                // toMobles always ends with a comma, so the last split element is empty and the
                // loop below stops one short of it. Example: "a,b,c," splits into 4 parts, j runs
                // 0 to 2, and j + 2 == 4 marks the last real number.
                stretch = toMobles.Split(',');
            }
            // Despite its name, this is set to "1" when any batch fails, because SendMessage
            // returns "0" on failure.
            string SendFlag = "";  //短信发送成功标志
            #region~短信发送
            for (int j = 0; j < stretch.Count() - 1; j++)
            {
                if (stretch[j] != "")
                {
                    //手机号去重
                    if (!toMoble.Trim().Contains(stretch[j]))
                    {
                        toMoble += stretch[j] + ",";
                    }
                    else
                    {
                        // A duplicate skips the send check for this index unless it is the last
                        // number, so the final batch is still posted.
                        if (j + 2 != stretch.Count())
                        {
                            continue;
                        }
                    }
                }
            
                        if (smsSupplier.Equals("吉信通"))
                        {
                            // Posts when the batch reaches 101 numbers (comma count minus one over
                            // 100) or at the last number. Example: 250 distinct numbers go out as
                            // 101, 101 and 48.
                            if (toMoble.Split(',').Length - 1 > 100 || j + 2 == stretch.Count())
                            {
                                // Every query value is encoded in gb2312 and the time is left
                                // empty. SendMessage posts this whole URL again as the request
                                // body.
                                posturl = linkRef + "id=" + HttpUtility.UrlEncode(userId, Encoding.GetEncoding("gb2312")) + "&pwd=" + HttpUtility.UrlEncode(userPwd, Encoding.GetEncoding("gb2312")) +
                                          "&to=" + HttpUtility.UrlEncode(toMoble, Encoding.GetEncoding("gb2312")) + "&content=" + HttpUtility.UrlEncode(contentSms, Encoding.GetEncoding("gb2312")) + "&time=";
                                // A "0" from SendMessage is a failed batch; later batches still
                                // run and only the flag records the failure.
                                if (SendMessage(posturl) == "0")
                                {
                                    //编辑发送结果标志
                                    SendFlag = "1";
                                }
                                // Clearing the batch also resets the duplicate check for the next
                                // batch.
                                toMoble = "";
                            }
                        }
                        if (smsSupplier.Equals("久宁短信"))
                        {
                            if (toMoble.Split(',').Length - 1 > 100 || j + 2 == stretch.Count())
                            {
                                //账户MD5加密
                                MD5 md5 = new MD5CryptoServiceProvider();
                                // The password sent is the MD5 of id and password joined, as
                                // uppercase hex with BitConverter's dashes removed; for example
                                // bytes 0A FF become "0AFF".
                                byte[] t = md5.ComputeHash(Encoding.UTF8.GetBytes(userId + userPwd));
                                string mdPwd = System.BitConverter.ToString(t).Replace("-", "");
                                // This gateway gets the number list without its trailing comma,
                                // while the POST gateway receives it with the comma.
                                posturl = linkRef + "sn=" + HttpUtility.UrlEncode(userId, Encoding.GetEncoding("utf-8")) +
                                          "&pwd=" + HttpUtility.UrlEncode(mdPwd, Encoding.GetEncoding("utf-8")) + "&mobile=" + HttpUtility.UrlEncode(toMoble.TrimEnd(','), Encoding.GetEncoding("utf-8")) +
                                          "&content=" + HttpUtility.UrlEncode(contentSms, Encoding.GetEncoding("utf-8")) + "&ext=&stime=&rrid=&msgfmt=";
                                if (SendMessage(posturl) == "0")
                                {
                                    //编辑发送结果标志
                                    SendFlag = "1";
                                
                                }
                                toMoble = "";
                            }
                        }
            
            }
            // For both batching gateways the log is written once for every grid number with one
            // outcome, so a single failed batch marks all numbers as "0".
            if (smsSupplier.Equals("吉信通") || smsSupplier.Equals("久宁短信"))
            {
                if (SendFlag == "1")
                {
                    InsertNewLog("0");
                    BasePage.Alert("短信部分发送失败：" + "检测到服务器无法访问公网，此短信将会写到短信发送队列，由短信自动发送工具发送！", this.Page);
                }
                else
                {
                    InsertNewLog("1");
                    BasePage.Alert("发送成功！", this.Page);
                }
                return;
            }
            // Reaching this point means no batching gateway is set; toMoble now holds every
            // distinct number in a single comma-separated list, sent in one request.
            toMoble = toMoble.TrimEnd(',');
            #endregion
            if (!smsSupplier.Equals("吉信通"))
            {
                if (smsSupplier.Equals("三三得玖"))
                {
                    // Only the content is URL-encoded here; the account values and the numbers are
                    // placed into the URL as they are.
                    posturl = linkRef + "username=" + linkID + ":" + userId + "&password=" + userPwd + "&from=001&to=" + toMoble + "&content=" + HttpUtility.UrlEncode(contentSms, Encoding.GetEncoding("gb2312")) + "&presendTime=";
                    SendMessage(posturl);
                }
                else if (smsSupplier.Equals("快易通"))
                {
                    posturl = linkRef + "id=" + userId + "&pwd=" + userPwd + "&to=" + toMoble + "&content=" + HttpUtility.UrlEncode(contentSms, Encoding.GetEncoding("gb2312")) + "&time=";
                    SendMessage(posturl);
                }
                else
                {
                    // An unrecognised supplier value means nothing is sent and nothing is logged.
                    BasePage.Alert("请到<短信设置>功能中设置连接网址参数", this.Page); return;
                }
            }
        }
        catch (Exception ex)
        {
            // Any exception in the sending path, including a missing or failed setting, ends here
            // with one alert.
            BasePage.Alert("发送失败，请检查网络连接是否通畅！\n" + ex.Message, this.Page);
        }
    }



    /// <summary>
    /// 删除
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        try
        {

            DataTable dt = new DataTable();

            if (this.Request.QueryString["Seamil"] != null)
            {
                dt = (DataTable)Session["seldt"];
            }
            else
            {
                dt = (DataTable)Session["GSseldt"];
            }
            if (dt == null || dt.Rows.Count == 0)
            { BasePage.Alert("联系人列表为空！", this.Page); return; }
            if (this.hidRowNum.Text.Trim() == "")
            {
                BasePage.Alert("请选择要删除的联系人！", this.Page);
                return;
            }

            // hidRowNum holds a card id; single quotes are doubled because the value is placed
            // inside a quoted DataTable.Select filter.
            DataRow[] gid = dt.Select("(cardId = '" + this.hidRowNum.Text.Replace("'", "''") + "')");
            if (gid.Length > 0)
            {
                foreach (DataRow row in gid)
                {
                    // Removes every row with that card id from the table object held in session,
                    // so the session copy changes without being stored again.
                    dt.Rows.Remove(row);
                }
            }

            // An emptied list is shown as the blank placeholder row, while the session table stays
            // empty.
            if (dt.Rows.Count <= 0)
            {
                //创建表
                DataTable dtInit = new DataTable();
                DataColumn dcName = new DataColumn();
                dcName.ColumnName = "name";
                DataColumn dcMobel = new DataColumn();
                dcMobel.ColumnName = "mobelNmu";
                DataColumn dcCard = new DataColumn();
                dcCard.ColumnName = "cardId";

                dtInit.Columns.Add(dcName);
                dtInit.Columns.Add(dcMobel);
                dtInit.Columns.Add(dcCard);
                dtInit.Rows.Add(dtInit.NewRow());
                gvPhoneNum.DataSource = dtInit;
                gvPhoneNum.DataBind();
            }
            else
            {
                this.gvPhoneNum.DataSource = dt;
                this.gvPhoneNum.DataBind();
            }
            gvPhoneNum.Columns[0].HeaderStyle.CssClass = "hidden";
            gvPhoneNum.Columns[0].ItemStyle.CssClass = "hidden";
            gvPhoneNum.Columns[0].FooterStyle.CssClass = "hidden";
            gvPhoneNum.Columns[3].HeaderStyle.CssClass = "hidden";
            gvPhoneNum.Columns[3].ItemStyle.CssClass = "hidden";
            gvPhoneNum.Columns[3].FooterStyle.CssClass = "hidden";
            // Cleared so a later delete must select a row again.
            this.hidRowNum.Text = "";
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// 导入excel前
    /// </summary>
    /// <returns></returns>
    protected override ExcelImportData ImportExcelNeedData()
    {
        return new ExcelImportData(this.fileUploadVip);
    }

    /// <summary>
    /// 导入excel后
    /// </summary>
    protected override ExecuteResult ImportExcelAfter(DataTable dt)
    {
        // Looks up member records for the imported phone numbers in chunks and merges them,
        // returning null for an empty list.
        Func<List<string>, DataTable> func = d =>
        {
            if (null == d || 0 >= d.Count)
            {
                return null;
            }
            RMVipInfoBll _bll = new RMVipInfoBll();
            DataTable dtResult1 = null;
            //若需要处理的手机号个数除以500后的余数大于0，则当前轮数为商+1；否则，当前轮数为商。
            for (int i = (d.Count % 500 == 0) ? d.Count / 500 : d.Count / 500 + 1, j = 0; j < i; j++)
            {
                //拿取会员列表。
                List<string> _items = d.Skip(j * 500).Take(500).ToList();

                //获取会员资料
                DataTable dtResult2 = _bll.GetVipInfoInBatchSendSMS(_items);
                //将查询的结果进行整合
                dtResult1 = dtResult1.Contact(dtResult2);
            }

            //去重
            return dtResult1.Distinct("name", "mobelNmu", "cardId");
        };

        //导入数据验证
        if (null == dt || null == dt.Rows || 0 >= dt.Rows.Count)
        {
            BasePage.Alert("导入的数据为空，请重新导入！", this.Page);
            return ExecuteResult.Excute(false);
        }
        // Imports larger than 5000 rows are rejected before any lookup, which caps the chunked
        // queries at 10 rounds.
        if (5000 < dt.Rows.Count)
        {
            BasePage.Alert("会员导入不能超过5000个，请整理后再操作！", this.Page);
            return ExecuteResult.Excute(false);
        }

        //获取会员手机号码
        List<string> _itemsPhone = new List<string>();
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            // Only the first column of each imported row is read, as the phone number.
            _itemsPhone.Add(SIConverter.TryStr(dt.Rows[i][0]));
        }

        // The import always writes the standalone-mode key, then reuses hidBtn_Click to bind the
        // grid.
        Session["GSseldt"] = func(_itemsPhone);

        hidBtn_Click(null, null);
        return ExecuteResult.Excute(true);
    }
    #region 获取系统设置信息
    /// <summary>
    /// 获取系统设置信息
    /// </summary>
    public void GetSetInfo()
    {
        try
        {
            //短信供应商
            smsSupplier = PubClass.GetSystemValue("mess_supplier");
            //企业账号
            userId = PubClass.GetSystemValue("link_net_user");
            userPwd = PubClass.GetSystemValue("link_net_pass");
            //短信结尾
            userEnd = PubClass.GetSystemValue("link_net_messname");
            //连接地址参数
            linkID = PubClass.GetSystemValue("link_net_id", "");
            // These two reads pass an explicit default of "" for a missing setting.
            linkRef = PubClass.GetSystemValue("link_net_ref", "");
        }
        catch (Exception ex)
        {
            BasePage.Alert("读取设置信息失败！\n" + ex.Message, this.Page);
        }
    }
    #endregion
    /// <summary>
    /// 发送短信息
    /// </summary>
    /// <param name="url"></param>
    /// <returns></returns>
    public string SendMessage(string url)
    {
        int returnNumber = 0;
        try
        {
            // The POST gateway returns no alert and no log from here; btnSend_Click handles the
            // outcome for all batches.
            if (smsSupplier == "吉信通")
            {
                HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(url);
                // A 5-second timeout is set only on this branch; the other gateways use the
                // default WebRequest timeout.
                httpRequest.Timeout = 5000;
                httpRequest.Method = "POST";
                httpRequest.ContentType = "application/x-www-form-urlencoded";
                // The body is the whole URL, query string included, encoded as GBK, and the
                // content length is that byte count.
                httpRequest.ContentLength = Encoding.GetEncoding("GBK").GetBytes(url.ToString()).Length;
                Stream stream = httpRequest.GetRequestStream();
                stream.Write(Encoding.GetEncoding("GBK").GetBytes(url.ToString()), 0, Encoding.GetEncoding("GBK").GetBytes(url.ToString()).Length);
                stream.Close();

                WebResponse httpResponse = httpRequest.GetResponse();
                Stream st = httpResponse.GetResponseStream();
                StreamReader str = new StreamReader(st);
                string[] item = str.ReadToEnd().Split('/');
                str.Close();
                httpResponse.Close();
                // A reply whose first '/'-separated part is not a number counts as failure. A
                // numeric code goes on to getErrMsg below.
                if (!int.TryParse(item[0], out returnNumber))
                {
                    return "0";
                }
            }
            else if (smsSupplier == "久宁短信")
            {
                WebRequest httpRequest = WebRequest.Create(url);
                WebResponse httpResponse = httpRequest.GetResponse();
                Stream st = httpResponse.GetResponseStream();
                StreamReader str = new StreamReader(st);
                string str1 = "";
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(str.ReadToEnd());
                if (doc.HasChildNodes) //判断doc是否有节点
                {
                    foreach (XmlNode xn in doc.ChildNodes)
                    {
                        // Takes the text of a top-level element named "string"; if there is none,
                        // str1 stays "" and is passed to getErrMsg as it is.
                        if (xn.Name == "string")
                        {
                            str1 = xn.InnerText;
                        }
                    }
                }
                st.Close();
                str.Close();
                //发送失败：返回错误原因
                // The log and alert are left to the caller, which handles all batches at once.
                if (String.IsNullOrEmpty(_mfb.getErrMsg(str1, smsSupplier)))
                {
                    return "1";
                }
                else
                {
                    return "0";
                }
            }
            else
            {
                WebRequest httpRequest = WebRequest.Create(url);
                WebResponse httpResponse = httpRequest.GetResponse();
                Stream st = httpResponse.GetResponseStream();
                StreamReader str = new StreamReader(st);
                string[] item = str.ReadToEnd().Split('/');

                //添加支持OK返回值情况
                if (smsSupplier == "三三得玖")
                {
                    // Substring(6) strips the six-character "ERROR:" prefix after line breaks are
                    // removed; for example "ERROR:12\r\n" gives "12".
                    if (item[0].StartsWith("ERROR:"))
                    {
                        BasePage.Alert("短信发送失败：" + _mfb.getErrMsg(item[0].Replace("\r\n", "").Substring(6).Trim(), smsSupplier) + ",检测到服务器无法访问公网，此短信将会写到短信发送队列，由短信自动发送工具发送！", this.Page);
                        //写入发送日志信息
                        InsertNewLog("0");
                        return "0";
                    }
                    else if (item[0].StartsWith("OK:"))
                    {
                        // "OK:" maps to code 200 for the shared getErrMsg check below. A reply
                        // with neither prefix leaves the code at 0.
                        returnNumber = 200;
                    }
                }
                else if (!int.TryParse(item[0], out returnNumber))
                {
                    //判断返回值是不是数字
                    BasePage.Alert("短信发送失败：" + _mfb.getErrMsg(returnNumber, smsSupplier) + ",检测到服务器无法访问公网，此短信将会写到短信发送队列，由短信自动发送工具发送！", this.Page);
                    //写入发送日志信息
                    InsertNewLog("0");
                    return "0";
                }
            }
            //发送失败：返回错误原因
            string sendResult = _mfb.getErrMsg(returnNumber, smsSupplier);
            if (String.IsNullOrEmpty(sendResult))
            {
                // Non-batching gateways log and alert per request here, because btnSend_Click does
                // neither for them.
                if (smsSupplier != "吉信通")
                {
                    //写入发送日志信息
                    InsertNewLog("1");
                    BasePage.Alert("发送成功！", this.Page);
                }
                return "1";
            }
            else
            {
                if (smsSupplier != "吉信通")
                {
                    InsertNewLog("0");
                    BasePage.Alert("发送失败：" + sendResult + "\\r\\n" + "此短信将会写到短信发送队列，由短信自动发送工具发送！", this.Page);
                }
                return "0";
            }
        }
        catch (Exception ex)
        {
            // Exceptions return "0". For the sn-style gateway this alert comes in addition to the
            // partial-failure alert that btnSend_Click shows.
            if (smsSupplier != "吉信通")
            {
                BasePage.Alert("发送失败！" + ex.Message, this.Page);
            }
            return "0";
        }
    }
    /// <summary>
    /// 获取电话号码
    /// </summary>
    /// <returns></returns>
    public string GetPhoneNum()
    {
        // Each grid row is written as name+mobile+card followed by a comma. When the card cell is
        // empty the card part is left blank.
        string strNum = "";
        for (int i = 0; i < this.gvPhoneNum.Rows.Count; i++)
        {    //获取联系人姓名
            // Empty GridView cells render as "&nbsp;", so that text is stripped before deciding
            // whether the cell has a value. Example: rows (A, 111, C1) and (empty, 222, empty)
            // give "A+111+C1,+222+,".
            if (!string.IsNullOrEmpty(gvPhoneNum.Rows[i].Cells[1].Text.Replace("&nbsp;", "").Trim()))
            {
                strNum += this.gvPhoneNum.Rows[i].Cells[1].Text.Replace("&nbsp;", "").Trim();
                strNum += "+";
            }
            else
            {
                strNum += "+";
            }
            //获取手机号码
            if (!string.IsNullOrEmpty(this.gvPhoneNum.Rows[i].Cells[2].Text.Replace("&nbsp;", "").Trim()))
            {
                strNum += this.gvPhoneNum.Rows[i].Cells[2].Text.Replace("&nbsp;", "").Trim();
                strNum += "+";
            }
            else
            {
                strNum += "+";
            }

            //获取会员卡号
            if (!string.IsNullOrEmpty(this.gvPhoneNum.Rows[i].Cells[3].Text.Replace("&nbsp;", "").Trim()))
            {
                strNum += this.gvPhoneNum.Rows[i].Cells[3].Text.Replace("&nbsp;", "").Trim();
                strNum += ",";
            }
            else
            {
                strNum += ",";
            }
        }
        return strNum;
    }

    /// <summary>
    /// 写入发送日志
    /// </summary>
    /// <param name="region"></param>
    public void InsertNewLog(string region)
    {
        // Recipients are read from the grid again, so the log covers every grid row, including
        // numbers that were skipped as duplicates.
        string toBill = GetPhoneNum();
        //拆分分机号
        string[] phonesArray = null;
        string[] phonearr = null;

        if (toBill.Contains(","))
        {
            phonesArray = toBill.Split(',');
        }
        for (int i = 0; i < phonesArray.Count(); i++)
        {
            if (phonesArray[i] != "")
            {
                //拆分相关数据
                if (phonesArray[i].Contains("+"))
                {
                    phonearr = phonesArray[i].Split('+');
                }
                // Rows without a mobile, such as the blank placeholder row, are not logged.
                if (phonearr.Length >= 2 && phonearr[1] != "")
                {
                    t_ms_mess_flow smtlog = new t_ms_mess_flow();
                    smtlog.memo = txtMemo.Text.ToString();
                    string strEnd = txtEnd.Text.ToString();
                    if (!String.IsNullOrEmpty(strEnd))
                    {
                        // The logged text always uses ASCII brackets and the content without
                        // bracket replacement, so it can differ from the text actually sent.
                        strEnd = "[" + strEnd.Trim().ToString() + "]";
                    }
                    smtlog.mess = txtContent.Text.ToString() + strEnd;
                    smtlog.mobile = phonearr[1].ToString();
                    // The caller passes "1" for success and "0" for failure.
                    smtlog.region = region;
                    smtlog.send_date = Convert.ToDateTime(DateTime.Now);
                    smtlog.oper_date = Convert.ToDateTime(DateTime.Now);
                    smtlog.oper_id = BasePage.GVar.OperId;
                    smtlog.cust_name = phonearr[0].ToString();
                    // GetPhoneNum always writes two '+' signs per row, so index 2 exists and holds
                    // the card id or "".
                    smtlog.card_id = phonearr[2].ToString();
                    _mfb.Insert(smtlog);
                }
            }
        }
    }
}
