/*
 * Lists SMS flow records filtered by date, phone, status and branch, and lets the user delete
 * checked rows or send the unsent ones. On the first load, Page_Load fills the filters from system
 * settings and the query string. gvMess_Bind queries through MSMessFlowBll with the login context
 * and writes the result to gvMess or gvMess1, depending on rdbType. The delete and send handlers
 * read checked rows by fixed cell position, so column order matters. Sending loads gateway
 * settings with GetSetInfo, calls SendMessage per row, marks each success through the business
 * object, and finally re-queries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using JalviNo.eShop.FrameWorkLib;
using System.Data.SqlClient;
using System.Web.Services;
using System.Text;
using System.IO;

//发送短信

public partial class ProCode_Sms_RptMessageQueryNew : BasePage
{
    /// <summary>
    /// Filled by GetSetInfo before any send. A new page instance per request means they are null
    /// until then.
    /// </summary>
    private string smsSupplier;
    private string userId;
    private string userPwd;
    private string userEnd;
    protected HtmlButton btnQuery;
    protected HtmlButton btnDelete;
    protected HtmlButton btnSend;
    protected Image Image3;
    protected Controls_UCOperDate ucDate;
    protected TextBox txtPhoneNum;
    protected Controls_UCBranchNo txtBranch;
    protected DropDownList ddlstatus;
    protected RadioButtonList rdbType;
    protected Image Image4;
    protected CheckBox chkAll;
    protected EVMETOR.WebControl.GridViewEx gvMess;
    protected EVMETOR.WebControl.GridViewEx gvMess1;
    /// <summary>
    /// One business object serves queries, deletes, status updates and error-code translation.
    /// </summary>
    private MSMessFlowBll _mfb = new MSMessFlowBll();
    private string msgUrl = string.Empty;
    /// <summary>
    /// Falls back to "0" until Page_Load has put the setting into ViewState, which then carries it
    /// across postbacks.
    /// </summary>
    public string VipManageByArea
    {
        get
        {
            if (ViewState["vip_manage_by_area"] == null)
            {
                return "0";
            }
            else
            {
                return ViewState["vip_manage_by_area"].ToString();
            }
        }
    }

    /// <summary>
    /// The defaults below apply only on the initial GET, so filters the user entered survive
    /// postbacks.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            //显示最近30天
            string sDay = PubClass.GetSystemValue("Report_Query_day");
            int iDay = 0;
            // A blank or invalid value parses to 0, and the code then uses 30 days. A setting of
            // "14" on 2024-05-20 makes the start date 2024-05-06.
            int.TryParse(sDay, out iDay);
            if (iDay <= 0)
            {
                iDay = 30;
            }
            ucDate.Text = DateTime.Now.AddDays(-iDay).ToString("yyyy-MM-dd");
            ucDate.Text2 = DateTime.Now.ToString("yyyy-MM-dd");

            ViewState["vip_manage_by_area"] = PubClass.GetSystemValue(JalviNo.CalteNo.Domain.SystemKeyConstants.vip_manage_by_area, "0");

            gvMess.Visible = true;
            gvMess1.Visible = false;
            gvMess1.ResetEmptyData();

            try
            {
                // For reqtype=news the status filter becomes "0", and a non-blank reqdate replaces
                // the start date. A missing reqdate throws on ToString, and the empty catch leaves
                // the defaults in place.
                if (Request.QueryString["reqtype"] != null && Request.QueryString["reqtype"].ToString() == "news")
                {
                    ddlstatus.SelectedValue = "0";
                    if (Request.QueryString["reqdate"].ToString().Trim() != "")
                    {
                        ucDate.Text = Request.QueryString["reqdate"].ToString();
                    }
                }
            }
            catch (Exception)
            {
            }

            // The grid must be bound before SetSendState can disable the checkboxes of sent rows.
            gvMess.DataTableBing();
            SetSendState();
        }
        // Registered on postbacks as well, so every response gets the layout and fixed-header
        // scripts. The script depends on gvMess rendering as ctl00_MPContent_gvMess.
        RegisterJs("SetDivHegith(5, '', 'SheetDetailDiv');", Page);
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvMess', 'SheetDetailDiv')", Page);
    }

    /// <summary>
    /// The rdbType value "1" queries GetAllMessNew into gvMess, "2" queries GetAllMess1 into
    /// gvMess1, and any other value does nothing. Paging is read from the grid and handed back to
    /// it after the call.
    /// </summary>
    public void gvMess_Bind()
    {
        if (rdbType.SelectedValue == "1")
        {
            gvMess.Visible = true;
            gvMess1.Visible = false;

            PagingBase pagingModel = ColumnsSetting.GetPagingModel(gvMess);
            string sBeginDate, sEndDate, sPhoneNum, sIsAccept, sBranchNo;
            sBeginDate = ucDate.Text.ToString();
            sEndDate = ucDate.Text2.ToString();
            sPhoneNum = txtPhoneNum.Text.ToString();
            sIsAccept = ddlstatus.SelectedValue;
            sBranchNo = txtBranch.objNo.Text.ToString();
            // Login-context values keyed by name for the business layer.
            Dictionary<string, string> df = new Dictionary<string, string>();
            df.Add("loginBranchNo", GVar.LoginBranchNo);
            df.Add("isVipOnly", GVar.IsVipOnly);
            df.Add("vipManageByArea", VipManageByArea);
            df.Add("isAreaLogin", GVar.IsAreaOper.ToString());
            df.Add("areaNo", GVar.CBranchAearNo);
            df.Add("currentBranchTradeType", GVar.TradeType);

            _mfb.GetAllMessNew(sBeginDate, sEndDate, sPhoneNum, sIsAccept, sBranchNo, pagingModel, df);

            ColumnsSetting.SetPagingModel(pagingModel, gvMess);
        }
        else if (rdbType.SelectedValue == "2")
        {
            gvMess.Visible = false;
            gvMess1.Visible = true;

            PagingBase pagingModel = ColumnsSetting.GetPagingModel(gvMess1);
            string sBeginDate, sEndDate, sPhoneNum, sIsAccept, sBranchNo;
            sBeginDate = ucDate.Text.ToString();
            sEndDate = ucDate.Text2.ToString();
            sPhoneNum = txtPhoneNum.Text.ToString();
            sIsAccept = ddlstatus.SelectedValue;
            sBranchNo = txtBranch.objNo.Text.ToString();
            Dictionary<string, string> df = new Dictionary<string, string>();
            df.Add("loginBranchNo", GVar.LoginBranchNo);
            df.Add("isVipOnly", GVar.IsVipOnly);
            df.Add("vipManageByArea", VipManageByArea);
            df.Add("isAreaLogin", GVar.IsAreaOper.ToString());
            df.Add("areaNo", GVar.CBranchAearNo);
            df.Add("currentBranchTradeType", GVar.TradeType);

            _mfb.GetAllMess1(sBeginDate, sEndDate, sPhoneNum, sIsAccept, sBranchNo, pagingModel, df);
            ColumnsSetting.SetPagingModel(pagingModel, gvMess1);
        }
    }

    /// <summary>
    /// Either branch calls SetSendState, which only looks at gvMess.
    /// </summary>
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        if (rdbType.SelectedValue == "1")
        {
            gvMess.DataTableBing();
            SetSendState();
        }
        else if (rdbType.SelectedValue == "2")
        {
            gvMess1.DataTableBing();
            SetSendState();
        }
    }

    /// <summary>
    /// 设置发送状态样式
    /// </summary>
    public void SetSendState()
    {
        // Any row whose cell 5 text is "是" (yes) has its checkbox disabled, which also keeps
        // select-all from ticking it.
        for (int i = 0; i < gvMess.Rows.Count; i++)
        {

            CheckBox ck = gvMess.Rows[i].Cells[0].FindControl("chkColor") as CheckBox;

            string isSend = gvMess.Rows[i].Cells[5].Text.Trim();
            if (isSend == "是")
            {
                ck.Enabled = false;
            }
        }
    }

    /// <summary>
    /// 删除按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        #region "删除流水"

        string sPhoneNum = "";
        // Only checked rows with a flow_id that is neither empty nor "&nbsp;" are collected.
        for (int i = 0; i < gvMess.Rows.Count; i++)
        {
            CheckBox ck = gvMess.Rows[i].Cells[0].FindControl("chkColor") as CheckBox;
            int index = gvMess.GetColIndex("flow_id");
            string flow_id = gvMess.Rows[i].Cells[index].Text ;
            if (ck.Checked && flow_id != null && flow_id != "" && flow_id.ToLower() != "&nbsp;")
            {
                // Selected rows build a slash-led list of quoted cell 2 values. With rows 7 and 9
                // it reads /'7'/'9'.
                sPhoneNum = sPhoneNum + "/" + "'" + gvMess.Rows[i].Cells[2].Text.Trim() + "'";
            }
        }
        if (sPhoneNum == "")
        {
            Alert("请选择要删除的信息", this.Page);
            return;
        }
        else
        {
            // Splitting /'7'/'9' gives "", "'7'" and "'9'". Because something was appended, the
            // array never has fewer than two elements here.
            string[] sArray = sPhoneNum.Split('/');
            if (sArray.Count() <= 0)
            {
                Alert("请选择要删除的信息", this.Page);
                return;
            }
            if (_mfb.DeleteMess(sArray))
            {
                Alert("删除成功！", this.Page);
            }
            else
            {
                Alert("删除失败！", this.Page);
            }
            // Rebinds whether the delete succeeded or not.
            gvMess.DataTableBing();
        }

        #endregion
    }

    /// <summary>
    /// 发送短信按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSendMessage_Click(object sender, EventArgs e)
    {
        string url = "";
        string custCode = "";
        string phone = "";
        string msg = "";
        string flowId = "";
        // Loads the supplier, credentials and signature that the loop below needs. It has to come
        // before any URL is built.
        GetSetInfo();
        #region "判断是否选择要发送的短信"
        bool isSendMsg = false;
        // Stops at the first checked data row whose cell 3 phone is non-blank after "&nbsp;" is
        // stripped. Without one, the handler only alerts.
        for (int i = 0; i < gvMess.Rows.Count; i++)
        {
            if (gvMess.Rows[i].RowType != DataControlRowType.DataRow)
            {
                continue;
            }
            CheckBox ck = gvMess.Rows[i].FindControl("chkColor") as CheckBox;
            if (ck.Checked && !string.IsNullOrEmpty(gvMess.Rows[i].Cells[3].Text.ToString().Replace("&nbsp;", "").Trim()))
            {
                isSendMsg = true;
                break;
            }
        }
        if (!isSendMsg)
        {
            Alert("请选择要发送的短信！", this.Page);
            return;
        }
        #endregion
        int sendGoodNum = 0;
        int sendIsNum = 0; string errMsg = string.Empty;
        for (int i = 0; i < gvMess.Rows.Count; i++)
        {
            if (gvMess.Rows[i].RowType != DataControlRowType.DataRow)
            {
                continue;
            }
            CheckBox ck = gvMess.Rows[i].FindControl("chkColor") as CheckBox;
            if (ck.Checked)
            {
                // Cell 6 decides the path: "否" (no) sends, "是" (yes) counts as already sent, and
                // other text is skipped.
                custCode = gvMess.Rows[i].Cells[6].Text.Trim();
                phone = gvMess.Rows[i].Cells[3].Text.ToString().Replace("&nbsp;", "").Trim();
                // The bracketed signature is appended, so "Hi" plus "[Shop]" sends "Hi[Shop]".
                msg = gvMess.Rows[i].Cells[8].Text.ToString().Trim() + userEnd;
                if (custCode == "否")//未发送
                {
                    flowId = gvMess.Rows[i].Cells[2].Text.ToString().Trim();//流水号
                    // Only this exact supplier name leads to a request. Other suppliers send
                    // nothing for these rows.
                    if (smsSupplier.Equals("吉信通"))
                    {
                        // The content is encoded in GB2312, while the other query values use
                        // UrlEncode's UTF-8 default.
                        url = "http://service.winic.org:8009/sys_port/gateway/?id=" + HttpUtility.UrlEncode(userId) + "&pwd=" + HttpUtility.UrlEncode(userPwd) + "&to=" + HttpUtility.UrlEncode(phone) + "&content=" + HttpUtility.UrlEncode(msg, System.Text.Encoding.GetEncoding("gb2312")) + "&time=";
                        // Web and IO errors set sent to false and store their message, so one
                        // failing row does not stop the rest. The status update runs outside the
                        // try.
                        bool sent;
                        try
                        {
                            sent = SendMessage(url, out errMsg);
                        }
                        catch (System.Net.WebException ex)
                        {
                            errMsg = ex.Message;
                            sent = false;
                        }
                        catch (IOException ex)
                        {
                            errMsg = ex.Message;
                            sent = false;
                        }
                        if (sent)
                        {
                            _mfb.UpdateSendStatus(flowId);
                            sendGoodNum++;//成功条数
                        }
                    }
                }
                else if (custCode == "是")
                {
                    sendIsNum++;//已发送条数
                }
            }
        }
        // A success alert outranks the already-sent alert. With no successes and no already-sent
        // rows, no alert appears.
        if (sendGoodNum > 0)
        {
            Alert("发送成功！", this.Page);
        }
        else if (sendIsNum > 0)
        {
            Alert("已发送成功的短信不可以再发送！", this.Page);
        }
        // Re-queries so that rows just marked as sent show their new state.
        btnQuery_Click(sender, e);
    }

    public void GetSetInfo()
    {
        try
        {
            smsSupplier = PubClass.GetSystemValue("mess_supplier");//哪个供应商
            userId = PubClass.GetSystemValue("link_net_user");//用户名
            userPwd = PubClass.GetSystemValue("link_net_pass");//密码
            userEnd = PubClass.GetSystemValue("link_net_messname");//个性签名
            // A signature "Shop" becomes "[Shop]". An empty setting stays empty and adds nothing
            // to messages.
            if (!string.IsNullOrEmpty(userEnd))
            {
                userEnd = "[" + userEnd + "]";
            }
            msgUrl = PubClass.GetSystemValue("link_net_ref");//短信地址
        }
        catch (Exception ex)
        {
            Alert("读取设置信息失败！\n" + ex.Message, this.Page);
        }
    }

    /// <summary>
    /// 发送短信功能
    /// </summary>
    /// <param name="url"></param>
    /// <param name="errMsg"></param>
    /// <returns></returns>
    public bool SendMessage(string url, out string errMsg)
    {
        // Synchronous call. WebException and IOException reach the caller, which catches them per
        // row.
        System.Net.WebRequest request = System.Net.WebRequest.Create(url);
        System.Net.WebResponse rep = request.GetResponse();
        Stream responseStream = rep.GetResponseStream();
        StreamReader reader = new StreamReader(responseStream);
        string rt = reader.ReadToEnd();
        // Only the segment before the first '/' is taken as the code. "3/xyz" gives 3, and a
        // non-numeric reply such as an HTML page returns the connectivity message.
        string[] rts = rt.Split('/');
        int retVal = 0;

        if (!int.TryParse(rts[0], out retVal))
        {
            errMsg = "检测到服务器无法访问公网，请检测网络连接！";
            return false;
        }


        // The code is mapped per supplier, and an empty mapping is treated as success.
        string sResult = _mfb.getErrMsg(retVal, smsSupplier);
        if (string.IsNullOrEmpty(sResult))
        {
            errMsg = "";
            return true;
        }
        else
        {
            errMsg = sResult;
            return false;
        }
    }

    protected void gvMess_OnRowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Every row bind resets chkAll, so new results start with select-all cleared.
        chkAll.Checked = false;
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // A non-blank cell 8 message is copied into the cell's tooltip and gets a hand cursor.
            if (!string.IsNullOrEmpty(e.Row.Cells[8].Text.Trim().Replace("&nbsp;", "")))
            {
                e.Row.Cells[8].ToolTip = e.Row.Cells[8].Text.Trim();
                e.Row.Cells[8].Attributes.Add("style", "cursor:hand");
            }
        }
    }

    protected void chkColor_CheckedChanged(object sender, EventArgs e)
    {
        // chkAll becomes checked only when every row box is checked, disabled rows included. For
        // an empty grid it ends up checked.
        bool isAll = true;
        for (int i = 0; i < gvMess.Rows.Count; i++)
        {
            CheckBox ck = gvMess.Rows[i].Cells[0].FindControl("chkColor") as CheckBox;
            if (!ck.Checked)
            {
                isAll = false;
            }
        }
        chkAll.Checked = isAll;
    }

    protected void chkAll_CheckedChanged(object sender, EventArgs e)
    {
        for (int i = 0; i < gvMess.Rows.Count; i++)
        {
            // Disabled boxes, meaning rows already sent, are left unchanged.
            CheckBox ck = gvMess.Rows[i].Cells[0].FindControl("chkColor") as CheckBox;
            if (ck.Enabled)
            {
                ck.Checked = chkAll.Checked;
            }
        }
    }

    /// <summary>
    /// Type "2" hides gvMess and disables the status filter and select-all. No rebind happens until
    /// the next query.
    /// </summary>
    protected void rdbType_SelectedIndexChanged(object sender, EventArgs args)
    {
        if (rdbType.SelectedValue == "1")
        {
            gvMess.Visible = true;
            gvMess1.Visible = false;
            ddlstatus.Enabled = true;
            chkAll.Enabled = true;
        }
        else if (rdbType.SelectedValue == "2")
        {
            ddlstatus.Enabled = false;
            chkAll.Enabled = false;
            gvMess.Visible = false;
            gvMess1.Visible = true;
        }
    }
}
