/*
 * Maintains a list of branch-to-shopid records through a paged grid filtered by keyword, a modal
 * popup form used for both adding and editing, and handlers for delete, column settings and
 * printing. State that must survive postbacks lives in hidden text boxes. hidIsNew holds add or
 * edit mode, and hidBranchNo and hidShopId carry the row picked on the client, which modify and
 * delete read back. Insert and modify fill the form, call RefreshForm to lock or unlock the branch
 * picker, then show the popup. Save validates, writes through _sysKLKLShopidBll and rebinds the
 * grid. Listing goes through gvKLKLList_Bind and GetData, which printing reuses with every row
 * requested.
 */
using System;
using System.Web;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using EVMETOR.Common;
using EVMETOR.WebControl;
using System.Data;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.BLL;
using Microsoft.Reporting.WebForms;

public class ProCode_Rtm_RegisteKLKLShop : BasePage
{
    /// <summary>
    /// Business-layer objects created per page instance: the first reads and writes the shopid
    /// records, the second checks whether a branch exists and looks up its name.
    /// </summary>
    private SYSKLKLShopidBll _sysKLKLShopidBll = new SYSKLKLShopidBll();
    private BDBranchInfoBll _branchBll = new BDBranchInfoBll();

    protected UpdatePanel UpdatePanel1;
    protected HtmlButton btnInsert;
    protected HtmlButton btnModify;
    protected HtmlButton btnDelete;
    protected HtmlButton btnPrint;
    protected HtmlButton btnSet;
    protected HtmlButton btnReturn;
    protected TextBox hidOpenUrl;
    protected TextBox hidSheet_No;
    protected TextBox hidApprove_Flag;
    protected TextBox hidOrder_Status;
    protected TextBox txtKeyword;
    protected Button btnQuery;
    protected GridViewEx gvKLKLList;
    protected Panel modalPanel;
    protected Panel panelHeader;
    protected Label lblClsTitle;
    protected Controls_UCBranchNo txtBranchNo;
    protected TextBox txtShopID;
    protected TextBox txtMemo;
    protected CheckBox chkInsert;
    protected Label lbInfo;
    protected Button btnSave;
    protected Button btnClose;
    protected AjaxControlToolkit.ModalPopupExtender ModalPopupExtender;
    protected TextBox hidIsNew;
    protected TextBox hidBranchNo;
    protected TextBox hidShopId;
    protected TextBox hidGvColIndex;

    /// <summary>
    /// 是否为新建记录
    /// </summary>
    public bool IsNew
    {
        get
        {
            // Only the exact trimmed text "1" counts as add mode; an empty box or any other text
            // reads as edit mode.
            if (hidIsNew.Text.Trim() == "1")
            {
                return true;
            }
            return false;
        }
        set
        {
            // Kept in a text box rather than a field because page fields are rebuilt on each
            // request, while the box value posts back between opening the popup and clicking save.
            hidIsNew.Text = value ? "1" : "0";
        }
    }
    /// <summary>
    /// Set to false on the first request and true on every postback in Page_Load; nothing else here
    /// reads it.
    /// </summary>
    bool blAdded = false;

