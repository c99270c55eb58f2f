/*
 * Lists beautician types in a grid with a search box, and adds or edits them through a popup
 * panel; it also deletes, prints and opens column settings. The selected row's number travels in
 * hfCurrentTypeNo. btnModify_Click and btnDelete_Click read it, btnInsert_Click clears it, and
 * btnSave_Click adds when it is empty and updates otherwise. Grid data comes through
 * GetDataSource, which passes the search text and paging to the type service; printing reuses it
 * with paging switched off. Save and delete check the login branch again on the server each time.
 */
using System;
using System.Web;
using System.Web.UI;
using AjaxPro;
using Microsoft.Reporting.WebForms;
using JalviNo.CalteNo.Application.CL;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;

public partial class ProCode_CL_BeauticianType : BasePage
{
    private readonly BeauticianTypeAppService _beauticianTypeAppService;

    private bool _hasOperatePower;

    public ProCode_CL_BeauticianType()
    {
        _beauticianTypeAppService = new BeauticianTypeAppService();
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, so the AjaxPro registration for this page
        // type goes out with each response.
        Utility.RegisterTypeForAjax(typeof (ProCode_CL_BeauticianType), this.Page);
        if (!IsPostBack)
        {
            // The key handler and the buttons' Enabled state are kept in view state across
            // postbacks, so they are set only on the first GET.
            BindCtrlJsEvent();
            gvList.DataTableBing();
            SetButtonPower();
        }
        // Outside the IsPostBack check because a registered startup script is emitted only with
        // the response it was registered for; the layout script must be registered again on each
        // postback.
        SetDivHeight();
    }

    protected void btnQuery_Click(object sender, EventArgs e)
    {
        gvList.DataTableBing();
    }

    protected void btnInsert_Click(object sender, EventArgs e)
    {
        lblPanelTitle.Text      = "新增";
        txtTypeNO.Text          = string.Empty;
        txtTypeNO.Enabled       = true;
        txtTypeNO.Focus();
        txtTypeName.Text        = string.Empty;
        txtMemo.Text            = string.Empty;
        lbInfo.Text             = string.Empty;
        // Clearing the selection makes btnSave_Click take the Add branch.
        hfCurrentTypeNo.Value   = string.Empty;
        // Continuous entry starts checked for adds; btnModify_Click clears and disables it for
        // edits.
        chkInsert.Checked       = chkInsert.Enabled = true;
        RegisterJs2("clsInsertopenDiv", "openDiv('" + pnlInsert.ClientID + "');", this.Page);
    }

