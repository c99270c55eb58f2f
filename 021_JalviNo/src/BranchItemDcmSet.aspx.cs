/*
 * Maintains per-branch item rate settings. A tree of branches on the left filters a paged grid.
 * Toolbar actions open a modal input dialog to add, modify or copy, delete one selected row, print
 * all matching rows, or import rows from an uploaded file. The tree selection and the search flag
 * kept in view state drive DataBindGridView, which both gvVipInfoList_Bind and the print handler
 * use to fill a PagingBase. Grid rows get javascript links that open the same input dialog, and
 * the delete and modify handlers read the hidden hidCardID value. Import saves the upload, parses
 * it into rows, filters them against branch, item and sale price, then adds the survivors in one
 * batch.
 */
using System;
using System.Data;
using System.Configuration;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.Common;
using EVMETOR.AjaxControls;
using EVMETOR.ISHOP4.DAL;
using System.Collections.Generic;
using EVMETOR.WebControl;
using EVMETOR.ISHOP4.BLL.Report;
using System.IO;
using Microsoft.Reporting.WebForms;
using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using SheetState = EVMETOR.Common.SheetState;

public partial class ProCode_Dcm_BranchItemDcmSet : BasePage
{
    //绑定树
    private BDBranchInfoBll _objBranchBll = new BDBranchInfoBll();

    //门店扩展功能定义
    private BDBranchExtendBll _objExtendBll = new BDBranchExtendBll();

    #region //
    /// <summary>
    /// Taken from the menuId query string on first load and kept in view state, so later postbacks
    /// still have it; empty when the page was opened without it.
    /// </summary>
    public string MenuID
    {
        get
        {
            if (this.ViewState["MenuID"] == null)
            {
                return "";
            }
            return this.ViewState["MenuID"].ToString();
        }
    }

    /// <summary>
    /// A composite format for a javascript string expression, not a plain URL. {0} is the menu id,
    /// {1} the numeric SheetState, {2} extra '&amp;name=value' pairs and {3} the grid row count.
    /// Math.random() is appended after the closing quote, so each dialog request carries a
    /// different filter value.
    /// </summary>
    public string Url
    {
        get  { return "'BranchItemDcmSetInput.aspx?menuId={0}&gvCount={3}&type={1}{2}&filter='+Math.random()"; }
    }
    //复制URL
    public string CopyUrl
    {
        // Same format and placeholders as Url; the copy handler pairs it with the smaller
        // PageSizeCopy dialog.
        get { return "'BranchItemDcmSetInput.aspx?menuId={0}&gvCount={3}&type={1}{2}&filter='+Math.random()"; }
    }

    /// <summary>
    /// A javascript expression for the showModalDialog features, and {0} becomes the dialog title.
    /// It uses iWidth and iHeight, so PageSize or PageSizeCopy must come before it in the same
    /// emitted script.
    /// </summary>
    public string UrlParam
    {
        get {  return " 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; center=yes; scroll=no; resizable=no; status=no;title={0}'"; }
    }
    /// <summary>
    /// Script prefix that declares a 600 by 250 dialog and computes a centered top and left from
    /// the available screen size.
    /// </summary>
    public string PageSize
    {
        get { return "var iWidth=600;var iHeight=250;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;"; }
    }
    /// <summary>
    /// Same as PageSize but 380 by 220; only the copy dialog uses it.
    /// </summary>
    public string PageSizeCopy
    {
        get { return "var iWidth=380;var iHeight=220;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;"; }
    }
    #endregion //
    /// <summary>
    /// The search state is kept in this page's view state, so each user's page keeps its own value.
    /// </summary>
    private string strQurey
    {
        get { return ViewState["strQurey"] == null ? string.Empty : ViewState["strQurey"].ToString(); }
        set { ViewState["strQurey"] = value; }
    }
    /// <summary>
    /// Scratch value for the previous and next page handlers. Each click recomputes it from
    /// CurrentPageIndex, so nothing depends on it surviving a postback.
    /// </summary>
    private int index = 0;

