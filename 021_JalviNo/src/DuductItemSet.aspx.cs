/*
 * Runs a page that lists per-branch item deduction settings. Users pick a branch in a tree, search
 * by keyword, page, print, open insert, modify or copy dialogs, delete a setting, or import
 * settings from a TXT, XLS or XLSX file. Refreshes go through the grid's DataTableBing, and
 * DataBindGridView builds the paged query from the selected tree node and the ViewState flag
 * strQurey. Dialogs are opened by startup script that joins PageSize, a URL expression from Url or
 * CopyUrl, and UrlParam, which reads the iWidth and iHeight variables PageSize declares, so the
 * size script must come first. Import saves the upload to a folder, parses its rows, checks each
 * one and inserts them one by one.
 */
using Microsoft.Reporting.WebForms;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.XSSF.UserModel;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class ProCode_Rtm_DuductItemSet : BasePage
{
    #region 页面变量

    /// <summary>
    /// Business objects are created with each page instance, so every request gets its own set; the
    /// branch and deduction-item ones are used below.
    /// </summary>
    BDBranchInfoBll _objBranchBll = new BDBranchInfoBll();
    /// <summary>
    /// Serves every grid query through SelectAll, deletes through DelSet and inserts imported rows
    /// through AddImport.
    /// </summary>
    RMDuductItemBll _objDuductItemBll = new RMDuductItemBll();
    RMVipTypeBll _objVipTypeBll = new RMVipTypeBll();
    RMVipInfoBll _objVipInfoBll = new RMVipInfoBll();
    BDBaseCodeBll _objBasecode = new BDBaseCodeBll();

    #endregion 页面变量

    #region 页面属性

    /// <summary>
    /// 菜单编号
    /// </summary>
    public string MenuID
    {
        // Filled from the menuId query string on the first load only and carried in ViewState
        // afterwards; returns an empty string when the page was opened without menuId.
        get
        {
            if (ViewState["MenuID"] == null)
                return "";
            return ViewState["MenuID"].ToString();
        }
    }

    /// <summary>
    /// 新增修改页面
    /// </summary>
    public string Url
    {
        get
        {
            // A JavaScript expression, not a plain URL: the single-quoted literal is joined with
            // Math.random() so each dialog request differs. Callers fill {0} with the menu id, {1}
            // with the numeric SheetState, {2} with extra already-encoded query pairs and {3} with
            // the grid row count, so the placeholders are not in URL order.
            return "'DuductItemInput.aspx?menuId={0}&gvCount={3}&type={1}{2}&filter='+Math.random()";
        }
    }

    /// <summary>
    /// 新增修改页面
    /// </summary>
    public string CopyUrl
    {
        get
        {
            // Same placeholder layout as Url, pointing at the copy dialog; btnCopy_Click fills {2}
            // with only the branch number.
            return "'DuductItemCopy.aspx?menuId={0}&gvCount={3}&type={1}{2}&filter='+Math.random()";
        }
    }

    /// <summary>
    /// 弹出窗体显示属性
    /// </summary>
    public string UrlParam
    {
        get
        {
            // Dialog feature string whose {0} becomes the window title. It reads the JavaScript
            // variables iHeight and iWidth at run time, so PageSize or PageSizeCopy must be
            // emitted ahead of it in the same script.
            return " 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; center=yes; scroll=no; resizable=no; status=no;title={0}'";
        }
    }

    /// <summary>
    /// 进入页面时，弹出窗口的大小
    /// </summary>
    public string PageSize
    {
        get
        {
            // Declares the dialog size as 580 by 250 pixels and a centred position. With
            // availHeight 1080, for example, iTop = (1080-30-250)/2 = 400. UrlParam only uses
            // iWidth and iHeight and asks for center=yes.
            return "var iWidth=580;" +
                   "var iHeight=250;" +
                   "var iTop = (window.screen.availHeight-30-iHeight)/2;" +
                   "var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        }
    }

    /// <summary>
    /// 进入页面时，弹出窗口的大小
    /// </summary>
    public string PageSizeCopy
    {
        get
        {
            // Smaller 380 by 220 size used only by the copy dialog; it declares the same variable
            // names so UrlParam works unchanged.
            return "var iWidth=380;" +
                   "var iHeight=220;" +
                   "var iTop = (window.screen.availHeight-30-iHeight)/2;" +
                   "var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        }
    }

    #endregion 页面属性

    #region 页面加载相关

    /// <summary>
    /// Runs on every request. Colouring the search box and registering the layout scripts happen on
    /// each postback, while wiring client handlers, building the tree and emptying the grid happen
    /// only on the first load.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        //如果是未输入，设置为灰色
        if (txtCardID.Text == "可输入编码、名称进行查询")
        {
            // Grey marks the box as still showing its prompt text and not a real keyword.
            txtCardID.ForeColor = Color.Silver;
        }
        else
        {
            txtCardID.ForeColor = Color.Black;
        }
        // Client attributes and the tree persist in ViewState, so they are set up once here.
        if (!IsPostBack)
        {
            if (Request.QueryString["menuId"] != null)
                ViewState["MenuID"] = Request.QueryString["menuId"];

            // Pressing Enter in the search box clicks btnQuery and returns false, so the browser
            // does not submit the form a second way.
            txtCardID.Attributes.Add("onkeydown", "if(event.keyCode==13) { document.all." + btnQuery.ClientID + ".click();return false; }");

            //删除
            btnDelete.Attributes.Add("onclick", "if(!ModifyCheck($('#" + hidCardID.ClientID + "').val())) return false;");

            //修改
            btnModify.Attributes.Add("onclick", "if(!ModifyCheck($('#" + hidCardID.ClientID + "').val())) return false;");

            // Rebuilds the branch tree with a root labelled for all branches, whose value is
            // empty.
            BindTree("所有机构");

            // A substring test on the fixed text "3/8", so trade type "3" or "8" hides the copy
            // button.
            if ("3/8".Contains(GVar.TradeType))
            {
                btnCopy.Visible = false;
            }

            //初始化没有数据
            gvVipInfoList.ResetEmptyData();
        }

        //判断是否执行查询
        string evtArg = Request.Params.Get(postEventArgumentID);
        // A postback whose event argument is "Load" triggers a grid bind, letting client script
        // request the first data load.
        if (evtArg == "Load")
        {
            ExecFunc();
        }

        //重新定义table的高度
        RegisterJs2("divHegith", "SetDivHegith(2, '', 'divQuery');SetDivTreeHeightIn5();", this.Page);

        // The grid's client id is written out in full, so it must match the id the grid renders
        // inside the master page content area.
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvVipInfoList', 'SheetDetailDiv')", this.Page);
    }

    /// <summary>
    /// 执行函数调用
    /// </summary>
    private void ExecFunc()
    {
        // Binding stays in this one call so the "Load" postback path behaves like the other
        // refreshes.
        gvVipInfoList.DataTableBing();
    }

    #endregion 页面加载相关

    #region 其他方法

    /// <summary>
    /// Selecting a branch drops any keyword mode, clears the remembered row key and shows that
    /// branch's rows from page 0.
    /// </summary>
    protected void TVVip_Type_SelectedNodeChanged(object sender, EventArgs e)
    {
        hidCardID.Text = "";
        // An empty strQurey makes DataBindGridView ignore the search box and filter by the
        // selected node only.
        strQurey = string.Empty;

        if (TVVipType.SelectedNode.ChildNodes != null)
        {
            hidBranchNo.Text = TVVipType.SelectedNode.Value;
        }
        else if (TVVipType.SelectedNode.Parent != null)
        {
            hidBranchNo.Text = TVVipType.SelectedNode.Parent.Value;
        }

        // Resetting to page 0 first keeps an old page number from pointing past the end of the new
        // branch's results.
        gvVipInfoList.CurrentPageIndex = 0;
        gvVipInfoList.DataTableBing();
    }

    /// <summary>
    /// Builds a two-level tree: one expanded root whose value is empty, meaning all branches, and
    /// one collapsed child per branch row.
    /// </summary>
    private void BindTree(string ddlValue)
    {
        TVVipType.Nodes.Clear();
        TreeNode root = new TreeNode(ddlValue, "");
        root.Expanded = true;
        TVVipType.Nodes.Add(root);

        string login_branch_no = GVar.LoginBranchNo;
        string trade_type = GVar.TradeType;
        // A head-office login ("0000") that is an area operator sees the branches of its area: the
        // area number replaces the branch number and trade type "99" is passed.
        if (login_branch_no == "0000" && GVar.IsAreaOper)
        {
            login_branch_no = GVar.CBranchAearNo;
            trade_type = "99";
        }
        DataTable dt = _objBranchBll.GetBranchDeductList(trade_type, login_branch_no);
        TreeNode tn;
        foreach (DataRow row in dt.Rows)
        {
            tn = new TreeNode();
            tn.Text = row["branch_name"].ToString();
            // Branch numbers are trimmed here so later Trim calls and empty-value checks compare
            // clean values.
            tn.Value = row["branch_no"].ToString().Trim();
            tn.Expanded = false;
            //挂接到节点的下面
            root.ChildNodes.Add(tn);
        }
    }

    #endregion 其他方法

    #region 网格

    /// <summary>
    /// Loads this operator's column layout for the menu into the grid, runs the paged query and
    /// writes the result back. It then stores a copy of the current page's rows in Session under
    /// "ItemSet". Request["menuId"] must be present, because Trim is called on it.
    /// </summary>
    protected void gvVipInfoList_Bind()
    {
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvVipInfoList);
        PagingBase pageModel = ColumnsSetting.GetPagingModel(gvVipInfoList);
        pageModel = DataBindGridView(pageModel);

        ColumnsSetting.SetPagingModel(pageModel, gvVipInfoList);
        // Copy detaches the stored table from the paging model, so later changes to the model do
        // not alter the session data.
        DataTable dt = pageModel.ResultDt.Copy();

        Session["ItemSet"] = null;
        Session["ItemSet"] = dt;
    }

    /// <summary>
    /// 数据重新绑定
    /// </summary>
    /// <param name="pageModel"></param>
    public PagingBase DataBindGridView(PagingBase pageModel)
    {
        string branch_no = "";
        if (TVVipType.SelectedNode != null)
            branch_no = TVVipType.SelectedNode.Value.Trim();
        if (strQurey == "1")
        {
            // Removes the prompt text so an untouched box searches with an empty keyword.
            string strKeyWord = txtCardID.Text.Trim().Replace("可输入编码、名称进行查询", "");
            _objDuductItemBll.SelectAll(pageModel, strKeyWord, branch_no, GVar.TradeType, GVar.LoginBranchNo);
        }
        else
        {
            if (branch_no == "")
            {
                _objDuductItemBll.SelectAll(pageModel, "", "", GVar.TradeType, GVar.LoginBranchNo);
            }
            else
            {
                _objDuductItemBll.SelectAll(pageModel, "", branch_no, GVar.TradeType, GVar.LoginBranchNo);
            }

        }
        return pageModel;
    }

    #endregion 网格

    #region 控件事件

    /// <summary>
    /// 新增
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        // Builds the insert dialog with an empty card_id and the selected branch number and name;
        // both stay empty when no node is selected.
        string branch_no = "";
        string branch_name = "";
        if (TVVipType.SelectedNode != null)
        {
            branch_no = TVVipType.SelectedNode.Value.Trim();
            branch_name = TVVipType.SelectedNode.Text.Trim();
        }
        // The query pairs are JavaScript-encoded because they are placed inside the single-quoted
        // string of the Url expression.
        string strPram = HttpUtility.JavaScriptStringEncode(string.Format("&card_id={0}&branch_no={1}&branch_name={2}", "", branch_no, branch_name));

        // Convert.ToInt16 turns the SheetState value into the number the dialog receives as type.
        string strUrl = string.Format(this.Url, HttpUtility.JavaScriptStringEncode(this.MenuID), Convert.ToInt16(SheetState.Insert), strPram, gvVipInfoList.RowCount);
        string strParam = string.Format(UrlParam, "新增");
        string strSize = PageSize;

        // Insert, modify and copy all use the script key "SHOW", so at most one of these dialogs
        // is registered per postback.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", string.Format("<script>{0}window.showModalDialog({1}, window, {2});</script>", strSize, strUrl, strParam), false);
    }

    /// <summary>
    /// Rebinds without changing page or filters; btnSet_Click passes this button's client id to the
    /// column settings window.
    /// </summary>
    protected void btnRefresh_Click(object sender, EventArgs e)
    {
        gvVipInfoList.DataTableBing();
    }

    /// <summary>
    /// 修改
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnModify_Click(object sender, EventArgs e)
    {
        // hidCardID holds the selected row's key, set on the client side; the client handler added
        // in Page_Load stops the postback when ModifyCheck rejects it.
        string cardID = HttpUtility.JavaScriptStringEncode(string.Format("&branch_no={0}", hidCardID.Text.Trim()));
        string strUrl = string.Format(this.Url, HttpUtility.JavaScriptStringEncode(this.MenuID), Convert.ToInt16(SheetState.Modify), cardID, gvVipInfoList.RowCount);
        string strParam = string.Format(UrlParam, "修改");
        string strSize = PageSize;

        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", string.Format("<script>{0}window.showModalDialog({1}, window, {2});</script>", strSize, strUrl, strParam), false);
    }

    /// <summary>
    /// 复制
    /// </summary>
    protected void btnCopy_Click(object sender, EventArgs e)
    {
        // Copying needs a selected tree node; without one the user is alerted and nothing is
        // opened.
        string branch_no = "";
        if (TVVipType.SelectedNode != null)
        {
            branch_no = TVVipType.SelectedNode.Value.Trim();
        }
        else
        {
            Alert("请在左边选择要复制的分店！", Page);
            return;
        }

        string cardID = HttpUtility.JavaScriptStringEncode(string.Format("&branch_no={0}", branch_no));
        string strUrl = string.Format(this.CopyUrl, HttpUtility.JavaScriptStringEncode(this.MenuID), Convert.ToInt16(SheetState.Modify), cardID, gvVipInfoList.RowCount);
        string strParam = string.Format(UrlParam, "复制");
        // Uses the smaller copy size so the variables that UrlParam reads match the copy dialog.
        string strSize = PageSizeCopy;

        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", string.Format("<script>{0}window.showModalDialog({1}, window, {2});</script>", strSize, strUrl, strParam), false);
    }

    /// <summary>
    /// 删除
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // hidCardID is expected to hold at least three '&'-separated parts: the first is the
        // branch number and the third carries an "item_no=" prefix, which is stripped. Nothing is
        // deleted when either value is empty.
        string strID = hidCardID.Text.Trim();
        string[] strIDS = strID.Split('&');
        string branch_no = strIDS[0];
        string item_no = strIDS[2].Replace("item_no=", "");
        if (!string.IsNullOrEmpty(branch_no) && !string.IsNullOrEmpty(item_no))
        {
            // A count above zero counts as success; the key is then cleared and the grid goes back
            // to page 0 so the deleted row is gone from view.
            int count = _objDuductItemBll.DelSet(branch_no, item_no);
            if (count > 0)
            {
                hidCardID.Text = "";
                gvVipInfoList.CurrentPageIndex = 0;
                gvVipInfoList.DataTableBing();
                Alert("删除成功!", Page);
            }
            else
                Alert("删除失败!", Page);
        }
    }

    /// <summary>
    /// 行绑定
    /// </summary>
    /// <remarks>该函数必须添加到页面响应函数</remarks>
    protected void gvVipInfoList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Turns the branch and item cells of each data row into links that open the modify dialog
        // with the row's branch and item values.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            int colBranchIndex = gvVipInfoList.GetColIndex("branch_no");
            // GetColIndex gives a negative value when the branch column is not in the operator's
            // layout; the links are then skipped. The item, branch name and item name columns are
            // looked up without that check.
            if (colBranchIndex >= 0)
            {
                int colItemIndex = gvVipInfoList.GetColIndex("item_no");
                // The branch and item cells are expected to hold a HyperLink as their first
                // control; the cast fails for any other column type.
                string branch_no = ((HyperLink)e.Row.Cells[colBranchIndex].Controls[0]).Text.Trim();
                int colBranchNameIndex = gvVipInfoList.GetColIndex("branch_name");
                string branch_name = e.Row.Cells[colBranchNameIndex].Text.Trim();

                string item_no = ((HyperLink)e.Row.Cells[colItemIndex].Controls[0]).Text.Trim();
                int ComItemNameIndex = gvVipInfoList.GetColIndex("item_name");
                string item_name = e.Row.Cells[ComItemNameIndex].Text.Trim();

                string prm = HttpUtility.JavaScriptStringEncode(string.Format("&branch_no={0}&branch_name={1}&item_no={2}&item_name={3}", branch_no, branch_name, item_no, item_name));
                string strUrl = string.Format(Url, HttpUtility.JavaScriptStringEncode(this.MenuID), Convert.ToInt16(SheetState.Modify), prm, gvVipInfoList.RowCount);
                string strParam = string.Format(UrlParam, "修改");
                string strSize = PageSize;
                string strFeature = string.Format("{0}window.showModalDialog({1}, window, {2});", strSize, strUrl, strParam);

                ((HyperLink)e.Row.Cells[colBranchIndex].Controls[0]).NavigateUrl = "javascript:" + strFeature;
                ((HyperLink)e.Row.Cells[colBranchIndex].Controls[0]).Style.Add("TEXT-DECORATION", "underline");
                ((HyperLink)e.Row.Cells[colBranchIndex].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';");
                ((HyperLink)e.Row.Cells[colBranchIndex].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");

                // Builds the same modify call again for the item link, so clicking either cell
                // opens the same dialog.
                prm = HttpUtility.JavaScriptStringEncode(string.Format("&branch_no={0}&branch_name={1}&item_no={2}&item_name={3}", branch_no, branch_name, item_no, item_name));
                strUrl = string.Format(Url, HttpUtility.JavaScriptStringEncode(this.MenuID), Convert.ToInt16(SheetState.Modify), prm, gvVipInfoList.RowCount);
                strParam = string.Format(UrlParam, "修改");
                strSize = PageSize;
                strFeature = string.Format("{0}window.showModalDialog({1}, window, {2});", strSize, strUrl, strParam);

                ((HyperLink)e.Row.Cells[colItemIndex].Controls[0]).NavigateUrl = "javascript:" + strFeature;
                ((HyperLink)e.Row.Cells[colItemIndex].Controls[0]).Style.Add("TEXT-DECORATION", "underline");
                ((HyperLink)e.Row.Cells[colItemIndex].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';");
                ((HyperLink)e.Row.Cells[colItemIndex].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");
            }
        }
    }

    /// <summary>
    /// 打印
    /// </summary>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        // An empty grid is refused before any report setup.
        if (this.gvVipInfoList.RowCount == 0)
        {
            Alert("当前列表无数据，不能打印！", Page);
            return;
        }
        // In demo mode or without the dongle, printing works only when the system value
        // "print_demo_use" is "1".
        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            //供web版临时试用，客户程序可忽略
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }

        // Describes the report for the report page: column definitions from the grid, operator
        // name, menu title and an empty search time.
        CommReport rpt = new CommReport();
        string menuId = this.MenuID;
        string reportName = "BasicCode";
        ReportParameter operParam = new ReportParameter("inoper_id", GVar.OperName);
        ReportParameter titleParam = new ReportParameter("print_title", CommonBLL.GetMenuName(menuId).Trim());
        ReportParameter timeParam = new ReportParameter("searchTime", "");
        ReportParameter[] parameters = new ReportParameter[]
        {
            operParam,
            titleParam,
            timeParam
        };
        PagingBase printModel = new PagingBase();
        // Asks the query for every matching row, so the printout is not limited to the page on
        // screen.
        printModel.GeAllData = true;
        rpt.menuId = menuId;
        rpt.listDf = this.gvVipInfoList.Columns;
        rpt.rptParam = parameters;
        rpt.dtdata = this.DataBindGridView(printModel).ResultDt;
        // The report object is passed through Session under "pintQryData"; the window opened next
        // requests ReportShow.aspx with the same menu id.
        base.Session["pintQryData"] = rpt;
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", "<script>var win=window.open('../../RdlcDoc/ReportShow.aspx?ReportName=" + reportName + "&menuId=" + HttpUtility.JavaScriptStringEncode(menuId) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');  </script>", false);
    }

    /// <summary>
    /// 查询
    /// </summary>
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        // Any text other than this prompt switches keyword mode on. The prompt itself clears the
        // box and switches to branch-only mode.
        if (txtCardID.Text != "关键字可输入会员ID、会员卡号、姓名、身份证号、联系电话、发卡门店进行查询")
        {
            strQurey = "1";
        }
        else
        {
            strQurey = "0";
            txtCardID.Text = "";
        }
        // The search starts from page 0 so a smaller result set is not shown from an old page
        // number.
        gvVipInfoList.CurrentPageIndex = 0;
        gvVipInfoList.DataTableBing();
        //焦点定位
        txtCardID.Focus();
    }

    /// <summary>
    /// 设置网格列自定义
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSet_Click(object sender, EventArgs e)
    {
        // Needs menuId in the query string; tableType 1 matches the layout type that
        // gvVipInfoList_Bind loads.
        string strMenuID = Request.QueryString["menuId"].ToString();
        int tableType = 1;
        BasePage.OpenColumnsSettingWindow(strMenuID, tableType, GVar.OperId, gvVipInfoList, this.Page, btnRefresh.ClientID, null);
    }

    /// <summary>
    /// Search mode kept in ViewState so it survives postbacks: empty at first, "1" for keyword
    /// search and "0" after a query with the prompt text.
    /// </summary>
    private string strQurey
    {
        get { return ViewState["strQurey"] == null ? string.Empty : ViewState["strQurey"].ToString(); }
        set { ViewState["strQurey"] = value; }
    }
    private static int index = 0;

    /// <summary>
    /// 下一页
    /// </summary>
    protected void hidbtnNext_Click(object sender, EventArgs e)
    {
        // Moves to the next page by adding one to the grid's current page index and rebinding.
        int current = this.gvVipInfoList.CurrentPageIndex + 1;

        index = current;
        if (index < 0)
            index = 0;
        gvVipInfoList.CurrentPageIndex = index;
        gvVipInfoList.DataTableBing();
    }

    /// <summary>
    /// 上一页
    /// </summary>
    protected void hidbtnOn_Click(object sender, EventArgs e)
    {
        // Moves back one page but stops at page 0: on page 0, current becomes -1 and is clamped to
        // 0, so the first page is reloaded.
        int current = this.gvVipInfoList.CurrentPageIndex - 1;

        index = current;
        if (index < 0)
            index = 0;
        gvVipInfoList.CurrentPageIndex = index;
        gvVipInfoList.DataTableBing();
    }

    /// <summary>
    /// Import needs a selected branch node other than the root, because the root's value is empty,
    /// and a file name in hideFileName; any missing piece is alerted and the import stops.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        string branch_no = "";
        string branch_name = "";

        if (TVVipType.SelectedNode != null)
        {
            branch_no = TVVipType.SelectedNode.Value.Trim();
            branch_name = TVVipType.SelectedNode.Text.Trim();
        }
        else
        {
            Alert("请先选择机构，然后再导入!", Page);
            return;
        }

        if (string.IsNullOrEmpty(branch_no))
        {
            Alert("请先选择机构，然后再导入!", Page);
            return;
        }

        string strTempFileName = hideFileName.Value.Trim();
        if (string.IsNullOrEmpty(strTempFileName))
        {
            Alert("请先选择要导入的文件，然后再导入!", Page);
            return;
        }
        this.UploadAndImportFile(strTempFileName, "fileUploadItemNo");
    }

    /// <summary>
    /// Saves the posted file to a folder named by configuration, reads its rows into
    /// structImportData entries, then checks each entry and inserts it alone. Finally it rebinds
    /// the grid, deletes the saved file and reports completion. Any exception not caught inside is
    /// shown to the user as its full text.
    /// </summary>
    private void UploadAndImportFile(string fileName, string strUploadType)
    {
        try
        {
            //1.判断目的文件夹是否存在，不存在则创建
            string targetDir = string.Empty;
            try
            {
                // The folder is the third ';'-separated part of the ChartImageHandler app setting
                // with its first four characters dropped. A missing key or a short value ends in
                // the catch below.
                targetDir = Server.MapPath(ConfigurationManager.AppSettings["ChartImageHandler"].Split(';')[2].Substring(4));
            }
            catch
            {
                Alert("Web.config配置文件中上传路径ChartImageHandler未配置正确!", Page);
                return;
            }

            if (!Directory.Exists(targetDir))
            {
                Directory.CreateDirectory(targetDir);
            }
            //拼接路径
            string filenameNew = Path.GetFileNameWithoutExtension(fileName);
            string filesuffix = Path.GetExtension(fileName);
            // The saved name adds a yyyyMMddhhmmss stamp between base name and extension; hh is
            // the 12-hour hour, so two uploads of one file twelve hours apart in the same day
            // would get the same name.
            string strFileShSave = string.Format("{0}{1}{2}", filenameNew, DateTime.Now.ToString("yyyyMMddhhmmss"), filesuffix);
            string pathToSave = Path.Combine(targetDir, strFileShSave);

            //声明新文件
            if (System.IO.File.Exists(pathToSave))
            {
                System.IO.File.Delete(pathToSave);
            }

            // The extension is checked case-insensitively before the file is saved; anything other
            // than xls, xlsx or txt is refused.
            if (!filesuffix.ToUpper().Equals(".XLS") && !filesuffix.ToUpper().Equals(".XLSX") && !filesuffix.ToUpper().Equals(".TXT"))
            {
                Alert("导入的格式不正确，只能导入xls、xlsx或txt文件", Page);
                return;
            }

            if (strUploadType.Equals("fileUploadItemNo"))
            {
                //将文件中的数据导入DataTable
                this.fileUploadItemNo.PostedFile.SaveAs(pathToSave);
            }

            List<structImportData> arrStrLst = new List<structImportData>();
            //读取Txt数据存入DataTable
            if (filesuffix.ToUpper().Equals(".TXT"))
            {
                // Text files are read as GB2312. Each line must split on tabs into exactly three
                // fields: item number, rate type and rate. Other lines are skipped.
                using (StreamReader reader = new StreamReader(pathToSave, Encoding.GetEncoding("GB2312")))
                {
                    string strRowLine = reader.ReadLine();
                    while (strRowLine != null)
                    {
                        string[] temp = strRowLine.Split('\t');
                        if (temp != null && temp.Length == 3)
                        {
                            structImportData e;
                            e.item_no = temp[0];
                            // Only the exact text "按比率" maps to type "0"; any other value becomes
                            // type "1".
                            e.dpfm_type = temp[1] == "按比率" ? "0" : "1";
                            e.item_rate = SIString.TryDec(temp[2]);
                            arrStrLst.Add(e);
                        }
                        strRowLine = reader.ReadLine();
                    }
                }
            }
            //如果是excel文件，读取Excel数据存入DataTable
            else if (filesuffix.ToUpper().Equals(".XLS"))
            {
                // Reads only the first sheet of an XLS workbook, starting from FirstRowNum, so a
                // heading row is parsed as data as well and relies on the later checks to drop it.
                // Empty rows are skipped.
                using (FileStream reader = new FileStream(pathToSave, FileMode.Open, FileAccess.Read))
                {
                    HSSFWorkbook hssfworkbook = new HSSFWorkbook(reader);
                    var sheet = hssfworkbook.GetSheetAt(0);

                    for (int i = sheet.FirstRowNum; i <= sheet.LastRowNum; i++)
                    {
                        var sheetRow = sheet.GetRow(i);
                        if (sheetRow == null)
                            continue;
                        structImportData row = new structImportData();

                        // Convert.ToString turns a missing cell into an empty string, so such rows
                        // fail the item number check later.
                        row.item_no = Convert.ToString(sheetRow.GetCell(0));

                        row.dpfm_type = Convert.ToString(sheetRow.GetCell(1)) == "按比率" ? "0" : "1";
                        row.item_rate = SIString.TryDec(Convert.ToString(sheetRow.GetCell(2)));
                        arrStrLst.Add(row);
                    }
                }
            }
            //如果是excel文件，读取Excel数据存入DataTable
            else if (filesuffix.ToUpper().Equals(".XLSX"))
            {
                // Same parsing as the XLS branch, using the XLSX workbook type.
                using (FileStream reader = new FileStream(pathToSave, FileMode.Open, FileAccess.Read))
                {
                    XSSFWorkbook hssfworkbook = new XSSFWorkbook(reader);
                    var sheet = hssfworkbook.GetSheetAt(0);

                    for (int i = sheet.FirstRowNum; i <= sheet.LastRowNum; i++)
                    {
                        var sheetRow = sheet.GetRow(i);
                        if (sheetRow == null)
                            continue;
                        structImportData row = new structImportData();

                        row.item_no = Convert.ToString(sheetRow.GetCell(0));

                        row.dpfm_type = Convert.ToString(sheetRow.GetCell(1)) == "按比率" ? "0" : "1";
                        row.item_rate = SIString.TryDec(Convert.ToString(sheetRow.GetCell(2)));

                        arrStrLst.Add(row);
                    }
                }
            }

            BDItemInfoBll itemBll = new BDItemInfoBll();
            BDBranchInfoBll branchBll = new BDBranchInfoBll();
            // Every imported row is assigned the branch selected in the tree; Button1_Click has
            // already checked that a node is selected.
            string branch_no = TVVipType.SelectedNode.Value.Trim();

            var items = new List<t_bd_deduct_item_set>();
            t_bd_deduct_item_set model;
            decimal sp_price = 0;
            // A row is kept only when its branch and item number are non-empty and both pass the
            // Exists checks. Rejected rows are skipped without a message, as the final alert
            // states.
            foreach (structImportData row in arrStrLst)
            {
                model = new t_bd_deduct_item_set();
                model.branch_no = branch_no;
                model.item_no = row.item_no;
                model.dpfm_type = row.dpfm_type;
                model.item_rate = row.item_rate;
                model.memo = "外部文件导入";

                //过滤无效的商品编号
                if (!string.IsNullOrEmpty(model.branch_no)
                    && !string.IsNullOrEmpty(model.item_no)
                    //机构和商品需要存在
                    && branchBll.Exists(model.branch_no, GVar.LoginBranchNo, GVar.TradeType, GVar.IsAreaOper, GVar.OperId) && itemBll.Exists(model.item_no))
                {
                    //扣率类型=实收价格时候：扣率不能大于商品售价
                    if (model.dpfm_type == "1")
                    {
                        // For type "1" the rate may not exceed the branch sale price. With a sale
                        // price of 10, a rate of 12 is skipped and a rate of 10 is kept.
                        sp_price = PubClass.GetSalePrice(model.item_no, model.branch_no);
                        if (sp_price < model.item_rate)
                            continue;
                    }
                    // The list is cleared and refilled with one model, so each row is inserted on
                    // its own and a failed row raises its alert without stopping the rows after
                    // it.
                    items.Clear();
                    items.Add(model);
                    try
                    {
                        int n = _objDuductItemBll.AddImport(items);
                        if (n < 0)
                        {
                            Alert("导入失败，请检查导入文件数据!", Page);
                        }
                    }
                    catch (Exception er)
                    {
                        Alert("导入失败!原因：" + er.Message, Page);
                    }
                }
            }
            // Rebinding happens before the file is deleted and before the completion alert, which
            // therefore also appears after rows that failed.
            gvVipInfoList.DataTableBing();

            if (System.IO.File.Exists(pathToSave))
            {
                System.IO.File.Delete(pathToSave);
            }

            Alert("导入完成,无效的商品编号会自动舍弃", Page);
        }
        catch (Exception ex)
        {
            Alert(ex.ToString(), Page);
        }
    }

    /// <summary>
    /// Holds one parsed row: the item number, the rate type ("0" for by ratio, "1" otherwise) and
    /// the rate as a decimal.
    /// </summary>
    private struct structImportData
    {
        public string item_no;
        public string dpfm_type;
        public decimal item_rate;
    }

    #endregion 控件事件
}
