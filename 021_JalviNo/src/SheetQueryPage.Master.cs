/*
 * Master page for document (sheet) list screens. It holds the shared filter fields and buttons and
 * drives the GridViewEx named gvSheetQuery inside CPHMessage. Each grid bind raises Bind, and
 * ProCode_SheetQueryPage_Bind handles it: it applies the user's column settings, rebuilds the
 * SheetWhere filter from the form in GetData, and queries SheetManageBLL.GetMessage with the
 * paging model. The filter lives in view state behind WhereObject, and its TransNo decides the
 * document type used by the links, delete, stop and temp-sheet actions. Its JSON form travels in
 * the general query parameter. When that parameter is present on the first load, the form and page
 * index are filled from WhereObject instead of running a fresh query.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Microsoft.Reporting.WebForms;
using JalviNo.CalteNo.Web;

public partial class ProCode_SheetQueryPage : System.Web.UI.MasterPage
{
    private EVMETOR.ISHOP4.BLL.BDBranchInfoBll _objBranchBll = new EVMETOR.ISHOP4.BLL.BDBranchInfoBll();
    /// <summary>
    /// Used for the list query, the approval check, deletion and stopping; its AlterMessage
    /// supplies the text shown after a delete or stop.
    /// </summary>
    private EVMETOR.ISHOP4.BLL.SheetManageBLL _commSheetBll = new EVMETOR.ISHOP4.BLL.SheetManageBLL();
    /// <summary>
    /// 单据详细页面
    /// </summary>
    public string OpenUrl
    {
        // Kept in a hidden TextBox so the value survives postbacks with the control state.
        // btnInsert_Click appends "&general=" to it, so it is expected to contain a query string
        // already; row links keep only the part before '?'.
        get { return this.hidOpenUrl.Text; }
        set { this.hidOpenUrl.Text = value; }
    }
    /// <summary>
    /// 查询条件
    /// </summary>
    public EVMETOR.ISHOP4.MODEL.SheetWhere WhereObject
    {
        
        // The first read in a request creates a SheetWhere and stores it in ViewState. Later reads
        // return that same instance, so property changes made through the getter persist without
        // calling the setter. Because the object sits in view state, SheetWhere must be
        // serializable.
        get
        {
            EVMETOR.ISHOP4.MODEL.SheetWhere sheetWhere=new EVMETOR.ISHOP4.MODEL.SheetWhere();
            if (this.ViewState["WhereObject"] == null)
            {
                
                this.ViewState["WhereObject"] = sheetWhere;
            }
            else
            {
               sheetWhere=(EVMETOR.ISHOP4.MODEL.SheetWhere)this.ViewState["WhereObject"];
            }
            return sheetWhere;
        }
        set
        {
            this.ViewState["WhereObject"] =value;
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        ((EVMETOR.WebControl.GridViewEx)this.CPHMessage.FindControl("gvSheetQuery")).Bind += new EVMETOR.WebControl.GridViewEx.BindEventHandler(this.ProCode_SheetQueryPage_Bind);
        ((EVMETOR.WebControl.GridViewEx)this.CPHMessage.FindControl("gvSheetQuery")).RowDataBound += new GridViewRowEventHandler(this.gvSheetQuery_RowDataBound);
        ((EVMETOR.WebControl.GridViewEx)this.CPHMessage.FindControl("gvSheetQuery")).IsEidt = false;
        // The handlers and IsEidt above are set on every request because event wiring is not kept
        // across postbacks. They must be attached before this branch, since btnQuery_Click binds
        // the grid right away. The start date defaults to one month before today.
        if (!this.Page.IsPostBack)
        {
            //查询起初值为时间当月初一号
            this.txtOperDate.Text = PubClass.FormatDate(System.DateTime.Now.AddMonths(-1));
            // A non-blank Query_Day replaces the default with today minus that many days; for
            // example, "7" puts the start date a week back. A non-numeric value makes int.Parse
            // throw.
            if (PubClass.GetSystemValue("Query_Day").Trim() != "")
            {
                txtOperDate.Text = PubClass.FormatDate(System.DateTime.Now.AddDays(-(int.Parse(PubClass.GetSystemValue("Query_Day").Trim()))));
            }
            //查询止初值年月日
            this.txtOperDate.Text2 = PubClass.FormatDate(System.DateTime.Now);
            // When reqtype is absent, QueryString returns null and ToString throws; the empty
            // catch absorbs that, so without these parameters the block is simply skipped.
            try
            {
                // For news requests, a non-blank reqdate overrides the start date, and par
                // "APSheetQuery" selects the empty-valued approval option.
                if (Request.QueryString["reqtype"].ToString() == "news")
                {
                    if (Request.QueryString["reqdate"].ToString().Trim() != "")
                    {
                        txtOperDate.Text = Request.QueryString["reqdate"].ToString();
                    }
                    switch (Request.QueryString["par"].ToString().Trim())
                    {
                        case "APSheetQuery":
                            this.rblAPPROVE_FLAG.SelectedValue = "";
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }

            // With general present, the filter fields and page index come from WhereObject and the
            // grid binds at that page; otherwise btnQuery_Click binds page 0.
            if (!string.IsNullOrEmpty(Request.QueryString["general"]))
            {
                this.txtOperDate.Text = this.WhereObject.Begindate;
                this.txtOperDate.Text2 = this.WhereObject.Enddate;
                this.txtSHEET_NO.Text = this.WhereObject.SheetNo;
                this.txtMBZ.Text = this.WhereObject.Memo;
                this.txtOperID.objNo.Text = this.WhereObject.OperID;
                rblAPPROVE_FLAG.SelectedValue = EVMETOR.Common.SIString.TryStr(this.WhereObject.ApproveFlag);
                EVMETOR.WebControl.GridViewEx gve = (EVMETOR.WebControl.GridViewEx)CPHMessage.FindControl("gvSheetQuery");
                gve.CurrentPageIndex = this.WhereObject.CurrentPageIndex;
                gve.DataTableBing();
            }
            else
            {
                btnQuery_Click(sender, e);
            }
        }
        bool IsAreaOper = BasePage.GVar.IsAreaOper;
        // Request[...] searches the query string, form, cookies and server variables; if menuId is
        // absent, Trim throws. Menu 9207 always has the approval filter locked.
        if (Request["menuId"].Trim() == "9207")
        {
            rblAPPROVE_FLAG.Enabled = false;
        }
        // Both scripts are registered on every request, so layout and the fixed header are applied
        // again after each postback. The second script names the grid by its rendered client ID,
        // which depends on the CPHMessage and gvSheetQuery IDs staying as they are.
        BasePage.RegisterJs2("divHegith", "SetDivHegith(6,'QueryWhere','SheetDetailDiv');", Page);
        BasePage.RegisterJs2(string.Empty, "SetHeader('div_RootHeader','ctl00_CPHMessage_gvSheetQuery', 'SheetDetailDiv')", Page);
    }

    /// <summary>
    /// Handles the grid's Bind event. The order matters: column settings must reach the grid before
    /// GetPagingModel reads it, GetData runs the query with that model, and SetPagingModel hands
    /// the model back to the grid. GetData's return value is not used here.
    /// </summary>
    protected void ProCode_SheetQueryPage_Bind()
    {
        EVMETOR.WebControl.GridViewEx gv = (EVMETOR.WebControl.GridViewEx)this.CPHMessage.FindControl("gvSheetQuery");
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, BasePage.GVar.OperId, gv);
        EVMETOR.ISHOP4.MODEL.PagingBase pageModel = ColumnsSetting.GetPagingModel(gv);
        this.GetData(pageModel);
        #region 按显示终端显示审核字段
        // For TransNo "AP", the area_appr_flag column is hidden when trans_appr_area is not "1"
        // and trans_appr_hq is "1". Both default to "1", so the column hides only when
        // trans_appr_area is set to something else. The > 0 test means a column at index 0 is
        // never hidden.
        if (WhereObject.TransNo == "AP")
        {
            string corever_flag_real = PubClass.GetSystemValue("trans_appr_area", "1");//终端参与编号自动审核设定
            string corever_flag_1 = PubClass.GetSystemValue("trans_appr_hq", "1");//总部参与编号自动审核设定
            if (corever_flag_real != "1" && corever_flag_1 == "1")//如果总部自动审核而门店自动审核又是单据
            {
                int iIndex = gv.GetColIndex("area_appr_flag");
                if (iIndex > 0)
                {
                    ((EVMETOR.WebControl.BoundFieldEx)gv.Columns[iIndex]).ColVisible = false;
                }
            }

        }
        #endregion
        ColumnsSetting.SetPagingModel(pageModel, gv);
    }
    protected void gvSheetQuery_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Header, footer and pager rows have no DataItem, so only data rows get the link
        // treatment.
        if (e.Row.RowType != DataControlRowType.DataRow)
        {
            return;
        }

        EVMETOR.WebControl.GridViewEx gv = (EVMETOR.WebControl.GridViewEx)sender;

        // GetColIndex returns a negative index when SHEET_NO is not among the configured columns,
        // and then the row is left alone. When it is present, its cell's first control must be a
        // HyperLink.
        int columIndex = gv.GetColIndex("SHEET_NO");
        if (columIndex >= 0)
        {
            System.Web.UI.WebControls.HyperLink LnkbtnNo = e.Row.Cells[columIndex].Controls[0] as System.Web.UI.WebControls.HyperLink;
            // The visible text goes through FormatSheetNo, while the link URL below carries the
            // raw SHEET_NO value.
            LnkbtnNo.Text = EVMETOR.Common.SIFunctions.FormatSheetNo((e.Row.DataItem as System.Data.DataRowView)["SHEET_NO"].ToString());
            LnkbtnNo.Style.Add(HtmlTextWriterStyle.TextDecoration, "underline");
            LnkbtnNo.Attributes.Add("onmouseover", "this.style.color='red'");
            LnkbtnNo.Attributes.Add("onmouseout", "this.style.color='#000000'");

            // Links are built only when TransNo is set. The URL combines the path part of OpenUrl,
            // menuId, the row's raw SHEET_NO, the JSON filter as general, TransNo from the query
            // string, and a millisecond timestamp T that makes each generated URL distinct.
            // GetWhere runs once per row.
            if (!string.IsNullOrEmpty(this.WhereObject.TransNo))
            {
                LnkbtnNo.NavigateUrl = OpenUrl.Split('?')[0] + "?menuId=" + Request.QueryString["menuId"] + "&SHEET_NO=" + (e.Row.DataItem as System.Data.DataRowView)["SHEET_NO"].ToString() + "&general=" + GetWhere() + "&TransNo=" + Request.QueryString["TransNo"] + "&T=" + DateTime.Now.ToString("yyyyMMddHHmmssfff");
            }
        }
    }
    /// <summary>
    /// 获取查询条件的json字符串
    /// </summary>
    /// <returns></returns>
    public string GetWhere()
    {
        // JavaScriptSerializer writes WhereObject's public members, including CurrentPageIndex as
        // set by GetData, so the page index travels along with the filter.
        System.Web.Script.Serialization.JavaScriptSerializer script = new System.Web.Script.Serialization.JavaScriptSerializer();
        StringBuilder builder = new StringBuilder();
        script.Serialize(this.WhereObject, builder);
        return builder.ToString();
    }
    /// <summary>
    /// 查询
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        //是否启用多机构编号模块
        bool CorVerExt = BasePage.GVar.IsAreaOper;
        // Resets the page index and clears the sort attributes, then DataTableBing raises Bind, so
        // GetData rebuilds the filter from the current form. On error, the message goes into the
        // application-wide exError slot, which all sessions share, and the exception is rethrown;
        // during an async postback ScriptManager_AsyncPostBackError then formats it for the
        // client.
        try
        {
            EVMETOR.WebControl.GridViewEx gve = (EVMETOR.WebControl.GridViewEx)CPHMessage.FindControl("gvSheetQuery");
            gve.CurrentPageIndex = 0;//刷新gvSheetquery列表，点击查询按钮时，避免因翻页状态还在而搜不出数据
            gve.Attributes["SortExpression"] = null;
            gve.Attributes["SortDirection"] = null;
            gve.DataTableBing();
        }
        catch (Exception ee)
        {
            Application["exError"] = ee.Message;
            throw ee;
        }
    }
    /// <summary>
    /// 新增单据
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        // Opens the new-sheet page with the current filter appended as JSON in general.
        Response.Redirect(OpenUrl.Trim() + "&general=" + GetWhere());
    }
    /// <summary>
    /// 删除
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        try
        {

            // Approved sheets are refused before any delete is tried. After a successful delete
            // the list is queried again so the row disappears; on failure only the BLL's message
            // is shown.
            if (this._commSheetBll.IsApprove(this.WhereObject.TransNo, this.hidSheet_No.Text.Trim()))
            {
                BasePage.Alert("已审核的单据不能删除！", this.Page);
                return;
            }
            else
            {
                if (_commSheetBll.DeleteSheetPage(this.WhereObject.TransNo, this.hidSheet_No.Text.Trim(), string.Empty))
                {
                    BasePage.Alert(_commSheetBll.AlterMessage, this.Page);
                    //刷新数据
                    btnQuery_Click(sender, e);
                    return;
                }
                else
                {
                    BasePage.Alert(_commSheetBll.AlterMessage, this.Page);
                }
            }
        }
        catch (Exception ee)
        {
            Application["exError"] = ee.Message;
            throw ee;
        }
    }
    /// <summary>
    /// 终止单据
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnStopOrder_Click(object sender, EventArgs e)
    {
        try
        {
            // TransNo "DO" goes through StopSheet1, which also receives the login branch; every
            // other type uses StopSheet. Both refresh the list on success.
            if (this.WhereObject.TransNo == "DO")
            {
                if (_commSheetBll.StopSheet1(this.WhereObject.TransNo, this.hidSheet_No.Text.Trim(), BasePage.GVar.LoginBranchNo, BasePage.GVar.OperId))
                {
                    BasePage.Alert(_commSheetBll.AlterMessage, this.Page);
                    //刷新数据
                    btnQuery_Click(sender, e);
                }
                else
                {
                    BasePage.Alert(_commSheetBll.AlterMessage, this.Page);
                }
            }
            else
            {
                if (_commSheetBll.StopSheet(this.WhereObject.TransNo, this.hidSheet_No.Text.Trim(), BasePage.GVar.OperId))
                {

                    BasePage.Alert(_commSheetBll.AlterMessage, this.Page);
                    //刷新数据
                    btnQuery_Click(sender, e);
                }
                else
                {
                    BasePage.Alert(_commSheetBll.AlterMessage, this.Page);
                }
            }

        }
        catch (Exception ee)
        {
            Application["exError"] = ee.Message;
            throw ee;
        }
    }
    /// <summary>
    /// 栏位设定
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void btnSet_Click(object sender, EventArgs e)
    {

        string menuId = Request.QueryString["menuId"].ToString();
        int ItemNo = 1;
        string OperID = BasePage.GVar.OperId;
        EVMETOR.WebControl.GridViewEx gv = (EVMETOR.WebControl.GridViewEx)CPHMessage.FindControl("gvSheetQuery");
        // Item number 1 matches the one ProCode_SheetQueryPage_Bind passes to GetSettings, so the
        // settings edited here are the ones applied to this grid; btnQuery's client ID is passed
        // along with the grid.
        BasePage.OpenColumnsSettingWindow(menuId, ItemNo, OperID, gv, this.Page, this.btnQuery.ClientID);
    }
    /// <summary>
    /// 临时单据
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void btnTempSheet_Click(object sender, EventArgs e)
    {
        string menuId = Request.QueryString["menuId"].ToString();
        string OperID = BasePage.GVar.OperId;
        string TransNo = this.WhereObject.TransNo;
        // Shows an alert and does nothing further if the menu, operator or document type is empty.
        if (menuId == string.Empty || OperID == string.Empty || TransNo == string.Empty)
        {
            BasePage.Alert("参数残缺！", this.Page);
            return;
        }
        // A relative page named after the type; for example, TransNo "PO" gives
        // "POSheet.aspx?...&TEMP_SHEET_NO=", and the dialog's return value is appended to the end.
        string openUrl = this.WhereObject.TransNo + "Sheet.aspx?menuId=" + Request.QueryString["menuId"] + "&SHEET_NO=&general=" + GetWhere() + "&TEMP_SHEET_NO=";
        string openTempUrl = "../../CommonPage/SheetTempScript.aspx?t=" + DateTime.Now.Ticks + "&menuId=" + menuId + "&trans_no=" + TransNo + "&oper_id=" + OperID;
        // The script waits one timeout tick, then opens a 643x410 modal dialog centred on the
        // screen. If the dialog returns a truthy value, the script navigates to openUrl plus that
        // value. Both URLs pass through JavaScriptStringEncode because they sit inside quoted
        // JavaScript literals.
        ScriptManager.RegisterStartupScript(this.btnSet, this.GetType(), "SHOW", "<script>setTimeout(function(){var iWidth=643;var iHeight=410;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;\r\n"

            + "        var val=window.showModalDialog('" + HttpUtility.JavaScriptStringEncode(openTempUrl) + "', window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; center=yes; scroll=no; resizable=no; status=no');if(val){ this.location = '" + HttpUtility.JavaScriptStringEncode(openUrl) + "' + val}},0);</script>", false);
    }
    /// <summary>
    /// 单据查询报表
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnPrint_click(object sender, EventArgs e)
    {

        try
        {
            EVMETOR.WebControl.GridViewEx gve = (EVMETOR.WebControl.GridViewEx)CPHMessage.FindControl("gvSheetQuery");
            EVMETOR.ISHOP4.MODEL.PagingBase pb = ColumnsSetting.GetPagingModel(gve);
            pb.GeAllData = true;
            CommReport myEasyReport = new CommReport();
            string menuId = Request.QueryString["MenuId"].ToString();
            string ReportName = "Rpt";
            string MenuName = EVMETOR.ISHOP4.BLL.CommonBLL.GetMenuName(menuId).Trim();//从数据集中读取，可能会中断，如报损单，暂从数据库还取
            // RowCount reflects the grid's last bind, so an empty list refuses to print before any
            // report work starts.
            if (gve.RowCount == 0)
            {
                BasePage.Alert("当前列表无数据，不能打印！", this.Page);
                return;
            }
            #region DEMO版判断
            // In demo or no-dog mode, printing continues only when print_demo_use is "1". The
            // TradeVersions "A" check below applies the same rule to demo mode with a different
            // message.
            if (BasePage.GVar.IsDemo || BasePage.GVar.IsNoneDog)
            {
                if (PubClass.GetSystemValue("print_demo_use") == "1")
                {

                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint",
                                                                              "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                    return;
                }
            }
            //演示版参数判断
            string TradeVersions = PubClass.GetSystemValue("TradeVersions");
            if (TradeVersions == "A" && BasePage.GVar.IsDemo)
            {
                if (PubClass.GetSystemValue("print_demo_use") == "1")
                {

                }
                else
                {
                    BasePage.Alert("演示版状态下,不支持打印功能！", this.Page);
                    return;
                }
            }
            #endregion
            // Queries again with the current form values, so a filter edited since the last search
            // can return nothing; that case gets its own message instead of an empty report.
            GetData(pb);
            if (pb.ResultDt == null || pb.ResultDt.Rows.Count == 0)
            {
                BasePage.Alert("查无数据或查询条件发生变化，请重新查询后再打印！", this.Page);
                return;


            }
            // The report receives the operator name, the menu name as its title, and an empty
            // searchTime.
            ReportParameter operParm = new ReportParameter("inoper_id", BasePage.GVar.OperName);
            ReportParameter titleParm = new ReportParameter("print_title", MenuName);
            ReportParameter searchParm = new ReportParameter("searchTime", "");
            ReportParameter[] rptParams = new ReportParameter[] { operParm, titleParm, searchParm };

            myEasyReport.menuId = menuId;
            myEasyReport.listDf = gve.Columns;
            myEasyReport.rptParam = rptParams;
            myEasyReport.dtdata = pb.ResultDt;
            // The report definition reaches ReportShow.aspx through the session under pintQryData,
            // so a later print in the same session replaces it. The popup is then resized to the
            // full available screen.
            Session["pintQryData"] = myEasyReport;
            ScriptManager.RegisterStartupScript(this.Page, Page.GetType(), "onrptprint", "<script>var win=window.open('" + HttpUtility.JavaScriptStringEncode("../../RdlcDoc/ReportShow.aspx?ReportName=" + ReportName + "&menuId=" + menuId) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes'); var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');  </script>", false);



        }
        catch (Exception ee)
        {
            Application["exError"] = ee.Message;
            throw ee;
        }
    }
    protected void SetColumns()
    {
        string menuId = Request.QueryString["MenuId"].ToString();

    }
    /// <summary>
    /// 获取单头
    /// </summary>
    /// <returns></returns>
    public DataTable GetData(EVMETOR.ISHOP4.MODEL.PagingBase pageModel)
    {
        DataTable reCustDt = new DataTable();

        if (this.WhereObject == null)
        {
            this.WhereObject = new EVMETOR.ISHOP4.MODEL.SheetWhere();
        }

        // Fields taken from the session's GVar are set to null (false for IsBranchLeague) when
        // GVar is missing. BranchArea changes only for area operators or a missing GVar; otherwise
        // it keeps the value WhereObject already held in view state.
        if (BasePage.GVar != null)
        {
            this.WhereObject.LoginOperId = BasePage.GVar.OperId;
        }
        else
        {
            this.WhereObject.LoginOperId = null;
        }
        if (BasePage.GVar != null)
        {
            this.WhereObject.TradeType = BasePage.GVar.TradeType;
        }
        else
        {
            this.WhereObject.TradeType = null;
        }
        if (BasePage.GVar != null)
        {
            this.WhereObject.BranchHeader = BasePage.GVar.BranchHeader;
        }
        else
        {
            this.WhereObject.BranchHeader = null;
        }
        if (BasePage.GVar != null)
        {
            this.WhereObject.IsBranchLeague = BasePage.GVar.IsBranchLeague;
        }
        else
        {
            this.WhereObject.IsBranchLeague = false;
        }
        if (BasePage.GVar != null)
        {
            this.WhereObject.BranchFlag = BasePage.GVar.LoginBranchNo;
        }
        else
        {
            this.WhereObject.BranchFlag = null;
        }
        if (BasePage.GVar != null)
        {
            if (BasePage.GVar.IsAreaOper)
            {
                this.WhereObject.BranchArea = BasePage.GVar.CBranchAearNo;
            }
        }
        else
        {
            this.WhereObject.BranchArea = null;
        }

        // Blank form fields become null rather than empty strings. Dashes are removed from the
        // typed sheet number, so "12-34" is searched as "1234".
        if (this.txtSHEET_NO.Text.Trim() != "")
        {
            this.WhereObject.SheetNo = this.txtSHEET_NO.Text.Trim().Replace("-", "");
        }
        else
        {
            this.WhereObject.SheetNo = null;
        }
        if (this.txtMBZ.Text.Trim() != "")
        {
            this.WhereObject.Memo = this.txtMBZ.Text.Trim();
        }
        else
        {
            this.WhereObject.Memo = null;
        }
        if (this.txtOperDate.Text.Trim() != "")
        {
            // DateTime.Parse uses the server culture and throws FormatException on unparseable
            // text; valid input is normalised to yyyy-MM-dd.
            this.WhereObject.Begindate = System.DateTime.Parse(txtOperDate.Text).ToString("yyyy-MM-dd");
        }
        else
        {
            this.WhereObject.Begindate = null;
        }
        if (this.txtOperDate.Text2.Trim() != "")
        {
            this.WhereObject.Enddate = System.DateTime.Parse(txtOperDate.Text2).ToString("yyyy-MM-dd");
        }
        else
        {
            this.WhereObject.Enddate = null;
        }

        if (this.txtOperID.objNo.Text.Trim() != "")
        {
            this.WhereObject.OperID = this.txtOperID.objNo.Text;
        }
        else
        {
            this.WhereObject.OperID = null;
        }
        if (this.rblAPPROVE_FLAG.SelectedValue.Trim() != "")
        {
            this.WhereObject.ApproveFlag = this.rblAPPROVE_FLAG.SelectedValue.Trim();
        }
        else
        {
            this.WhereObject.ApproveFlag = null;
        }
        // Storing the page index in the filter lets GetWhere serialise it and Page_Load restore it
        // when the user returns with general.
        WhereObject.CurrentPageIndex = pageModel.PageIndex;//定义当前页
        reCustDt = this._commSheetBll.GetMessage(this.WhereObject, pageModel);
        return reCustDt;
    }
    protected void ScriptManager_AsyncPostBackError(object sender, AsyncPostBackErrorEventArgs e)
    {
        // Picks the first stack-trace line that contains the localized words for location and line
        // number, meaning a frame with file and line info. If no frame has them, only the
        // exception message is sent to the client.
        string[] excepMsg = e.Exception.StackTrace.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
        string errMess = string.Empty;
        for (int i = 0; i < excepMsg.Length; i++)
        {
            if (excepMsg[i].Contains("位置") && excepMsg[i].Contains("行号"))
            {
                errMess = excepMsg[i];
                break;
            }
        }
        ScriptManager1.AsyncPostBackErrorMessage = e.Exception.Message + "\r\n" + errMess;
    }
}
