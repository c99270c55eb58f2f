/*
 * Lists brand deduct settings by branch and opens the add, edit and copy dialogs for them. A
 * branch tree filters the grid, and a keyword box switches on search mode through the strQurey
 * flag in ViewState. DataBindGridView is the one place that turns the tree selection and that flag
 * into a SelectAll query, for both the grid and printing. Each dialog opens through startup script
 * built from the Url or CopyUrl template, the UrlParam feature string and a PageSize script, which
 * must come first. Delete and print act on this page directly.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;

public partial class ProCode_Rtm_DuductBrandSet : BasePage
{
    private BDBranchInfoBll _objBranchBll = new BDBranchInfoBll();
    private RMDuductBrandBll _objDuductBrandBll = new RMDuductBrandBll();

    public string MenuID
    {
        get { return ViewState["MenuID"] == null ? "" : ViewState["MenuID"].ToString(); }
    }

    public string Url
    {
        // Format slots: {0} menu id, {1} sheet state, {2} extra query pairs starting with '&', {3}
        // grid row count. The result is a JavaScript expression: the quote closes before
        // +Math.random(), so every open requests a different URL.
        get { return "'DuductBrandInput.aspx?menuId={0}&gvCount={3}&type={1}{2}&filter='+Math.random()"; }
    }
    public string CopyUrl
    {
        get { return "'DuductBrandCopy.aspx?menuId={0}&gvCount={3}&type={1}{2}&filter='+Math.random()"; }
    }

    public string UrlParam
    {
        // {0} becomes the dialog title; iHeight and iWidth exist only after a PageSize or
        // PageSizeCopy script has run earlier in the same block.
        get { return " 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; center=yes; scroll=no; resizable=no; status=no;title={0}'"; }
    }

    public string PageSize
    {
        // Declares the add and edit dialog size plus a centred top-left position; PageSizeCopy
        // does the same with a smaller copy dialog.
        get { return "var iWidth=580;var iHeight=250;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;"; }
    }
    public string PageSizeCopy
    {
        get { return "var iWidth=380;var iHeight=220;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;"; }
    }
    /// <summary>
    /// "1" means the keyword box filters the list, and any other value lists without a keyword;
    /// ViewState keeps the mode across paging and refresh postbacks.
    /// </summary>
    private string strQurey { get { return ViewState["strQurey"] == null ? string.Empty : ViewState["strQurey"].ToString(); } set { ViewState["strQurey"] = value; } }
    /// <summary>
    /// URL-encodes first and then escapes for a JavaScript string, because the value lands inside a
    /// quoted script literal that is also a URL; a space, for example, becomes "+".
    /// </summary>
    private static string JsArg(string s) { return HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(s)); }
    private static int index = 0;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request because the box text can change on each postback; only the exact
        // prompt text is shown grey.
        if (txtCardID.Text == "可输入编码、名称进行查询")
        {
            txtCardID.ForeColor = System.Drawing.Color.Silver;
        }
        else
        {
            txtCardID.ForeColor = System.Drawing.Color.Black;
        }
        if (!IsPostBack)
        {
            if (Request.QueryString["menuId"] != null)
                ViewState["MenuID"] = Request.QueryString["menuId"];

            // Enter in the keyword box clicks the query button and returns false, so the browser
            // does not submit the form by itself.
            txtCardID.Attributes.Add("onkeydown", "if(event.keyCode==13) { document.all." + btnQuery.ClientID + ".click();return false; }");
            // ModifyCheck receives the hidden selected-row value; when it returns false, the
            // server click is never posted.
            btnDelete.Attributes.Add("onclick", "if(!ModifyCheck($('#" + hidCardID.ClientID + "').val())) return false;");
            btnModify.Attributes.Add("onclick", "if(!ModifyCheck($('#" + hidCardID.ClientID + "').val())) return false;");
            BindTree("所有机构");
            // A substring test on the text "3/8", so trade type "3" or "8" hides the copy button.
            if ("3/8".Contains(GVar.TradeType))
            {
                btnCopy.Visible = false;
            }
            gvVipInfoList.ResetEmptyData();
        }

        #region 解决回车键导致页面重新加载，促发链接控件的事件

        // Read on every request, first load included; only the argument "Load" triggers the
        // rebind.
        string flag = Request.Params.Get(postEventArgumentID);
        if (flag == "Load")
        {
            ExecFunc();
        }

        #endregion
        RegisterJs2("divHegith", "SetDivHegith(2, '', 'divQuery');SetDivTreeHeightIn5();", this.Page);
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvVipInfoList', 'SheetDetailDiv')", this.Page);
    }
    private void ExecFunc()
    {
        gvVipInfoList.DataTableBing();
    }
    
    protected void TVVip_Type_SelectedNodeChanged(object sender, EventArgs e)
    {
        // A new branch selection drops the selected row and the keyword mode, and restarts the
        // grid at its first page.
        hidCardID.Text = "";
        strQurey = string.Empty;
        if (TVVipType.SelectedNode.ChildNodes != null)    //选择机构信息
        {
            hidBranchNo.Text = TVVipType.SelectedNode.Value;
        }
        else if (TVVipType.SelectedNode.Parent != null)
        {
            hidBranchNo.Text = TVVipType.SelectedNode.Parent.Value;
        }
        gvVipInfoList.CurrentPageIndex = 0;
        gvVipInfoList.DataTableBing();
    }
    /// <summary>
    /// 绑定树结构
    /// </summary>
    private void BindTree(string ddlValue)
    {
        // The root node's value is empty, so selecting it passes an empty branch number to the
        // query; each child uses the trimmed branch_no as value and branch_name as text.
        TVVipType.Nodes.Clear();
        System.Web.UI.WebControls.TreeNode RootNode = new System.Web.UI.WebControls.TreeNode(ddlValue, "");
        RootNode.Expanded = true;
        TVVipType.Nodes.Add(RootNode);
        string strLoginBranchNo = GVar.LoginBranchNo;
        string strTradeType = GVar.TradeType;
        //区域总店登陆任然是查整个系统门店信息列表
        if (GVar.LoginBranchNo == "0000" && GVar.IsAreaOper)
        {
            strLoginBranchNo = GVar.CBranchAearNo;
            strTradeType = "99";
        }
        DataTable dt = _objBranchBll.GetBranchDeductList(strTradeType, strLoginBranchNo);
        System.Web.UI.WebControls.TreeNode tNode;
        foreach (DataRow row in dt.Rows)
        {
            tNode = new System.Web.UI.WebControls.TreeNode();
            tNode.Text = row["branch_name"].ToString();
            tNode.Value = row["branch_no"].ToString().Trim();
            tNode.Expanded = false;
            RootNode.ChildNodes.Add(tNode);
        }
    }
    /// <summary>
    /// 绑定列表
    /// </summary>
    protected void gvVipInfoList_Bind()
    {
        // Request["menuId"] must be present or Trim throws; the menu id and operator pick the
        // saved column layout.
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, this.gvVipInfoList);

        PagingBase page = ColumnsSetting.GetPagingModel(this.gvVipInfoList);
        page = DataBindGridView(page);

        ColumnsSetting.SetPagingModel(page, this.gvVipInfoList);
        // A copy of the result table goes into session under ItemBrandSet, separate from the table
        // the grid holds.
        DataTable myTable = page.ResultDt.Copy();
        Session["ItemBrandSet"] = null;
        this.Session["ItemBrandSet"] = myTable;
    }
    public PagingBase DataBindGridView(PagingBase pageModel)
    {
        string _strbranchNo = "";
        if (TVVipType.SelectedNode != null)
            _strbranchNo = TVVipType.SelectedNode.Value.Trim();
        if (strQurey == "1")
        {
            // Removing the prompt text means an untouched box searches with an empty keyword.
            string _strItemBrand = txtCardID.Text.Trim().Replace("可输入编码、名称进行查询", "");
            _objDuductBrandBll.SelectAll(pageModel,_strItemBrand,_strbranchNo,GVar.TradeType, GVar.LoginBranchNo);
        }
        else
        {
            if (_strbranchNo == "")
                _objDuductBrandBll.SelectAll(pageModel,"", "",GVar.TradeType,GVar.LoginBranchNo);
            else
                _objDuductBrandBll.SelectAll(pageModel,"", _strbranchNo, GVar.TradeType,GVar.LoginBranchNo);
        }
        // The same model comes back after SelectAll has filled it; callers read ResultDt from it.
        return pageModel;
    }
    /// <summary>
    /// 增加规则
    /// </summary>
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        string _strbranchNo = "";
        string _strbranchName = "";
        if (TVVipType.SelectedNode != null)
        {
            _strbranchNo = TVVipType.SelectedNode.Value.Trim();
            _strbranchName = TVVipType.SelectedNode.Text.Trim();
        }
        string _strParam = "&card_id=" + "" + "&branch_no=" + _strbranchNo + "&branch_name=" + _strbranchName;
        // With menu id "M1", 12 grid rows and branch "0001", the script gets
        // 'DuductBrandInput.aspx?menuId=M1&gvCount=12&type=(Add state
        // number)&card_id=&branch_no=0001&branch_name=...&filter='+Math.random().
        string _strUrl = string.Format(Url, JsArg(this.MenuID), (int)SheetState.Add, _strParam, this.gvVipInfoList.RowCount);
        string _strUrlParam = string.Format(UrlParam, "新增");
        string _strPageSize = PageSize;
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", string.Format("<script>{0}window.showModalDialog({1}, window, {2});</script>", _strPageSize, _strUrl, _strUrlParam), false);
    }
    protected void btnRefresh_Click(object sender, EventArgs e)
    {
        gvVipInfoList.DataTableBing();
    }
    /// <summary>
    /// 修改规则
    /// </summary>
    protected void btnModify_Click(object sender, EventArgs e)
    {
        string _strParam = "&branch_no=" + hidCardID.Text.Trim();
        string _strUrl = string.Format(Url, this.MenuID, (int)SheetState.Modify, _strParam, this.gvVipInfoList.RowCount);
        string _strUrlParam = string.Format(UrlParam, "修改");
        string _strPageSize = PageSize;
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", string.Format("<script>{0}window.showModalDialog({1}, window, {2});</script>", _strPageSize, _strUrl, _strUrlParam), false);
    }
    /// <summary>
    /// 复制
    /// </summary>
    protected void btnCopy_Click(object sender, EventArgs e)
    {
        string _strbranchNo = "";
        // The root node also counts as a selection, and then the copy dialog receives an empty
        // branch_no.
        if (TVVipType.SelectedNode != null)
            _strbranchNo = TVVipType.SelectedNode.Value.Trim();
        else
        {
            BasePage.Alert("请在左边选择要复制的分店！", this.Page);
            return;
        }
        string _strParam = "&branch_no=" + _strbranchNo;
        string _strUrl = string.Format(CopyUrl, this.MenuID, (int)SheetState.Modify, _strParam, this.gvVipInfoList.RowCount);
        string _strUrlParam = string.Format(UrlParam, "复制");
        string _strPageSize = PageSizeCopy;
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", string.Format("<script>{0}window.showModalDialog({1}, window, {2});</script>", _strPageSize, _strUrl, _strUrlParam), false);
    }
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // hidCardID must hold at least three '&'-separated parts: the branch number first and
        // "item_brand=<brand>" third. For "0001&x&item_brand=B01", the delete targets branch
        // "0001" and brand "B01".
        string _strParam = hidCardID.Text.Trim();
        string[] strArr = _strParam.Split('&');
        string strbranchno = strArr[0];
        string stritembrand = strArr[2].Replace("item_brand=","");
        if (!string.IsNullOrEmpty(strbranchno) && !string.IsNullOrEmpty(stritembrand))
        {
            int _nRetRow = _objDuductBrandBll.DelSet(strbranchno, stritembrand);
            if (_nRetRow > 0)
            {
                // After a successful delete the selection is cleared, and the rebind starts from
                // the first page.
                hidCardID.Text = "";
                gvVipInfoList.CurrentPageIndex = 0;
                gvVipInfoList.DataTableBing();
                BasePage.Alert("删除成功!", this.Page);
            }
            else 
            {
                BasePage.Alert("删除失败!", this.Page);
            }
        }

    }

    protected void gvVipInfoList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Links are wired only when the grid has a branch_no column; the branch_no and
            // item_brand cells must hold a HyperLink as their first control for the casts to work.
            int _index = gvVipInfoList.GetColIndex("branch_no");
            if (_index >= 0)
            {
                int _index1 = gvVipInfoList.GetColIndex("item_brand");
                // Each value is JsArg-encoded because it ends up in a single-quoted script string
                // inside the dialog URL.
                string _strbranchNo = JsArg(((HyperLink)e.Row.Cells[_index].Controls[0]).Text.Trim());
                int _index2 = gvVipInfoList.GetColIndex("branch_name");
                string _strbranchName = JsArg(e.Row.Cells[_index2].Text.Trim());
                string _stritemBrand = JsArg(((HyperLink)e.Row.Cells[_index1].Controls[0]).Text.Trim());
                int _index3 = gvVipInfoList.GetColIndex("item_brandname");
                string _stritemBrandName = JsArg(e.Row.Cells[_index3].Text.Trim());
                #region 门店列
                string _strParam = "&branch_no=" + _strbranchNo + "&branch_name=" + _strbranchName + "&item_brand=" + _stritemBrand + "&item_brandname=" + _stritemBrandName;
                string _strUrl = string.Format(Url, JsArg(this.MenuID), (int)SheetState.Modify, _strParam, this.gvVipInfoList.RowCount);
                string _strUrlParam = string.Format(UrlParam, "修改");
                string _strPageSize = PageSize;
                // The href is a javascript: URL, which the browser percent-decodes once before
                // running it. Doubling each "%" to "%25" keeps JsArg's URL-encoding intact, so
                // "%E4" still arrives in the script as "%E4".
                string _js = string.Format("{0}window.showModalDialog({1}, window, {2});", _strPageSize, _strUrl, _strUrlParam);

                ((HyperLink)e.Row.Cells[_index].Controls[0]).NavigateUrl = "javascript:" + _js.Replace("%", "%25");
                ((HyperLink)e.Row.Cells[_index].Controls[0]).Style.Add("TEXT-DECORATION", "underline");
                ((HyperLink)e.Row.Cells[_index].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';");
                ((HyperLink)e.Row.Cells[_index].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");

                #endregion
                #region 品牌列
                // The brand cell gets the same edit dialog as the branch cell, for the row's
                // branch and brand pair.
                _strParam = "&branch_no=" + _strbranchNo + "&branch_name=" + _strbranchName + "&item_brand=" + _stritemBrand + "&item_brandname=" + _stritemBrandName;
                _strUrl = string.Format(Url, JsArg(this.MenuID), (int)SheetState.Modify, _strParam, this.gvVipInfoList.RowCount);
                _strUrlParam = string.Format(UrlParam, "修改");
                _strPageSize = PageSize;
                _js = string.Format("{0}window.showModalDialog({1}, window, {2});", _strPageSize, _strUrl, _strUrlParam);

                ((HyperLink)e.Row.Cells[_index1].Controls[0]).NavigateUrl = "javascript:" + _js.Replace("%", "%25");
                ((HyperLink)e.Row.Cells[_index1].Controls[0]).Style.Add("TEXT-DECORATION", "underline");
                ((HyperLink)e.Row.Cells[_index1].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';");
                ((HyperLink)e.Row.Cells[_index1].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");
                #endregion
            }
        }
    }
    /// <summary>
    /// 打印功能
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        //客户端检测
        if (this.gvVipInfoList.RowCount == 0)
        {
            BasePage.Alert("当前列表无数据，不能打印！", this.Page);
            return;
        }

        //演示版本检测
        if (BasePage.GVar.IsDemo || BasePage.GVar.IsNoneDog)
        {
            // When IsDemo or IsNoneDog is set, printing goes on only if system value
            // print_demo_use is "1".
            if (PubClass.GetSystemValue("print_demo_use") == "1")
            {
                //只有此参数 能开启打印 否则拦截此次打印
            }
            else
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }

        CommReport _report = new CommReport();
        string strmenuId = this.MenuID;
        string rdlc = "BasicCode";
        Microsoft.Reporting.WebForms.ReportParameter rptOperName = new Microsoft.Reporting.WebForms.ReportParameter("inoper_id", BasePage.GVar.OperName);
        Microsoft.Reporting.WebForms.ReportParameter rptTitle = new Microsoft.Reporting.WebForms.ReportParameter("print_title", CommonBLL.GetMenuName(strmenuId).Trim());
        Microsoft.Reporting.WebForms.ReportParameter rptSeachCondition = new Microsoft.Reporting.WebForms.ReportParameter("searchTime", "");
        Microsoft.Reporting.WebForms.ReportParameter[] _rptPoint = new Microsoft.Reporting.WebForms.ReportParameter[]
        {
               rptOperName,
               rptTitle,
               rptSeachCondition
        };

        PagingBase pageModel = new PagingBase();
        // A fresh PagingBase with GeAllData set goes through DataBindGridView, so the printed data
        // follows the current tree selection and search mode rather than the grid's paging model.
        pageModel.GeAllData = true;
        _report.menuId = strmenuId;
        _report.listDf = this.gvVipInfoList.Columns;
        _report.rptParam = _rptPoint;
        _report.dtdata = this.DataBindGridView(pageModel).ResultDt;

        // The report model travels through session under pintQryData, and the script then opens
        // ReportShow.aspx with the report name and menu id.
        Session["pintQryData"] = _report;

        // Opens the report window, resizes it to the full available screen, then clears the opener
        // and reopens the current window in place.
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", "<script>var win=window.open('../../RdlcDoc/ReportShow.aspx?ReportName=" + rdlc + "&menuId=" + JsArg(strmenuId) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');  </script>", false);
    }
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        // Any text other than this prompt turns keyword mode on; the prompt itself is cleared and
        // keyword mode is switched off.
        if (txtCardID.Text != "关键字可输入会员ID、会员卡号、姓名、身份证号、联系电话、发卡门店进行查询")
        {
            strQurey = "1";
        }
        else
        {
            strQurey = "0";
            txtCardID.Text = "";
        }
        gvVipInfoList.CurrentPageIndex = 0;
        gvVipInfoList.DataTableBing();
        txtCardID.Focus();
    }
    /// <summary>
    /// 列设置
    /// </summary>
    protected void btnSet_Click(object sender, EventArgs e)
    {
        // QueryString["menuId"] must exist or ToString throws; flag 1 and the operator id choose
        // the layout being edited, and btnRefresh's client id is passed along with the grid.
        string strMenuID = Request.QueryString["menuId"].ToString();
        int strInputFlag = 1;

        OpenColumnsSettingWindow(strMenuID, strInputFlag, GVar.OperId, this.gvVipInfoList, this.Page, this.btnRefresh.ClientID, null);
    }
}