    protected void btnModify_Click(object sender, EventArgs e)
    {
        lblPanelTitle.Text = "修改";
        string typeNo      = hfCurrentTypeNo.Value.Trim();
 
        if (string.IsNullOrWhiteSpace(typeNo))
        {
            Alert("请选择需要修改的行。", this.Page);
            return;
        }
        // A failed lookup and a missing record both stop here, showing the service message and
        // leaving the panel closed.
        var result        = _beauticianTypeAppService.Find(typeNo);
        if (!result.IsSuccess || result.Data == null)
        {
            Alert(result.Message, this.Page);
            return;
        }

        lbInfo.Text       = string.Empty;
        txtTypeNO.Text    = result.Data.type_no;
        // The number is what Update is given as the key, so it is locked while editing.
        txtTypeNO.Enabled = false;
        txtTypeName.Text  = result.Data.type_name;
        txtMemo.Text      = result.Data.memo;
        txtTypeName.Focus();
        chkInsert.Enabled = chkInsert.Checked = false;
        RegisterJs2("clsModifyopenDiv", "openDiv('" + pnlInsert.ClientID + "');", this.Page);
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (!CheckPower())
            return;

        lbInfo.Text = string.Empty;
        string typeNo   = txtTypeNO.Text.Trim();
        string typeName = txtTypeName.Text.Trim();
        string memo     = txtMemo.Text.Trim();

        Result result;
        // An empty selection means the panel was opened by btnInsert_Click, so Add is used;
        // otherwise Update takes the number from the locked text box.
        if (string.IsNullOrWhiteSpace(hfCurrentTypeNo.Value))
            result = _beauticianTypeAppService.Add(typeNo, typeName, memo);
        else
            result = _beauticianTypeAppService.Update(typeNo, typeName, memo);

        // On failure the message goes into the panel's label and the panel reopens with the typed
        // values intact for correction. The selection is left as it was, so a retry takes the same
        // branch.
        if (!result.StateCode.ToBool())
        {
            lbInfo.Text = result.Message;
            RegisterJs("$('#BigDiv').remove();openDiv('" + pnlInsert.ClientID + "');", this.Page);
            return;
        }

        // With continuous entry cleared the panel closes. When it is checked, the fields are
        // emptied and the panel reopens in add mode for the next type.
        if (!chkInsert.Checked)
            RegisterJs("$('#BigDiv').remove();closeDiv('" + pnlInsert.ClientID + "');", this.Page);
        else
        {
            lblPanelTitle.Text     = "新增";
            txtTypeNO.Text         = "";
            txtTypeNO.Focus();
            txtTypeNO.Enabled      = true;
            txtTypeName.Text       = "";
            txtMemo.Text           = "";
            RegisterJs("$('#BigDiv').remove();openDiv('" + pnlInsert.ClientID + "');", this.Page);
        }

        // Clearing the selection after each successful save makes a following continuous save an
        // Add; the grid is then reloaded to show the change.
        hfCurrentTypeNo.Value = "";
        gvList.DataTableBing();
        Alert(result.Message, this.Page);
    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        if (!CheckPower())
            return;

        string typeNo = hfCurrentTypeNo.Value.Trim();
 
        if (string.IsNullOrWhiteSpace(typeNo))
        {
            Alert("请选择需要删除的行。", this.Page);
            return;
        }

        // The grid reloads only when removal succeeded; the message shows either way.
        Result result = _beauticianTypeAppService.Remove(typeNo);
        Alert(result.Message, this.Page);
        if (result.StateCode.ToBool())
            gvList.DataTableBing();
    }

    protected void btnPrint_Click(object sender, EventArgs e)
    {
        if (gvList.RowCount == 0)
        {
            Alert("当前列表无数据，不能打印。", this.Page);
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

        string menuId            = Request.QueryString["MenuId"];
        string reportName        = "BasicCode";

        ReportParameter[] rptPar = new ReportParameter[]{
            new ReportParameter("inoper_id", GVar.OperName),
            new ReportParameter("print_title", CommonBLL.GetMenuName(menuId).Trim()),
            new ReportParameter("searchTime", ""),
        };

        // GeAllData becomes the pager's IgoredPager flag in GetDataSource, so the printed table
        // holds every row matching the current search text, not just the displayed page.
        var pageModel = new PagingBase { GeAllData = true };
        pageModel     = GetDataSource(pageModel);
        var dtdata    = pageModel.ResultDt;

        var cr     = new CommReport();
        cr.menuId  = menuId;
        cr.listDf  = gvList.Columns;
        cr.rptParam= rptPar;
        cr.dtdata  = dtdata;

        // The rows, the grid's column definitions and the parameters go into session under this
        // key; the window opened below gets only the report name and the encoded menu id in its
        // URL.
        Session["pintQryData"] = cr; //查询数据条件
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint",
                                            "<script>var win=window.open('../../RdlcDoc/ReportShow.aspx?ReportName=" + reportName + "&menuId=" + HttpUtility.JavaScriptStringEncode(menuId) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');  </script>",
                                            false);
    }

