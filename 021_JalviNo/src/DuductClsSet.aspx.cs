/*
 * Lists deduction-class settings per branch in a paged grid, with a branch tree beside it, keyword
 * search, add/modify/copy dialogs, delete, print and column setup. The tree is built once on first
 * load, and every grid refresh goes through gvVipInfoList.DataTableBing. DataBindGridView reads
 * the selected tree node and the strQurey flag to choose the SelectAll filters. Dialogs are opened
 * by startup scripts built from the Url/CopyUrl templates plus size and feature strings. A
 * postback whose event argument is "Load" rebinds the grid after a child window changes data, and
 * printing and export hand data over through Session.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.WebControl;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.Common;
using EVMETOR.AjaxControls;
using Microsoft.Reporting.WebForms;

public partial class ProCode_Rtm_DuductClsSet : BasePage
{
    private EVMETOR.ISHOP4.BLL.BDBranchInfoBll _objBranchBll = new EVMETOR.ISHOP4.BLL.BDBranchInfoBll();
    private RMDuductClsBll _objDuductItemBll = new RMDuductClsBll();

    /// <summary>
    /// Kept in ViewState so the search mode survives paging postbacks: "1" means filter by the
    /// keyword box, and any other value means no keyword.
    /// </summary>
    private string strQurey
    {
        get { return ViewState["strQurey"] == null ? string.Empty : ViewState["strQurey"].ToString(); }
        set { ViewState["strQurey"] = value; }
    }
    private static int index = 0;

    public string MenuID
    {
        get
        {
            if (this.ViewState["MenuID"] == null)
                return "";
            return this.ViewState["MenuID"].ToString();
        }
    }


    /// <summary>
    /// Format slots are {0} menu id, {1} operation type, {2} extra query pairs each starting with
    /// '&amp;', and {3} grid row count. Math.random() runs in the browser, so each dialog URL
    /// differs. Example: menu M1, urlParm "&amp;branch_no=0001" and 5 rows give
    /// DuductClsInput.aspx?menuId=M1&amp;gvCount=5&amp;type=T&amp;branch_no=0001&amp;filter=
    /// followed by a random number.
    /// </summary>
    public string Url
    {
        get { return "'DuductClsInput.aspx?menuId={0}&gvCount={3}&type={1}{2}&filter='+Math.random()"; }
    }

    public string CopyUrl
    {
        get { return "'DuductClsCopy.aspx?menuId={0}&gvCount={3}&type={1}{2}&filter='+Math.random()"; }
    }
    //（弹框）打开窗口的参数
    public string UrlParam
    {
        get
        {
            //center：yes表示弹出窗口永远在最中间；scroll：yes表示弹出窗口可拖动；resizable:yes表示可调整大小
           return " 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; center=yes; scroll=no; resizable=no; status=no;title={0}'";
        }
    }

    //新增或修改时（弹框）打开的窗口大小 
    public string PageSize
    {
        get
        {
            // Centres the 580x250 dialog on screen: with an available height of 800, iTop =
            // (800-30-250)/2 = 260.
            return "var iWidth=580;var iHeight=250;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        }
    }

    //复制时（弹框）打开的窗口大小 
    public string PageSizeCopy
    {
        get
        {
            return "var iWidth=380;var iHeight=220;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        }
    }

    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        #region 设置查询提示语
        // The grey colour marks the hint text, and it is recomputed on every request because it
        // depends on whatever the box holds now.
        if (txtCardID.Text == "可输入编码、名称进行查询")
        {
            txtCardID.ForeColor = System.Drawing.Color.Silver;
        }
        else
        {
            txtCardID.ForeColor = System.Drawing.Color.Black;
        }
        #endregion

        if (!IsPostBack)
        {
            #region 初始化数据
            if (Request.QueryString["menuId"] != null)
                this.ViewState["MenuID"] = Request.QueryString["menuId"];


            // Pressing Enter in the keyword box clicks the query button and cancels the default
            // form submit.
            txtCardID.Attributes.Add("onkeydown", "if(event.keyCode==13) { document.all." + btnQuery.ClientID + ".click();return false; }");

            // The client-side ModifyCheck receives the hidden selected-row value and can cancel
            // delete or modify before any postback.
            btnDelete.Attributes.Add("onclick", "if(!ModifyCheck($('#" + hidCardID.ClientID + "').val())) return false;");
            btnModify.Attributes.Add("onclick", "if(!ModifyCheck($('#" + hidCardID.ClientID + "').val())) return false;");

            BindTree("所有机构");
            // This is a substring test, so a TradeType of "3" or "8" hides the copy button.
            if ("3/8".Contains(GVar.TradeType))
            {
                btnCopy.Visible = false;
            }
            gvVipInfoList.ResetEmptyData();
            #endregion
        }
        //主要用于子窗体修改索引后重新加载父窗口
        string tparam = Request.Params.Get(postEventArgumentID);
        if (tparam == "Load")
        {
            ExecFunc();
        }
        RegisterJs2("divHegith", "SetDivHegith(2, '', 'divQuery');SetDivTreeHeightIn5();", this.Page);

        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvVipInfoList', 'SheetDetailDiv')", this.Page);
    }

    private void ExecFunc()
    {
        gvVipInfoList.DataTableBing();
    }

    /// <summary>
    /// 树形编码单击
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void TVVip_Type_SelectedNodeChanged(object sender, EventArgs e)
    {
        // Clears the selected row and keyword mode, so the grid shows the whole chosen branch
        // starting from page 0.
        hidCardID.Text = "";
        strQurey = string.Empty;
        if (TVVipType.SelectedNode.ChildNodes != null)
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

    //加载树形机构信息
    private void BindTree(string ddlValue)
    {
        TVVipType.Nodes.Clear();

        // The root node has an empty value, which DataBindGridView treats as no branch filter.
        TreeNode tnParent = new TreeNode(ddlValue, "");
        tnParent.Expanded = true;
        TVVipType.Nodes.Add(tnParent);

        string loginBranchNo = GVar.LoginBranchNo;
        string tradeType = GVar.TradeType;
        // An area operator logged in at branch 0000 sees the branches of their area, queried with
        // trade type "99" instead of their own.
        if (loginBranchNo == "0000" && GVar.IsAreaOper)
        {
            //区域管理员
            loginBranchNo = GVar.CBranchAearNo;
            tradeType = "99";
        }

        DataTable dt = _objBranchBll.GetBranchDeductList(tradeType, loginBranchNo);

        TreeNode tnChild;
        foreach (DataRow row in dt.Rows)
        {
            tnChild = new TreeNode();
            tnChild.Text = row["branch_name"].ToString();
            // Values are trimmed because they are later passed to queries and dialog URLs as
            // branch numbers.
            tnChild.Value = row["branch_no"].ToString().Trim();
            tnChild.Expanded = false;
            tnParent.ChildNodes.Add(tnChild);

        }
    }
    /// <summary>
    /// 查询机构下面的管理类型类别
    /// </summary>
    protected void gvVipInfoList_Bind()
    {
        // Column layout and paging come from the menu's saved settings. The query result is copied
        // into Session "ItemClsSet" for export, so the stored table matches the current query and
        // page.
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvVipInfoList);
        PagingBase page = ColumnsSetting.GetPagingModel(gvVipInfoList);
        page = DataBindGridView(page);
        ColumnsSetting.SetPagingModel(page, gvVipInfoList);
        DataTable dt = page.ResultDt.Copy();
        //保存导出表，用于导出数据
        Session["ItemClsSet"] = null;
        Session["ItemClsSet"] = dt;
    }

    public PagingBase DataBindGridView(PagingBase pageModel)
    {
        string branch_no = "";

        // With no node selected, or the root selected, branch_no stays empty, and every branch
        // allowed for the login branch and trade type is queried.
        if (TVVipType.SelectedNode != null)
        {
            branch_no = TVVipType.SelectedNode.Value.Trim();
        }

        if (strQurey == "1")
        {
            // The hint text is stripped, so an untouched box searches with an empty keyword.
            string p_query = txtCardID.Text.Trim().Replace("可输入编码、名称进行查询", "");
            _objDuductItemBll.SelectAll(pageModel, p_query,
                branch_no, GVar.TradeType, GVar.LoginBranchNo);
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

    /// <summary>
    /// 新增行
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        // Pre-fills the new-record dialog with the selected tree branch; with nothing selected
        // both values stay empty and the dialog's pickers stay blank.
        string branchNo = "";
        string branchName = "";
        if (TVVipType.SelectedNode != null)
        {
            branchNo = TVVipType.SelectedNode.Value.Trim();
            branchName = TVVipType.SelectedNode.Text.Trim();
        }
        string urlParm = string.Format("&card_id={0}&branch_no={1}&branch_name={2}", "", branchNo, branchName);
        // MenuID is URL-encoded and then escaped for a JavaScript string, because it is placed
        // inside the quoted URL template.
        string url = string.Format(Url, HttpUtility.JavaScriptStringEncode(Server.UrlEncode(MenuID)), Convert.ToInt16(SheetState.New), urlParm, gvVipInfoList.RowCount);//menuId={0}&gvCount={3}&type={1}
        string str = string.Format(UrlParam, "新增");
        string page_Size = PageSize;
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW",
            string.Format("<script>{0}window.showModalDialog({1}, window, {2});</script>", page_Size, url, str), false);
    }

    /// <summary>
    /// 数据刷新
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnRefresh_Click(object sender, EventArgs e)
    {
        gvVipInfoList.DataTableBing();
    }

    /// <summary>
    /// 修改行
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnModify_Click(object sender, EventArgs e)
    {
        // Passes the raw hidden selected-row text as branch_no.
        string urlParm = string.Format("&branch_no={0}", hidCardID.Text.Trim());
        string url = string.Format(Url, HttpUtility.JavaScriptStringEncode(Server.UrlEncode(MenuID)), Convert.ToInt16(SheetState.Modify), urlParm, gvVipInfoList.RowCount);
        string str = string.Format(UrlParam, "修改");
        string page_Size = PageSize;
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW",
            string.Format("<script>{0}window.showModalDialog({1}, window, {2});</script>", page_Size, url, str), false);

    }

    /// <summary>
    /// 复制行
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnCopy_Click(object sender, EventArgs e)
    {
        //判断是否选中机构
        string branchNo = "";

        // Copy needs a branch, so without a selected node it alerts and stops.
        if (TVVipType.SelectedNode != null)
        {
            branchNo = TVVipType.SelectedNode.Value.Trim();
        }
        else
        {
            Alert("请在左边选择要复制的分店！", this.Page);
            return;
        }

        string urlParm = string.Format("&branch_no={0}", branchNo);
        string url = string.Format(CopyUrl, HttpUtility.JavaScriptStringEncode(Server.UrlEncode(MenuID)), Convert.ToInt16(SheetState.Modify), urlParm, gvVipInfoList.RowCount);
        string str = string.Format(UrlParam, "复制");
        // Copy uses the smaller 380x220 dialog.
        string page_Size = PageSizeCopy;
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW",
            string.Format("<script>{0}window.showModalDialog({1}, window, {2});</script>", page_Size, url, str), false);
    }

    /// <summary>
    /// 删除行
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        string info = hidCardID.Text.Trim();
        // The hidden value is expected to hold at least three '&'-separated parts, with the branch
        // number first and "item_clsno=..." third. For example, "0001&x&item_clsno=05" gives
        // branch 0001 and class 05.
        string[] strArray = info.Split('&');

        string branch_no = strArray[0];
        string item_clsno = strArray[2].Replace("item_clsno=", "");


        if (!string.IsNullOrEmpty(branch_no) && !string.IsNullOrEmpty(item_clsno)) 
        {
            // Permission is checked against the login branch, trade type, area flag and operator
            // before DelSet runs.
            if (!_objBranchBll.Exists(branch_no, GVar.LoginBranchNo, GVar.TradeType, GVar.IsAreaOper, GVar.OperId))
            {
                Alert("机构不存在或无权限！", Page);
                return;
            }
            int cnt = _objDuductItemBll.DelSet(branch_no, item_clsno);
            if (cnt > 0)
            {
                hidCardID.Text = "";
                // After a delete the selection is cleared and the grid returns to page 0, since
                // the current page may no longer exist.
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
    /// gridview行绑定
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvVipInfoList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Links are set up only when the grid has a branch_no column. The branch_no and
            // item_clsno cells must hold a HyperLink as their first control, while branch_name and
            // item_clsname are read as plain cell text.
            int i = gvVipInfoList.GetColIndex("branch_no");
            if (i >= 0)
            {
                int j = gvVipInfoList.GetColIndex("item_clsno");

                string branchNo = ((HyperLink)e.Row.Cells[i].Controls[0]).Text.Trim();

                int branchNamei = gvVipInfoList.GetColIndex("branch_name");
                string branchName = e.Row.Cells[branchNamei].Text.Trim();


                string itemClsNo = ((HyperLink)e.Row.Cells[j].Controls[0]).Text.Trim();
                int itemClsNamei = gvVipInfoList.GetColIndex("item_clsname");
                string itemClsName = e.Row.Cells[itemClsNamei].Text.Trim();

                // Both links open the modify dialog for this row's branch and class, and the input
                // page fills its pickers from these four values and loads the stored setting.
                string urlParm = string.Format("&branch_no={0}&branch_name={1}&item_clsno={2}&item_clsname={3}",
                    branchNo, branchName, itemClsNo, itemClsName);

                string url = string.Format(Url, MenuID, Convert.ToInt16(SheetState.Modify), urlParm, gvVipInfoList.RowCount);
                string str = string.Format(UrlParam, "修改");
                string page_Size = PageSize;
                string script = string.Format("{0}window.showModalDialog({1}, window, {2});", page_Size, url, str);

                ((HyperLink)e.Row.Cells[i].Controls[0]).NavigateUrl = "javascript:" + script;
                ((HyperLink)e.Row.Cells[i].Controls[0]).Style.Add("TEXT-DECORATION", "underline");
                ((HyperLink)e.Row.Cells[i].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';");
                ((HyperLink)e.Row.Cells[i].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");

            // The same URL and script as above, built again for the item-class link.
            urlParm = string.Format("&branch_no={0}&branch_name={1}&item_clsno={2}&item_clsname={3}",
                    branchNo, branchName, itemClsNo, itemClsName);

            url = string.Format(Url, MenuID, Convert.ToInt16(SheetState.Modify), urlParm, gvVipInfoList.RowCount);
            str = string.Format(UrlParam, "修改");
            page_Size = PageSize;
            script = string.Format("{0}window.showModalDialog({1}, window, {2});", page_Size, url, str);


            ((HyperLink)e.Row.Cells[j].Controls[0]).NavigateUrl = "javascript:" + script;
            ((HyperLink)e.Row.Cells[j].Controls[0]).Style.Add("TEXT-DECORATION", "underline");
            ((HyperLink)e.Row.Cells[j].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';");
            ((HyperLink)e.Row.Cells[j].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");

            }
        }
    }

    /// <summary>
    /// 打印
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        // An empty grid stops here before any report work is done.
        if (gvVipInfoList.RowCount == 0)
        {
            Alert("当前列表无数据，不能打印！", this.Page);
            return;
        }

        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            // When IsDemo or IsNoneDog is set, printing is allowed only if system value
            // print_demo_use is "1".
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {
                //演示版和无锁状态下不能打印
                ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }

        CommReport commReport = new CommReport();

        string menuId = MenuID;
        string ReportName = "BasicCode";

        ReportParameter rptParm1 = new ReportParameter("inoper_id", GVar.OperName);
        ReportParameter rptParm2 = new ReportParameter("print_title", CommonBLL.GetMenuName(menuId).Trim());
        ReportParameter rptParm3 = new ReportParameter("searchTime", "");

        ReportParameter[] rptParamArray = new ReportParameter[] { rptParm1, rptParm2, rptParm3 };

        // GeAllData asks the same DataBindGridView query for every row instead of one page, so the
        // print follows the current filters.
        PagingBase pageModel = new PagingBase();
        pageModel.GeAllData = true;
        commReport.menuId = menuId;
        commReport.listDf = this.gvVipInfoList.Columns;
        commReport.rptParam = rptParamArray;
        commReport.dtdata = DataBindGridView(pageModel).ResultDt;

        // The report page reads the data, columns and parameters back from Session "pintQryData".
        Session["pintQryData"] = commReport;

        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", "<script>var win=window.open('../../RdlcDoc/ReportShow.aspx?ReportName=" + ReportName + "&menuId=" + HttpUtility.JavaScriptStringEncode(Server.UrlEncode(menuId)) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');  </script>", false);

    }

    /// <summary>
    /// 单据查询
    /// </summary>
    /// <param name="e"></param>
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        // Any text other than this hint switches to keyword mode, while the hint itself is cleared
        // and mode "0" lists without a keyword.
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

    protected void btnSet_Click(object sender, EventArgs e)
    {
        string menuId = Request.QueryString["menuId"].ToString();
        int bizType = 1;
        // Hands btnRefresh's client id to the settings window along with the menu id, business
        // type 1 and operator.
        OpenColumnsSettingWindow(menuId, bizType, GVar.OperId, gvVipInfoList, this.Page, btnRefresh.ClientID, null);
    }
   
}
