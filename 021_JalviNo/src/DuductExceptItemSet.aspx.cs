/*
 * Maintains per-branch exception settings for deductions on items: a branch tree picks the scope,
 * a paged grid lists the settings, and buttons open modal dialogs to add, edit or copy them,
 * delete a row, print the list or import rows from a file. The branch value chosen in the tree
 * (TVVipType) feeds every query, dialog URL and import. Session state hands data to other pages:
 * "ItemSet" holds the last bound page and "pintQryData" holds the report request. The ViewState
 * key strQurey switches the grid between keyword search and branch browsing across postbacks. The
 * dialog URLs are built from format strings that become JavaScript expressions, not plain URLs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using Microsoft.Reporting.WebForms;
using System.Text;
using System.Configuration;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using SheetState = EVMETOR.Common.SheetState;

public partial class ProCode_Rtm_DuductExceptItemSet : BasePage
{
    /// <summary>
    /// Business-layer helpers created for every page instance; only the branch and deduction-item
    /// ones are used in the code below.
    /// </summary>
    private BDBranchInfoBll _objBranchBll = new BDBranchInfoBll();
    private RMDuductItemBll _objDuductItemBll = new RMDuductItemBll();
    private RMVipTypeBll _objVipTypeBll = new RMVipTypeBll();
    private RMVipInfoBll _objVipInfoBll = new RMVipInfoBll();
    private BDBaseCodeBll _objBasecode = new BDBaseCodeBll();
    public string MenuID
    {
        get
        {
            // ViewState keeps the menu id from the first GET, so postbacks still have it after the
            // query string is gone; without it the property returns an empty string.
            if (ViewState["MenuID"] == null)
            {
                return "";
            }
            else
            {
                return ViewState["MenuID"].ToString();
            }
        }
    }
    public string Url
    {
        get
        {
            // Format slots: {0} menu id, {1} sheet state as a number, {2} extra query pairs, {3}
            // grid row count. For menu M1, state 1, extra "&branch_no=01" and 5 rows the result is
            // 'DuductExceptItemInput.aspx?menuId=M1&gvCount=5&type=1&branch_no=01&filter='+Math.random(),
            // a JavaScript string expression whose random suffix makes each URL different.
            return
                "'DuductExceptItemInput.aspx?menuId={0}&gvCount={3}&type={1}{2}&filter='+Math.random()";
        }
    }
    public string CopyUrl
    {
        get
        {
            // Same slots as Url, but opens the copy dialog.
            return
                "'DuductExceptItemCopy.aspx?menuId={0}&gvCount={3}&type={1}{2}&filter='+Math.random()";
        }
    }

    public string UrlParam
    {
        get
        {
            // The options refer to the JavaScript variables iWidth and iHeight, so the PageSize or
            // PageSizeCopy script must run first in the same script block; {0} becomes the dialog
            // title.
            return
                " 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; center=yes; scroll=no; resizable=no; status=no;title={0}'";
        }
    }

    public string PageSize
    {
        get
        {
            // Declares the dialog size and the centred position for the add and edit dialogs;
            // UrlParam reads iWidth and iHeight from here.
            return "var iWidth=580;var iHeight=250;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        }
    }
    public string PageSizeCopy
    {
        get
        {
            // Smaller dialog size for the copy dialog.
            return "var iWidth=380;var iHeight=220;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, so the search box turns grey while it still shows the placeholder
        // prompt and black once the user types.
        if (txtCardID.Text == "可输入编码、名称进行查询")
        {
            txtCardID.ForeColor= System.Drawing.Color.Silver;
        }
        else
        {
            txtCardID.ForeColor = System.Drawing.Color.Black;
        }

        if (!Page.IsPostBack)
        {
            if (Request.QueryString["menuId"] != null)
            {
                ViewState["MenuID"] = Request.QueryString["menuId"];
            }

            // Enter in the search box clicks the query button in the browser and cancels the
            // default submit.
            txtCardID.Attributes.Add("onkeydown", "if(event.keyCode==13) { document.all." + btnQuery.ClientID + ".click();return false; }");
                // Client-side ModifyCheck gets the selected row key from hidCardID; if it returns
                // false, the postback is stopped.
                btnDelete.Attributes.Add("onclick", "if(!ModifyCheck($('#" + hidCardID.ClientID + "').val())) return false;");
                btnModify.Attributes.Add("onclick", "if(!ModifyCheck($('#" + hidCardID.ClientID + "').val())) return false;");

            BindTree("所有机构");
            // This is a substring test, so trade types "3" and "8" hide the copy button.
            if ("3/8".Contains(GVar.TradeType))//总公司与配送中心不能复制合单据
            {
                this.btnCopy.Visible = false;
            }
            this.gvVipInfoList.ResetEmptyData();
        }
        // A postback whose event argument is "Load" rebinds the grid, so client script can ask for
        // a refresh.
        string postEventArgument1 = base.Request.Params.Get(postEventArgumentID);
        if (postEventArgument1 == "Load")
        {
            this.ExecFunc();
        }

        // The layout scripts are registered on every request, because partial updates also need
        // the div heights and the fixed grid header set again.
        RegisterJs2("divHegith", "SetDivHegith(2, '', 'divQuery');SetDivTreeHeightIn5();", Page);
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvVipInfoList', 'SheetDetailDiv')", Page);
    }

    private void ExecFunc()
    {
        this.gvVipInfoList.DataTableBing();
    }
    /// <summary>
    /// Clears the row key and search mode so the grid shows the selected branch again rather than
    /// the last keyword search. The branch is copied to hidBranchNo, the grid goes back to page one
    /// and is rebound.
    /// </summary>
    protected void TVVip_Type_SelectedNodeChanged(object sender, EventArgs e)
    {
        hidCardID.Text = "";
        strQurey = string.Empty;
        if (this.TVVipType.SelectedNode.ChildNodes != null)
        {
            this.hidBranchNo.Text = this.TVVipType.SelectedNode.Value;
        }
        else
        {
            if (this.TVVipType.SelectedNode.Parent != null)
            {
                this.hidBranchNo.Text = this.TVVipType.SelectedNode.Parent.Value;
            }
        }
        this.gvVipInfoList.CurrentPageIndex = 0;//表示重置了查询条件
        this.gvVipInfoList.DataTableBing();

    }

    /// <summary>
    /// Rebuilds the tree as one root node, whose value is empty and means all branches, with one
    /// collapsed child for each row GetBranchDeductList returns. The ddlValue argument is only used
    /// as the root caption.
    /// </summary>
    private void BindTree(string ddlValue)
    {
        this.TVVipType.Nodes.Clear();
        TreeNode root = new TreeNode(ddlValue, "");
        root.Expanded = true;
        this.TVVipType.Nodes.Add(root);
        string iBranchno = GVar.LoginBranchNo;

        string tradeType = GVar.TradeType;
        // When the login branch is "0000" and the operator is an area operator, the area branch
        // number and trade type "99" are used to pick the branches listed.
        if (iBranchno == "0000" && GVar.IsAreaOper)
        {
            iBranchno = GVar.CBranchAearNo;
            tradeType = "99";
        }
        DataTable iDtTemp = this._objBranchBll.GetBranchDeductList(tradeType, iBranchno);

        foreach (DataRow aRow in iDtTemp.Rows)
        {
            TreeNode child = new TreeNode();
            child.Text = aRow["branch_name"].ToString();
            child.Value = aRow["branch_no"].ToString().Trim();
            child.Expanded = false;
            root.ChildNodes.Add(child);
        }
    }



    /// <summary>
    /// 查询表格数据加载
    /// </summary>
    protected void gvVipInfoList_Bind()
    {
        // Loads the operator's column settings for this menu and grid type 1 first, because the
        // paging model is taken from the configured grid.
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, this.gvVipInfoList);
        PagingBase pagingModel = ColumnsSetting.GetPagingModel(this.gvVipInfoList);
        pagingModel = this.DataBindGridView(pagingModel);
        ColumnsSetting.SetPagingModel(pagingModel, this.gvVipInfoList);

        // A copy of the bound page goes into Session["ItemSet"] so that other pages can read the
        // rows without rebinding.
        DataTable iGroup = pagingModel.ResultDt.Copy();
        Session["ItemSet"] = null;
        Session["ItemSet"] = iGroup;
    }

    /// <summary>
    /// Picks the filter and has SelectExceptAll fill the given paging model; callers then read
    /// ResultDt from that same object.
    /// </summary>
    public PagingBase DataBindGridView(PagingBase pageModel)
    {
        string TVBranchNo = "";
        if (TVVipType.SelectedNode != null)
        {
            TVBranchNo = TVVipType.SelectedNode.Value.Trim();
        }
        // In keyword mode ("1") the box text is searched, with the placeholder removed so an
        // untouched box searches for an empty keyword, inside the selected branch. In every other
        // mode the keyword is empty and only the branch filters, where an empty branch means the
        // root node or no selection.
        if (strQurey == "1")
        {
            string ItemNoOrname = this.txtCardID.Text.Trim().Replace("可输入编码、名称进行查询", "");
            this._objDuductItemBll.SelectExceptAll(pageModel, ItemNoOrname, TVBranchNo, GVar.TradeType, GVar.LoginBranchNo);
        }
        else
        {
            if (TVBranchNo == "")
            {
                this._objDuductItemBll.SelectExceptAll(pageModel, "", "", GVar.TradeType, GVar.LoginBranchNo);
            }
            else
            {
                this._objDuductItemBll.SelectExceptAll(pageModel, "", TVBranchNo, GVar.TradeType, GVar.LoginBranchNo);
            }
        }
        return pageModel;
    }

    /// <summary>
    /// Opens the add dialog, passing the selected branch number and name, or empty values if no
    /// node is selected; card_id is always empty here.
    /// </summary>
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        string iBranchNo = "";
        string iBranchName = "";
        if (TVVipType.SelectedNode != null)
        {
            iBranchNo = TVVipType.SelectedNode.Value.Trim();
            iBranchName = TVVipType.SelectedNode.Text.Trim();
        }

        string ss = string.Format("&card_id={0}&branch_no={1}&branch_name={2}", "", iBranchNo,iBranchName);
        string iLogStr =
            string.Format(Url, MenuID, (Int16)SheetState.Add, ss, gvVipInfoList.RowCount);
        string iLogStr2 = string.Format(UrlParam, "新增");
        string iLogStr3 = PageSize;
        // The script key "SHOW" is shared by the add, edit and copy handlers, so a postback
        // registers only one dialog.
        ScriptManager.RegisterStartupScript(Page, GetType(), "SHOW",
            string.Format(
                "<script>{0}window.showModalDialog({1}, window, {2});</script>",
                iLogStr3, iLogStr, iLogStr2), false);
    }

    protected void btnRefresh_Click(object sender, EventArgs e)
    {
        gvVipInfoList.DataTableBing();
    }

    /// <summary>
    /// hidCardID holds the row key the client stored when a row was selected; the whole key goes in
    /// as branch_no.
    /// </summary>
    protected void btnModify_Click(object sender, EventArgs e)
    {
        string Url3 = string.Format("&branch_no={0}", hidCardID.Text.Trim());
        string iLogStr =
            string.Format(Url, MenuID, (Int16)SheetState.Edit, Url3, gvVipInfoList.RowCount);
        string iLogStr2 = string.Format(UrlParam, "修改");
        string iLogStr3 = PageSize;
        ScriptManager.RegisterStartupScript(Page, GetType(), "SHOW",
            string.Format(
                "<script>{0}window.showModalDialog({1}, window, {2});</script>",
                iLogStr3, iLogStr, iLogStr2), false);
    }

    /// <summary>
    /// Copying needs a tree node to be selected, because the branch sent to the copy dialog is the
    /// source.
    /// </summary>
    protected void btnCopy_Click(object sender, EventArgs e)
    {
        string iBranchNo = "";
        if (TVVipType.SelectedNode != null)
        {
            iBranchNo = TVVipType.SelectedNode.Value.Trim();
        }
        else
        {
            BasePage.Alert("请在左边选择要复制的分店！",this.Page);
            return;
        }

        

        string Url3 = string.Format("&branch_no={0}", iBranchNo);
        string iLogStr =
            string.Format(CopyUrl, MenuID, (Int16)SheetState.Edit, Url3, gvVipInfoList.RowCount);
        string iLogStr2 = string.Format(UrlParam, "复制");
        string iLogStr3 = PageSizeCopy;
        ScriptManager.RegisterStartupScript(Page, GetType(), "SHOW",
            string.Format(
                "<script>{0}window.showModalDialog({1}, window, {2});</script>",
                iLogStr3, iLogStr, iLogStr2), false);
    }

    /// <summary>
    /// The row key is split on '&amp;' and needs at least three parts. For
    /// "A&amp;B&amp;item_no=123", orgn_no is "A" and item_no is "123".
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        string itembarno = this.hidCardID.Text.Trim();
        string[] itemCodeArray = itembarno.Split('&');
        string orgn_no = itemCodeArray[0];
        string item_no = itemCodeArray[2].Replace("item_no=", "");
        
        if (!string.IsNullOrEmpty(orgn_no) && !string.IsNullOrEmpty(item_no))
        {
            // On success the key is cleared and the grid goes back to page one, because the
            // deleted row may have been the last one on the current page.
            int count = _objDuductItemBll.DelExceptSet(orgn_no,  item_no);
            if (count > 0)
            {
                hidCardID.Text = "";
                this.gvVipInfoList.CurrentPageIndex = 0;
                this.gvVipInfoList.DataTableBing();
                BasePage.Alert("删除成功!", this.Page);
                return;
            }
            BasePage.Alert("删除失败!", this.Page);
        }
    }


    /// <summary>
    /// Turns the branch_no and item_no cells of each data row into links that open the edit dialog
    /// for that row. It expects the first control of each of those cells to be a HyperLink, and it
    /// does nothing if the grid has no branch_no column.
    /// </summary>
    protected void gvVipInfoList_RowDataBound(object sender, GridViewRowEventArgs e)
    {

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            int hyID_orgn_no = gvVipInfoList.GetColIndex("branch_no");
            if (hyID_orgn_no >= 0)
            {
                int hyID_item_no = gvVipInfoList.GetColIndex("item_no");
                string hyID = ((HyperLink)e.Row.Cells[hyID_orgn_no].Controls[0]).Text.Trim();
                int wh_val = gvVipInfoList.GetColIndex("branch_name");
                string wh_name = e.Row.Cells[wh_val].Text.Trim();
                string hyID2 = ((HyperLink)e.Row.Cells[hyID_item_no].Controls[0]).Text.Trim();
                int hy_val = gvVipInfoList.GetColIndex("item_name");
                string hy_name = e.Row.Cells[hy_val].Text.Trim();

                // The branch and item numbers and names of the row go into the dialog URL so the
                // edit form opens filled in.
                string Url3 = string.Format("&branch_no={0}&branch_name={1}&item_no={2}&item_name={3}", hyID, wh_name,hyID2, hy_name);
                string iLogStr =
                        string.Format(Url, MenuID, (Int16)SheetState.Edit, Url3, gvVipInfoList.RowCount);
                string iLogStr2 = string.Format(UrlParam, "修改");
                string iLogStr3 = PageSize;
                string iLogStr4 = string.Format("{0}window.showModalDialog({1}, window, {2});", iLogStr3, iLogStr, iLogStr2);

                ((HyperLink)e.Row.Cells[hyID_orgn_no].Controls[0]).NavigateUrl = "javascript:" + iLogStr4;
                ((HyperLink)e.Row.Cells[hyID_orgn_no].Controls[0]).Style.Add("TEXT-DECORATION", "underline");
                ((HyperLink)e.Row.Cells[hyID_orgn_no].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';");
                ((HyperLink)e.Row.Cells[hyID_orgn_no].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");

                // The item link gets the same URL as the branch link, so either column opens the
                // same edit dialog.
                Url3 = string.Format("&branch_no={0}&branch_name={1}&item_no={2}&item_name={3}", hyID, wh_name, hyID2, hy_name);
                iLogStr =
                        string.Format(Url, MenuID, (Int16)SheetState.Edit, Url3, gvVipInfoList.RowCount);
                iLogStr2 = string.Format(UrlParam, "修改");
                iLogStr3 = PageSize;
                iLogStr4 = string.Format("{0}window.showModalDialog({1}, window, {2});", iLogStr3, iLogStr, iLogStr2);

                ((HyperLink)e.Row.Cells[hyID_item_no].Controls[0]).NavigateUrl = "javascript:" + iLogStr4;
                ((HyperLink)e.Row.Cells[hyID_item_no].Controls[0]).Style.Add("TEXT-DECORATION", "underline");
                ((HyperLink)e.Row.Cells[hyID_item_no].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';");
                ((HyperLink)e.Row.Cells[hyID_item_no].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");

            }
        }
    }

    protected void btnPrint_Click(object sender, EventArgs e)
    {
        // Printing an empty list is refused before any report is built.
        if (this.gvVipInfoList.RowCount == 0)
        {
            BasePage.Alert("当前列表无数据，不能打印！", this.Page);
            return;
        }
        //演示版不打印
        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            // In demo mode or when IsNoneDog is set, printing goes ahead only if the system value
            // print_demo_use is "1".
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }


        CommReport cr = new CommReport();
        string iMenuID = MenuID;
        string reportname = "BasicCode";
        ReportParameter p1 = new ReportParameter("inoper_id", GVar.OperName);
        ReportParameter p2 = new ReportParameter("print_title", CommonBLL.GetMenuName(iMenuID).Trim());
        ReportParameter p3 = new ReportParameter("searchTime", "");
        ReportParameter[] rptParam = new ReportParameter[] { p1, p2, p3 };


        // GeAllData is set on a new paging model so the report is filled with the whole filtered
        // result, not only the page on screen.
        PagingBase pbmodel = new PagingBase();
        pbmodel.GeAllData = true;
        cr.menuId = iMenuID;
        cr.listDf = this.gvVipInfoList.Columns;
        cr.rptParam = rptParam;
        cr.dtdata = DataBindGridView(pbmodel).ResultDt;

        // The report request goes through the session to ReportShow.aspx, which opens in a new
        // window resized to the full screen. The menu id is URL-encoded and then escaped for the
        // JavaScript string literal.
        Session["pintQryData"] = cr;
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", "<script>var win=window.open('../../RdlcDoc/ReportShow.aspx?ReportName=" + reportname + "&menuId=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(iMenuID)) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');  </script>", false);
    }

    /// <summary>
    /// Search mode kept in ViewState so it lasts across postbacks: "1" is keyword search and
    /// anything else is branch browsing; it is empty when unset.
    /// </summary>
    private string strQurey
    {
        get { return ViewState["strQurey"] as string ?? string.Empty; }
        set { ViewState["strQurey"] = value; }
    }
    private int index = 0;

    /// <summary>
    /// 模糊查询操作
    /// </summary>
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        // Any text other than this prompt switches to keyword search. If the box still holds the
        // prompt, it is cleared and the grid goes back to browsing.
        if (this.txtCardID.Text != "关键字可输入会员ID、会员卡号、姓名、身份证号、联系电话、发卡门店进行查询")
        {
            strQurey = "1";
        }
        else
        {
            strQurey = "0";
            this.txtCardID.Text = "";
        }
        this.gvVipInfoList.CurrentPageIndex = 0;//表示重置了查询条件
        gvVipInfoList.DataTableBing();

        txtCardID.Focus();
    }

    protected void btnSet_Click(object sender, EventArgs e)
    {
        // Opens the column settings for this menu; after saving, the settings window clicks
        // btnRefresh so the grid rebinds with the new columns.
        string mm_menu_id = Request.QueryString["menuId"].ToString();
        int GridViewType = 1;
        BasePage.OpenColumnsSettingWindow(mm_menu_id,
            GridViewType, GVar.OperId, gvVipInfoList, this.Page, this.btnRefresh.ClientID, null);
    }

    /// <summary>
    /// 下一页按钮
    /// </summary>
    protected void hidbtnNext_Click(object sender, EventArgs e)
    {
        // Only the lower bound is checked here; the index is stored in the per-request field index
        // before being applied.
        int nextIndex = this.gvVipInfoList.CurrentPageIndex + 1;
        index = nextIndex;
        if (index < 0)
        {
            index = 0;
        }
        this.gvVipInfoList.CurrentPageIndex = index;
        gvVipInfoList.DataTableBing();
    }

    /// <summary>
    /// 上一页按钮
    /// </summary>
    protected void hidbtnOn_Click(object sender, EventArgs e)
    {
        // Going back from page zero gives -1, which is clamped to 0.
        int prevIndex = this.gvVipInfoList.CurrentPageIndex - 1;
        index = prevIndex;
        if (index < 0)
        {
            index = 0;
        }
        this.gvVipInfoList.CurrentPageIndex = index;
        gvVipInfoList.DataTableBing();
    }

    /// <summary>
    /// 导入数据
    /// </summary>
    private struct structImportData
    {
        /// <summary>
        /// One imported row: the item number, dpfm_type "0" when the second column is the by-ratio
        /// label and "1" for any other text, and the rate or amount parsed with TryDec.
        /// </summary>
        public string item_no;
        public string dpfm_type;
        public decimal item_rate;
    }
    /// <summary>
    /// The import needs a tree node with a non-empty value, so the root node (all branches) is
    /// rejected, and it needs a file name in hideFileName.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        string iBranchNo = "";
        string iBranchName = "";
        if (TVVipType.SelectedNode != null)
        {
            iBranchNo = TVVipType.SelectedNode.Value.Trim();
            iBranchName = TVVipType.SelectedNode.Text.Trim();
        }
        else
        {
            BasePage.Alert("请先选择机构，然后再导入!", this.Page);
            return;
        }
        if (string.IsNullOrEmpty(iBranchNo))
        {
            BasePage.Alert("请先选择机构，然后再导入!", this.Page);
            return;
        }

        String filestr = this.hideFileName.Value.Trim();
        if (string.IsNullOrEmpty(filestr))
        {
            BasePage.Alert("请先选择要导入的文件，然后再导入!", this.Page);
            return;
        }

            UploadAndImportFile(filestr, "fileUploadItemNo");
        
    }

    /// <summary>
    /// 上传并导入文件
    /// </summary>
    /// <param name="fileName"></param>
    private void UploadAndImportFile(string fileName, string strUploadType)
    {
        try
        {
            string strPath = string.Empty;
            try
            {
                // The upload folder is taken from the third ';'-separated part of the
                // ChartImageHandler app setting, with its first four characters dropped, and
                // mapped to a server path. A missing key or a shorter value ends up in the catch
                // and stops the import.
                strPath = Server.MapPath(ConfigurationManager.AppSettings["ChartImageHandler"].Split(';')[2].Substring(4));
            }
            catch
            {
                BasePage.Alert("Web.config配置文件中上传路径ChartImageHandler未配置正确!", this.Page);
                return;
            }

            if (!Directory.Exists(strPath))
            {
                Directory.CreateDirectory(strPath);
            }
            string name = Path.GetFileNameWithoutExtension(fileName);
            string ext = Path.GetExtension(fileName);
            // A 14-digit timestamp goes between the name and the extension. Because hh is a
            // 12-hour clock, a file from the morning and one from the afternoon can get the same
            // name; that is why an existing file is deleted first.
            string lastFile = string.Format("{0}{1}{2}", name, DateTime.Now.ToString("yyyyMMddhhmmss"), ext);
            string filePath = Path.Combine(strPath, lastFile);
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }

            //限制导入文件格式
            if (!ext.ToUpper().Equals(".XLS") && !ext.ToUpper().Equals(".XLSX") && !ext.ToUpper().Equals(".TXT"))
            {
                BasePage.Alert("导入的格式不正确，只能导入xls、xlsx或txt文件", this.Page);
                return;
            }

            // Only the fileUploadItemNo upload type saves the posted file; the file is then read
            // back from disk.
            if (strUploadType.Equals("fileUploadItemNo"))
            {
                fileUploadItemNo.PostedFile.SaveAs(filePath);//保存用户选择的绝对路径文件
            }

            List<structImportData> arrList = new List<structImportData>(); //不定长数组相当于list<t>
            if (ext.ToUpper().Equals(".TXT"))
            {
                // Text files are read as GB2312, tab-separated. Lines that do not have exactly
                // three fields are skipped without a message.
                using (StreamReader srd = new StreamReader(filePath, Encoding.GetEncoding("GB2312")))
                {
                    string aRow = srd.ReadLine();
                    while (aRow != null)
                    {
                        string[] ceils = aRow.Split('\t');
                        if (ceils != null && ceils.Length == 3)
                        {
                            structImportData a = new structImportData();
                            a.item_no = ceils[0];
                            a.dpfm_type = ceils[1] == "按比率" ? "0" : "1";
                            a.item_rate = ceils[2].TryDec();

                            arrList.Add(a);
                        }
                        aRow = srd.ReadLine();
                    }


                }
            }
            else if (ext.ToUpper().Equals(".XLS")) //2003版本excel文件格式
            {
                var table = new DataTable();
                using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    // Only the first sheet is read, starting at its first physical row, so a
                    // header row is not skipped here; it is dropped later if its item number fails
                    // the checks. Empty rows come back as null and are skipped, and missing cells
                    // convert to an empty string.
                    var book = new HSSFWorkbook(stream);
                    var sheet = book.GetSheetAt(0);
                    for (var i = sheet.FirstRowNum; i <= sheet.LastRowNum; i++)
                    {
                        var row = sheet.GetRow(i);
                        if (row == null)
                        {
                            continue;
                        }
                        structImportData a = new structImportData();
                        a.item_no = Convert.ToString(row.GetCell(0));
                        a.dpfm_type = Convert.ToString(row.GetCell(1)) == "按比率" ? "0" : "1";
                        a.item_rate = Convert.ToString(row.GetCell(2)).TryDec();
                        

                        arrList.Add(a);
                    }
                }
            }
            else if (ext.ToUpper().Equals(".XLSX"))  //2007版本excel文件格式
            {
                var table = new DataTable();
                using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    // Same reading as for .xls, using the XSSF workbook for the newer format.
                    var book = new XSSFWorkbook(stream);
                    var sheet = book.GetSheetAt(0);

                    for (var i = sheet.FirstRowNum; i <= sheet.LastRowNum; i++)
                    {
                        var row = sheet.GetRow(i);
                        if (row == null)
                        {
                            continue;
                        }
                        structImportData a = new structImportData();
                        a.item_no = Convert.ToString(row.GetCell(0));
                        a.dpfm_type = Convert.ToString(row.GetCell(1)) == "按比率" ? "0" : "1";
                        a.item_rate = Convert.ToString(row.GetCell(2)).TryDec();
                        
                        arrList.Add(a);
                    }
                }
            }

            BDItemInfoBll _item = new BDItemInfoBll();
            BDBranchInfoBll _branch = new BDBranchInfoBll();
            string branch_no = this.TVVipType.SelectedNode.Value.Trim();
            List<t_bd_deduct_item_set> iList = new List<t_bd_deduct_item_set>();
            foreach (structImportData str in arrList)
            {
                t_bd_deduct_item_set obj = new t_bd_deduct_item_set();
                obj.branch_no = branch_no;
                obj.item_no = str.item_no;
                obj.dpfm_type = str.dpfm_type;
                obj.item_rate = str.item_rate;
                obj.memo="外部文件导入";
                // A row is kept only if its branch and item numbers are not empty, the branch
                // exists within the login's branch scope and the item exists; all other rows are
                // dropped without a message.
                if (!string.IsNullOrEmpty(obj.branch_no) && !string.IsNullOrEmpty(obj.item_no)  &&
                    _branch.Exists(obj.branch_no, GVar.LoginBranchNo, GVar.TradeType, GVar.IsAreaOper, GVar.OperId)
                    && _item.Exists(obj.item_no))
                {
                    //实收价计算的，超过实收价则跳过
                    if (obj.dpfm_type == "1")
                    {
                        // For type "1" the value is an amount, and it is rejected if it is above
                        // the item's sale price at that branch. With a sale price of 10, an amount
                        // of 12 is skipped and 8 is kept.
                        decimal dsaleprice = PubClass.GetSalePrice(obj.item_no, obj.branch_no);
                        if (dsaleprice < obj.item_rate)
                        {
                            continue;
                        }
                    }

                    iList.Add(obj);
                }
            }
            if (iList.Count > 0)
            {
                try
                {
                    // A negative return from AddImport means the insert failed. Zero valid rows
                    // skips the insert completely, but the completion alert still appears.
                    int iRet = _objDuductItemBll.AddImport(iList);
                    if (iRet < 0)
                    {
                        BasePage.Alert("导入失败，请检查导入文件数据!", this.Page);
                    }
                }

                catch (Exception ex)
                {
                    BasePage.Alert("导入失败!原因：" + ex.Message, this.Page);
                }
            }
            // The grid is rebound and the saved upload is deleted whether or not the insert
            // worked.
            gvVipInfoList.DataTableBing();

            //删除上传文件
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            BasePage.Alert("导入完成,无效的商品编号会自动舍弃", this.Page);

        }
        catch (Exception ex)
        {
            // Any failure that is not caught earlier shows the full exception text in an alert.
            BasePage.Alert(ex.ToString(), this.Page);
        }
    }

}
