/*
 * Backs a page that lists per-branch minimum and maximum retail price limits for items: a branch
 * tree on the left filters a paged grid, and a text box can narrow it further. The tree is built
 * once on first load; selecting a node, querying, paging, deleting or importing resets the needed
 * state and calls the grid's DataTableBing, while gvVipInfoList_Bind fetches a page through
 * DataBindGridView. Add, modify, copy and the row links open BranchItemPriceSetInput.aspx in a
 * modal dialog, using script assembled from the Url, UrlParam and PageSize templates. The search
 * mode is kept in ViewState, and the last page of results and the print data are kept in Session.
 * An uploaded Excel file is saved to disk, read with NPOI and inserted row by row.
 */
using System;
using System.Data;
using System.Configuration;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EVMETOR.WebControl;
using AjaxProEVMETOR;

using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using JalviNo.CalteNo.Common;
/// <summary>
/// 分店商品限价设置
/// </summary>
public partial class ProCode_Bas_BranchItemPriceSet : BasePage
{
    /// <summary>
    /// Used only by BindTree, to list the branches shown in the tree.
    /// </summary>
    private EVMETOR.ISHOP4.BLL.BDBranchInfoBll _objBranchBll = new EVMETOR.ISHOP4.BLL.BDBranchInfoBll();
    /// <summary>
    /// Serves every price-setting read and write on this page: the grid query, delete and the
    /// per-row import insert.
    /// </summary>
    private EVMETOR.ISHOP4.BLL.BDBranchExtendBll _objExtendBll = new EVMETOR.ISHOP4.BLL.BDBranchExtendBll();

    /// <summary>
    /// 获取菜单ID
    /// </summary>
    public string MenuID
    {
        get
        {
            // Empty when the page was opened without a menuId query value; the empty value is then
            // encoded into every dialog URL.
            if (this.ViewState["MenuID"] == null)
            {
                return "";
            }
            return this.ViewState["MenuID"].ToString();
        }
    }

    /// <summary>
    /// 设置打开页面路径
    /// </summary>
    public string Url
    {
        get
        {
            // A JavaScript expression, not a plain URL: {0} is the encoded menu id, {1} the sheet
            // state number, {2} extra query text starting with '&', {3} the grid row count, and
            // the appended Math.random() makes each opening a distinct URL.
            return "'BranchItemPriceSetInput.aspx?menuId={0}&gvCount={3}&type={1}{2}&filter='+Math.random()";
        }
    }

    /// <summary>
    /// 设置打开页面路径
    /// </summary>
    public string CopyUrl
    {
        get
        {
            // Same text as Url; only btnCopy_Click formats it, and pairs it with the smaller
            // PageSizeCopy dialog.
            return "'BranchItemPriceSetInput.aspx?menuId={0}&gvCount={3}&type={1}{2}&filter='+Math.random()";
        }
    }

    /// <summary>
    /// 打开页面参数
    /// </summary>
    public string UrlParam
    {
        get
        {
            // Refers to iHeight and iWidth, so it only works when emitted after a PageSize or
            // PageSizeCopy script in the same block; {0} becomes the dialog title.
            return " 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; center=yes; scroll=no; resizable=no; status=no;title={0}'";
        }
    }

