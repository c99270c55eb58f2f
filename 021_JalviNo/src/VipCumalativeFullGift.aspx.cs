/*
 * Lists member cumulative-purchase gift sheets in a paged grid and runs their lifecycle actions:
 * query, copy, delete, approve, suspend, restore, stop, print and column setup. GetConditions
 * turns the filter controls into a dictionary, which goes with the grid's paging model to
 * _vipScoreRule.GetList. The delete, approve, suspend, restore and stop handlers act on the sheet
 * number held in ctl00_hidSheet_No. Each checks the approval flag and the operator's branch scope
 * through _vipScoreRule, calls the matching business method, then reloads the grid. Edit and copy
 * dialogs open through client script built here, with values escaped by EncodeUrlParam.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.Reporting.WebForms;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;

public partial class ProCode_Vip_VipCumalativeFullGift : BasePage
{
    /// <summary>
    /// Every data read, state lookup and sheet change in this page goes through this one business
    /// object.
    /// </summary>
    private RmVipCumalativeFullGiftBll _vipScoreRule = new RmVipCumalativeFullGiftBll();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Defaults are set only on the first request, so dates and settings the user changes
        // survive postbacks.
        if (!IsPostBack)
        {
            // The menu id is JavaScript-escaped because it is placed inside a single-quoted script
            // argument.
            btnInsert.Attributes.Add("onclick", "OpenPromotionGuide('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["menuId"].ToString()) + "');");
            //默认查询近一个月的单据
            txtOperDate.Text = PubClass.FormatDate(DateTime.Now.AddMonths(-1));
            //如果系统查询中设置默认单据查询范围
            if (PubClass.GetSystemValue("Query_Day").Trim() != "")
            {
                // A configured Query_Day replaces the one-month default; for example, "7" sets the
                // start date to today minus 7 days, and a value that is not an integer makes
                // int.Parse throw.
                txtOperDate.Text = PubClass.FormatDate(DateTime.Now.AddDays(-int.Parse(PubClass.GetSystemValue("Query_Day").Trim())));
            }
            // The end of the range defaults to today, so the first load shows sheets from the
            // start date up to now.
            txtOperDate.Text2 = PubClass.FormatDate(DateTime.Now);
            // 设置显示行  默认设置和个性化设置可以同时存在，个性化设置先判断  设置显示列
            ColumnsSetting.DefaultSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvSheetQuery);
            // GetSettings runs after DefaultSettings with the same menu id and grid category 1.
            ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvSheetQuery);

            //直接查询符合条件的数据
            gvSheetQuery.DataTableBing();
        }
        // These two scripts sit outside the IsPostBack block, so they are registered on every
        // request, postbacks included.
        RegisterJs("SetDivHegith(7, '', 'SheetDetailDiv');", this.Page);
        RegisterJs2("", "SetHeader('div_RootHeader','gvSheetQuery', 'SheetDetailDiv')", this.Page);
    }

    /// <summary>
    /// 会员累积买满赠资料绑定数据
    /// </summary>
    protected void gvSheetQuery_Bind()
    {
        //绑定DataGrid  设置显示列
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvSheetQuery);
        // The paging model carries the grid's current page and sort. GetList's return value is not
        // used here; the grid is updated from pagingmodel afterwards.
        PagingBase pagingmodel = ColumnsSetting.GetPagingModel(gvSheetQuery);
        Dictionary<string, string> cons = GetConditions();
        _vipScoreRule.GetList(pagingmodel, cons); 
        ColumnsSetting.SetPagingModel(pagingmodel, gvSheetQuery);
    }
    /// <summary>
    /// 给表格添加单据号的
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvSheetQuery_RowDataBound(Object sender, GridViewRowEventArgs e)
    {
        // Header, footer and pager rows are skipped; only data rows carry a sheet_no value.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // The Ticks value changes on every render, so each dialog URL is distinct. operType=3
            // opens the row's sheet. Because showModalDialog blocks, the trailing btnQuery click
            // runs only after the dialog closes, which refreshes the list.
            String Scripts = " var iWidth=800;var iHeight=500;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;\r\n                        window.showModalDialog('VipCumalativeFullGiftSet.aspx?operType=3&filter=" + DateTime.Now.Ticks.ToString() + "&menuId=" + EncodeUrlParam(Request.QueryString["menuId"].ToString()) + "&sheet_no=" + EncodeUrlParam((e.Row.DataItem as DataRowView)["sheet_no"].ToString().Trim()) + "',window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=会员累积买满赠单据维护;center=yes; scroll=no; resizable=no; status=no');document.getElementById('btnQuery').click();";
            // The link is set up only when GetColIndex gives a non-negative index for sheet_no.
            int colSheetNo = gvSheetQuery.GetColIndex("sheet_no");
            if (colSheetNo >= 0)
            {
                (e.Row.Cells[colSheetNo].Controls[0] as HyperLink).NavigateUrl = "javascript:" + Scripts;
                (e.Row.Cells[colSheetNo].Controls[0] as HyperLink).Text = EVMETOR.Common.SIFunctions.FormatSheetNo((e.Row.DataItem as DataRowView)["sheet_no"].ToString().Trim());
                (e.Row.Cells[colSheetNo].Controls[0] as HyperLink).Style.Add("text-decoration", "underline");
                (e.Row.Cells[colSheetNo].Controls[0] as HyperLink).Attributes.Add("onmouseover", "this.style.color='red';");
                (e.Row.Cells[colSheetNo].Controls[0] as HyperLink).Attributes.Add("onmouseout", "this.style.color='black';");

            }
        }
    }

    /// <summary>
    /// 获取查询条件的方法
    /// </summary>
    /// <returns></returns>
    private Dictionary<string, string> GetConditions()
    {
        // A filter is added only when its control holds a non-empty value, so blank fields put no
        // condition on the list.
        Dictionary<string, string> cons = new Dictionary<string, string>();
        //操作日期范围
        if (!string.IsNullOrEmpty(txtOperDate.Text.Trim()))
        {
            cons.Add("oper_date_start", txtOperDate.Text.Trim());
        }
        if (!string.IsNullOrEmpty(txtOperDate.Text2.Trim()))
        {
            cons.Add("oper_date_end", txtOperDate.Text2.Trim());
        }
        if (!string.IsNullOrEmpty(txtSheetNo.Text.Trim().Replace("-", string.Empty)))
        {
            // Hyphens are stripped and a trailing % is added; for example, " MV-0012 " becomes
            // "MV0012%". Input made only of hyphens adds no condition.
            cons.Add("sheet_no", txtSheetNo.Text.Trim().Replace("-", string.Empty) + "%");
        }
        //操作员号码
        if (!string.IsNullOrEmpty(txtOperID.objNo.Text.Trim()))
        {
            cons.Add("oper_man", txtOperID.objNo.Text.Trim());
        }
        //单据审核状态
        if (!string.IsNullOrEmpty(rblApproveFlag.SelectedValue))
        {
            cons.Add("approve_flag", rblApproveFlag.SelectedValue);
        }

        if (!string.IsNullOrEmpty(txtVipType.objNo.Text.Trim()))
        {
            cons.Add("vip_type", txtVipType.objNo.Text.Trim());
        }

        //会员累积买满赠权限控制
        GetDataGrantConditions(ref cons);
        // The returned dictionary also holds whatever GetDataGrantConditions added for the
        // operator's data rights.
        return cons;
    }

    /// <summary>
    /// 查询按钮事件
    /// </summary>
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        // Both dates must parse, and the start date must not be later than the end date, before
        // the grid is queried.
        DateTime dtInOperDate; //开始日期
        DateTime dtOutOperDate; //结束日期
        if (!DateTime.TryParse(this.txtOperDate.Text, out dtInOperDate))
        {
            Alert("操作开始日期有误,请重新输入！", this.Page);
            return;
        }
        if (!DateTime.TryParse(this.txtOperDate.Text2, out dtOutOperDate))
        {
            Alert("操作结束日期有误,请重新输入！", this.Page);
            return;
        }
        if (dtInOperDate > dtOutOperDate)
        {
            Alert("操作开始日期不能大于结束日期,请重新输入！", this.Page);
            return;
        }
        // Resetting the page index and clearing the sort attributes makes each new query start on
        // the first page with no sort.
        gvSheetQuery.CurrentPageIndex = 0;
        gvSheetQuery.Attributes["SortExpression"] = null;
        gvSheetQuery.Attributes["SortDirection"] = null;
        gvSheetQuery.DataTableBing();
    }
    /// <summary>
    /// 挂起 按钮事件
    /// </summary>
    protected void btnGqi_Click(object sender, EventArgs e)
    {
        // The suspend action requires an approved sheet that is not already suspended. It also
        // needs the branch-scope checks used by the other actions.
        string strSheetNo = this.ctl00_hidSheet_No.Text.Trim();
        string state = _vipScoreRule.GetApproveFlag(strSheetNo);
        // State "0" gets the not-yet-approved message and "2" gets the terminated message.
        if (state == "0")
        {
            Alert("该会员累积买满赠单据未审核不能挂起！", this.Page);
            return;
        }
        if (state == "2")
        {
            Alert("已终止的会员累积买满赠单据不能挂起!", this.Page);
            return;
        }
        // For an area operator, a count above zero means the sheet covers branches outside that
        // operator's scope, so the action is refused.
        if (GVar.IsAreaOper && _vipScoreRule.GetContainBranchList(GVar.OperId.ToString().Trim(), strSheetNo) > 0)
        {
            Alert("操作失败，当前区域经理不能管理该会员累积买满赠单据作用的所有门店！", this.Page);
            return;
        }
        //非总公司不能挂起涉及多个门店的单据
        if ((!GVar.LoginBranchNo.Equals("0000")) && _vipScoreRule.IsBranchList(strSheetNo) > 1)
        {
            Alert("操作失败，本会员累积买满赠单据涉及多个门店，只能由总部进行审核！", this.Page);
            return;
        }

        // GetPApproveFlag is a separate flag from GetApproveFlag; here "1" means the sheet is
        // already suspended.
        string p_state = _vipScoreRule.GetPApproveFlag(strSheetNo);
        if (p_state == "1")
        {
            Alert("该会员累积买满赠单据已挂起，无需重复操作！", this.Page);
            return;
        }
        if (_vipScoreRule.GqSheet(strSheetNo, GVar.OperId))
        {
            Alert("挂起成功！", this.Page);
            // The grid is re-queried through the query handler, so its date checks and page reset
            // also apply.
            btnQuery_Click(sender, e);
        }
        else
        {
            Alert("挂起失败，会员累积买满赠单据可能已被删除、已终止！", this.Page);
        }
    }
    /// <summary>
    /// 恢复
    /// </summary>
    protected void btnHfu_Click(object sender, EventArgs e)
    {
        // The restore action has no approval-state check other than rejecting terminated sheets;
        // it then needs the suspended flag to be other than "0".
        string strSheetNo = this.ctl00_hidSheet_No.Text.Trim();
        string state = _vipScoreRule.GetApproveFlag(strSheetNo);
        if (state == "2")
        {
            Alert("已终止的会员累积买满赠单据不能恢复!", this.Page);
            return;
        }
        if (GVar.IsAreaOper && _vipScoreRule.GetContainBranchList(GVar.OperId.ToString().Trim(), strSheetNo) > 0)
        {
            Alert("操作失败，当前区域经理不能管理该会员累积买满赠单据作用的所有门店！", this.Page);
            return;
        }
        //非总公司不能恢复涉及多个门店的单据
        if ((!GVar.LoginBranchNo.Equals("0000")) && _vipScoreRule.IsBranchList(strSheetNo) > 1)
        {
            Alert("操作失败，本会员累积买满赠单据涉及多个门店，只能由总部进行审核！", this.Page);
            return;
        }

        string p_state = _vipScoreRule.GetPApproveFlag(strSheetNo);
        // A p_state of "0" gets the not-suspended message, so restore proceeds only for other
        // values.
        if (p_state == "0")
        {
            Alert("该会员累积买满赠单据并非挂起状态，无需恢复！", this.Page);
            return;
        }
        if (_vipScoreRule.HfSheet(strSheetNo, GVar.OperId))
        {
            Alert("恢复成功！", this.Page);
            btnQuery_Click(sender, e);
        }
        else
        {
            Alert("恢复失败，会员累积买满赠单据可能已被删除、已终止！", this.Page);
        }
    }

    /// <summary>
    /// 审核 按钮事件
    /// </summary>
    protected void btnApprove_Click(object sender, EventArgs e)
    {
        string strSheetNo = this.ctl00_hidSheet_No.Text.Trim();
        string state = _vipScoreRule.GetApproveFlag(strSheetNo);
        // Only sheets whose state is neither "1" (approved) nor "2" (terminated) reach the scope
        // checks and ApproveSheet.
        if (state == "1")
        {
            Alert("该会员累积买满赠单据已审核！", this.Page);
            return;
        }
        if (state == "2")
        {
            Alert("已终止的会员累积买满赠单据不能审核!", this.Page);
            return;
        }
        if (GVar.IsAreaOper && _vipScoreRule.GetContainBranchList(GVar.OperId.ToString().Trim(), strSheetNo) > 0)
        {
            Alert("操作失败，当前区域经理不能管理该会员累积买满赠单据作用的所有门店！", this.Page);
            return;
        }
        //非总公司不能审核涉及多个门店的单据
        if ((!GVar.LoginBranchNo.Equals("0000")) && _vipScoreRule.IsBranchList(strSheetNo) > 1)
        {
            Alert("操作失败，本会员累积买满赠单据涉及多个门店，只能由总部进行审核！", this.Page);
            return;
        }
        if (_vipScoreRule.ApproveSheet(strSheetNo, GVar.OperId))
        {
            // The sheet is already approved when SetData runs. If the date range is invalid,
            // SetData only alerts and skips the refresh; it does not undo the approval.
            SetData();
            Alert("审核成功！", this.Page);
        }
        else
        {
            Alert("审核失败，会员累积买满赠单据可能已被删除、已审核或已终止！", this.Page);
        }
    }

    /// <summary>
    /// 表格刷新
    /// </summary>
    void SetData()
    {
        //检查日期
        DateTime dtInOperDate; //开始日期
        // SetData repeats the query handler's date checks and grid reset, but its messages speak
        // of effective dates.
        DateTime dtOutOperDate; //结束日期
        if (!DateTime.TryParse(this.txtOperDate.Text, out dtInOperDate))
        {
            Alert("有效开始日期有误,请重新输入！", this.Page);
            return;
        }
        if (!DateTime.TryParse(this.txtOperDate.Text2, out dtOutOperDate))
        {
            Alert("有效结束日期有误,请重新输入！", this.Page);
            return;
        }
        if (dtInOperDate > dtOutOperDate)
        {
            Alert("有效开始日期不能大于有效结束日期,请重新输入！", this.Page);
            return;
        }
        gvSheetQuery.CurrentPageIndex = 0;
        gvSheetQuery.Attributes["SortExpression"] = null;
        gvSheetQuery.Attributes["SortDirection"] = null;
        gvSheetQuery.DataTableBing();
    }
    /// <summary>
    /// 终止按钮事件
    /// </summary>
    protected void btnStop_Click(object sender, EventArgs e)
    {
        string strSheetNo = this.ctl00_hidSheet_No.Text.Trim();
        string state = _vipScoreRule.GetApproveFlag(strSheetNo);
        // Stop proceeds only from state "1". State "2" reports the sheet as already terminated,
        // and any other state gets the approved-only message.
        if (state == "1")
        {
            if (GVar.IsAreaOper && _vipScoreRule.GetContainBranchList(GVar.OperId.ToString().Trim(), strSheetNo) > 0)
            {
                Alert("操作失败，当前区域经理不能管理该会员累积买满赠单据作用的所有门店！", this.Page);
                return;
            }
            //非总公司不能终止涉及多个门店的单据
            if ((!GVar.LoginBranchNo.Equals("0000")) && _vipScoreRule.IsBranchList(strSheetNo) > 1)
            {
                Alert("操作失败，本会员累积买满赠单据涉及多个门店，只能由总部进行审核！", this.Page);
                return;
            }
            // The branch-scope checks run only inside the approved branch, just before StopSheet.
            if (_vipScoreRule.StopSheet(strSheetNo, GVar.OperId))
            {
                SetData();
                Alert("终止成功！", this.Page);
            }
            else
            {
                Alert("终止失败，本会员累积买满赠单据可能已被删除或已终止！", this.Page);
            }
        }
        else if (state == "2")
        {
            Alert("该本会员累积买满赠单据已终止!", this.Page);
        }
        else
        {
            Alert("只有已审核的本会员累积买满赠单据才可以终止!", this.Page);
        }
    }

    /// <summary>
    /// 删除会员累积买满赠单据按钮事件
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        string strSheetNo = this.ctl00_hidSheet_No.Text.Trim();
        // Delete is allowed only when the state is neither "1" nor "2"; states "1" and "2" are
        // rejected before any branch check runs.
        string state = _vipScoreRule.GetApproveFlag(strSheetNo);
        if (state == "1")
        {
            Alert("已审核的会员累积买满赠单据不能删除！", this.Page);
            return;
        }
        if (state == "2")
        {
            Alert("已终止的会员累积买满赠单据不能删除！", this.Page);
            return;
        }
        if (GVar.IsAreaOper && _vipScoreRule.GetContainBranchList(GVar.OperId.ToString().Trim(), strSheetNo) > 0)
        {
            Alert("操作失败，当前区域经理不能管理该会员累积买满赠单据作用的所有门店！", this.Page);
            return;
        }
        //非总公司不能删除涉及多个门店的单据
        if ((!GVar.LoginBranchNo.Equals("0000")) && _vipScoreRule.IsBranchList(strSheetNo) > 1)
        {
            Alert("操作失败，本会员累积买满赠单据涉及多个门店，只能由总部进行删除！", this.Page);
            return;
        }
        // DeleteSheet takes no operator id, unlike the approve, suspend, restore and stop calls.
        if (_vipScoreRule.DeleteSheet(strSheetNo))
        {
            Alert("删除成功！", this.Page);
            // Clearing the hidden sheet number keeps later button clicks from acting on the
            // deleted sheet.
            this.ctl00_hidSheet_No.Text = "";
            btnQuery_Click(sender, e);
        }
        else
        {
            Alert("删除失败，会员累积买满赠单据可能已被删除、已审核或已终止！", this.Page);
        }
    }

    /// <summary>
    /// 复制单据
    /// </summary>
    protected void btnCopy_Click(object sender, EventArgs e)
    {
        // iTop and iLeft are computed in this script but are not passed to the dialog features.
        string str = "var iWidth=800;var iHeight=500;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";

        // operType=2 opens the set page for copying the selected sheet, with hyphens removed from
        // its number. As a startup script it runs once the postback response loads, then clicks
        // btnQuery after the modal closes.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(),
        "SHOW", "<script> " + str + "window.showModalDialog('VipCumalativeFullGiftSet.aspx?operType=2&filter=" + DateTime.Now.Ticks.ToString() + "&menuId=" + EncodeUrlParam(Request.QueryString["menuId"].ToString()) + "&sheet_no=" + EncodeUrlParam(this.ctl00_hidSheet_No.Text.Trim().Replace("-", "")) + "',window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=会员累积买满赠单据维护;center=yes; scroll=no; resizable=no; status=no');document.getElementById('btnQuery').click();</script>", false);
    }
    /// <summary>
    /// 打印
    /// </summary>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        // Printing an empty list is refused before any report data is fetched.
        if (gvSheetQuery.RowCount == 0)
        {
            Alert("当前列表无数据，不能打印！", this.Page);
            return;
        }
        // In demo or IsNoneDog mode, printing works only when the system value print_demo_use is
        // exactly "1".
        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }
        CommReport rpt = new CommReport();
        // QueryString lookups ignore key case, so "MenuId" reads the same value as "menuId"
        // elsewhere.
        string MenuId = Request.QueryString["MenuId"].ToString();
        string gridViewName = "BasicCode";
        ReportParameter operIDPara = new ReportParameter("inoper_id", GVar.OperName);
        ReportParameter printTitlePara = new ReportParameter("print_title", CommonBLL.GetMenuName(MenuId).Trim());
        // The search time parameter is always passed as an empty string.
        ReportParameter searchTimePara = new ReportParameter("searchTime", "");
        ReportParameter[] _param = new ReportParameter[] { operIDPara, printTitlePara, searchTimePara };
        PagingBase pagingmodel = new PagingBase();
        // GeAllData asks GetList for every matching row instead of one page, using the same
        // filters as the grid.
        pagingmodel.GeAllData = true;
        rpt.menuId = MenuId;
        rpt.listDf = this.gvSheetQuery.Columns;
        rpt.rptParam = _param;
        //获取所有数据
        rpt.dtdata = _vipScoreRule.GetList(pagingmodel, GetConditions()).ResultDt; ;
        // The report object, with its columns, parameters and rows, is kept in session under
        // pintQryData. Only the report name and menu id go into the report window's URL.
        Session["pintQryData"] = rpt;
        // The report window is resized to the full available screen after it opens.
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", "<script>var win=window.open('../../RdlcDoc/ReportShow.aspx?ReportName=" + gridViewName + "&menuId=" + EncodeUrlParam(MenuId) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');  </script>", false);
    }

    /// <summary>
    /// 字段设置按钮  弹出设置窗口 设置查询列表显示列
    /// </summary>
    protected void btnSet_Click(object sender, EventArgs e)
    {
        string menu_Id = Request.QueryString["menuId"].ToString();
        // Category 1 matches the value used by the ColumnsSetting calls in Page_Load and
        // gvSheetQuery_Bind.
        int ctlgid = 1;
        // btnQuery's client id is passed along with the grid and page when the settings window is
        // opened.
        OpenColumnsSettingWindow(menu_Id, ctlgid, GVar.OperId, gvSheetQuery, this.Page, btnQuery.ClientID, null);
    }

    /// <summary>
    /// URL encoding runs first so the value is valid inside a query string, then JavaScript
    /// encoding makes it safe inside a single-quoted script literal; for example, "a b&amp;c"
    /// becomes "a+b%26c".
    /// </summary>
    private static string EncodeUrlParam(string value)
    {
        return HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(value));
    }
}