    protected void btnSet_Click(object sender, EventArgs e)
    {
        string menuId = Request.QueryString["menuId"].ToString();
        int userType  = 1;
        OpenColumnsSettingWindow(menuId, userType, GVar.OperId, this.gvList, this.Page, btnQuery.ClientID);
    }

    protected void gvList_Bind()
    {
        // Column settings are read for this menu and operator with user type 1, the same type
        // btnSet_Click passes to the settings window. The grid's paging model is then filled
        // through GetDataSource and written back to the grid.
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvList);
        var pageModel = ColumnsSetting.GetPagingModel(gvList);
        pageModel     = GetDataSource(pageModel);
        ColumnsSetting.SetPagingModel(pageModel, gvList);
    }

    protected void gvList_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
    {
        if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
        {
            // The link clicks btnModify on the client, so opening a row goes through
            // btnModify_Click and its read of hfCurrentTypeNo.
            string js = " document.all."+ btnModify.ClientID + ".click();";

            int colIndex = this.gvList.GetColIndex("type_no");

            if (colIndex >= 0)
            {
                // The first control in the type_no cell must be a HyperLink or this cast throws;
                // when GetColIndex finds no such column it returns a negative index and the
                // styling is skipped.
                var linkName                    = (System.Web.UI.WebControls.HyperLink)e.Row.Cells[colIndex].Controls[0];
                linkName.NavigateUrl            = "javascript:" + js;
                linkName.Style.Add("text-decoration", "underline");
                linkName.Attributes.Add("onmouseover", "this.style.color='red';");
                linkName.Attributes.Add("onmouseout", "this.style.color='black';");
            }
        }
    }

    /// <summary>
    /// 获取数据源
    /// </summary>
    /// <param name="pageModel"></param>
    /// <returns></returns>
    private PagingBase GetDataSource(PagingBase pageModel)
    {
        string condition = txtQuery.Text.Trim();

        // The pager is given one more than the page model's index: PageIndex 0 is requested as
        // page 1, PageIndex 2 as page 3.
        var page         = new GridPager(pageModel.PageIndex + 1, pageModel.PageSize)
        {
            PageType     = PageType.OracleRowNumber,
            IgoredPager  = pageModel.GeAllData,
        };

        var result       = _beauticianTypeAppService.Search(condition, page);

        // RowCount is taken from the service's ResultCount, not from the number of rows converted
        // into the table.
        pageModel.ResultDt  = result.Data.ToDataTable();
        pageModel.RowCount  = result.Data.ResultCount;

        return pageModel;
    }

    /// <summary>
    /// 设置按钮操作权限  只有总部才允许操作
    /// </summary>
    private void SetButtonPower()
    {
        // The three buttons follow the branch check made at first load. CheckPower repeats the
        // check on save and delete, so the buttons' client-side state is not the only check.
        _hasOperatePower = btnInsert.Enabled = btnModify.Enabled = btnDelete.Enabled = GVar.LoginBranchNo == "0000";
    }

    private bool CheckPower()
    {
        // Read fresh from the login branch on every call instead of from the field, which
        // SetButtonPower sets only on the first GET.
        _hasOperatePower = GVar.LoginBranchNo == "0000";
        if (!_hasOperatePower)
        {
            Alert("您没有此权限，此信息仅支持总部维护。", this.Page);
            return false;
        }

        return true;
    }

    /// <summary>
    /// 绑定查询框回车事件
    /// </summary>
    private void BindCtrlJsEvent()
    {
        // Enter in the search box clicks btnQuery and returns false to cancel the key's default
        // action.
        txtQuery.Attributes.Add("onkeydown", "if(event.keyCode==13) {$('#" + btnQuery.ClientID + "').click();return false;}");
    }

    private void SetDivHeight()
    {
        RegisterJs2("divHegith", "SetDivHegith(2, '', 'divQuery');", this.Page);
        RegisterJs2("", "SetHeader('div_RootHeader', '" + this.gvList.ClientID + "', 'divQuery')", this.Page);
    }
}
