/*
 * Lists VIP points rule sheets in a paged grid and lets the user approve, stop, delete, copy or
 * print them. On the first request Page_Load fills in the default date range and column layout.
 * gvSheetQuery_Bind then turns the grid's paging state and the filters from GetConditions into a
 * BLL query and writes the paging model back to the grid. The approve, stop and delete handlers
 * act on the sheet number in the ctl00_hidSheet_No text box. Each re-reads the sheet's approve
 * flag, checks area and branch scope, calls the BLL, and then reloads the list.
 */
using aspose = Aspose.Cells;
using NPOI.XSSF.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Microsoft.Reporting.WebForms;
using System.Collections.Generic;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.Common;
using EVMETOR.ExceptionHelper;
using JalviNo.eShop.FrameWorkLib.Log4Net;

public partial class ProCode_Vip_VipScoreRuleSheet : BasePage
{
    /// <summary>
    /// One BLL instance per page object; WebForms builds a new page object for every request, so
    /// nothing here is shared between requests.
    /// </summary>
    private RmVipScoreRuleSheetBll _vipScoreRule = new RmVipScoreRuleSheetBll();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The menuId is JS-encoded before it goes inside the single-quoted onclick argument; a
            // request without menuId fails here because ToString is called on null.
            btnInsert.Attributes.Add("onclick", "OpenPromotionGuide('" + JsString(Request.QueryString["menuId"].ToString()) + "');");
            // The default start date is one month back. If the system value Query_Day is set, it
            // replaces this: with Query_Day "7" on the 15th, the start becomes the 8th. int.Parse
            // throws if that value is not numeric.
            txtOperDate.Text = PubClass.FormatDate(DateTime.Now.AddMonths(-1));
            if (PubClass.GetSystemValue("Query_Day").Trim() != "")
            {
                txtOperDate.Text = PubClass.FormatDate(DateTime.Now.AddDays(-int.Parse(PubClass.GetSystemValue("Query_Day").Trim())));
            }

            txtOperDate.Text2 = PubClass.FormatDate(DateTime.Now);