    /// <summary>
    /// 打开页面尺寸
    /// </summary>
    public string PageSize
    {
        get
        {
            // Declares the dialog size and centres it on the screen; it must precede the UrlParam
            // expression in the emitted script because that reads iWidth and iHeight.
            return "var iWidth=580;var iHeight=250;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        }
    }

    /// <summary>
    /// 打开页面尺寸
    /// </summary>
    public string PageSizeCopy
    {
        get
        {
            // Smaller variant of PageSize used only by the copy dialog.
            return "var iWidth=380;var iHeight=220;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        }
    }

    /// <summary>
    /// "1" means the search box text filters the grid; "0" or empty means no text filter. Kept in
    /// ViewState so the mode survives paging postbacks.
    /// </summary>
    string strQurey
    {
        get { return this.ViewState["strQurey"] == null ? string.Empty : this.ViewState["strQurey"].ToString(); }
        set { this.ViewState["strQurey"] = value; }
    }
    /// <summary>
    /// 页面装入
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request: the hint text is shown grey, anything the user typed is shown
        // black.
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
                // Stored in ViewState so MenuID still has it on later postbacks.
                this.ViewState["MenuID"] = Request.QueryString["menuId"];
            }
            // Enter in the search box clicks the query button and returns false so the browser
            // does not also submit the form.
            txtCardID.Attributes.Add("onkeydown", "if(event.keyCode==13) { document.all." + btnQuery.ClientID + ".click();return false; }");   
            // Delete and modify first run the client-side ModifyCheck on the row key held in
            // hidCardID and cancel the postback when it returns false.
            btnDelete.Attributes.Add("onclick", "if(!ModifyCheck($('#" + hidCardID.ClientID + "').val())) return false;");
            btnModify.Attributes.Add("onclick", "if(!ModifyCheck($('#" + hidCardID.ClientID + "').val())) return false;");
            // The root's value is empty, so selecting it leads DataBindGridView to query all
            // branches.
            BindTree("所有机构");
            // Hides the copy button when the trade type string is found inside "3/8", e.g. "3" or
            // "8".
            if ("3/8".Contains(GVar.TradeType))
                btnCopy.Visible = false;
            gvVipInfoList.ResetEmptyData();
        }