    #region Page_Load
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            // The system value "enable_hq_pos", defaulting to "0", decides which branch class the
            // picker offers.
            if (PubClass.GetSystemValue("enable_hq_pos", "0") == "1")
            {
                txtBranchNo.BranchCls = EVMETOR.Common.BranchCls.HQ;
            }
            else
            {
                txtBranchNo.BranchCls = EVMETOR.Common.BranchCls.BRANCH;
            }
            gvKLKLList.DataTableBing();
            // For any login branch other than "0000", the picker is preset to that branch, and
            // RefreshForm later keeps it locked in add mode.
            if (GVar.LoginBranchNo != "0000")
            {
                txtBranchNo.SetColName(GVar.LoginBranchNo);
            }
            ModalPopupExtender.Hide();
            blAdded = false;
        }
        else
        {
            blAdded = true;
        }

        // Registered on every request, postbacks included, so the layout and fixed grid header are
        // reapplied after each round trip.
        RegisterJs("SetDivHegith(2, '', 'divQuery');", Page);
        RegisterJs2(string.Empty, "SetHeader('div_RootHeader','ctl00_MPContent_gvKLKLList', 'SheetDetailDiv')", this.Page);
    }
    #endregion

    #region OnPreRender
    protected override void OnPreRender(EventArgs e)
    {
        // Builds a map from field column names to grid positions, e.g. column 0 named a, a
        // non-IDataField column 1, and column 2 named b give "{a:0,b:2}"; i counts every column so
        // positions match the rendered cells even when some columns are skipped.
        string strColIndex = string.Empty;
        int i = -1;
        foreach (DataControlField df in gvKLKLList.Columns)
        {
            i++;
            IDataField field = df as IDataField;
            if (field != null)
            {
                strColIndex += field.ColName + ":" + i + ",";
            }
        }
        if (strColIndex != string.Empty)
        {
            // Drops the trailing comma; with no field columns the result is "{}".
            strColIndex = strColIndex.Substring(0, strColIndex.Length - 1);
        }
        this.hidGvColIndex.Text = "{" + strColIndex + "}";
        base.OnPreRender(e);
    }
    #endregion

    #region btnInsert_Click
    /// <summary>
    /// 新增按钮
    /// </summary>
    /// <param name="sender">DOM sender</param>
    /// <param name="args">EventArgs args</param>
    protected void btnInsert_Click(object sender, EventArgs args)
    {
        IsNew = true;
        // The branch picker is cleared only for login branch "0000"; other logins keep their
        // preset branch.
        ClearForm(GVar.LoginBranchNo == "0000");
        RefreshForm();
        ModalPopupExtender.Show();
    }

    /// <summary>
    /// Shop id and memo are always reset; the picker's number, name, display text and enabled state
    /// only when isClearBranch is true.
    /// </summary>
    private void ClearForm(bool isClearBranch)
    {
        if (isClearBranch)
        {
            txtBranchNo.objNo.Text = string.Empty;
            txtBranchNo.SetColName(string.Empty);
            txtBranchNo.objTextShow.Text = string.Empty;
            txtBranchNo.ctlEnabled = true;
        }
        txtShopID.Text = string.Empty;
        txtMemo.Text = string.Empty;
    }
    #endregion

    #region gvKLKLList_RowDataBound
    protected void gvKLKLList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Turns the shopid cell into a javascript link that clicks btnModify on the client, so
            // clicking a shop id opens the edit popup through btnModify_Click.
            string modifyHrefScript = string.Format(" document.all.{0}.click();", btnModify.ClientID);
            int colIndex = gvKLKLList.GetColIndex("shopid");
            // Skipped when colIndex is below zero; the casts expect the cell's first control to be
            // a HyperLink.
            if (colIndex >= 0)
            {
                ((HyperLink)e.Row.Cells[colIndex].Controls[0]).NavigateUrl = string.Format("javascript:{0}", modifyHrefScript);
                ((HyperLink)e.Row.Cells[colIndex].Controls[0]).Style.Add("text-decoration", "underline");
                ((HyperLink)e.Row.Cells[colIndex].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';");
                ((HyperLink)e.Row.Cells[colIndex].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");
            }
        }
    }
    #endregion

    #region gvKLKLList_Bind
    protected void gvKLKLList_Bind()
    {
        // Applies the operator's saved column settings for the menu before paging;
        // Request["menuId"] must be present, or Trim throws.
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), (int)SharedBtnCode.FN_COL_RIGHT, GVar.OperId, this.gvKLKLList);

        // When the other column is marked for print, it is printed only if it is also visible on
        // screen.
        if ((gvKLKLList.GetColumn("other") as IDataField).PrtVisible)
        {
            (gvKLKLList.GetColumn("other") as IDataField).PrtVisible = (gvKLKLList.GetColumn("other") as IDataField).ColVisible;
        }
        // Paging state is read from the grid, filled with results by GetData, then written back to
        // the grid.
        PagingBase pageModel = ColumnsSetting.GetPagingModel(gvKLKLList);
        pageModel = GetData(pageModel);
        ColumnsSetting.SetPagingModel(pageModel, gvKLKLList);
    }
    #region GetData
    /// <summary>
    /// 获取快乐老虎验证码POS列表
    /// </summary>
    /// <returns>POS列表</returns>
    public PagingBase GetData(PagingBase pageModel)
    {
        string strKeyword = this.txtKeyword.Text.Trim();
        // The keyword box's hint text counts as no keyword.
        if (strKeyword.Equals("关键字可输入shopid,分店编码进行查询"))
        {
            strKeyword = string.Empty;
        }
        Dictionary<string, string> GrantCond = new Dictionary<string, string>();
        // Fills the data-permission conditions for the current user, passed by ref and handed to
        // the query.
        this.GetDataGrantConditions(ref GrantCond);  
        // The keyword is wrapped in % on both sides; an empty keyword becomes "%%".
        return _sysKLKLShopidBll.SelectAll(pageModel, "%" + strKeyword + "%", GrantCond);
    }
    #endregion
    #endregion

    #region btnSave_Click
    /// <summary>
    /// 保存按钮
    /// </summary>
    /// <param name="sender">DOM对象</param>
    /// <param name="args">EventArgs args</param>
    protected void btnSave_Click(object sender, EventArgs args)
    {
        // Every failed check below alerts, shows the popup again so the entered values stay on
        // screen, and returns without saving.
        if (IsNew)
        {
            #region 新建
            t_sys_branch_shopid model = GetEnityModel();
            // Checks run in order: the branch exists, CheckBranch finds no record for it, shopid
            // is non-empty, and shopid is not already used.
            if (!_branchBll.BranchExist(model.branch_no))
            {
                BasePage.Alert("分店[" + SIString.TryStr(model.branch_no).Trim() + "]不存在！", this.Page);
                // Also blanks the picker's display and number inputs on the client, found by id
                // suffix.
                RegisterJs2("clearBranch", "$('input[id$=\"txtBranchNo_txtShow\"]').val('');$('input[id$=\"txtBranchNo_txtNO\"]').val('');", this);
                ModalPopupExtender.Show();
                return;
            }
            if (_sysKLKLShopidBll.CheckBranch(model.branch_no))
            {
                BasePage.Alert("分店[" + SIString.TryStr(model.branch_no).Trim() + "]已有记录，请勿重复添加！", this.Page);
                ModalPopupExtender.Show();
                return;
            }
            if (string.IsNullOrEmpty(model.shopid))
            {
                BasePage.Alert("门店shopid不能为空！", this.Page);
                ModalPopupExtender.Show();
                return;
            }

            if (_sysKLKLShopidBll.Exists(model.shopid))
            {
                BasePage.Alert(string.Format("shopid[{0}]已存在！", model.shopid), this.Page);
                ModalPopupExtender.Show();
                return;
            }
            _sysKLKLShopidBll.CheckAndInsert(model);
            #endregion
            this.gvKLKLList.DataTableBing();
        }
        else
        {
            #region 更新
            // The update path repeats only the branch-existence and non-empty checks; RefreshForm
            // has already locked the branch picker in edit mode.
            t_sys_branch_shopid model = GetEnityModel();
            if (!_branchBll.BranchExist(model.branch_no))
            {
                BasePage.Alert("分店[" + SIString.TryStr(model.branch_no).Trim() + "]不存在！", this.Page);

                ModalPopupExtender.Show();
                return;
            }

            if (string.IsNullOrEmpty(model.shopid))
            {
                BasePage.Alert("shopid[" + model.shopid + "]不能为空！", this.Page);
                ModalPopupExtender.Show();
                return;
            }
            _sysKLKLShopidBll.UpdatePart(model);
            #endregion
            this.gvKLKLList.DataTableBing();
        }
        // After a successful save, a checked chkInsert keeps the popup open in add mode for the
        // next record; otherwise the mode returns to edit and the popup closes.
        if (chkInsert.Checked)
        {
            IsNew = true;
            RefreshForm();
            ClearForm(GVar.LoginBranchNo == "0000");
            ModalPopupExtender.Show();
        }
        else
        {
            IsNew = false;
            RefreshForm();
            ClearForm(false);
            ModalPopupExtender.Hide();
        }
        BasePage.Alert("保存成功!", this.Page);
    }
    #endregion

    #region btnModify_Click
    /// <summary>
    /// 修改按钮
    /// </summary>
    /// <param name="sender">DOM对象</param>
    /// <param name="args">EventArgs args</param>
    protected void btnModify_Click(object sender, EventArgs args)
    {
        // Selection comes from hidden boxes filled on the client: the branch number must be
        // exactly 4 characters and shopid non-empty, or the user is asked to pick a record.
        string strBranchNo = this.hidBranchNo.Text.Trim();
        string strShopId = this.hidShopId.Text.Trim();        
        if (strBranchNo.Length != 4 || strShopId.Length <=0)
        {
            BasePage.Alert("请选择一条记录!", this.Page);
            return;
        }
        // The record is re-read from storage so the form shows current values; no row means it was
        // deleted after the grid was drawn.
        DataTable dt = _sysKLKLShopidBll.SelectById(strBranchNo, strShopId);
        if (dt.Rows.Count > 0)
        {
            IsNew = false;
            t_sys_branch_shopid model = new t_sys_branch_shopid();
            model.shopid = dt.Rows[0]["shopid"].ToString();
            model.branch_no = dt.Rows[0]["branch_no"].ToString();
            model.other = dt.Rows[0]["other"].ToString();
            SetFormByModel(model);
            RefreshForm();
            ModalPopupExtender.Show();
        }
        else
        {
            BasePage.Alert("该记录不存在或已被删除!", this.Page);
        }
    }
    /// <summary>
    /// 设置界面
    /// </summary>
    /// <param name="model">实体</param>
    private void SetFormByModel(t_sys_branch_shopid model)
    {
        txtBranchNo.SetColName(SIString.TryStr(model.branch_no).Trim());
        txtBranchNo.objNo.Text = SIString.TryStr(model.branch_no).Trim();
        // Display text is the number in brackets followed by the name, e.g. branch "B1" named "X"
        // gives "[B1]X".
        txtBranchNo.objTextShow.Text = "[" + SIString.TryStr(model.branch_no).Trim() + "]" + _branchBll.GetBranchName(model.branch_no);
        this.txtShopID.Text = SIString.TryStr(model.shopid).Trim();
        this.txtMemo.Text = SIString.TryStr(model.other).Trim();
    }
    #endregion

    #region btnQuery_Click
    /// <summary>
    /// 查询按钮
    /// </summary>
    /// <param name="sender">DOM对象</param>
    /// <param name="args">EventArgs args</param>
    protected void btnQuery_Click(object sender, EventArgs args)
    {
        this.gvKLKLList.DataTableBing();
    }
    #endregion

    #region btnDelete_Click
    /// <summary>
    /// 删除按钮
    /// </summary>
    /// <param name="sender">DOM对象</param>
    /// <param name="args">EventArgs args</param>
    protected void btnDelete_Click(object sender, EventArgs args)
    {
        string strBranchNo = this.hidBranchNo.Text.Trim();
        string strShopId = this.hidShopId.Text.Trim();
        if (strBranchNo.Length != 4 || strShopId.Length <= 0)
        {
            BasePage.Alert("请选择一条记录!", this.Page);
            return;
        }
        // A return above zero counts as deleted; the grid rebinds either way, so a row already
        // gone disappears too.
        if (_sysKLKLShopidBll.DeletePart(strBranchNo,strShopId) > 0)
        {
            this.gvKLKLList.DataTableBing();
            // Only the branch box is cleared, which is enough, because modify and delete both fail
            // the 4-character length check on an empty branch.
            this.hidBranchNo.Text = "";  
            BasePage.Alert("删除成功!", this.Page);
        }
        else
        {
            this.gvKLKLList.DataTableBing();
            BasePage.Alert("删除失败!该POS信息不存在或已被删除!", this.Page);
        }
    }
    #endregion

    #region btnSet_Click
    public void btnSet_Click(object sender, EventArgs e)
    {
        // menuId must be in the query string, or ToString throws.
        string menuId = Request.QueryString["menuId"].ToString();
        int tableFlag = (int)SharedBtnCode.FN_COL_RIGHT;
        BasePage.OpenColumnsSettingWindow(menuId, tableFlag, GVar.OperId, gvKLKLList, this.Page, this.btnQuery.ClientID, null);
    }
    #endregion

    #region btnPrint_Click
    /// <summary>
    /// 打印
    /// </summary>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        // Printing refuses an empty grid; when IsDemo or IsNoneDog is set, it also needs the
        // system value "print_demo_use" to be "1".
        if (gvKLKLList.RowCount == 0)
        {
            BasePage.Alert("当前列表无数据，不能打印！", Page);
            return;
        }
        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {
                //演示版或无锁状态下，不支持打印功能
                ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>" + "alert('演示版或无锁状态下,不支持打印功能！');" + "</script>", false);

                return;
            }
        }

        //报表参数
        CommReport commReport = new CommReport();
        // Query-string lookup ignores case, so "MenuId" reads the same value as "menuId"
        // elsewhere.
        string menuId = Request.QueryString["MenuId"].ToString();
        string strReport_name_mc = "BasicCode";

        ReportParameter p1 = new ReportParameter("inoper_id", GVar.OperName);
        ReportParameter p2 = new ReportParameter("print_title", CommonBLL.GetMenuName(menuId).Trim());
        ReportParameter p3 = new ReportParameter("searchTime", "");

        ReportParameter[] rptp_mc = new ReportParameter[] { p1, p2, p3 };

        PagingBase pageModel = new PagingBase();
        // GeAllData asks GetData for every matching row, not one page, still filtered by the
        // current keyword and grant conditions.
        pageModel.GeAllData = true;
        commReport.menuId = menuId;
        commReport.listDf = gvKLKLList.Columns;
        commReport.rptParam = rptp_mc;
        commReport.dtdata = this.GetData(pageModel).ResultDt;
        // The report data goes into Session under "pintQryData" before the script that opens
        // ReportShow.aspx is registered.
        Session["pintQryData"] = commReport;

        // The menuId is URL-encoded and then escaped for a JavaScript string literal; the script
        // also resizes the new window to the full available screen.
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", "<script>" +
                                               "var win=window.open('../../RdlcDoc/ReportShow.aspx?ReportName=" + strReport_name_mc + "&menuId=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(menuId)) + "'," +
                                                  "'newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');" +
                                               "var h = screen.availHeight;" +
                                               "var w = screen.availWidth;" +
                                               "win.resizeTo(w,h);" +
                                               "window.opener=null;" +
                                               "window.open('','_self');" +
                                               "  </script>", false);
    }
    #endregion

    #region 私有方法
    /// <summary>
    /// 从界面元素获取实体属性
    /// </summary>
    /// <returns>实体</returns>
    private t_sys_branch_shopid GetEnityModel()
    {
        t_sys_branch_shopid model = new t_sys_branch_shopid();
        model.branch_no = txtBranchNo.objNo.Text.Trim();
        model.shopid = this.txtShopID.Text.Trim();
        model.other = this.txtMemo.Text.Trim();
        // Stamped with server time on every build, so inserts and updates both carry the save
        // time.
        model.oper_date = System.DateTime.Now;

        return model;
    }

    /// <summary>
    /// 刷新窗体界面
    /// </summary>
    private void RefreshForm()
    {
        // In add mode, the branch box is enabled only for login branch "0000"; edit mode disables
        // both the box and the whole picker so the branch cannot change.
        if (IsNew)
        {
            txtBranchNo.objNo.Enabled = true;
            if (GVar.LoginBranchNo != "0000")
            {
                txtBranchNo.objNo.Enabled = false;
            }
        }
        else
        {
            txtBranchNo.objNo.Enabled = false;
            txtBranchNo.ctlEnabled = false;
        }
        // the form's boxes are on the page only while the popup shows (a save that closes it still comes here)
        if (txtBranchNo.objNo.Enabled)
        {
            // When enabled, the picker image's click handler is restored from hidImgClick; the
            // other branch saves it there and clears it. Both branches use the key "MyImgClick",
            // so only one script runs per request.
            ScriptManager.RegisterStartupScript(this.Page, Page.GetType(), "MyImgClick", "if(document.getElementById('hidImgClick') != null && document.getElementById('hidImgClick').value != ''){ document.getElementById('" + txtBranchNo.objImage.ClientID + "').onclick = document.getElementById('hidImgClick').value;};", true);           
        }
        else
        {
            ScriptManager.RegisterStartupScript(this.Page, Page.GetType(), "MyImgClick", "if(document.getElementById('hidImgClick') != null && document.getElementById('" + txtBranchNo.objImage.ClientID + "').onclick != null){ document.getElementById('hidImgClick').value=document.getElementById('" + txtBranchNo.objImage.ClientID + "').onclick;document.getElementById('" + txtBranchNo.objImage.ClientID + "').onclick = '';};", true);           
        }
    }
    #endregion 私有方法 
}