            // 设置列头
            ColumnsSetting.DefaultSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvSheetQuery);
            ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvSheetQuery);

            // 绑定查询数据
            gvSheetQuery.DataTableBing();
        }

        // These scripts sit outside the IsPostBack block, so they are registered again on every
        // postback and redo the layout after each refresh.
        RegisterJs("SetDivHegith(7, '', 'SheetDetailDiv');", this.Page);
        RegisterJs2("", "SetHeader('div_RootHeader','gvSheetQuery', 'SheetDetailDiv')", this.Page);
    }

    protected void gvSheetQuery_Bind()
    {
        // 获取列头配置参数
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvSheetQuery);

        // 获取分页条件
        PagingBase _paging = ColumnsSetting.GetPagingModel(gvSheetQuery);

        // 汇总联合查询条件
        Dictionary<string, string> _conditions = GetConditions();

        // The paging object is passed in and then copied back into the grid, so the page counts
        // the BLL sets on it reach the pager.
        _vipScoreRule.GetList(_paging, _conditions);

        // 回写分页参数
        ColumnsSetting.SetPagingModel(_paging, gvSheetQuery);

    }

    /// <summary>
    /// For data rows only, the sheet number cell becomes a javascript: link. It opens the
    /// maintenance dialog with operType=3 for that row's sheet, and after the dialog closes it
    /// clicks btnQuery to reload.
    /// </summary>
    protected void gvSheetQuery_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // filter carries the current tick count, so the dialog URL is different on every
            // render; the raw trimmed sheet_no is sent, while the link text shows the formatted
            // number.
            string vJs = @" var iWidth=800;var iHeight=450;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;
                        window.showModalDialog('VipScoreRuleSheetSet.aspx?operType=3&filter=" + DateTime.Now.Ticks.ToString() + "&menuId=" + JsString(Request.QueryString["menuId"].ToString()) + "&sheet_no=" + JsString((e.Row.DataItem as DataRowView)["sheet_no"].ToString().Trim()) + "',window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=积分规则单维护;center=yes; scroll=no; resizable=no; status=no');document.getElementById('btnQuery').click();";
            // Only a non-negative index is used. The cell's first control is cast to HyperLink, so
            // the sheet_no column must render a hyperlink.
            int _nSheetNo = gvSheetQuery.GetColIndex("sheet_no");
            if (_nSheetNo >= 0)
            {
                ((HyperLink)e.Row.Cells[_nSheetNo].Controls[0]).NavigateUrl = "javascript:" + vJs;
                ((HyperLink)e.Row.Cells[_nSheetNo].Controls[0]).Text = SIFunctions.FormatSheetNo((e.Row.DataItem as DataRowView)["sheet_no"].ToString().Trim());
                ((HyperLink)e.Row.Cells[_nSheetNo].Controls[0]).Style.Add("text-decoration", "underline");
                ((HyperLink)e.Row.Cells[_nSheetNo].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';");
                ((HyperLink)e.Row.Cells[_nSheetNo].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");
            }
        }
    }

    private static string JsString(string value)
    {
        return HttpUtility.JavaScriptStringEncode(value).Replace("%", "\\u0025");
    }

    private Dictionary<string, string> GetConditions()
    {
        // Only non-empty filters are added, so an empty form queries by the data grant conditions
        // alone.
        Dictionary<string, string> _conditions = new Dictionary<string, string>();

        if (!string.IsNullOrEmpty(txtOperDate.Text.Trim()))
        {
            _conditions.Add("oper_date_start", txtOperDate.Text.Trim());
        }
        if (!string.IsNullOrEmpty(txtOperDate.Text2.Trim()))
        {
            _conditions.Add("oper_date_end", txtOperDate.Text2.Trim());
        }
        // Dashes are stripped before the test, so an input of only dashes adds no filter;
        // "SR-2401" becomes "SR2401%".
        if (!string.IsNullOrEmpty(txtSheetNo.Text.Trim().Replace("-", string.Empty)))
        {
            _conditions.Add("sheet_no", txtSheetNo.Text.Trim().Replace("-", string.Empty) + "%");
        }
        if (!string.IsNullOrEmpty(txtOperID.objNo.Text.Trim()))
        {
            _conditions.Add("oper_man", txtOperID.objNo.Text.Trim());
        }
        if (!string.IsNullOrEmpty(rblApproveFlag.SelectedValue))
        {
            _conditions.Add("approve_flag", rblApproveFlag.SelectedValue);
        }
        if (!string.IsNullOrEmpty(txtVipType.objNo.Text.Trim()))
        {
            _conditions.Add("vip_type", txtVipType.objNo.Text.Trim());
        }
        // The base page adds more entries to the same dictionary; Dictionary.Add throws if it
        // repeats a key already added above.
        GetDataGrantConditions(ref _conditions);

        return _conditions;
    }

    protected void btnQuery_Click(object sender, EventArgs e)
    {
        DateTime dtFrom = DateTime.Now;
        DateTime dtTo = DateTime.Now;
        // Both dates must parse and the start must not be after the end; otherwise the user is
        // alerted and the grid is left as it was.
        if (!DateTime.TryParse(txtOperDate.Text, out dtFrom))
        {
            Alert("操作开始日期有误,请重新输入！", this.Page);
            return;
        }
        if (!DateTime.TryParse(txtOperDate.Text2, out dtTo))
        {
            Alert("操作结束日期有误,请重新输入！", this.Page);
            return;
        }
        if (dtFrom > dtTo)
        {
            Alert("操作开始日期不能大于结束日期,请重新输入！", this.Page);
            return;
        }
        // A new query always starts on page 0 with the sort state cleared, so an old page index or
        // sort cannot carry over to a smaller result.
        gvSheetQuery.CurrentPageIndex = 0;
        gvSheetQuery.Attributes["SortExpression"] = null;
        gvSheetQuery.Attributes["SortDirection"] = null;
        gvSheetQuery.DataTableBing();
    }

    protected void btnApprove_Click(object sender, EventArgs e)
    {
        // Flag "1" means approved and "2" means stopped, going by the alerts; any other value,
        // including an unknown sheet, goes on to the scope checks.
        string _vFlag = _vipScoreRule.GetApproveFlag(ctl00_hidSheet_No.Text.Trim());
        if (_vFlag == "1")
        {
            Alert("该积分规则单已审核！", this.Page);
            return;
        }
        else if (_vFlag == "2")
        {
            Alert("已终止的积分规则单不能审核!", this.Page);
            return;
        }

        if (GVar.IsAreaOper)
        {
            // A count above zero means the sheet covers branches this area operator does not
            // manage, so the action is refused.
            if (_vipScoreRule.GetContainBranchList(GVar.OperId.ToString().Trim(), ctl00_hidSheet_No.Text.Trim()) > 0)
            {
                Alert("操作失败，当前区域经理不能管理该积分规则单作用的所有门店！", this.Page);
                return;
            }
        }
        // Only branch "0000" may act on a sheet that covers more than one branch; other logins are
        // limited to single-branch sheets.
        if (!GVar.LoginBranchNo.Equals("0000"))
        {
            if (_vipScoreRule.IsBranchList(ctl00_hidSheet_No.Text.Trim()) > 1)
            {
                Alert("操作失败，本积分规则单涉及多个门店，只能由总部进行审核！", this.Page);
                return;
            }
        }
        // ApproveSheet can still return false if the sheet changed after the flag was read, which
        // is why the failure alert lists deleted, approved or stopped.
        if (_vipScoreRule.ApproveSheet(ctl00_hidSheet_No.Text.Trim(), GVar.OperId))
        {
            SetData();
            Alert("审核成功！", this.Page);
        }
        else
        {
            Alert("审核失败，积分规则单据可能已被删除、已审核或已终止！", this.Page);
        }
    }

    /// <summary>
    /// 查询
    /// </summary>
    private void SetData()
    {
        // Same checks and reset as btnQuery_Click with different wording. If the dates fail to
        // parse, the list is not reloaded, but the caller still shows its success alert.
        DateTime dtFrom = DateTime.Now;
        DateTime dtTo = DateTime.Now;
        if (!DateTime.TryParse(txtOperDate.Text, out dtFrom))
        {
            Alert("有效开始日期有误,请重新输入！", this.Page);
            return;
        }
        if (!DateTime.TryParse(txtOperDate.Text2, out dtTo))
        {
            Alert("有效结束日期有误,请重新输入！", this.Page);
            return;
        }
        if (dtFrom > dtTo)
        {
            Alert("有效开始日期不能大于有效结束日期,请重新输入！", this.Page);
            return;
        }
        gvSheetQuery.CurrentPageIndex = 0;
        gvSheetQuery.Attributes["SortExpression"] = null;
        gvSheetQuery.Attributes["SortDirection"] = null;
        gvSheetQuery.DataTableBing();
    }

    protected void btnStop_Click(object sender, EventArgs e)
    {

        string _vFlag = _vipScoreRule.GetApproveFlag(ctl00_hidSheet_No.Text.Trim());
        // Only an approved sheet (flag "1") can be stopped, after the same area and branch checks
        // that approval uses.
        if (_vFlag == "1")
        {
            if (GVar.IsAreaOper)
            {
                if (_vipScoreRule.GetContainBranchList(GVar.OperId.ToString().Trim(), ctl00_hidSheet_No.Text.Trim()) > 0)
                {
                    Alert("操作失败，当前区域经理不能管理该积分规则单作用的所有门店！", this.Page);
                    return;
                }
            }
            if (!GVar.LoginBranchNo.Equals("0000"))
            {
                if (_vipScoreRule.IsBranchList(ctl00_hidSheet_No.Text.Trim()) > 1)
                {
                    Alert("操作失败，本积分规则单涉及多个门店，只能由总部进行审核！", this.Page);
                    return;
                }
            }
            if (_vipScoreRule.StopSheet(ctl00_hidSheet_No.Text.Trim(), GVar.OperId))
            {
                SetData();
                Alert("终止成功！", this.Page);
            }
            else
            {
                Alert("终止失败，本积分规则单可能已被删除或已终止！", this.Page);
            }
        }
        else if (_vFlag == "2")
        {
            Alert("该本积分规则单已终止!", this.Page);
        }
        else
        {
            Alert("只有已审核的本积分规则单才可以终止!", this.Page);
        }

    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // Approved or stopped sheets cannot be deleted; only sheets with some other flag reach the
        // scope checks.
        string _vFlag = _vipScoreRule.GetApproveFlag(ctl00_hidSheet_No.Text.Trim());
        if (_vFlag == "1")
        {
            Alert("已审核的积分规则单不能删除！", this.Page);
            return;
        }
        else if (_vFlag == "2")
        {
            Alert("已终止的积分规则单不能删除！", this.Page);
            return;
        }
        if (GVar.IsAreaOper)
        {
            if (_vipScoreRule.GetContainBranchList(GVar.OperId.ToString().Trim(), ctl00_hidSheet_No.Text.Trim()) > 0)
            {
                Alert("操作失败，当前区域经理不能管理该积分规则单作用的所有门店！", this.Page);
                return;
            }
        }
        if (!GVar.LoginBranchNo.Equals("0000"))
        {
            if (_vipScoreRule.IsBranchList(ctl00_hidSheet_No.Text.Trim()) > 1)
            {
                Alert("操作失败，本积分规则单涉及多个门店，只能由总部进行删除！", this.Page);
                return;
            }
        }
        _vipScoreRule.DeleteSheet(ctl00_hidSheet_No.Text.Trim());
        Alert("删除成功！", this.Page);
        // The hidden selection is cleared before the reload, so later clicks do not target the
        // deleted sheet. btnQuery_Click re-checks the dates and returns to page 0.
        ctl00_hidSheet_No.Text = "";
        btnQuery_Click(sender, e);

    }


    protected void btnCopy_Click(object sender, EventArgs e)
    {
        string vJs = @"var iWidth=800;var iHeight=450;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        // Opens the maintenance dialog with operType=2 for the selected sheet, dashes removed,
        // then clicks btnQuery to reload after it closes.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> " + vJs + "window.showModalDialog('VipScoreRuleSheetSet.aspx?operType=2&filter=" + DateTime.Now.Ticks.ToString() + "&menuId=" + JsString(Request.QueryString["menuId"].ToString()) + "&sheet_no=" + JsString(ctl00_hidSheet_No.Text.Trim().Replace("-", "")) + "',window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=积分规则单据维护;center=yes; scroll=no; resizable=no; status=no');document.getElementById('btnQuery').click();</script>", false);
        return;

    }

    protected void btnPrint_Click(object sender, EventArgs e)
    {
        if (gvSheetQuery.RowCount == 0)
        {
            Alert("当前列表无数据，不能打印！", this.Page);
            return;
        }
        // In demo or no-dongle mode, printing is blocked unless the system value print_demo_use is
        // "1".
        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }
        CommReport _comm = new CommReport();
        // QueryString lookups in ASP.NET ignore case, so "MenuId" finds the same value as
        // "menuId".
        string _menuId = Request.QueryString["MenuId"].ToString();
        string _vRdlcName = "BasicCode";

        ReportParameter paramter1 = new ReportParameter("inoper_id", GVar.OperName);
        ReportParameter paramter2 = new ReportParameter("print_title", CommonBLL.GetMenuName(_menuId).Trim());
        ReportParameter paramter3 = new ReportParameter("searchTime", "");
        ReportParameter[] _rptParam ={ paramter1, paramter2, paramter3 };

        PagingBase _paging = new PagingBase();
        // The print query asks for all matching rows, not just the grid's current page, using the
        // same filters as the screen.
        _paging.GeAllData = true;

        _comm.menuId = _menuId;
        _comm.listDf = this.gvSheetQuery.Columns;
        _comm.rptParam = _rptParam;
        _comm.dtdata = _vipScoreRule.GetList(_paging, GetConditions()).ResultDt;

        // The report page reads its data, columns and parameters from this session entry, so the
        // entry must be set before the window opens.
        Session["pintQryData"] = _comm;
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", "<script>var win=window.open('../../RdlcDoc/ReportShow.aspx?ReportName=" + _vRdlcName + "&menuId=" + JsString(_menuId) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');  </script>", false);
        return;

    }

    protected void btnSet_Click(object sender, EventArgs e)
    {
        string _menuId = Request.QueryString["menuId"].ToString();
        int _iUserType = 1;

        // Opens the column layout editor for user type 1, the same type loaded in Page_Load, and
        // passes btnQuery's client id to it.
        BasePage.OpenColumnsSettingWindow(_menuId, _iUserType, GVar.OperId, this.gvSheetQuery, this.Page, btnQuery.ClientID, null);
    }
    
}