        // A client postback with the event argument "Load" rebinds the grid.
        string strParam = Request.Params.Get(postEventArgumentID);
        if (strParam == "Load")
        {
            //执行
            ExecFunc();
        }
        // Registered on every request so the client can resize the panes and fix the grid header
        // after each postback.
        RegisterJs2("divHegith", "SetDivHegith(2, '', 'divQuery');SetDivTreeHeightIn5();", this.Page);
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvVipInfoList', 'SheetDetailDiv')", this.Page);
    }

    /// <summary>
    /// 执行
    /// </summary>
    private void ExecFunc()
    {
        gvVipInfoList.DataTableBing();
    }

    /// <summary>
    /// 选择类型节点触发事件
    /// </summary>
    protected void TVVip_Type_SelectedNodeChanged(object sender, EventArgs e)
    {
        // Clears the selected row key and the text search mode, so the grid shows the chosen
        // branch without the old filter.
        hidCardID.Text = "";
        strQurey = string.Empty;
        // For nodes of this tree ChildNodes is a collection, so hidBranchNo takes the selected
        // node's value: empty for the root, a branch number for a child.
        if (TVVipType.SelectedNode.ChildNodes != null)
        {
            hidBranchNo.Text = TVVipType.SelectedNode.Value;
        }
        else
        {
            if (TVVipType.SelectedNode.Parent != null)
            {
                hidBranchNo.Text = TVVipType.SelectedNode.Parent.Value;
            }
        }
        // Back to the first page because the result set has changed.
        gvVipInfoList.CurrentPageIndex = 0;
        gvVipInfoList.DataTableBing();
    }

    /// <summary>
    /// 绑定树
    /// </summary>
    private void BindTree(string ddlValue)
    {

        // Cleared first so repeated calls do not append a second copy of the tree.
        TVVipType.Nodes.Clear();

        TreeNode root = new TreeNode(ddlValue, "");   // 根目录

        root.Expanded = true;
        TVVipType.Nodes.Add(root);

        // 获得数据表

        string branch = GVar.LoginBranchNo;
        string tradeType = GVar.TradeType;
        // A login on branch "0000" that is an area operator lists branches by its area number with
        // trade type "99" instead of by its own branch.
        if (GVar.LoginBranchNo == "0000" && GVar.IsAreaOper)
        {
            branch = GVar.CBranchAearNo;
            tradeType = "99";
        }
        DataTable dt = _objBranchBll.GetBranchDeductList(tradeType, branch);

        TreeNode tree;
        // One child node per row; the value is the trimmed branch_no that DataBindGridView and
        // btnCopy_Click read back from the selected node.
        foreach (DataRow row in dt.Rows)
        {
            tree = new TreeNode();
            tree.Text = row["branch_name"].ToString();
            tree.Value = row["branch_no"].ToString().Trim();
            tree.Expanded = false;
            root.ChildNodes.Add(tree);
        }

    }

    /// <summary>
    /// 绑定列表数据
    /// </summary>
    protected void gvVipInfoList_Bind()
    {
        // Loads the column layout for this menu and operator before paging; Request["menuId"] must
        // be present, since Trim on a missing value throws.
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, this.gvVipInfoList);
        EVMETOR.ISHOP4.MODEL.PagingBase pageModel = ColumnsSetting.GetPagingModel(gvVipInfoList);
        pageModel = DataBindGridView(pageModel);
        ColumnsSetting.SetPagingModel(pageModel, gvVipInfoList);
        // Copy gives Session a table of its own, detached from the paging model that is rebuilt on
        // each bind.
        DataTable pdt = pageModel.ResultDt.Copy();
        Session["ItemSet"] = null;
        Session["ItemSet"] = pdt;
    }

    /// <summary>
    /// 绑定数据集
    /// </summary>
    public EVMETOR.ISHOP4.MODEL.PagingBase DataBindGridView(EVMETOR.ISHOP4.MODEL.PagingBase pageModel)
    {
        // Empty when nothing is selected or the root is selected, which means all branches.
        string branch_no = "";
        if (TVVipType.SelectedNode != null)
        {
            branch_no = TVVipType.SelectedNode.Value.Trim();
        }
        
        // Three cases: text mode passes the box text plus the branch; otherwise no text filter,
        // with the branch or with an empty branch. Example: root selected and strQurey "0" calls
        // SelectExtendAll with query "" and branch "".
        if (strQurey == "1")
        {
            // Removes the hint text so it can never reach the query as a search term.
            string query = txtCardID.Text.Trim().Replace("可输入编码、名称进行查询", "");
            _objExtendBll.SelectExtendAll(pageModel, query, "1", branch_no, GVar.TradeType, GVar.LoginBranchNo);
        }
        else if (branch_no == "")
        {
            _objExtendBll.SelectExtendAll(pageModel, "", "1", "", GVar.TradeType, GVar.LoginBranchNo);
        }
        else
        {
            _objExtendBll.SelectExtendAll(pageModel, "", "1", branch_no, GVar.TradeType, GVar.LoginBranchNo);
        }

        return pageModel;
    }

    /// <summary>
    /// 新增按钮事件
    /// </summary>
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        // With no selected node both stay empty and the add dialog opens without a preset branch.
        string branch_no = "";
        string branch_name = "";
        if (TVVipType.SelectedNode != null)
        {
            branch_no = TVVipType.SelectedNode.Value.Trim();
            branch_name = TVVipType.SelectedNode.Text.Trim();
        }
        // card_id is always empty for a new entry; branch number and name are URL-encoded because
        // names may contain spaces or non-ASCII text.
        string strParam = string.Format("&card_id={0}&branch_no={1}&branch_name={2}", "", HttpUtility.UrlEncode(branch_no), HttpUtility.UrlEncode(branch_name));
        // Example: MenuID "M1" and 5 grid rows give
        // 'BranchItemPriceSetInput.aspx?menuId=M1&gvCount=5&type=<Insert
        // state>&card_id=&branch_no=...&branch_name=...&filter='+Math.random().
        string url = string.Format(Url, HttpUtility.UrlEncode(MenuID), Convert.ToInt16(EVMETOR.Common.SheetState.Insert), strParam, this.gvVipInfoList.RowCount);
        string param = string.Format(UrlParam, "新增");
        string pageSize = PageSize;
        // Size script, dialog call and feature string go into one script block, in that order,
        // because UrlParam reads iWidth and iHeight declared by PageSize.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", string.Format("<script>{0}window.showModalDialog({1}, window, {2});</script>", pageSize, url, param), false);
    }

    /// <summary>
    /// 刷新
    /// </summary>
    protected void btnRefresh_Click(object sender, EventArgs e)
    {
        this.gvVipInfoList.DataTableBing();
    }

    /// <summary>
    /// 修改按钮事件
    /// </summary>
    protected void btnModify_Click(object sender, EventArgs e)
    {
        // Passes the hidCardID text, the key set on the client for the selected row, as branch_no
        // without encoding.
        string strParam = string.Format("&branch_no={0}", hidCardID.Text.Trim());
        string url = string.Format(Url, HttpUtility.UrlEncode(MenuID), Convert.ToInt16(EVMETOR.Common.SheetState.Change), strParam, this.gvVipInfoList.RowCount);
        string param = string.Format(UrlParam, "修改");
        string pageSize = PageSize;
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", string.Format("<script>{0}window.showModalDialog({1}, window, {2});</script>", pageSize, url, param), false);
    }

    /// <summary>
    /// 复制按钮事件
    /// </summary>
    protected void btnCopy_Click(object sender, EventArgs e)
    {
        //当前机构
        string branch_no = "";
        // Copy needs a selected node; with none the user is told to pick a source branch and
        // nothing opens.
        if (TVVipType.SelectedNode != null)
        {
            branch_no = TVVipType.SelectedNode.Value.Trim();
        }
        else
        {
            Alert("请在左边选择要复制的分店！", this.Page);
            return;
        }
        string strParam = string.Format("&branch_no={0}", HttpUtility.UrlEncode(branch_no));
        // Opens the input page in Change state with the smaller copy dialog.
        string url = string.Format(CopyUrl, HttpUtility.UrlEncode(MenuID), Convert.ToInt16(EVMETOR.Common.SheetState.Change), strParam, this.gvVipInfoList.RowCount);
        string param = string.Format(UrlParam, "复制");
        string pageSize = PageSizeCopy;
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", string.Format("<script>{0}window.showModalDialog({1}, window, {2});</script>", pageSize, url, param), false);
    }

    /// <summary>
    /// 删除按钮事件
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // hidCardID holds an '&'-separated key: the first part is the item number and the third
        // part, minus any "item_no=" text, is the branch. Example "I001&x&0001" gives item "I001"
        // and branch "0001"; fewer than three parts throws.
        string temps = hidCardID.Text.Trim();
        string[] _temp = temps.Split('&');
        string item_no = _temp[0];
        string branch = (_temp[2]).Replace("item_no=","");
        if (!string.IsNullOrEmpty(item_no) && !string.IsNullOrEmpty(branch))
        {
            // A result above zero counts as deleted.
            int flag = _objExtendBll.DelPriceSet(item_no, branch);
            if (flag > 0)
            {
                hidCardID.Text = "";
                // Back to the first page because the deleted row may have been the last on its
                // page.
                gvVipInfoList.CurrentPageIndex = 0;
                gvVipInfoList.DataTableBing();
                Alert("删除成功!", this.Page);
            }
            else
            {
                Alert("删除失败!",this.Page);
            }
        }
    }

    /// <summary>
    /// 在gridview行绑定时连接编辑页面
    /// </summary>
    protected void gvVipInfoList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Only data rows get links; header, footer and pager rows are skipped.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Columns are found by name because the column settings can reorder or hide them; a
            // negative index means branch_no is not shown and no links are added.
            int colId = gvVipInfoList.GetColIndex("branch_no");
            if (colId >= 0)
            {
                int itemCol = gvVipInfoList.GetColIndex("item_no");
                // Assumes the branch_no and item_no cells hold a HyperLink as their first control,
                // and that branch_name, item_no and item_name are also shown.
                string branchNo = ((HyperLink)e.Row.Cells[colId].Controls[0]).Text.Trim();
                int colname = gvVipInfoList.GetColIndex("branch_name");
                string branchName = e.Row.Cells[colname].Text.Trim();
                string itemNo = ((HyperLink)e.Row.Cells[itemCol].Controls[0]).Text.Trim();
                int itemColIndex = gvVipInfoList.GetColIndex("item_name");
                string itemName = e.Row.Cells[itemColIndex].Text.Trim();
                // Both links open the same edit dialog preset with the row's branch and item
                // numbers and names.
                string strParam = string.Format("&branch_no={0}&branch_name={1}&item_no={2}&item_name={3}", HttpUtility.UrlEncode(branchNo), HttpUtility.UrlEncode(branchName), HttpUtility.UrlEncode(itemNo), HttpUtility.UrlEncode(itemName));
                string url = string.Format(Url, HttpUtility.UrlEncode(MenuID), Convert.ToInt16(EVMETOR.Common.SheetState.Change), strParam, this.gvVipInfoList.RowCount);
                string param = string.Format(UrlParam, "修改");
                string pageSize = PageSize;
                // No script tags: the text becomes a javascript: URL, and % is doubled to %25 so
                // the browser's decoding of that URL restores the UrlEncode escapes instead of
                // decoding them.
                string script = string.Format("{0}window.showModalDialog({1}, window, {2});", pageSize, url, param);
                ((HyperLink)e.Row.Cells[colId].Controls[0]).NavigateUrl = "javascript:" + script.Replace("%", "%25");
                ((HyperLink)e.Row.Cells[colId].Controls[0]).Style.Add("TEXT-DECORATION", "underline");
                ((HyperLink)e.Row.Cells[colId].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';");
                ((HyperLink)e.Row.Cells[colId].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");

                // Rebuilds the identical script for the item_no link, so clicking either the
                // branch or the item opens the same dialog.
                strParam = string.Format("&branch_no={0}&branch_name={1}&item_no={2}&item_name={3}", HttpUtility.UrlEncode(branchNo), HttpUtility.UrlEncode(branchName), HttpUtility.UrlEncode(itemNo), HttpUtility.UrlEncode(itemName));
                url = string.Format(Url, HttpUtility.UrlEncode(MenuID), Convert.ToInt16(EVMETOR.Common.SheetState.Change), strParam, this.gvVipInfoList.RowCount);
                param = string.Format(UrlParam, "修改");
                pageSize = PageSize;
                script = string.Format("{0}window.showModalDialog({1}, window, {2});", pageSize, url, param);
                ((HyperLink)e.Row.Cells[itemCol].Controls[0]).NavigateUrl = "javascript:" + script.Replace("%", "%25");
                ((HyperLink)e.Row.Cells[itemCol].Controls[0]).Style.Add("TEXT-DECORATION", "underline");
                ((HyperLink)e.Row.Cells[itemCol].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';");
                ((HyperLink)e.Row.Cells[itemCol].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");
            }
        }
    }

    /// <summary>
    /// 打印
    /// </summary>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        // Nothing to print when the grid is empty.
        if (gvVipInfoList.RowCount == 0)
        {
            Alert("当前列表无数据，不能打印！", this.Page);
            return;
        }
        #region 演示版无锁版打印权限的判断
        // In demo or IsNoneDog mode printing is allowed only when the system value print_demo_use
        // is "1".
        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            string allowPrint = PubClass.GetSystemValue("print_demo_use");
            if (allowPrint != "1")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('" + "演示版或无锁状态下,不支持打印功能！" + "');</script>", false);
                return;
            }
        }
        #endregion
        // The report object goes to the report page through Session["pintQryData"], not through
        // the URL.
        CommReport cReport = new CommReport();
        string reportName = MenuID;
        string strView = "BasicCode";
        // Report parameters: operator name, menu title as print title, and an empty searchTime.
        Microsoft.Reporting.WebForms.ReportParameter reportParame1 = new Microsoft.Reporting.WebForms.ReportParameter("inoper_id", GVar.OperName);
        Microsoft.Reporting.WebForms.ReportParameter reportParame2 = new Microsoft.Reporting.WebForms.ReportParameter("print_title", EVMETOR.ISHOP4.BLL.CommonBLL.GetMenuName(reportName).Trim());
        Microsoft.Reporting.WebForms.ReportParameter reportParame3 = new Microsoft.Reporting.WebForms.ReportParameter("searchTime", "");//打印明细表时需要增加查询时间这个参数
        Microsoft.Reporting.WebForms.ReportParameter[] rptParam = { reportParame1,reportParame2,reportParame3};//打印列表的参数
        #region 准备打印数据
        EVMETOR.ISHOP4.MODEL.PagingBase pageModel = new EVMETOR.ISHOP4.MODEL.PagingBase();
        // Requests every row instead of one page; going through DataBindGridView keeps the same
        // branch and text filters as the grid.
        pageModel.GeAllData = true;//获取所有数据
        cReport.menuId = reportName;
        cReport.listDf = this.gvVipInfoList.Columns;
        cReport.rptParam = rptParam;
        cReport.dtdata = DataBindGridView(pageModel).ResultDt;
        // Set before the window below opens, whose URL carries only ReportName and menuId.
        Session["pintQryData"] = cReport;
        #endregion
        // Opens the report in a new window resized to the full available screen.
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint",
            "<script>var win=window.open('../../RdlcDoc/ReportShow.aspx?ReportName=" + strView + "&menuId=" + HttpUtility.UrlEncode(reportName) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');  </script>", false);
    }

    /// <summary>
    /// 查询按钮点击事件
    /// </summary>
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        // Any text other than the hint, an empty box included, turns text mode on; an empty box
        // then queries with "" and behaves like the plain branch filter.
        if (txtCardID.Text != "可输入编码、名称进行查询")
        {
            strQurey = "1";
        }
        else
        {
            strQurey = "0";
            // Clears the hint so the box is empty after an unfiltered query.
            txtCardID.Text = "";
        }
        gvVipInfoList.CurrentPageIndex = 0;
        gvVipInfoList.DataTableBing();
        txtCardID.Focus();
    }

    /// <summary>
    /// 列设置按钮事件
    /// </summary>
    protected void btnSet_Click(object sender, EventArgs e)
    {
        // Requires menuId on the query string; ToString on a missing value throws.
        string menuID = Request.QueryString["menuId"].ToString();
        Int16 objtype = 1;

        // Object type 1 matches the type used when gvVipInfoList_Bind loads the settings;
        // btnRefresh's client id is passed along with them.
        OpenColumnsSettingWindow(menuID, objtype, GVar.OperId, gvVipInfoList, this.Page, btnRefresh.ClientID);
    }

    /// <summary>
    /// 下一页按钮事件
    /// </summary>
    protected void hidbtnNext_Click(object sender, EventArgs e)
    {
        // No upper bound is applied here; the next page index is the current one plus one.
        int x = this.gvVipInfoList.CurrentPageIndex + 1;
        index = x;
        if (index < 0)
            index = 0;
        gvVipInfoList.CurrentPageIndex = index;
        gvVipInfoList.DataTableBing();
    }

    /// <summary>
    /// 上一页按钮事件
    /// </summary>
    protected void hidbtnOn_Click(object sender, EventArgs e)
    {
        // Going back from page 0 gives -1, which is clamped to 0.
        int x = this.gvVipInfoList.CurrentPageIndex - 1;
        index = x;
        if (index < 0)
            index = 0;
        gvVipInfoList.CurrentPageIndex = index;
        gvVipInfoList.DataTableBing();
    }

    /// <summary>
    /// 属性变量
    /// </summary>
    static int index = 0;
    /// <summary>
    /// One spreadsheet row; the prices are nullable so a blank cell stays distinct from zero.
    /// </summary>
    struct structImportData
    {
        /// <summary>
        /// 货号
        /// </summary>
        public string item_no;
        /// <summary>
        /// 门店
        /// </summary>
        public string branch_no;
        /// <summary>
        /// 最低零售价
        /// </summary>
        public decimal? min_price; 
        /// <summary>
        /// 最高零售价
        /// </summary>
        public decimal? max_price;

    }



    /// <summary>
    /// Requires hideFileName to be filled on the client, then imports from the fileUploadItemNo
    /// control.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        string fileName = hideFileName.Value.Trim();
        if (string.IsNullOrEmpty(fileName))
        {
            Alert("请先选择要导入的文件，然后再导入!", this.Page);
            return;
        }
        UploadAndImportFile(fileName, "fileUploadItemNo");

    }

    /// <summary>
    /// 上传文件至本地并进行导入
    /// </summary>
    /// <param name="fileName"></param>
    private void UploadAndImportFile(string fileName, string strUploadType)
    {

        #region 上传文件到本地
        // Catches any failure in saving, reading or inserting and shows the full exception text.
        try
        {
            //服务器存放路径
            string _filepath = string.Empty;
            try
            {
                // The upload folder is the third ';'-separated part of the ChartImageHandler
                // setting with its first four characters removed. Example "a;b;dir=~/up/" gives
                // "~/up/"; a missing key or part throws and shows the configuration alert.
                _filepath = Server.MapPath(ConfigurationManager.AppSettings["ChartImageHandler"].Split(';')[2].Substring(4));

            }
            catch
            {
                Alert("Web.config配置文件中上传路径ChartImageHandler未配置正确!", this.Page);
                return;
            }

            //如果目录不存在，则先创建目录
            if (!Directory.Exists(_filepath))
            {
                // Created on demand so the first import on a new server can save.
                Directory.CreateDirectory(_filepath);
            }
            //对为上传文件进行改名
            string strExtentionName = Path.GetFileNameWithoutExtension(fileName)+DateTime.Now.ToString("yyyyMMddhhmmss");
            // The stored name is the original base name, then the timestamp digits, then the
            // original extension, so uploads of the same file at different times use different
            // names.
            string _filename = String.Format("{0}{1}",  strExtentionName,Path.GetExtension(fileName));
            //上传导入模具文件名的绝对路径
            string _outputDir = Path.Combine(_filepath, _filename);
            //如果文件已存在，则删除
            if (File.Exists(_outputDir))
            {
                // Removes any file already at that path so SaveAs below writes a fresh copy.
                File.Delete(_outputDir);
            }

            // Extension compared upper-cased, so ".xls" and ".XLSX" both pass; the check runs
            // before the upload is saved.
            string fileFormat = Path.GetExtension(fileName).ToUpper();
            if (!fileFormat.Equals(".XLS") && !fileFormat.Equals(".XLSX"))
            {
                BasePage.Alert("导入的格式不正确，只能导入xls、xlsx文件", this.Page);
                return;

            }

            if (strUploadType.Equals("fileUploadItemNo"))
            {
                // Writes the posted file to disk; the readers below open it from that path.
                fileUploadItemNo.PostedFile.SaveAs(_outputDir);
            }
            #region 读取文件数据插入结构体
            #region 读取.xls文件数据插入结构体
            // Rows from either format are gathered here before any database write.
            List<structImportData> ListData = new List<structImportData>();
            // .xls is read with NPOI's HSSF workbook and .xlsx with XSSF; both read the same
            // column layout.
            if (fileFormat.ToUpper().Equals(".XLS"))
            {
                using (FileStream fs = new FileStream(_outputDir, FileMode.Open, FileAccess.Read))
                {

                    NPOI.HSSF.UserModel.HSSFWorkbook hssfworkbook = new NPOI.HSSF.UserModel.HSSFWorkbook(fs);
                    ISheet sheet = hssfworkbook.GetSheetAt(0);

                    //读取excel文件
                    for (int j = sheet.FirstRowNum; j <= sheet.LastRowNum; j++)
                    {
                        // Only the first sheet is read, every row from FirstRowNum on, with no
                        // header row skipped; rows that do not exist are skipped.
                        if (sheet.GetRow(j) == null)
                            continue;
                        structImportData _structImportData = new structImportData();
                        // Column layout: A branch number, B item number, C minimum price, D
                        // maximum price.
                        _structImportData.item_no = EVMETOR.Common.SIString.TryStr(sheet.GetRow(j).GetCell(1), "").Trim();
                        _structImportData.branch_no = EVMETOR.Common.SIString.TryStr(sheet.GetRow(j).GetCell(0), "").Trim();
                        string cost_price = EVMETOR.Common.SIString.TryStr(sheet.GetRow(j).GetCell(2), "");
                        string retail_pric = EVMETOR.Common.SIString.TryStr(sheet.GetRow(j).GetCell(3), "");
                        // A blank price cell leaves the nullable price null; any other text goes
                        // through TryDec.
                        if (!string.IsNullOrEmpty(cost_price))
                        {
                            _structImportData.min_price = EVMETOR.Common.SIString.TryDec(cost_price);
                        }
                        if (!string.IsNullOrEmpty(retail_pric))
                        {
                            _structImportData.max_price = EVMETOR.Common.SIString.TryDec(retail_pric);
                        }
                        ListData.Add(_structImportData);
                    }

                }
            }
            #endregion

            #region 读取.xlsx文件数据插入结构体
            // Same row handling as the .xls case, through XSSF.
            if (fileFormat.ToUpper().Equals(".XLSX"))
            {
                using (FileStream fs = new FileStream(_outputDir, FileMode.Open, FileAccess.Read))
                {

                    NPOI.XSSF.UserModel.XSSFWorkbook xssfworkbook = new NPOI.XSSF.UserModel.XSSFWorkbook(fs);
                    ISheet sheet = xssfworkbook.GetSheetAt(0);
                    for (int j = sheet.FirstRowNum; j <= sheet.LastRowNum; j++)
                    {
                        if (sheet.GetRow(j) == null)
                            continue;
                        structImportData _structImportData = new structImportData();
                        _structImportData.item_no = EVMETOR.Common.SIString.TryStr(sheet.GetRow(j).GetCell(1), "").Trim();
                        _structImportData.branch_no = EVMETOR.Common.SIString.TryStr(sheet.GetRow(j).GetCell(0), "").Trim();
                        string cost_price = EVMETOR.Common.SIString.TryStr(sheet.GetRow(j).GetCell(2), "");
                        string retail_pric = EVMETOR.Common.SIString.TryStr(sheet.GetRow(j).GetCell(3), "");
                        if (!string.IsNullOrEmpty(cost_price))
                        {
                            _structImportData.min_price = EVMETOR.Common.SIString.TryDec(cost_price);
                        }
                        if (!string.IsNullOrEmpty(retail_pric))
                        {
                            _structImportData.max_price = EVMETOR.Common.SIString.TryDec(retail_pric);
                        }
                        ListData.Add(_structImportData);
                    }

                }
            }
            #endregion

            #endregion
            #region 插入数据
            // Used to check that each row's branch and item exist before insert.
            EVMETOR.ISHOP4.BLL.BDItemInfoBll itemBLL = new EVMETOR.ISHOP4.BLL.BDItemInfoBll();
            EVMETOR.ISHOP4.BLL.BDBranchInfoBll branchBLL = new EVMETOR.ISHOP4.BLL.BDBranchInfoBll();

            // Collects only the rows that were inserted, so its count is the success count.
            List<EVMETOR.ISHOP4.MODEL.t_pc_branch_price_extend> ImportData = new List<EVMETOR.ISHOP4.MODEL.t_pc_branch_price_extend>();

            foreach (structImportData row in ListData)
            {

                EVMETOR.ISHOP4.MODEL.t_pc_branch_price_extend model = new EVMETOR.ISHOP4.MODEL.t_pc_branch_price_extend();
                model.branch_no = row.branch_no;
                model.item_no = row.item_no;
                model.sale_min_price = row.min_price;
                model.sale_max_price = row.max_price;
                // The memo is always empty for imported rows.
                model.price_memo = "";
                //以下控制条件可许根据实际情况做出改动
                if (!string.IsNullOrEmpty(model.branch_no) && !string.IsNullOrEmpty(model.item_no)&&model.branch_no.Length==4)//分店不为空，货号不为空
                {
                    // Rows reach here only with a branch and an item and a four-character branch
                    // number; rows with neither price are skipped as well.
                    if (!model.sale_min_price.HasValue && !model.sale_max_price.HasValue)
                    {
                        continue;
                    }
                    // The branch must exist within the login's scope for its trade type, area and
                    // operator, and the item must exist.
                    if (branchBLL.Exists(model.branch_no, GVar.LoginBranchNo, GVar.TradeType, GVar.IsAreaOper, GVar.OperId) && itemBLL.Exists(model.item_no))//店仓编号和货号必需在系统中存在
                    {
                        try
                        {
                            // A negative result or an exception shows an alert with the count so
                            // far, and the loop goes on to the next row.
                            int temp = _objExtendBll.AddPriceSet(model);
                            if (temp < 0)
                            {
                                BasePage.Alert(string.Format("成功导入{0}条，门店{1}货号{2}及后续数据导入失败，原因：{3},请检查导入文件数据!", ImportData.Count, model.branch_no, model.item_no, "数据库写入异常"), this.Page);
                            }
                            else
                                ImportData.Add(model);
                        }
                        catch (Exception e)
                        {
                            BasePage.Alert(string.Format("成功导入{0}条，门店{1}货号{2}及后续数据导入失败，原因：{3},请检查导入文件数据!", ImportData.Count, model.branch_no, model.item_no, e.Message), this.Page);
                        }

                    }


                }

            }

            // Rebinds so imported rows appear at once.
            gvVipInfoList.DataTableBing();
            //导入成功后将数据从服务器中删除
            if (File.Exists(_outputDir))
            {
                // Deletes the saved upload once all rows have been processed.
                File.Delete(_outputDir);
            }
            // {1} counts every row read, skipped ones included, and {0} the inserted ones; e.g. 10
            // rows read and 7 inserted report 10 and 7.
            BasePage.Alert(string.Format("导入完成,文件共{1}条数据，成功导入{0}条，无效的数据会自动舍弃", ImportData.Count, ListData.Count), this.Page);

            #endregion

        }



        catch (Exception ex)
        {
            // Shows the full exception text, stack included.
            Alert(ex.ToString(), this.Page);
        }

        #endregion

    }

}
