/*
 * Runs an operator maintenance page: a tree on the left selects a role, area or branch, a text box
 * runs a free-text search, and a paged grid lists the matching operators from SYSOperatorBll.
 * gvOperorList_Bind fills the grid's paging model through DataBindGridView, which reads the
 * ViewState search flag, the tree selection, the branch type and the data-grant conditions to
 * choose SelectQurey, TVSelect or SelectAll. Add, copy, modify and row-link actions register
 * startup script that opens OperatorDetail.aspx in a modal dialog with a type code (1 add, 2 copy,
 * 3 modify) and the refresh button's client ID. Copying rights or column settings uses a panel:
 * OpenCopyDialog stores the copy type in a hidden field and fills the candidate grid, and
 * btnCopySave_Click applies it to the IDs collected in hidCheckedOper. Printing stores the full
 * filtered result in session, both for the report and for the GetPrintObj web method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using Microsoft.Reporting.WebForms;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;



public partial class ProCode_Adm_Operator : BasePage
{
    /// <summary>
    /// 角色BLL。
    /// </summary>
    private SYSRoleBll _objRole = new SYSRoleBll();
    /// <summary>
    /// 区域类型BLL。
    /// </summary>
    private BDBranchAreaBll _objBraAreaBll = new BDBranchAreaBll();
    /// <summary>
    /// 机构BLL。
    /// </summary>
    private BDBranchInfoBll _objBranchBll = new BDBranchInfoBll();
    /// <summary>
    /// 操作员BLL。
    /// </summary>
    private SYSOperatorBll _objOperatorBll = new SYSOperatorBll();

    private SYSColumnsBll _objColumnBll = new SYSColumnsBll();

    /// <summary>
    /// 是否查询。
    /// </summary>
    string strQurey
    {
        // Holds "1" while a text search is active and is empty otherwise; it lives in ViewState so
        // later rebinds on postback, such as paging or refresh, keep using the text search instead
        // of the tree filter.
        get { return ViewState["strQurey"] == null ? string.Empty : ViewState["strQurey"].ToString(); }
        set { ViewState["strQurey"] = value; }
    }
    /// <summary>
    /// 查看页数。   
    /// </summary>
    static int index = 0;

    /// <summary>
    /// 页面Page_Load。
    /// </summary>
    /// <param name="sender">触发事件对象。</param>
    /// <param name="e">触发事件参数。</param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // The box shows a hint sentence when nothing has been typed; while it still holds exactly
        // that hint the text is drawn grey, any other value black, and this runs on every request,
        // postbacks included.
        if (txtOperorId.Text == "可输入操作员编码,操作员姓名,机构编码,区域编码进行查询")
        {
            txtOperorId.ForeColor = System.Drawing.Color.Silver;
        }
        else
        {
            txtOperorId.ForeColor = System.Drawing.Color.Black;
        }
        // Client handlers and the default column layout are set up only on the first request; the
        // Attributes collection is kept in view state, so the handlers survive postbacks.
        if (!IsPostBack)
        {
            // Before posting back, the copy-save button runs CopySaveCheck with the client IDs of
            // two hidden fields; when it returns false the postback is cancelled.
            btnCopySave.Attributes.Add("onclick", "if(!CopySaveCheck('" + hidOperatorID.ClientID + "," +
                                                  hidOperatorsID.ClientID + "')) return false;");

            // Pressing Enter in the search box clicks the query button through jQuery, so a search
            // always goes through btnQuery_Click; the keyword box does the same for the copy
            // panel's select button.
            txtOperorId.Attributes.Add("onkeydown", "if(event.keyCode==13) {$('#" + btnQuery.ClientID + "').click();}");
            keyWord.Attributes.Add("onkeydown", "if(event.keyCode==13) {$('#" + select.ClientID + "').click();}");
            // Loads the default column layout for this menu and user type 1 before the tree binds
            // the grid; the menuId query value must be present, because Trim is called on it
            // directly.
            ColumnsSetting.DefaultSettings(Request["menuId"].Trim(), 1, BasePage.GVar.OperId, gvOperorList);
            // BindTree also resets the grid to page 0 and binds it, so the first load shows all
            // operators under the role root.
            BindTree("角色");
        }

        // These layout scripts are registered on every request, so sizes and the fixed grid header
        // are applied again after each postback.
        RegisterJs("SetDivHegith(3, '', 'divQuery');SetDivTreeHeightIn5();", Page);
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvOperorList', 'SheetDetailDiv')", Page);
    }

    /// <summary>
    /// 查询操作员。
    /// </summary>
    /// <param name="sender">触发事件对象。</param>
    /// <param name="e">触发事件参数。</param>
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        // When the box is empty or still holds the hint, focus returns to it and the search flag
        // and hidIsSetClick are cleared.
        if (txtOperorId.Text == "可输入操作员编码,操作员姓名,机构编码,区域编码进行查询" || txtOperorId.Text.Trim() == "")
        {
            txtOperorId.Focus();
            strQurey = string.Empty;
            hidIsSetClick.Text = "";
        }
        if (txtOperorId.Text != "可输入操作员编码,操作员姓名,机构编码,区域编码进行查询")
        {
            strQurey = "1";
        }
        // The selected operator and the page index are reset so neither carries over into the new
        // result set.
        hidOperatorID.Text = "";
        gvOperorList.CurrentPageIndex = 0;
        gvOperorList.DataTableBing();
    }

    /// <summary>
    /// 树型选择改变时。
    /// </summary>
    /// <param name="sender">触发事件对象。</param>
    /// <param name="e">触发事件参数。</param>
    protected void ddlTreeSelect_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Index 0, 1 and 2 select the role, area and branch trees; DataBindGridView reads
        // SelectedValue as "0", "1" or anything else, so the list items' values must match their
        // positions.
        if (ddlTreeSelect.SelectedIndex == 0)
        {
            BindTree("角色");
        }
        else if (ddlTreeSelect.SelectedIndex == 1)
        {
            BindTree("所有区域");
        }
        else if (ddlTreeSelect.SelectedIndex == 2)
        {
            BindTree("所有分店");
        }
        gvOperorList.CurrentPageIndex = 0;
        gvOperorList.DataTableBing();
    }

    /// <summary>
    /// 对操作员列表进行数据绑定
    /// </summary>
    protected void gvOperorList_Bind()
    {
        // The saved column layout is applied again on each bind, then the paging model makes a
        // round trip: page settings are read from the grid, filled through DataBindGridView and
        // written back.
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, BasePage.GVar.OperId, gvOperorList);

        PagingBase pageModel = ColumnsSetting.GetPagingModel(gvOperorList);
        pageModel = DataBindGridView(pageModel);
        ColumnsSetting.SetPagingModel(pageModel, gvOperorList);
        pageModel.ResultDt.Copy();
    }

    /// <summary>
    /// 操作员的显示detail按钮的href属性渲染
    /// </summary>
    /// <param name="sender">触发事件对象。</param>
    /// <param name="e">触发事件参数。</param>
    protected void gvOperorList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Only data rows carry a DataRowView in DataItem; header and footer rows are left alone.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Builds the modify-dialog script (type=3) for this row, centring a 680 by 540 window;
            // menuId and the trimmed oper_id go through EncodeUrlParam, and filter gets
            // Math.random so each open uses a distinct URL.
            string strclickfun = @"var iWidth=680;var iHeight=540;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;
                        window.showModalDialog('OperatorDetail.aspx?menuId=" + EncodeUrlParam(Request.QueryString["menuId"].ToString()) + "&OperatorId=" + EncodeUrlParam((e.Row.DataItem as System.Data.DataRowView)["oper_id"].ToString().Trim()) + "&type=3&Refreshid=" + btnRefresh.ClientID + "&gvCount=" + gvOperorList.RowCount + "&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px;title=" + Title + " - 修改; center=yes; scroll=no; resizable=no; status=no');";

            // A negative index means the oper_id column is not in the current layout, and the row
            // is then left unchanged.
            int operIdColIndex = gvOperorList.GetColIndex("oper_id");
            // The script becomes a javascript: URL, which the browser percent-decodes before
            // running; replacing % with %25 keeps the already URL-encoded parameters intact.
            if (operIdColIndex >= 0)
            {
                ((HyperLink)e.Row.Cells[operIdColIndex].Controls[0]).NavigateUrl = "javascript:" + strclickfun.Replace("%", "%25");
                ((HyperLink)e.Row.Cells[operIdColIndex].Controls[0]).Style.Add("text-decoration", "underline");
                ((HyperLink)e.Row.Cells[operIdColIndex].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';");
                ((HyperLink)e.Row.Cells[operIdColIndex].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");
            }

        }
    }

    /// <summary>
    /// 操作员表绑定。
    /// </summary>
    public PagingBase DataBindGridView(PagingBase pageModel)
    {
        // At most one of the three filters is set, chosen by the tree mode; the root node's value
        // is "", so selecting the root leaves all three empty.
        string strRoleId = "";
        string strArea = "";
        string strBranchId = "";
        if (TVOpertor.SelectedNode != null)
        {
            if (ddlTreeSelect.SelectedValue == "0")
            {
                strRoleId = TVOpertor.SelectedNode.Value.Trim();
            }
            else if (ddlTreeSelect.SelectedValue == "1")
            {
                strArea = TVOpertor.SelectedNode.Value.Trim();
            }
            else
            {
                strBranchId = TVOpertor.SelectedNode.Value.Trim();
            }
        }

        // The data-grant conditions gathered here are passed to every one of the three query
        // paths.
        System.Collections.Generic.Dictionary<string, string> dataGrantConditions = new System.Collections.Generic.Dictionary<string, string>();
        GetDataGrantConditions(ref dataGrantConditions);

        string branchtype = ddlBranchType.SelectedValue.Trim();

        // A text search takes precedence over the tree: with the flag "1" the tree node is
        // ignored; otherwise a root or missing selection lists all operators, and a role node such
        // as value R01 calls TVSelect("R01", "", "").
        if (strQurey == "1")
        {
            string txtOperor = txtOperorId.Text.Trim();

            _objOperatorBll.SelectQurey(txtOperor, pageModel, dataGrantConditions, branchtype);
        }
        else
        {
            if (strRoleId == "" && strArea == "" && strBranchId == "")
                _objOperatorBll.SelectAll(pageModel, dataGrantConditions, branchtype);
            else
                _objOperatorBll.TVSelect(strRoleId, strArea, strBranchId, pageModel, dataGrantConditions, branchtype);
        }
        // Returns the same model object that was passed in; the BLL calls write their result into
        // it, which callers then read from ResultDt.
        return pageModel;
    }

    /// <summary>
    /// 增加操作员。
    /// </summary>
    /// <param name="sender">触发事件对象。</param>
    /// <param name="e">触发事件参数。</param>
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        // In role mode the selected role is checked against the database first; if it has gone,
        // the user is alerted and no dialog opens.
        if (ddlTreeSelect.SelectedIndex == 0 && TVOpertor.SelectedNode != null)
        {
            if (!_objRole.Exists(TVOpertor.SelectedNode.Value.Trim()))
            {
                Alert("当前角色不存在，请重新加载页面！", this.Page);
                return;
            }
        }
        string strclickfun = @"var iWidth=680;var iHeight=540;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";

        // setMess is "mode$nodeValue", for example "0$R01" for role R01 in role mode, and stays
        // empty when no node is selected.
        string setMess = "";
        if (TVOpertor.SelectedNode != null)
        {
            setMess = ddlTreeSelect.SelectedValue.Trim() + "$" + TVOpertor.SelectedNode.Value.Trim();
        }
        // Every dialog-opening handler registers its script under the same key "SHOW" with this
        // page type, so a response emits at most one such script.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> " + strclickfun + "window.showModalDialog('OperatorDetail.aspx?menuId=" + EncodeUrlParam(Request.QueryString["menuId"].ToString()) + "&OperatorId=&setMess=" + EncodeUrlParam(setMess) + "&type=1&Refreshid=" + btnRefresh.ClientID + "&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=" + Title + " - 新增;center=yes; scroll=no; resizable=no; status=no');</script>", false);
    }

    /// <summary>
    /// 将值编码为可放入脚本字符串中的URL参数。
    /// </summary>
    private static string EncodeUrlParam(string value)
    {
        // UrlEncode first makes the value fit the query string, then JavaScriptStringEncode
        // escapes it for the single-quoted script literal; null becomes an empty string, and "a b"
        // becomes "a+b".
        return HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(value ?? string.Empty));
    }

    /// <summary>
    /// 点击操作员链接。
    /// </summary>
    /// <param name="sender">触发事件对象。</param>
    /// <param name="e">触发事件参数。</param>
    protected void lkOperatorId_Click(object sender, EventArgs e)
    {
        // The sender is the clicked LinkButton, whose text is used as the operator ID.
        LinkButton lkbtn = sender as LinkButton;

        // The current page index goes into a static field, so its value is shared by every
        // instance of this page class.
        index = this.gvOperorList.CurrentPageIndex;

        string strclickfun = @"var iWidth=680;var iHeight=540;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";

        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> " + strclickfun + @" window.showModalDialog('OperatorDetail.aspx?menuId=" + EncodeUrlParam(Request.QueryString["menuId"].ToString()) + "&OperatorId=" + EncodeUrlParam(lkbtn.Text.Trim()) + "&type=3&Refreshid=" + btnRefresh.ClientID + "&gvCount=" + gvOperorList.RowCount + "&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=" + Title + " - 修改;center=yes; scroll=no; resizable=no; status=no');</script>", false);
    }

    /// <summary>
    /// 刷新button.
    /// </summary>
    /// <param name="sender">触发事件对象。</param>
    /// <param name="e">触发事件参数。</param>
    public void btnRefresh_Click(object sender, EventArgs e)
    {
        // Rebinds with the current ViewState filter and page; the dialogs receive this button's
        // client ID as Refreshid.
        gvOperorList.DataTableBing();
    }

    /// <summary>
    /// 刷新数据。
    /// </summary>
    /// <param name="sender">触发事件对象。</param>
    /// <param name="e">触发事件参数。</param>
    protected void TVOpertor_SelectedNodeChanged(object sender, EventArgs e)
    {
        // Choosing a node clears the selected operator and the text-search flag, so
        // DataBindGridView filters by the new node, and then returns to page 0.
        this.hidOperatorID.Text = "";

        strQurey = string.Empty;
        if (TVOpertor.SelectedNode.ChildNodes != null)
        {
            hidPar.Text = TVOpertor.SelectedNode.Value;
        }
        else if (TVOpertor.SelectedNode.Parent != null)
        {
            hidPar.Text = TVOpertor.SelectedNode.Parent.Value;
        }
        gvOperorList.CurrentPageIndex = 0;
        gvOperorList.DataTableBing();
    }

    #region 工具栏按钮事件

    /// <summary>
    /// 删除操作员。
    /// </summary>
    /// <param name="sender">触发事件对象。</param>
    /// <param name="e">触发事件参数。</param>
    protected void btnDelect_Click(object sender, EventArgs e)
    {
        // Does nothing when no operator is selected; otherwise it deletes, clears the selection,
        // shows the BLL's AlterMessage and rebinds.
        if (!string.IsNullOrEmpty(hidOperatorID.Text))
        {
            _objOperatorBll.DelOperator(hidOperatorID.Text.Trim());
            hidOperatorID.Text = "";
            Alert(_objOperatorBll.AlterMessage, this.Page);
            gvOperorList.DataTableBing();
        }
    }

    /// <summary>
    /// 复制新增。
    /// </summary>
    /// <param name="sender">触发事件对象。</param>
    /// <param name="e">触发事件参数。</param>
    protected void btnCopy_Click(object sender, EventArgs e)
    {
        // Opens the detail dialog as type 2 with the selected operator as the template; unlike
        // modify it passes no gvCount.
        index = this.gvOperorList.CurrentPageIndex;

        string strclickfun = @"var iWidth=680;var iHeight=540;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";

        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> " + strclickfun + "window.showModalDialog('OperatorDetail.aspx?menuId=" + EncodeUrlParam(Request.QueryString["menuId"].ToString()) + "&OperatorId=" + EncodeUrlParam(hidOperatorID.Text.Trim()) + "&type=2&Refreshid=" + btnRefresh.ClientID + "&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=" + Title + " - 复制新增;center=yes; scroll=no; resizable=no; status=no');</script>", false);
    }
    /// <summary>
    /// 操作权限复制
    /// </summary>
    protected void btnGrintCoty_Click(object sender, EventArgs e)
    {
        // The keyword box is reset to its hint before the panel opens, so OperBind shows the
        // unfiltered candidate list.
        InitKeyWordText();
        // Operator 1001 cannot be the source of a rights copy; OperBind and btnCopySave_Click also
        // keep it out of the targets.
        if (hidOperatorID.Text.Trim() == "1001")
        {
            ScriptManager.RegisterStartupScript(Page, this.Page.GetType(), "_is1001", "<script>alert('不允许复制1001账号的权限');</script>", false);
            return;
        }
        OpenCopyDialog("1");
    }
    /// <summary>
    /// 列设置复制
    /// </summary>
    protected void btnColomnSetCopy_Click(object sender, EventArgs e)
    {
        InitKeyWordText();
        OpenCopyDialog("2");
    }

    /// <summary>
    /// 复制操作的弹出层
    /// </summary>
    /// <param name="copyType">1为复制权限，2为复制列设置</param>
    private void OpenCopyDialog(string copyType)
    {
        // Nothing opens when no operator is selected, and only copy types "1" and "2" pass; any
        // other value, such as an empty hidCopyType, returns early.
        if (this.hidOperatorID.Text.Trim() != "")
        {
            switch (copyType)
            {
                case "1":
                case "2":
                    break;
                default:
                    return;
            }
            // The copy type is kept in a hidden field so the later postbacks, select_OnClick and
            // btnCopySave_Click, know which copy is in progress.
            hidCopyType.Text = copyType;
            OperBind(copyType);
            // Any existing overlay is removed before openDiv shows the panel; save and close reuse
            // the key clsModifyopenDiv to remove it again.
            RegisterJs2("clsModifyopenDiv", "$('#BigDiv').remove();openDiv('" + pnlCopy.ClientID + "');", this.Page);
        }
    }

    /// <summary>
    /// 打印
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        // An empty grid cannot be printed.
        if (gvOperorList.RowCount == 0)
        {
            Alert("当前列表无数据，不能打印！", Page);
            return;
        }

        // In demo or no-dog state, printing is allowed only when the system value print_demo_use
        // is "1".
        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }

        // 填充报表打印数据

        CommReport rpt = new CommReport();
        string menuId = Request.QueryString["MenuId"].ToString();

        ReportParameter rpamInoperId = new ReportParameter("inoper_id", GVar.OperName);
        ReportParameter rpamPrint_title = new ReportParameter("print_title", CommonBLL.GetMenuName(menuId).Trim());
        ReportParameter rpamSearchTime = new ReportParameter("searchTime", "");

        ReportParameter[] parmList = new ReportParameter[] { rpamInoperId, rpamPrint_title, rpamSearchTime };

        // GeAllData asks for every row rather than one page, and the data comes from
        // DataBindGridView, so the printout follows the current search or tree filter.
        PagingBase pageModel = new PagingBase();
        pageModel.GeAllData = true;

        rpt.menuId = menuId; //当前报表Menu_ID
        rpt.listDf = gvOperorList.Columns;
        rpt.rptParam = parmList;
        rpt.dtdata = DataBindGridView(pageModel).ResultDt;
        // The report object and a JSON copy of its rows go into session; the startup script then
        // calls the client-side Print function.
        Session["pintQryData"] = rpt;
        Session["ProCode_Adm_Operator.PrintObj"] = rpt.dtdata.ToJson();
        ScriptManager.RegisterStartupScript(Page, this.Page.GetType(), "onrptprint", "<script>Print();</script>", false);
    }

    [System.Web.Services.WebMethod(EnableSession = true)]
    public static object GetPrintObj()
    {
        // Returns the JSON stored by the last print in this session, or null if nothing has been
        // printed yet.
        return HttpContext.Current.Session["ProCode_Adm_Operator.PrintObj"];
    }

    /// <summary>
    /// 设置
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSet_Click(object sender, EventArgs e)
    {
        // User type 1 matches the one used in Page_Load and gvOperorList_Bind; settings are
        // checked before the window opens, and the query button's client ID is passed along.
        string menuId = Request.QueryString["menuId"].ToString();
        int userType = 1;
        string userId = BasePage.GVar.OperId;
        ColumnsSetting.CheckSettings(menuId, userType, userId, gvOperorList);
        BasePage.OpenColumnsSettingWindow(menuId, userType, BasePage.GVar.OperId, gvOperorList, this.Page, btnQuery.ClientID, "Operator");
    }
    #endregion

    /// <summary>
    /// 修改操作员。
    /// </summary>
    /// <param name="sender">触发事件对象。</param>
    /// <param name="e">触发事件参数。</param>
    protected void btnModify_Click(object sender, EventArgs e)
    {
        // Same dialog as the row link, but the operator comes from hidOperatorID.
        index = this.gvOperorList.CurrentPageIndex;
        string strclickfun = @"var iWidth=680;var iHeight=540;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";

        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> " + strclickfun + "window.showModalDialog('OperatorDetail.aspx?menuId=" + EncodeUrlParam(Request.QueryString["menuId"].ToString()) + "&OperatorId=" + EncodeUrlParam(hidOperatorID.Text.Trim()) + "&type=3&Refreshid=" + btnRefresh.ClientID + "&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px;title=" + Title + " - 修改; center=yes; scroll=no; resizable=no; status=no');</script>", false);
    }

    /// <summary>
    /// 复制保存。
    /// </summary>
    /// <param name="sender">触发事件对象。</param>
    /// <param name="e">触发事件参数。</param>
    protected void btnCopySave_Click(object sender, EventArgs e)
    {
        try
        {
            // hidCheckedOper holds comma-separated IDs such as "1002,1003"; hidCopyType was set by
            // OpenCopyDialog.
            string copyOperarters = hidCheckedOper.Text.Trim();
            string copyType = hidCopyType.Text.Trim();
            if (!string.IsNullOrEmpty(copyOperarters))
            {
                string[] str = copyOperarters.Split(',');

                string operarterId = hidOperatorID.Text.Trim();
                if (copyType == "1")
                {
                    // For a rights copy, 1001 is dropped from the targets: "1001,1002" leaves
                    // ["1002"]; List.Remove removes only the first occurrence.
                    if (str.Contains("1001"))
                    {
                        List<string> strList = str.ToList();
                        strList.Remove("1001");
                        str = strList.ToArray();
                    }

                    _objOperatorBll.CopyOperRightForMuti(operarterId, str);
                    Alert("复制权限成功", Page);
                }
                else if (copyType == "2")
                {
                    SYSColumnsBll _objColumnBll = new SYSColumnsBll();
                    // A column-settings copy goes to every ticked operator, with no 1001
                    // exclusion.
                    _objColumnBll.CopyColumnsSet(operarterId, str);
                    Alert("复制列设置成功", Page);
                }
            }
            // The overlay is removed even when no operator was ticked.
            RegisterJs2("clsModifyopenDiv", "$('#BigDiv').remove();", this.Page);
        }
        catch (Exception ex)
        {
            throw ex;
        }
        // Reached only when the block above did not throw; the list is then rebound.
        gvOperorList.DataTableBing();
    }

    /// <summary>
    /// 复制关闭。
    /// </summary>
    /// <param name="sender">触发事件对象。</param>
    /// <param name="e">触发事件参数。</param>
    protected void btnCopyClose_Click(object sender, EventArgs e)
    {
        // Closes the copy panel's overlay without saving anything.
        RegisterJs2("clsModifyopenDiv", "$('#BigDiv').remove();", this.Page);
    }

    #region 角色树型绑定
    /// <summary>
    /// 绑定树型。
    /// </summary>
    /// <param name="ddlValue">绑定树型选择下拉值。</param>
    private void BindTree(string ddlValue)
    {
        // The tree is rebuilt from scratch; ddlValue is only the root's text, and the root's value
        // "" means "no filter" in DataBindGridView.
        this.TVOpertor.Nodes.Clear();
        TreeNode TopNode = new TreeNode(ddlValue, "");       //根目录
        TopNode.Expanded = true;
        this.TVOpertor.Nodes.Add(TopNode);
        // Which tree is built depends on the dropdown's current index, not on the ddlValue text.
        if (ddlTreeSelect.SelectedIndex == 0)
        {
            BindTreeByRole(TopNode);
        }
        else if (ddlTreeSelect.SelectedIndex == 1)
        {
            BindTreeByBranchArea(TopNode);
        }
        else if (ddlTreeSelect.SelectedIndex == 2)
        {
            BindTreeByBranch(TopNode);
        }
        // Each rebuild returns the grid to page 0 and binds it.
        gvOperorList.CurrentPageIndex = 0;
        gvOperorList.DataTableBing();
    }

    /// <summary>
    /// 绑定树型按角色。
    /// </summary>
    /// <param name="TopNode">触发事件对象。</param>
    private void BindTreeByRole(TreeNode TopNode)
    {
        DataTable dt = _objRole.SelectRole();
        TreeNode currentNode;
        foreach (DataRow row in dt.Rows)
        {
            currentNode = new TreeNode();
            // Node text is "[id]name" and the value is the trimmed ID, for example text
            // "[R01]Admin" with value "R01".
            currentNode.Text = "[" + row["role_id"].ToString().Trim() + "]" + row["role_name"].ToString();
            currentNode.Value = row["role_id"].ToString().Trim();
            currentNode.Expanded = false;
            TopNode.ChildNodes.Add(currentNode);
        }
    }
    /// <summary>
    /// 绑定树型按区域。
    /// </summary>
    /// <param name="TopNode">触发事件对象。</param>
    private void BindTreeByBranchArea(TreeNode TopNode)
    {
        // Area nodes use branch_clsno as their value, which DataBindGridView passes as the area
        // filter.
        DataTable dt = _objBraAreaBll.Select();
        TreeNode currentNode;
        foreach (DataRow row in dt.Rows)
        {
            currentNode = new TreeNode();
            currentNode.Text = "[" + row["branch_clsno"].ToString().Trim() + "]" + row["branch_clsname"].ToString();
            currentNode.Value = row["branch_clsno"].ToString().Trim();
            currentNode.Expanded = false;
            TopNode.ChildNodes.Add(currentNode);
        }
    }
    /// <summary>
    /// 绑定树型按机构
    /// </summary>
    /// <param name="TopNode">触发事件对象。</param>
    private void BindTreeByBranch(TreeNode TopNode)
    {
        // Branches are limited by the user's data grant before they become nodes.
        DataTable dt = _objBranchBll.SelectBranch();
        System.Collections.Generic.Dictionary<string, string> dataGrantConditions =
            new System.Collections.Generic.Dictionary<string, string>();
        GetDataGrantConditions(ref dataGrantConditions);

        TreeNode currentNode;
        foreach (DataRow row in dt.Rows)
        {
            string branchno = row["branch_no"].ToString().Trim();

            // When DataGrantBranch is present and non-empty, a branch is added only if its number
            // occurs in that string; otherwise every branch is added.
            if (dataGrantConditions.ContainsKey("DataGrantBranch") && !string.IsNullOrEmpty(dataGrantConditions["DataGrantBranch"].ToString()))
            {
                if (dataGrantConditions["DataGrantBranch"].ToString().Contains(branchno))
                {
                    currentNode = new TreeNode();
                    currentNode.Text = "[" + row["branch_no"].ToString().Trim() + "]" + row["branch_name"].ToString();
                    currentNode.Value = row["branch_no"].ToString().Trim();
                    currentNode.Expanded = false;
                    TopNode.ChildNodes.Add(currentNode);
                }
            }
            else {
                currentNode = new TreeNode();
                currentNode.Text = "[" + row["branch_no"].ToString().Trim() + "]" + row["branch_name"].ToString();
                currentNode.Value = row["branch_no"].ToString().Trim();
                currentNode.Expanded = false;
                TopNode.ChildNodes.Add(currentNode);
            }
        }
    }

    #endregion

    #region 角色绑定
    /// <summary>
    /// 查询操作员。
    /// </summary>
    /// <param name="type">查询类型。</param>
    public void OperBind(string type)
    {
        DataTable dt = new DataTable();
        // For a rights copy the candidates can be narrowed to the role in txtRole, and operator
        // 1001 is taken out; a column copy lists all candidates for the selected operator.
        if (type == "1")
        {
            if (!string.IsNullOrEmpty(this.txtRole.objNo.Text.Trim()))
            {
                dt = _objOperatorBll.SelectOperators(hidOperatorID.Text.Trim(), txtRole.objNo.Text.Trim());
            }
            else
            {
                dt = _objOperatorBll.SelectOperators(hidOperatorID.Text.Trim());
            }
            //移除1001账户
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (System.Convert.ToString(dt.Rows[i]["oper_id"]) == "1001")
                {

                    dt.Rows.Remove(dt.Rows[i]);
                }

            }

        }
        else
        {
            dt = _objOperatorBll.SelectOperators(hidOperatorID.Text.Trim());
        }

        #region 关键字查询
        // The hint text counts as no keyword; an empty keyword gives LIKE '%%', which keeps the
        // rows.
        string keyvalue = keyWord.Text.Trim();
        if (keyvalue == "可输入操作员编码,操作员姓名进行查询") keyvalue = string.Empty;

        // Doubling single quotes keeps the keyword inside the filter's string literal, so O'Neil
        // becomes O''Neil.
        string filterValue = keyvalue.Replace("'", "''");
        DataRow[] rows = dt.Select("oper_id like '%" + filterValue + "%' or oper_name like '%" + filterValue + "%'");

        // Clone copies only the schema, so the grid receives just the matching rows.
        DataTable newDt = dt.Clone();

        foreach (DataRow r in rows)
        {
            newDt.ImportRow(r);
        }

        gvOperaters.DataSource = newDt;
        gvOperaters.DataBind();
        #endregion
    }
    #endregion

    /// <summary>
    /// 快捷搜索保存值不变
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void select_OnClick(object sender, EventArgs e)
    {
        // Reopens the panel with the stored copy type so the keyword filter is applied; unlike the
        // two copy buttons, the keyword is not reset here.
        OpenCopyDialog(hidCopyType.Text.Trim());
    }

    /// <summary>
    /// 初始化快捷文本显示
    /// </summary>
    private void InitKeyWordText()
    {
        // OperBind treats this hint text as an empty keyword.
        keyWord.Text = "可输入操作员编码,操作员姓名进行查询";
    }
}