    /// <summary>
    /// 页载入
    /// </summary>
    /// <param name="sender">事件源</param>
    /// <param name="e">参数</param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // The search box shows its placeholder as real text, so the color is reset on every
        // request: grey while the placeholder is there, black once other text is present.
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
            {
                this.ViewState["MenuID"] = Request.QueryString["menuId"];
            }
            // Pressing Enter in the search box clicks the query button on the client and cancels
            // the default submit.
            txtCardID.Attributes.Add("onkeydown", "if(event.keyCode==13) { document.all." + btnQuery.ClientID + ".click();return false; }");
            // Delete and modify stop on the client unless ModifyCheck accepts the hidden
            // selected-row value.
            btnDelete.Attributes.Add("onclick", "if(!ModifyCheck($('#" + hidCardID.ClientID + "').val())) return false;");
            btnModify.Attributes.Add("onclick", "if(!ModifyCheck($('#" + hidCardID.ClientID + "').val())) return false;");
            //绑定树
            BindTree("所有机构");

            // This is a substring test: a trade type such as "3" or "8" is contained in "3/8", and
            // that hides the copy button.
            if ("3/8".Contains(GVar.TradeType))
            {
                btnCopy.Visible = false;
            }

            gvVipInfoList.ResetEmptyData();

        }

        // The paging control posts back with the event argument "Load". On any postback that
        // carries it, the grid is rebound through ExecFunc.
        string strRPCaller = Request.Params.Get(postEventArgumentID);

        //分页3 执行AJAX产生的事件方法
        if (strRPCaller == "Load")
        {
            ExecFunc();
        }

        // Layout scripts are registered on every request, so the div heights and the fixed grid
        // header are applied again after each postback.
        RegisterJs2("divHegith", "SetDivHegith(2, '', 'divQuery');SetDivTreeHeightIn5();", Page);
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvVipInfoList', 'SheetDetailDiv')", Page);
    }
    /// <summary>
    /// 分页查询执行
    /// </summary>
    private void ExecFunc()
    {
        gvVipInfoList.DataTableBing();
    }
    /// <summary>
    /// 树单击事件
    /// </summary>
    /// <param name="sender">事件源</param>
    /// <param name="e">参数</param>
    protected void TVVip_Type_SelectedNodeChanged(object sender, EventArgs e)
    {
        // Selecting a node clears the selected row and the search flag, so the grid shows the
        // node's branch without the text filter, starting again from page one.
        hidCardID.Text = "";
        strQurey = string.Empty;
        if (TVVipType.SelectedNode.ChildNodes != null)
        {
            // The node value is copied to hidBranchNo; for the root node this is the empty string.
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
    /// 绑定树
    /// </summary>
    /// <param name="ddlValue">根节点</param>
    private void BindTree(string ddlValue)
    {
        // Rebuilds the tree from scratch. There is one expanded root whose value is empty, meaning
        // all branches, and one collapsed child for each row the branch lookup returns.
        TVVipType.Nodes.Clear();
        TreeNode root = new TreeNode(ddlValue, "");
        root.Expanded = true;
        TVVipType.Nodes.Add(root);

        string strBranchNo = GVar.LoginBranchNo;
        string strTradeType = GVar.TradeType;
        // A head office login ("0000") that is an area operator lists the branches of its own area
        // instead. For that lookup the trade type is forced to "99".
        if (strBranchNo == "0000" && GVar.IsAreaOper)
        {
            strBranchNo = GVar.CBranchAearNo;
            strTradeType = "99";
        }
        DataTable dtTemp = _objBranchBll.GetBranchDeductList(strTradeType, strBranchNo);
        TreeNode tnItem;
        foreach (DataRow drRow in dtTemp.Rows)
        {
            tnItem = new TreeNode();
            tnItem.Text = drRow["branch_name"].ToString();
            tnItem.Value = drRow["branch_no"].ToString().Trim();
            tnItem.Expanded = false;
            root.ChildNodes.Add(tnItem);
        }
    }
    /// <summary>
    /// 绑定门店配置商品
    /// </summary>
    protected void gvVipInfoList_Bind()
    {
        //加载设置表，给GridView添加列信息
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), Convert.ToInt32(SheetType.门店扣率调整单), GVar.OperId, gvVipInfoList);

        // Column settings for this menu and sheet type are applied to the grid first. The grid's
        // current paging state is then read into a PagingBase, filled by DataBindGridView and
        // written back to the grid.
        PagingBase pagModel = ColumnsSetting.GetPagingModel(gvVipInfoList);

        pagModel = DataBindGridView(pagModel);

        ColumnsSetting.SetPagingModel(pagModel, gvVipInfoList);
        // A copy of the fetched rows is kept in session under "ItemSet", replacing any earlier
        // value.
        DataTable dtNew = pagModel.ResultDt.Copy();

        Session["ItemSet"] = null;
        Session["ItemSet"] = dtNew;
    }

    /// <summary>
    /// 数据绑定到gv
    /// </summary>
    /// <param name="pageModel"></param>
    public PagingBase DataBindGridView(PagingBase pageModel)
    {
        // Fills pageModel in place and returns it. The branch filter is the selected node's value,
        // or empty when nothing or the root is selected. The code text filter applies only after a
        // search with non-placeholder text (strQurey "1"). The fixed "2", the login branch and the
        // trade type are passed unchanged on every path.
        string strBranchNo = "";
        if (TVVipType.SelectedNode != null)
        {
            strBranchNo = TVVipType.SelectedNode.Value.Trim();
        }
        if (strQurey == "1")
        {
            // The placeholder is stripped, so a box that still shows it filters by an empty
            // string.
            string strCardID = txtCardID.Text.Trim().Replace("可输入编码、名称进行查询", "");
            _objExtendBll.SelectExtendAll(pageModel, strCardID, "2", strBranchNo, GVar.TradeType, GVar.LoginBranchNo);
        }
        else
        {
            if (strBranchNo == "")
            {
                _objExtendBll.SelectExtendAll(pageModel, "", "2", "", GVar.TradeType, GVar.LoginBranchNo);
            }
            else
            {
                _objExtendBll.SelectExtendAll(pageModel, "", "2", strBranchNo, GVar.TradeType, GVar.LoginBranchNo);
            }
        }
        return pageModel;
    }
    /// <summary>
    /// 添加
    /// </summary>
    /// <param name="sender">事件源</param>
    /// <param name="e">参数</param>
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        // With no node selected, the dialog opens with an empty branch number and name; card_id is
        // always empty for a new entry.
        string strBranchNo = "";
        string strBranchName = "";
        if (TVVipType.SelectedNode != null)
        {
            strBranchNo = TVVipType.SelectedNode.Value.Trim();
            strBranchName = TVVipType.SelectedNode.Text.Trim();
        }

        string param = string.Format("&card_id={0}&branch_no={1}&branch_name={2}", "", strBranchNo, strBranchName);
        // Example: menu 12 and branch 0001 named Shop give
        // 'BranchItemDcmSetInput.aspx?menuId=12&gvCount=N&type=A&card_id=&branch_no=0001&branch_name=Shop&filter='+Math.random().
        // Here N is the grid row count and A is the numeric SheetState.Add.
        string url = string.Format(Url, this.MenuID, Convert.ToInt16(SheetState.Add), param, gvVipInfoList.RowCount);
        string urlParam = string.Format(UrlParam, "新增");
        string strSize = PageSize;
        // The startup script key "SHOW" is shared by the add, modify and copy handlers; only one
        // of them runs per postback.
        ScriptManager.RegisterStartupScript(
            this.Page.Page,
            this.GetType(),
            "SHOW",
            string.Format("<script>{0}window.showModalDialog({1}, window, {2});</script>", strSize, url, urlParam),
            false);

    }
    //刷新事件
    protected void btnRefresh_Click(object sender, EventArgs e)
    {
        gvVipInfoList.DataTableBing();
    }

   
    protected void btnModify_Click(object sender, EventArgs e)
    {
        // The whole hidden selected-row value follows branch_no=. Any further '&name=value' pairs
        // it holds, such as the item_no= part the delete handler reads, reach the dialog as their
        // own query parameters.
        string param = string.Format("&branch_no={0}", hidCardID.Text.Trim());
        string url = string.Format(Url, this.MenuID, Convert.ToInt16(SheetState.Modify), param, gvVipInfoList.RowCount);
        string urlParam = string.Format(UrlParam, "修改");
        string strSize = PageSize;

        ScriptManager.RegisterStartupScript(
            this.Page.Page,
            this.GetType(),
            "SHOW",
            string.Format("<script>{0}window.showModalDialog({1}, window, {2});</script>", strSize, url, urlParam),
            false);
    }
    //复制
    protected void btnCopy_Click(object sender, EventArgs e)
    {
        // Copy needs a selected node. The root counts as selected and passes an empty branch
        // number.
        string strBranchNo = "";
        if (TVVipType.SelectedNode != null)
        {
            strBranchNo = TVVipType.SelectedNode.Value.Trim();
        }
        else
        {
            Alert("请在左边选择要复制的分店！", Page);
            return;
        }
        string param = string.Format("&branch_no={0}", strBranchNo);
        // Opens the input page in modify state with only the branch number, in the smaller
        // copy-sized dialog.
        string url = string.Format(CopyUrl, this.MenuID, Convert.ToInt16(SheetState.Modify), param, gvVipInfoList.RowCount);
        string urlParam = string.Format(UrlParam, "复制");
        string strSize = PageSizeCopy;
        ScriptManager.RegisterStartupScript(
            this.Page.Page,
            this.GetType(),
            "SHOW",
            string.Format("<script>{0}window.showModalDialog({1}, window, {2});</script>", strSize, url, urlParam),
            false);


    }

    //删除按钮事件
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // Example: a hidden value "0001&Shop&item_no=A100&3&Milk" gives branch "0001" and item
        // "A100". A value with fewer than three '&'-separated parts makes the strQuery[2] read
        // throw IndexOutOfRangeException.
        string strQueryData = hidCardID.Text.Trim();
        //编号&机构名称&商品编号&行号&商品名称
        string[] strQuery = strQueryData.Split('&');
        string strBranchNo = strQuery[0];
        string strItemNo = strQuery[2].Replace("item_no=", "");
        if (!string.IsNullOrEmpty(strBranchNo) && !string.IsNullOrEmpty(strItemNo))
        {
            // "ALL" skips the per-branch existence and permission check, for head office (not an area operator) only.
            if ((strBranchNo != "ALL" || !GVar.LoginBranchNo.Equals("0000") || GVar.IsAreaOper) && !_objBranchBll.Exists(strBranchNo, GVar.LoginBranchNo, GVar.TradeType, GVar.IsAreaOper, GVar.OperId))
            {
                Alert("机构不存在或无权限！", Page);
                return;
            }
            // A positive count means rows were deleted: the selection is cleared and the grid
            // rebinds from page one. Zero or less shows the failure message and leaves the
            // selection as it was.
            int iResult = _objExtendBll.DelDMSet(strBranchNo, strItemNo);
            if (iResult > 0)
            {
                hidCardID.Text = "";
                gvVipInfoList.CurrentPageIndex = 0;
                gvVipInfoList.DataTableBing();

                Alert("删除成功!", Page);

            }
            else
            {
                Alert("删除失败!", Page);
            }
        }
    }
    /// <summary>
    /// GridView中的数据绑定事件，给商品编号列绑定打开连接功能
    /// </summary>
    /// <param name="sender">事件源</param>
    /// <param name="e">参数</param>
    protected void gvVipInfoList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Only data rows get links, and only when the grid has a branch_no column. The branch_no
        // and item_no cells must hold a HyperLink as their first control. The branch_name and
        // item_name columns are read by index as plain cell text.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            int nColRowNo = gvVipInfoList.GetColIndex("branch_no");
            //如果存在此列，则进行赋HTTP连接
            if (nColRowNo >= 0)
            {
                int nColCardiNo = gvVipInfoList.GetColIndex("item_no");
                //得到row_id
                string strCardID = ((HyperLink)e.Row.Cells[nColRowNo].Controls[0]).Text.Trim();
                //机构名称不要从超链接中取：使用@取反义符时，字符会染上"&quot;"前缀，这样打开modal窗口的参数会失效
                int nColCardName = gvVipInfoList.GetColIndex("branch_name");
                string strCardName = e.Row.Cells[nColCardName].Text.Trim();

                string strItemNo = ((HyperLink)e.Row.Cells[nColCardiNo].Controls[0]).Text.Trim();

                int nColItemName = gvVipInfoList.GetColIndex("item_name");

                string strItemName = e.Row.Cells[nColItemName].Text.Trim();
                // Each value ends up inside a quoted URL inside a javascript: link, so it is
                // URL-escaped and then JS-string-escaped. Names are HTML-decoded first, since the
                // text of those bound cells may carry HTML entities.
                strCardID = EncodeJsParam(strCardID);
                strCardName = EncodeJsParam(HttpUtility.HtmlDecode(strCardName));
                strItemNo = EncodeJsParam(strItemNo);
                strItemName = EncodeJsParam(HttpUtility.HtmlDecode(strItemName));

                string param = string.Format("&branch_no={0}&branch_name={1}&item_no={2}&item_name={3}", strCardID, strCardName, strItemNo, strItemName);
                string url = string.Format(Url, this.MenuID, Convert.ToInt16(SheetState.Modify), param, gvVipInfoList.RowCount);
                string urlParam = string.Format(UrlParam, "修改");
                string strSize = PageSize; 

                // The script becomes the link's javascript: URL, so clicking the branch number
                // opens the modify dialog for this row's branch and item.
                string strJs = string.Format("{0}window.showModalDialog({1}, window, {2});", strSize, url, urlParam);

                ((HyperLink)e.Row.Cells[nColRowNo].Controls[0]).NavigateUrl = "javascript:" + strJs;
                ((HyperLink)e.Row.Cells[nColRowNo].Controls[0]).Style.Add("TEXT-DECORATION", "underline");
                ((HyperLink)e.Row.Cells[nColRowNo].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';");
                ((HyperLink)e.Row.Cells[nColRowNo].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");

                //商品编号和商品名称
                param = string.Format("&branch_no={0}&branch_name={1}&item_no={2}&item_name={3}", strCardID, strCardName, strItemNo, strItemName);
                // The item number link gets the same branch, item and names, so either cell opens
                // the same dialog.
                url = string.Format(Url, this.MenuID, Convert.ToInt16(SheetState.Modify), param, gvVipInfoList.RowCount);
                urlParam = string.Format(UrlParam, "修改");
                strSize = PageSize; 

                strJs = string.Format("{0}window.showModalDialog({1}, window, {2});", strSize, url, urlParam);

                ((HyperLink)e.Row.Cells[nColCardiNo].Controls[0]).NavigateUrl = "javascript:" + strJs;
                ((HyperLink)e.Row.Cells[nColCardiNo].Controls[0]).Style.Add("TEXT-DECORATION", "underline");
                ((HyperLink)e.Row.Cells[nColCardiNo].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';");
                ((HyperLink)e.Row.Cells[nColCardiNo].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");

            }
        }
    }
    /// <summary>
    /// Null becomes empty. Example: "A&amp;B 1" is escaped to "A%26B%201", and
    /// JavaScriptStringEncode then leaves it unchanged. A double quote or backslash is already
    /// percent-encoded by the first step.
    /// </summary>
    private static string EncodeJsParam(string value)
    {
        return HttpUtility.JavaScriptStringEncode(Uri.EscapeDataString(value ?? string.Empty));
    }
    //打印按钮
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        // Printing an empty list is refused before any report work.
        if (gvVipInfoList.RowCount == 0)
        {
            Alert("当前列表无数据，不能打印！", Page);
            return;
        }
        // When GVar.IsDemo or GVar.IsNoneDog is set, printing goes on only if the system value
        // print_demo_use is "1".
        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }
        CommReport rpt = new CommReport();

        string strMenuID = this.MenuID;

        string strReportName = "BasicCode";

        ReportParameter p1 = new ReportParameter("inoper_id", GVar.OperName);
        ReportParameter p2 = new ReportParameter("print_title", CommonBLL.GetMenuName(strMenuID).Trim());
        ReportParameter p3 = new ReportParameter("searchTime", "");
        ReportParameter[] rptParam = new ReportParameter[] { p1, p2, p3 };

        PagingBase pagModel = new PagingBase();
        // A fresh PagingBase with GeAllData set is filled through the same DataBindGridView
        // filters as the grid, so the report follows the current tree selection and search.
        pagModel.GeAllData = true;

        rpt.menuId = strMenuID;
        rpt.listDf = gvVipInfoList.Columns;
        rpt.rptParam = rptParam;
        rpt.dtdata = DataBindGridView(pagModel).ResultDt;

        // The report object reaches ReportShow.aspx through the session key "pintQryData". The
        // popup opened below gets the report name and the URL-encoded menu id in its query string.
        Session["pintQryData"] = rpt;

        ScriptManager.RegisterStartupScript((System.Web.UI.Page)this.Page, this.Page.GetType(), "onrptprint", "<script>var win=window.open('../../RdlcDoc/ReportShow.aspx?ReportName="
               + strReportName + "&menuId=" + HttpUtility.UrlEncode(strMenuID) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');"
        + "var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');  </script>", false);
    }

    //搜索单击
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        // Searching with the placeholder still in the box clears the box and turns the text filter
        // off ("0"). Any other text, including empty text, turns it on ("1").
        if (txtCardID.Text != "可输入编码、名称进行查询")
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
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSet_Click(object sender, EventArgs e)
    {
        // Opens the column settings window for the same menu and sheet type that
        // gvVipInfoList_Bind loads, and passes the refresh button's client id.
        string strMenuId = Request.QueryString["menuId"].ToString();
        int iSheetType = Convert.ToInt32(SheetType.门店扣率调整单);

        OpenColumnsSettingWindow(strMenuId, iSheetType, GVar.OperId, gvVipInfoList, Page, this.btnRefresh.ClientID, null);
    }
    protected void hidbtnNext_Click(object sender, EventArgs e)
    {
        // Next page is CurrentPageIndex + 1; only a lower bound of 0 is applied here.
        index = gvVipInfoList.CurrentPageIndex + 1;
        if (index < 0)
        {
            index = 0;
        }
        gvVipInfoList.CurrentPageIndex = index;
        gvVipInfoList.DataTableBing();
    }
    protected void hidbtnOn_Click(object sender, EventArgs e)
    {
        // Previous page: from page 0 this gives -1, which is clamped back to 0, so the grid
        // rebinds page 0.
        index = gvVipInfoList.CurrentPageIndex - 1;
        if (index < 0)
        {
            index = 0;
        }
        gvVipInfoList.CurrentPageIndex = index;
        gvVipInfoList.DataTableBing();
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Import needs a real branch. No selection, the root node (empty value) and an empty
        // hidden file name each stop here with an alert.
        string strBranchNo = "";
        string strBranchName = "";
        if (TVVipType.SelectedNode != null)
        {
            strBranchNo = TVVipType.SelectedNode.Value.Trim();
            strBranchName = TVVipType.SelectedNode.Text.Trim();
        }
        else
        {
            Alert("请先选择机构，然后再导入!", Page);
            return;
        }
        if (string.IsNullOrEmpty(strBranchNo))
        {
            Alert("请先选择机构，然后再导入!", Page);
            return;
        }

        string strFileName = hideFileName.Value.Trim();
        if (string.IsNullOrEmpty(strFileName))
        {
            Alert("请先选择要导入的文件，然后再导入!", Page);
            return;
        }

        // The second argument selects which upload control UploadAndImportFile saves from.
        UploadAndImportFile(strFileName, "fileUploadItemNo");

       
    }
    /// <summary>
    /// One parsed import row. dpfm_type is "0" when the second column reads "按比率" and "1" for
    /// anything else; item_rate comes from TryDec of the third column.
    /// </summary>
    private struct structImportData
    {
        public string item_no;
        public string dpfm_type;
        public decimal item_rate;
    }


    /// <summary>
    /// Runs save, parse, validate and batch insert in that order. Any exception is caught and shown
    /// in an alert.
    /// </summary>
    private void UploadAndImportFile(string fileName, string strUploadType)
    {
        try
        {
            #region  上传
            string uploadpath = string.Empty;
            try
            {
                // The upload folder comes from the ChartImageHandler app setting. The setting is
                // split on ';', the third part is taken, its first four characters are dropped,
                // and the rest is mapped to a server path. A missing setting or too few parts
                // lands in the catch.
                uploadpath = Server.MapPath(System.Configuration.ConfigurationManager.AppSettings["ChartImageHandler"].Split(';')[2].Substring(4));
            }
            catch
            {
                Alert("Web.config配置文件中上传路径ChartImageHandler未配置正确!", Page);
                return;
            }

            //上传文件夹不存在，则新建文件夹
            if (!Directory.Exists(uploadpath))
            {
                Directory.CreateDirectory(uploadpath);
            }
            string casenameNew = System.IO.Path.GetFileNameWithoutExtension(fileName);
            string extname = System.IO.Path.GetExtension(fileName);
            string imageUrl;
            // The stored name is the uploaded name, then the current time formatted
            // yyyyMMddhhmmss, then the original extension. For example, "rates.xls" becomes
            // "rates" + timestamp + ".xls".
            imageUrl = string.Format("{0}{1}{2}", casenameNew, DateTime.Now.ToString("yyyyMMddhhmmss"), extname);

            //判断是否存在相同的文件
            string filePath = Path.Combine(uploadpath, imageUrl);
            // A leftover file with the same timestamped name is removed before saving.
            if (File.Exists(filePath)) //存在，删除
            {
                File.Delete(filePath);
            }
            // The extension check is case-insensitive and happens before anything is saved.
            if (!extname.ToUpper().Equals(".XLS") && !extname.ToUpper().Equals(".XLSX") && !extname.ToUpper().Equals(".TXT"))
            {
                Alert("导入的格式不正确，只能导入xls、xlsx或txt文件", Page);
                return;
            }

            // Only the "fileUploadItemNo" upload type saves the posted file to filePath.
            if (strUploadType.Equals("fileUploadItemNo"))
            {
                fileUploadItemNo.PostedFile.SaveAs(filePath);
            }

            #endregion

            List<structImportData> lstData = new List<structImportData>();
            #region 解析数据
            if (extname.ToUpper().Equals(".TXT"))
            {
                // Text files are read as GB2312. A line must split on tabs into exactly three
                // fields or it is skipped. For example, "A100\t按比率\t0.9" gives item A100, type "0"
                // and rate 0.9.
                using (StreamReader sr = new StreamReader(filePath, Encoding.GetEncoding("GB2312")))
                {
                    string line = sr.ReadLine();
                    while (line != null)
                    {
                        string[] tarray = line.Split('\t');
                        if (tarray != null && tarray.Length == 3)
                        {
                            structImportData it = new structImportData();
                            it.item_no = tarray[0];
                            it.dpfm_type = tarray[1] == "按比率" ? "0" : "1";
                            it.item_rate = tarray[2].TryDec();
                            lstData.Add(it);
                        }
                        line = sr.ReadLine();
                    }
                }

            }
            if (extname.ToUpper().Equals(".XLS"))
            {
                using (FileStream excelfile = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    HSSFWorkbook xssfworkbook = new HSSFWorkbook(excelfile);
                    // Only the first sheet is read.
                    ISheet sheet = xssfworkbook.GetSheetAt(0);
                    // Every row from FirstRowNum is read, header included. Blank rows are
                    // skipped and empty cells read as empty text.
                    for (int j = sheet.FirstRowNum; j <= sheet.LastRowNum; j++)//行号
                    {
                        IRow row = sheet.GetRow(j);
                        if (row == null)
                        {
                            continue;
                        }
                        structImportData it = new structImportData();
                        it.item_no = Convert.ToString(row.GetCell(0));
                        it.dpfm_type = Convert.ToString(row.GetCell(1)) == "按比率" ? "0" : "1";
                        it.item_rate = Convert.ToString(row.GetCell(2)).TryDec();
                        lstData.Add(it);


                    }
                }
            }

            if (extname.ToUpper().Equals(".XLSX"))
            {
                using (FileStream excelfile = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    XSSFWorkbook xssfworkbook = new XSSFWorkbook(excelfile);
                    // Same parsing as the .xls branch, through XSSFWorkbook for .xlsx: first sheet
                    // only, every non-null row from the first row on.
                    ISheet sheet = xssfworkbook.GetSheetAt(0);
                    for (int j = sheet.FirstRowNum; j <= sheet.LastRowNum; j++)//行号
                    {
                        IRow row = sheet.GetRow(j);
                        if (row == null)
                        {
                            continue;
                        }
                        structImportData it = new structImportData();
                        it.item_no = Convert.ToString(row.GetCell(0));
                        it.dpfm_type = Convert.ToString(row.GetCell(1)) == "按比率" ? "0" : "1";
                        it.item_rate = Convert.ToString(row.GetCell(2)).TryDec();
                        lstData.Add(it);


                    }
                }
            }
            #endregion

            BDItemInfoBll itemBll = new BDItemInfoBll();
            BDBranchInfoBll branchBll = new BDBranchInfoBll();
            // The branch comes from the tree selection at import time; Button1_Click has already
            // rejected an empty one.
            string strBranchNo = TVVipType.SelectedNode.Value.Trim();
            List<t_bd_deduct_item_set> lstItems = new List<t_bd_deduct_item_set>();
            foreach (structImportData item in lstData)
            {
                #region 插入

                t_bd_deduct_item_set model = new t_bd_deduct_item_set();
                model.branch_no = strBranchNo;
                model.item_no = item.item_no;
                model.dpfm_type = item.dpfm_type;
                model.item_rate = item.item_rate;
                model.memo = "外部文件导入";

                //检查商品编号和机构是否存在

                if (!string.IsNullOrEmpty(model.branch_no)
                    && !string.IsNullOrEmpty(model.item_no)
                     && branchBll.Exists(model.branch_no, GVar.LoginBranchNo, GVar.TradeType, GVar.IsAreaOper, GVar.OperId)
                    && itemBll.Exists(model.item_no))
                {
                    //如果类型为1时，需检查毛利属性，毛利不足也不导入

                    if (model.dpfm_type == "1")
                    {
                        // For type "1" the rate is compared with the branch sale price. A price of
                        // 10 and a rate of 12 drops the row, while a rate of 8 keeps it. Type "0"
                        // rows skip this check.
                        decimal dSalePrice = PubClass.GetSalePrice(model.item_no, model.branch_no);
                        if (dSalePrice < model.item_rate)
                        {
                            continue;//如果扣率类型为1，则扣率值需要比售价小
                        }
                    }
                    // Rows failing any check are dropped without a message; the closing alert
                    // tells the user that invalid item numbers are discarded.
                    lstItems.Add(model);
                }
                #endregion
            }

            gvVipInfoList.DataTableBing();
            //删除临时文件
            if (File.Exists(filePath))
            {
                // The saved upload is only needed for parsing, so it is removed before the insert.
                File.Delete(filePath);
            }
            // AddImport runs only when some rows passed. A zero result shows the failure message;
            // any other result, or an empty list, ends with the completion message.
            if (lstItems.Count > 0 && new RMDuductItemBll().AddImport(lstItems) == 0)
            {
                Alert("导入失败，请检查导入文件数据!", Page);
                return;
            }
            Alert("导入完成,无效的商品编号会自动舍弃", Page);
        }
        catch (Exception ex)
        {
            Alert(ex.ToString(), Page);
        }
    }
}
