/*
 * Lists service types in a grid with a search box, and adds or edits them through a popup panel;
 * it also deletes, prints and opens column settings. The selected row's number is held in
 * hfCurrentServiceNo. btnInsert_Click clears it, btnModify_Click and btnDelete_Click read it, and
 * btnSave_Click chooses Add when it is empty and Update otherwise. Every grid fill goes through
 * GetDataSource with the current search text and paging, and printing calls it with paging off.
 * Save and delete recheck the login branch on each call.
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

public partial class ProCode_CL_ServiceType : BasePage
{
    private readonly ServiceTypeAppService _serviceTypeAppService;

    private bool _hasOperatePower;

    public ProCode_CL_ServiceType()
    {
        _serviceTypeAppService = new ServiceTypeAppService();
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Registered on every request, postbacks included, so the AjaxPro registration for this
        // page type is part of each response.
        Utility.RegisterTypeForAjax(typeof (ProCode_CL_ServiceType), this.Page);
        if (!IsPostBack)
        {
            // Attributes and Enabled state persist in view state across postbacks, so the key
            // handler and button states are set only on the first GET.
            BindCtrlJsEvent();
            gvList.DataTableBing();
            SetButtonPower();
        }
        // Startup scripts are emitted only with the response they were registered for, so the
        // layout script is registered on every request, not just the first.
        SetDivHeight();
    }

    protected void btnQuery_Click(object sender, EventArgs e)
    {
        gvList.DataTableBing();
    }

    protected void btnInsert_Click(object sender, EventArgs e)
    {
        lblPanelTitle.Text      = "新增";
        txtTypeNo.Text          = string.Empty;
        txtTypeNo.Enabled       = true;
        txtTypeNo.Focus();
        txtTypeName.Text        = string.Empty;
        txtMemo.Text            = string.Empty;
        lbInfo.Text             = string.Empty;
        // An empty selection sends the next save down the Add branch.
        hfCurrentServiceNo.Value = string.Empty;
        // Continuous entry is offered only for adds; btnModify_Click clears and disables it.
        chkInsert.Checked       = chkInsert.Enabled = true;
        RegisterJs2("clsInsertopenDiv", "openDiv('" + pnlInsert.ClientID + "');", this.Page);
    }

    protected void btnModify_Click(object sender, EventArgs e)
    {
        lblPanelTitle.Text = "修改";
        string typeNo      = hfCurrentServiceNo.Value.Trim();
 
        if (string.IsNullOrWhiteSpace(typeNo))
        {
            Alert("请选择需要修改的行。", this.Page);
            return;
        }
        // A failed lookup and a missing record both stop here with the service message; the panel
        // stays closed.
        var result        = _serviceTypeAppService.Find(typeNo);
        if (!result.IsSuccess || result.Data == null)
        {
            Alert(result.Message, this.Page);
            return;
        }

        lbInfo.Text       = string.Empty;
        txtTypeNo.Text    = result.Data.type_no;
        // The type number is what Update receives as the key, so it cannot be changed while
        // editing.
        txtTypeNo.Enabled = false;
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
        string typeNo   = txtTypeNo.Text.Trim();
        string typeName = txtTypeName.Text.Trim();
        string memo     = txtMemo.Text.Trim();

        Result result;
        // Empty selection means add mode from btnInsert_Click; otherwise the number in the locked
        // box is passed to Update.
        if (string.IsNullOrWhiteSpace(hfCurrentServiceNo.Value))
            result = _serviceTypeAppService.Add(typeNo, typeName, memo);
        else
            result = _serviceTypeAppService.Update(typeNo, typeName, memo);

        // A failed save shows its message in the panel's label and reopens the panel with the
        // input kept. The selection is unchanged, so retrying uses the same branch.
        if (!result.StateCode.ToBool())
        {
            lbInfo.Text = result.Message;
            RegisterJs("$('#BigDiv').remove();openDiv('" + pnlInsert.ClientID + "');", this.Page);
            return;
        }

        // Continuous entry cleared closes the panel; checked, it empties the fields and reopens
        // the panel for another add.
        if (!chkInsert.Checked)
            RegisterJs("$('#BigDiv').remove();closeDiv('" + pnlInsert.ClientID + "');", this.Page);
        else
        {
            lblPanelTitle.Text     = "新增";
            txtTypeNo.Text         = "";
            txtTypeNo.Focus();
            txtTypeNo.Enabled      = true;
            txtTypeName.Text       = "";
            txtMemo.Text           = "";
            RegisterJs("$('#BigDiv').remove();openDiv('" + pnlInsert.ClientID + "');", this.Page);
        }

        // Cleared after each successful save so a following continuous save adds; the grid reload
        // then shows the change.
        hfCurrentServiceNo.Value = "";
        gvList.DataTableBing();
        Alert(result.Message, this.Page);
    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        if (!CheckPower())
            return;

        string typeNo = hfCurrentServiceNo.Value.Trim();
 
        if (string.IsNullOrWhiteSpace(typeNo))
        {
            Alert("请选择需要删除的行。", this.Page);
            return;
        }

        // The grid is reloaded only after a successful removal; the message is shown in both
        // cases.
        Result result = _serviceTypeAppService.Remove(typeNo);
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

        // With GVar.IsDemo or GVar.IsNoneDog set, printing continues only when the system value
        // print_demo_use equals "1".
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

        // GeAllData sets the pager's IgoredPager flag, so the report gets all rows matching the
        // search text rather than one page.
        var pageModel = new PagingBase { GeAllData = true };
        pageModel     = GetDataSource(pageModel);
        var dtdata    = pageModel.ResultDt;

        var cr     = new CommReport();
        cr.menuId  = menuId;
        cr.listDf  = gvList.Columns;
        cr.rptParam= rptPar;
        cr.dtdata  = dtdata;

        // Report data, columns and parameters pass through session under this key; the report
        // window's URL carries only the report name and encoded menu id.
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
        // Loads this operator's column settings for the menu with user type 1, matching
        // btnSet_Click. It then fills the grid's paging model through GetDataSource and writes it
        // back.
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvList);
        var pageModel = ColumnsSetting.GetPagingModel(gvList);
        pageModel     = GetDataSource(pageModel);
        ColumnsSetting.SetPagingModel(pageModel, gvList);
    }

    protected void gvList_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
    {
        if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
        {
            // The link clicks btnModify on the client, so the row opens through btnModify_Click,
            // which reads hfCurrentServiceNo.
            string js = " document.all."+ btnModify.ClientID + ".click();";

            int colIndex = this.gvList.GetColIndex("type_no");

            if (colIndex >= 0)
            {
                // The type_no cell's first control must be a HyperLink or the cast throws; a
                // negative index from GetColIndex skips this block.
                var linkName                    = (System.Web.UI.WebControls.HyperLink)e.Row.Cells[colIndex].Controls[0];
                linkName.NavigateUrl            = "javascript:" + js;
                linkName.Style.Add("text-decoration", "underline");
                linkName.Attributes.Add("onmouseover", "this.style.color='red';");
                linkName.Attributes.Add("onmouseout", "this.style.color='black';");
            }
        }
    }

    private PagingBase GetDataSource(PagingBase pageModel)
    {
        string condition = txtQuery.Text.Trim();
        // The page index is shifted by one for the pager: PageIndex 0 becomes page 1 and PageIndex
        // 4 becomes page 5.
        var page         = new GridPager(pageModel.PageIndex + 1, pageModel.PageSize)
        {
            PageType     = PageType.OracleRowNumber,
            IgoredPager  = pageModel.GeAllData,
        };

        var result       = _serviceTypeAppService.Search(condition, page);

        // RowCount comes from the service's ResultCount rather than from counting the rows placed
        // in the table.
        pageModel.ResultDt  = result.Data.ToDataTable();
        pageModel.RowCount  = result.Data.ResultCount;

        return pageModel;
    }

    /// <summary>
    /// 设置按钮操作权限  只有总部才允许操作
    /// </summary>
    private void SetButtonPower()
    {
        // Button states follow the branch check at first load only; CheckPower checks again on the
        // server for save and delete.
        _hasOperatePower = btnInsert.Enabled = btnModify.Enabled = btnDelete.Enabled = GVar.LoginBranchNo == "0000";
    }

    private bool CheckPower()
    {
        // Computed from the login branch on each call, since the value SetButtonPower stored does
        // not survive to the postback.
        _hasOperatePower = GVar.LoginBranchNo == "0000";
        if (!_hasOperatePower)
        {
            Alert("您没有此权限，此信息仅支持总部维护。", this.Page);
            return false;
        }

        return true;
    }

    private void BindCtrlJsEvent()
    {
        // Pressing Enter in the search box clicks btnQuery and returns false so the key's default
        // action does not also run.
        txtQuery.Attributes.Add("onkeydown", "if(event.keyCode==13) {$('#" + btnQuery.ClientID + "').click();return false;}");
    }

    private void SetDivHeight()
    {
        RegisterJs2("divHegith", "SetDivHegith(2, '', 'divQuery');", this.Page);
        RegisterJs2("", "SetHeader('div_RootHeader', '" + this.gvList.ClientID + "', 'divQuery')", this.Page);
    }
}
