/*
 * Runs a filterable, paged grid of VIP score gift sheets and the actions on the sheet whose number
 * sits in the ctl00_hidSheet_No text box: approve, stop, delete, copy, print and column setup.
 * Filter controls feed GetConditions, whose dictionary goes to _vipScoreGift.GetList both for grid
 * pages and for printing, so a printout follows the same filters. The write actions first read the
 * sheet's approve flag ("1" approved, "2" stopped, going by the alerts). They then check
 * area-manager scope and, outside branch "0000", whether the sheet covers more than one branch.
 * Dialogs opened by client script click btnQuery once they close, so the grid is requeried.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using System.Data;
using JalviNo.CalteNo.Application;
using EVMETOR.ISHOP4.DAL;
using Microsoft.Reporting.WebForms;

public partial class ProCode_Vip_VipScoreGiftSheet : BasePage
{
    /// <summary>
    /// A new page object is created for each request, so each request gets its own business-layer
    /// instance.
    /// </summary>
    RmVipScoreGiftSheetBll _vipScoreGift = new RmVipScoreGiftSheetBll();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The menu id is JavaScript-string-encoded because it is placed inside a quoted
            // argument of the inline onclick handler.
            btnInsert.Attributes.Add("onclick", "OpenPromotionGuide('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["menuId"].ToString()) + "');");
            // The start date defaults to one month back. A non-empty Query_Day overrides it, so
            // "7" gives a start seven days back. A non-numeric value makes int.Parse throw.
            txtOperDate.Text = PubClass.FormatDate(DateTime.Now.AddMonths(-1));
            if (PubClass.GetSystemValue("Query_Day").Trim() != "")
            {
                txtOperDate.Text = PubClass.FormatDate(DateTime.Now.AddDays(-int.Parse(PubClass.GetSystemValue("Query_Day").Trim())));
            }
            txtOperDate.Text2 = PubClass.FormatDate(DateTime.Now);
            ColumnsSetting.DefaultSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvSheetQuery);
            ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvSheetQuery);
            // The first load binds straight away with the default dates; later binds come from the
            // button handlers.
            gvSheetQuery.DataTableBing();
        }
        // These scripts sit outside the IsPostBack check, so they are registered on every request,
        // postbacks included.
        BasePage.RegisterJs("SetDivHegith(7, '', 'SheetDetailDiv');", this.Page);
        BasePage.RegisterJs2("", "SetHeader('div_RootHeader','gvSheetQuery', 'SheetDetailDiv')", this.Page);
    }

    /// <summary>
    /// The business layer fills pagingBase with a page of results; GetList's return value is not
    /// used here. The column settings are reread first, so the paging model reflects the operator's
    /// current columns.
    /// </summary>
    protected void gvSheetQuery_Bind()
    {
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvSheetQuery);
        PagingBase pagingBase = ColumnsSetting.GetPagingModel(gvSheetQuery);
        Dictionary<string, string> queryCondis = GetConditions();
        _vipScoreGift.GetList(pagingBase, queryCondis);
        ColumnsSetting.SetPagingModel(pagingBase, gvSheetQuery);
    }

    protected void gvSheetQuery_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Each row link opens the maintenance dialog with operType=3 for that row's sheet. The
            // ticks value makes every URL differ. After the modal dialog returns, the script
            // clicks btnQuery to requery. Percent signs produced by EscapeDataString are escaped
            // again, so a space becomes %2520.
            string strScript = @" var iWidth=800;var iHeight=450;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;
                        window.showModalDialog('VipScoreGiftSheetSet.aspx?operType=3&filter=" + DateTime.Now.Ticks.ToString()
                + "&menuId=" + Uri.EscapeDataString(Request.QueryString["menuId"].ToString()).Replace("%", "%25")
                + "&sheet_no=" + Uri.EscapeDataString(((DataRowView)e.Row.DataItem)["sheet_no"].ToString().Trim()).Replace("%", "%25")
                + "',window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=积分赠送单维护;center=yes; scroll=no; resizable=no; status=no');"
                + "document.getElementById('btnQuery').click();";
            // Column settings can leave out the sheet_no column, and GetColIndex then returns a
            // negative index, so no link is set. Otherwise the cell's first control is cast to
            // HyperLink.
            int colSheetNo = gvSheetQuery.GetColIndex("sheet_no");
            if (colSheetNo >= 0)
            {
                ((HyperLink)e.Row.Cells[colSheetNo].Controls[0]).NavigateUrl = "javascript:" + strScript;
                ((HyperLink)e.Row.Cells[colSheetNo].Controls[0]).Text = SIFunctions.FormatSheetNo(((DataRowView)e.Row.DataItem)["sheet_no"].ToString().Trim());
                ((HyperLink)e.Row.Cells[colSheetNo].Controls[0]).Style.Add("text-decoration", "underline");
                ((HyperLink)e.Row.Cells[colSheetNo].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';");
                ((HyperLink)e.Row.Cells[colSheetNo].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");
            }
        }
    }

    /// <summary>
    /// Only non-empty filters become entries, so blank fields add no condition.
    /// </summary>
    private Dictionary<string, string> GetConditions()
    {
        Dictionary<string, string> queryCondis = new Dictionary<string, string>();
        if (!string.IsNullOrEmpty(txtOperDate.Text.Trim()))
        {
            queryCondis.Add("oper_date_start", txtOperDate.Text.Trim());
        }
        if (!string.IsNullOrEmpty(txtOperDate.Text2.Trim()))
        {
            queryCondis.Add("oper_date_end", txtOperDate.Text2.Trim());
        }
        if (!string.IsNullOrEmpty(txtSheetNo.Text.Trim().Replace("-", string.Empty)))
        {
            // Dashes are stripped and a % appended, so an input of "AB-12" is stored as "AB12%".
            // Input made only of dashes adds nothing.
            queryCondis.Add("sheet_no", txtSheetNo.Text.Trim().Replace("-", string.Empty) + "%");
        }
        if (!string.IsNullOrEmpty(txtOperID.objNo.Text.Trim()))
        {
            queryCondis.Add("oper_man", txtOperID.objNo.Text.Trim());
        }
        if (!string.IsNullOrEmpty(rblApproveFlag.SelectedValue))
        {
            queryCondis.Add("approve_flag", rblApproveFlag.SelectedValue);
        }
        if (!string.IsNullOrEmpty(txtVipType.objNo.Text.Trim()))
        {
            queryCondis.Add("vip_type", txtVipType.objNo.Text.Trim());
        }
        // GetDataGrantConditions receives the dictionary by ref and can add its own entries before
        // it is returned.
        this.GetDataGrantConditions(ref queryCondis);
        return queryCondis;
    }

    /// <summary>
    /// Both dates must parse and start must not be after end, so a start of the 10th with an end of
    /// the 5th only alerts. A valid query jumps to page 0 and clears the stored sort before
    /// rebinding.
    /// </summary>
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        DateTime operDateStart = DateTime.Now;
        DateTime operDateEnd = DateTime.Now;
        if (!DateTime.TryParse(txtOperDate.Text, out operDateStart))
        {
            BasePage.Alert("操作开始日期有误,请重新输入！", this.Page);
        }
        else if (!DateTime.TryParse(txtOperDate.Text2, out operDateEnd))
        {
            BasePage.Alert("操作结束日期有误,请重新输入！", this.Page);
        }
        else if (operDateStart > operDateEnd)
        {
            BasePage.Alert("操作开始日期不能大于结束日期,请重新输入！", this.Page);
        }
        else
        {
            gvSheetQuery.CurrentPageIndex = 0;
            gvSheetQuery.Attributes["SortExpression"] = null;
            gvSheetQuery.Attributes["SortDirection"] = null;
            gvSheetQuery.DataTableBing();
        }
    }

    protected void btnApprove_Click(object sender, EventArgs e)
    {
        // The flag is read before any other check, so approved or stopped sheets are turned away
        // without the branch lookups.
        string approveFlag = _vipScoreGift.GetApproveFlag(ctl00_hidSheet_No.Text.Trim());
        if (approveFlag == "1")
        {
            BasePage.Alert("该积分赠送单已审核！", this.Page);
            return;
        }
        else if (approveFlag == "2")
        {
            BasePage.Alert("已终止的积分赠送单不能审核!", this.Page);
            return;
        }

        if (GVar.IsAreaOper)
        {
            //如果存在多家门店并且该门店不在该区域经理所管理的门店权限内，则不能对该单据进行审核
            if (_vipScoreGift.GetContainBranchList(GVar.OperId.ToString().Trim(), ctl00_hidSheet_No.Text.Trim()) > 0)
            {
                BasePage.Alert("操作失败，当前区域经理不能管理该积分赠送单作用的所有门店！", this.Page);
                return;
            }
        }
        // Only the operator logged in at branch "0000" may approve a sheet whose IsBranchList
        // count is above 1. Other branches are limited to sheets counting 0 or 1.
        if (GVar.LoginBranchNo.Equals("0000") == false && _vipScoreGift.IsBranchList(ctl00_hidSheet_No.Text.Trim()) > 1)
        {
            BasePage.Alert("操作失败，本积分赠送单涉及多个门店，只能由总部进行审核！", this.Page);
            return;
        }

        // ApproveSheet can still return false after the flag check passed, for example if the
        // sheet changed in between. The failure alert covers deleted, approved and stopped sheets.
        if (_vipScoreGift.ApproveSheet(ctl00_hidSheet_No.Text.Trim(), GVar.OperId))
        {
            SetData();
            BasePage.Alert("审核成功！", this.Page);
            return;
        }
        BasePage.Alert("审核失败，积分赠送单据可能已被删除、已审核或已终止！", this.Page);
        return;
    }

    /// <summary>
    /// Repeats btnQuery_Click's validation and rebind so the grid reflects the changed sheet. If a
    /// date box is invalid, the grid is not refreshed, although the approve or stop has already
    /// been saved.
    /// </summary>
    private void SetData()
    {
        DateTime operDateStart = DateTime.Now;
        DateTime operDateEnd = DateTime.Now;
        if (!DateTime.TryParse(txtOperDate.Text, out operDateStart))
        {
            BasePage.Alert("有效开始日期有误,请重新输入！", this.Page);
        }
        else if (!DateTime.TryParse(txtOperDate.Text2, out operDateEnd))
        {
            BasePage.Alert("有效结束日期有误,请重新输入！", this.Page);
        }
        else if (operDateStart > operDateEnd)
        {
            BasePage.Alert("有效开始日期不能大于有效结束日期,请重新输入！", this.Page);
        }
        else
        {
            gvSheetQuery.CurrentPageIndex = 0;
            gvSheetQuery.Attributes["SortExpression"] = null;
            gvSheetQuery.Attributes["SortDirection"] = null;
            gvSheetQuery.DataTableBing();
        }
    }

    /// <summary>
    /// Stopping is allowed only for flag "1". Any other flag, including an empty or unknown one,
    /// falls through to the final alert.
    /// </summary>
    protected void btnStop_Click(object sender, EventArgs e)
    {
        string approveFlag = _vipScoreGift.GetApproveFlag(ctl00_hidSheet_No.Text.Trim());
        if (approveFlag == "1")
        {
            if (GVar.IsAreaOper)
            {
                //如果存在多家门店并且该门店不在该区域经理所管理的门店权限内，则不能对该单据进行终止
                if (_vipScoreGift.GetContainBranchList(GVar.OperId.ToString().Trim(), ctl00_hidSheet_No.Text.Trim()) > 0)
                {
                    BasePage.Alert("操作失败，当前区域经理不能管理该积分赠送单作用的所有门店！", this.Page);
                    return;
                }
            }
            if (GVar.LoginBranchNo.Equals("0000") == false && _vipScoreGift.IsBranchList(ctl00_hidSheet_No.Text.Trim()) > 1)
            {
                BasePage.Alert("操作失败，本积分赠送单涉及多个门店，只能由总部进行审核！",this.Page);
                return;
            }
            // The scope checks run only inside the approved branch, so stopped or unapproved
            // sheets never reach StopSheet.
            if (_vipScoreGift.StopSheet(ctl00_hidSheet_No.Text.Trim(), GVar.OperId))
            {
                SetData();
                BasePage.Alert("终止成功！", this.Page);
                return ;
            }
            BasePage.Alert("终止失败，本积分赠送单可能已被删除或已终止！", this.Page);
            return;
        }
        else if (approveFlag == "2")
        {
            BasePage.Alert("该本积分赠送单已终止!", this.Page);
            return;
        }
        BasePage.Alert("只有已审核的本积分赠送单才可以终止!", this.Page);
    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // Deletion is allowed only when the flag is neither "1" nor "2".
        string approveFlag = _vipScoreGift.GetApproveFlag(ctl00_hidSheet_No.Text.Trim());
        if (approveFlag == "1")
        {
            BasePage.Alert("已审核的积分赠送单不能删除！", this.Page);
            return;
        }
        else if (approveFlag == "2")
        {
            BasePage.Alert("已终止的积分赠送单不能删除！", this.Page);
            return;
        }

        if (GVar.IsAreaOper)
        {
            //如果存在多家门店并且该门店不在该区域经理所管理的门店权限内，则不能对该单据进行删除
            if (_vipScoreGift.GetContainBranchList(GVar.OperId.ToString().Trim(), ctl00_hidSheet_No.Text.Trim()) > 0)
            {
                BasePage.Alert("操作失败，当前区域经理不能管理该积分赠送单作用的所有门店！", this.Page);
                return ;
            }
        }
        if (GVar.LoginBranchNo.Equals("0000") == false && _vipScoreGift.IsBranchList(ctl00_hidSheet_No.Text.Trim()) > 1)
        {
            BasePage.Alert("操作失败，本积分赠送单涉及多个门店，只能由总部进行删除！", this.Page);
            return;
        }
        // The result of DeleteSheet is not checked before the success alert.
        _vipScoreGift.DeleteSheet(ctl00_hidSheet_No.Text.Trim());
        BasePage.Alert("删除成功！", this.Page);
        // Clearing the hidden number keeps later actions from targeting the removed sheet. The
        // rebind keeps the current page index and sort, unlike btnQuery_Click.
        ctl00_hidSheet_No.Text = "";
        gvSheetQuery.DataTableBing();
    }

    protected void btnCopy_Click(object sender, EventArgs e)
    {
        // pageIndex is read but not used below.
        int pageIndex = gvSheetQuery.CurrentPageIndex;
        string strScript = @"var iWidth=800;var iHeight=450;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        // The dialog opens with operType=2 for the selected sheet, with dashes removed and escaped
        // once, unlike the row links. Afterwards btnQuery is clicked to requery.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> " + strScript + "window.showModalDialog('VipScoreGiftSheetSet.aspx?operType=2&filter="
            + DateTime.Now.Ticks.ToString()
            + "&menuId=" + Uri.EscapeDataString(Request.QueryString["menuId"].ToString())
            + "&sheet_no=" + Uri.EscapeDataString(ctl00_hidSheet_No.Text.Trim().Replace("-", ""))
            + "',window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=积分赠送单据维护;center=yes; scroll=no; resizable=no; status=no');document.getElementById('btnQuery').click();</script>", false);
    }

    protected void btnPrint_Click(object sender, EventArgs e)
    {
        if (this.gvSheetQuery.RowCount == 0)
        {
            BasePage.Alert("当前列表无数据，不能打印！", this.Page);
            return;
        }
        // Demo or no-dog sessions can print only when the print_demo_use system value is exactly
        // "1".
        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }
        CommReport commreport = new CommReport();
        // Query-string lookups in ASP.NET ignore case, so "MenuId" reads the same value as
        // "menuId".
        string menuId = Request.QueryString["MenuId"].ToString();
        string reportName = "BasicCode";
        ReportParameter[] args = new ReportParameter[3];
        args[0] = new ReportParameter("inoper_id", GVar.OperName);
        args[1] = new ReportParameter("print_title", CommonBLL.GetMenuName(menuId).Trim());
        args[2] = new ReportParameter("searchTime", "");
        PagingBase pageModel = new PagingBase();
        // GeAllData asks GetList for every matching row rather than one page, still filtered by
        // GetConditions.
        pageModel.GeAllData = true; //打印取全部数据
        commreport.menuId = menuId;
        commreport.listDf = gvSheetQuery.Columns;
        commreport.rptParam = args;
        DataTable dt = _vipScoreGift.GetList(pageModel, GetConditions()).ResultDt;
        commreport.dtdata = dt;
        // The report viewer opened below reads the CommReport from session under "pintQryData", so
        // the session entry must be set before the window script runs.
        Session["pintQryData"] = commreport;
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", "<script>var win=window.open('../../RdlcDoc/ReportShow.aspx?ReportName=" + reportName + "&menuId=" + Uri.EscapeDataString(menuId) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');  </script>", false);
    }

    protected void btnSet_Click(object sender, EventArgs e)
    {
        string menuId = Request.QueryString["menuId"].ToString();
        int reportType = 1;
        // Report type 1 matches the type passed to ColumnsSetting in Page_Load and
        // gvSheetQuery_Bind, so the settings window edits the same column layout this grid uses.
        BasePage.OpenColumnsSettingWindow(menuId, reportType, GVar.OperId, this.gvSheetQuery, this.Page, btnQuery.ClientID, null);
    }
}
