/*
 * Lists SMS flow records filtered by date range, phone number, status and branch, and lets the
 * user delete checked rows or send the unsent ones. Page_Load seeds the filters from system
 * settings and the query string. gvMess_Bind chooses gvMess or gvMess1 from the rdbType value and
 * hands the filters, plus the login context, to MSMessFlowBll. The delete and send handlers read
 * checked rows straight from cell text, so they depend on the grid's column order. Sending calls
 * GetSetInfo to fill the gateway fields before SendMessage, then re-runs the query so the grid
 * shows the new status.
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

public partial class ProCode_Sms_RptMessageQuery : BasePage
{
    /// <summary>
    /// Gateway settings filled by GetSetInfo on each send click; they start out null on every
    /// request because a new page instance serves each request.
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
    /// Business object shared by querying, deleting, status updates and gateway error-code lookup.
    /// </summary>
    private MSMessFlowBll _mfb = new MSMessFlowBll();
    private string msgUrl = string.Empty;
    /// <summary>
    /// Read on every bind. It returns "0" until Page_Load stores the setting, and ViewState carries
    /// that value across postbacks.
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
    /// Defaults are set only on the first GET, so postbacks keep whatever filters the user entered.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            //显示最近30天
            string sDay = PubClass.GetSystemValue("Report_Query_day");
            int iDay = 0;
            // A missing or non-numeric setting parses to 0 and falls back to 30. For example, "7"
            // on 2024-05-10 sets the start date to 2024-05-03.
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
                // A "news" request shows status "0" and may replace the start date with reqdate.
                // If reqdate is absent, the ToString call throws, and the empty catch keeps the
                // defaults.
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

            // Binds before SetSendState so that the rows it walks already exist.
            gvMess.DataTableBing();
            SetSendState();
        }
        // Runs on postbacks too, so the layout and header scripts are registered on every
        // response. The header script targets the client ID ctl00_MPContent_gvMess, which must
        // match how gvMess renders.
        RegisterJs("SetDivHegith(5, '', 'SheetDetailDiv');", Page);
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvMess', 'SheetDetailDiv')", Page);
    }

    /// <summary>
    /// Only the rdbType values "1" and "2" bind a grid. Any other value binds nothing. Each branch
    /// reads the grid's paging model, runs its query and then writes the same model back to that
    /// grid.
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
            // Login-context filters passed by key. The keys must match what MSMessFlowBll reads.
            Dictionary<string, string> df = new Dictionary<string, string>();
            df.Add("loginBranchNo", GVar.LoginBranchNo);
            df.Add("isVipOnly", GVar.IsVipOnly);
            df.Add("vipManageByArea", VipManageByArea);
            df.Add("isAreaLogin", GVar.IsAreaOper.ToString());
            df.Add("areaNo", GVar.CBranchAearNo);
            df.Add("currentBranchTradeType", GVar.TradeType);

            _mfb.GetAllMess(sBeginDate, sEndDate, sPhoneNum, sIsAccept, sBranchNo, pagingModel, df);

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
    /// SetSendState always walks gvMess, even when gvMess1 is the grid being refreshed.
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
        // Disables the checkbox of each row whose cell 5 reads "是" (yes), so
        // chkAll_CheckedChanged, which skips disabled boxes, cannot select those rows.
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
        // Only checked rows with a real flow_id cell are collected. An empty cell renders as
        // "&nbsp;", so that value is skipped.
        for (int i = 0; i < gvMess.Rows.Count; i++)
        {
            CheckBox ck = gvMess.Rows[i].Cells[0].FindControl("chkColor") as CheckBox;
            int index = gvMess.GetColIndex("flow_id");
            string flow_id = gvMess.Rows[i].Cells[index].Text ;
            if (ck.Checked && flow_id != null && flow_id != "" && flow_id.ToLower() != "&nbsp;")
            {
                // Each selected row adds its cell 2 text in single quotes after a slash. For rows
                // 101 and 102 the string becomes /'101'/'102'.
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
            // The leading slash makes the first element empty, so /'101'/'102' splits into three
            // elements. Because at least one row was appended, the count is always above zero
            // here.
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
            // Rebinds after either outcome so deleted rows disappear.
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
        // Must run first, because the send loop below reads smsSupplier, userId, userPwd and
        // userEnd.
        GetSetInfo();
        #region "判断是否选择要发送的短信"
        bool isSendMsg = false;
        // Pre-check: at least one checked data row must have a phone in cell 3 that is not blank
        // once "&nbsp;" is removed. Header and footer rows are skipped.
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
                // Cell 6 holds the sent flag here: "否" (no) means send it, "是" (yes) only counts
                // it as already sent, and any other text is ignored.
                custCode = gvMess.Rows[i].Cells[6].Text.Trim();
                phone = gvMess.Rows[i].Cells[3].Text.ToString().Replace("&nbsp;", "").Trim();
                // The signature from GetSetInfo is appended. For example, "Hello" with the
                // signature "Shop" becomes "Hello[Shop]".
                msg = gvMess.Rows[i].Cells[8].Text.ToString().Trim() + userEnd;
                if (custCode == "否")//未发送
                {
                    flowId = gvMess.Rows[i].Cells[2].Text.ToString().Trim();//流水号
                    // A URL is built only when the configured supplier equals this exact name. For
                    // any other supplier nothing is sent, and no success alert appears.
                    if (smsSupplier.Equals("吉信通"))
                    {
                        // Only the content is encoded as GB2312; id, pwd and to use UrlEncode's
                        // default UTF-8.
                        url = "http://service.winic.org:8009/sys_port/gateway/?id=" + HttpUtility.UrlEncode(userId) + "&pwd=" + HttpUtility.UrlEncode(userPwd) + "&to=" + HttpUtility.UrlEncode(phone) + "&content=" + HttpUtility.UrlEncode(msg, System.Text.Encoding.GetEncoding("gb2312")) + "&time=";
                        try
                        {
                            // The status update and the success count happen only after the
                            // gateway reports success. Network and stream errors are caught per
                            // row, so the loop continues with the next row.
                            if (SendMessage(url, out errMsg))
                            {
                                _mfb.UpdateSendStatus(flowId);
                                sendGoodNum++;//成功条数
                            }
                        }
                        catch (System.Net.WebException ex)
                        {
                            errMsg = ex.Message;
                        }
                        catch (IOException ex)
                        {
                            errMsg = ex.Message;
                        }
                    }
                }
                else if (custCode == "是")
                {
                    sendIsNum++;//已发送条数
                }
            }
        }
        // Success takes priority. If nothing was sent and some rows were already sent, the second
        // alert shows; otherwise no alert appears.
        if (sendGoodNum > 0)
        {
            Alert("发送成功！", this.Page);
        }
        else if (sendIsNum > 0)
        {
            Alert("已发送成功的短信不可以再发送！", this.Page);
        }
        // Re-runs the query so that updated send statuses and disabled checkboxes are shown.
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
            // Wraps a non-empty signature in brackets. An empty or null setting stays as it is and
            // adds nothing to the message.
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
        // The call is synchronous. Network or HTTP errors throw to the caller instead of
        // returning false.
        System.Net.WebRequest request = System.Net.WebRequest.Create(url);
        System.Net.WebResponse rep = request.GetResponse();
        Stream responseStream = rep.GetResponseStream();
        StreamReader reader = new StreamReader(responseStream);
        string rt = reader.ReadToEnd();
        // Only the text before the first '/' is read as the result code. For example, "5/abc"
        // gives 5, while an HTML error page fails to parse and yields the connectivity message.
        string[] rts = rt.Split('/');
        int retVal = 0;

        if (!int.TryParse(rts[0], out retVal))
        {
            errMsg = "检测到服务器无法访问公网，请检测网络连接！";
            return false;
        }


        // The code is translated per supplier, and an empty translation counts as success.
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
        // Runs for every bound row, so a fresh bind always leaves chkAll unticked.
        chkAll.Checked = false;
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // A non-blank message in cell 8 also becomes the cell's tooltip, with a hand cursor.
            if (!string.IsNullOrEmpty(e.Row.Cells[8].Text.Trim().Replace("&nbsp;", "")))
            {
                e.Row.Cells[8].ToolTip = e.Row.Cells[8].Text.Trim();
                e.Row.Cells[8].Attributes.Add("style", "cursor:hand");
            }
        }
    }

    /// <summary>
    /// chkAll is ticked only if every row, disabled ones included, is checked. An empty grid leaves
    /// isAll true.
    /// </summary>
    protected void chkColor_CheckedChanged(object sender, EventArgs e)
    {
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
        // Only enabled boxes follow chkAll, so rows already marked as sent keep their state.
        for (int i = 0; i < gvMess.Rows.Count; i++)
        {
            CheckBox ck = gvMess.Rows[i].Cells[0].FindControl("chkColor") as CheckBox;
            if (ck.Enabled)
            {
                ck.Checked = chkAll.Checked;
            }
        }
    }

    /// <summary>
    /// Only switches visibility and enabled state; nothing is rebound until the next query. Type
    /// "2" turns off the status filter and select-all.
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
