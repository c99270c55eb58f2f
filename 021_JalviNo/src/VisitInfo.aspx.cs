/*
 * Backs a member revisit list page: it queries revisit records for a date range and optional
 * filters, shows them in a paged grid, and lets the user add, delete, print and open records. Grid
 * binding and printing both build their filters through GetConditions, so they see the same values
 * taken from the page controls. Saving from the insert panel, deleting, and the refresh button all
 * end in a grid rebind through DataTableBing, and the pop-up dialogs get btnRefresh's client id in
 * their URL. Values placed into client script are URL-encoded and then JavaScript-escaped by
 * ScriptUrlValue; HrefScriptUrlValue adds one more layer for javascript: links.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using Microsoft.Reporting.WebForms;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.Comm;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.Common;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.MODEL;

/// <summary>
/// 会员回访统计
/// </summary>
public partial class ProCode_Visit_VisitInfo : BasePage
{
    #region 成员
    private static int index;
    /// <summary>
    /// Business-layer objects used by this page: revisit subjects, member lookup, revisit records
    /// and revisit types.
    /// </summary>
    RMVipVisitMasterBll _rmVisitMaster = new RMVipVisitMasterBll();
    RMVipInfoBll _rmVipMaster = new RMVipInfoBll();
    RMVipVisitBll _rmVipVisitBll = new RMVipVisitBll();
    RMVipVisitClsBll _rmVipvisClsBll = new RMVipVisitClsBll();
    #endregion

    #region 属性
    /// <summary>
    /// Falls back to "0" when the ViewState entry is absent. The value is passed on as the
    /// VipManageByArea query condition.
    /// </summary>
    public string VipManageByArea
    {
        get { return ViewState["vip_manage_by_area"] == null ? "0" : ViewState["vip_manage_by_area"].ToString(); }
    }
    #endregion

    #region 页面事件

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The default start date is one month back. A non-blank Query_Day setting replaces it;
            // for example "7" gives today minus 7 days. int.Parse throws if the setting is not a
            // whole number.
            txtOperDate.Text = PubClass.FormatDate(DateTime.Now.AddMonths(-1));

            if (PubClass.GetSystemValue("Query_Day").Trim() != "")
            {
                txtOperDate.Text = PubClass.FormatDate(DateTime.Now.AddDays(-int.Parse(PubClass.GetSystemValue("Query_Day").Trim())));
            }

            txtOperDate.Text2 = PubClass.FormatDate(DateTime.Now);
            this.GetSubjectMaster1();

            // The column layout for this menu, layout key 1 and the current operator is applied to
            // the grid. Key 1 is the same key that btnSet_Click passes to the column settings
            // window.
            ColumnsSetting.DefaultSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvSheetQuery);
            ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvSheetQuery);
            gvSheetQuery.ResetEmptyData();
            txtVisitDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
            this.GetSubjectMaster();
            // On blur, focus moves back to the visit date box, or to the member box if that fails,
            // so focus cycles inside the insert panel. Clicking runs the client check
            // SaveCheckVisit first and cancels the postback when it returns false.
            btnSave.Attributes.Add("onblur", "try{document.all." + txtVisitDate.ClientID + ".focus();}catch(e){document.all." + txtVip.ClientID + ".focus();}");
            btnSave.Attributes.Add("onclick", "if(!SaveCheckVisit()) return false;");
            btnSave.Attributes.Add("onkeydown", "if(event.keyCode==13) {$('#" + btnSave.ClientID + "').click();}");
        }
        // These scripts run outside the IsPostBack check. The scroll area height and the fixed
        // header are therefore set up again after every round trip.
        RegisterJs("SetDivHegith(5, '', 'SheetDetailDiv');", this.Page);
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvSheetQuery', 'SheetDetailDiv')", this.Page);
    }
    #endregion

    #region 查询列表
    /// <summary>
    /// The grid's paging state is copied into a PagingBase model. GetVisitInfo runs the query with
    /// the page filters and fills the model, and the filled model is written back to the grid.
    /// </summary>
    protected void gvSheetQuery_Bind()
    {
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvSheetQuery);
        PagingBase model = ColumnsSetting.GetPagingModel(gvSheetQuery);
        Dictionary<string, string> dic = GetConditions();
        _rmVipVisitBll.GetVisitInfo(model, dic);
        ColumnsSetting.SetPagingModel(model, gvSheetQuery);
    }

    protected void gvSheetQuery_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // The current date range is read here so the detail dialog opens with the same range as
        // the list.
        string startDate = txtOperDate.Text.Trim();
        string endDate = txtOperDate.Text2.Trim();

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            string visitId = String.Empty;
            if (gvSheetQuery.DtSource != null)
            {
                // visit_id is looked up in the grid's data table by the row's index, not taken
                // from the row's DataItem. It stays empty when the grid has no data table.
                visitId = SIString.TryStr(gvSheetQuery.DtSource.Rows[e.Row.RowIndex]["visit_id"]);
            }
            // Builds the script that opens VisitDetail.aspx as a centred 720x510 modal dialog.
            // Every value is double-escaped because it ends up inside a javascript: href.
            // Math.random() is added at run time, so each opening uses a different URL.
            string Target = "var iWidth=720;var iHeight=510;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;\r\n                        window.showModalDialog('VisitDetail.aspx?menuId=" + HrefScriptUrlValue(Request.QueryString["menuId"].ToString()) + "&visitId=" + HrefScriptUrlValue(visitId) + "&cardId=" + HrefScriptUrlValue((e.Row.DataItem as DataRowView)["card_id"].ToString().Trim())
                + "&sub_no=" + HrefScriptUrlValue((e.Row.DataItem as DataRowView)["visit_subjectno"].ToString().Trim()) + "&Refreshid=" + btnRefresh.ClientID + "&beginDate=" + HrefScriptUrlValue(startDate) + "&endDate=" + HrefScriptUrlValue(endDate) + "&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px;title=" + Title + "回访登记; dialogWidth='+iWidth+'px;center=yes; scroll=no; resizable=no; status=no');";
            int colIndex = gvSheetQuery.GetColIndex("card_id");
            // The card_id column can be missing after column settings, which gives index -1; in
            // that case the row gets no link. The cell's first control is cast to HyperLink.
            if (colIndex >= 0)
            {
                ((HyperLink)e.Row.Cells[colIndex].Controls[0]).NavigateUrl = "javascript:" + Target;
                (((HyperLink)e.Row.Cells[colIndex].Controls[0])).Style.Add("text-decoration", "underline");
                (((HyperLink)e.Row.Cells[colIndex].Controls[0])).Attributes.Add("onmouseover", "this.style.color='red';");
                (((HyperLink)e.Row.Cells[colIndex].Controls[0])).Attributes.Add("onmouseout", "this.style.color='black';");
            }
        }
    }
    #endregion

    #region method
    private static string ScriptUrlValue(string value)
    {
        // A null value becomes empty. For example "a&b" becomes "a%26b" after URL encoding, and
        // JavaScript escaping then keeps it safe inside a quoted script string.
        return HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(value ?? string.Empty));
    }

    private static string HrefScriptUrlValue(string value)
    {
        // A browser percent-decodes a javascript: href before running it. Turning "%" into "%25"
        // means that "%26" survives as "%2526" in the href and is decoded back to "%26" when the
        // script runs.
        return ScriptUrlValue(value).Replace("%", "%25");
    }

    private Dictionary<string, string> GetConditions()
    {
        // Each filter field is added only when it is not blank after trimming, so an empty field
        // puts no condition on the query.
        Dictionary<string, string> conditions = new Dictionary<string, string>();
        if (!string.IsNullOrEmpty(txtOperDate.Text.Trim()))
            conditions.Add("oper_date_start", txtOperDate.Text.Trim());
        if (!string.IsNullOrEmpty(txtOperDate.Text2.Trim()))
            conditions.Add("oper_date_end", txtOperDate.Text2.Trim());
        if (!string.IsNullOrEmpty(rdoApproveFlag.SelectedValue))
            conditions.Add("visit_status", rdoApproveFlag.SelectedValue);
        if (!string.IsNullOrEmpty(ucVisitSubject.objNo.Text.Trim()))
            conditions.Add("sub_no", ucVisitSubject.objNo.Text.Trim());
        if (!string.IsNullOrEmpty(txtVipID.Text.Trim()))
            conditions.Add("card_id", txtVipID.Text.Trim());
        GetDataGrantConditions(ref conditions);
        // The keys below are always added after GetDataGrantConditions. Dictionary.Add throws if
        // that method has already put in any of them.
        string vip_otherbranch_qty = PubClass.GetSystemValue("vip_otherbranch_qty", "0");
        conditions.Add("vip_otherbranch_qty", vip_otherbranch_qty);
        conditions.Add("LoginBranchNo", GVar.LoginBranchNo);
        conditions.Add("VipManageByArea", VipManageByArea);
        conditions.Add("IsAreaOper", GVar.IsAreaOper ? "1" : "0");      //判断是否管理区部
        conditions.Add("CBranchAearNo", GVar.CBranchAearNo);            //对应的所属区部ID
        conditions.Add("TradeType", GVar.TradeType);
        conditions.Add("IsVipOnly", GVar.IsVipOnly);
        conditions.Add("sale_flag", GVar.Sale_flag.ToString());
        conditions.Add("sale_id", GVar.Sale_id);
        conditions.Add("oper_id", GVar.OperId);
        return conditions;
    }

    #endregion

    #region 事件

    protected void btnInsert_Click(object sender, EventArgs e)
    {
        // Only the size is used by the dialog features string; iTop and iLeft are declared but
        // left out of it.
        string iHeight = "var iWidth=660;var iHeight=423;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        ScriptManager.RegisterStartupScript(Page, GetType(), "SHOWs", "<script> " + iHeight + @"window.showModalDialog('AddVip.aspx?ComPage=1&menuId="
            + ScriptUrlValue(Request.QueryString["menuId"].ToString()) + "&Refreshid=" + btnRefresh.ClientID + "&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px;title="
            + Title + @"会员回访-新增; center=yes; scroll=no; resizable=no; status=no');</script>", false);
    }

    protected void btnQuery_Click(object sender, EventArgs e)
    {
        DateTime beginTime = DateTime.Now;
        // Both dates must parse and the start must not be later than the end. Otherwise an alert
        // is shown and no query runs.
        if (!DateTime.TryParse(txtOperDate.Text, out beginTime))
        {
            Alert("开始日期有误,请重新输入！", this.Page);
            return;
        }
        DateTime endTime = DateTime.Now;
        if (!DateTime.TryParse(txtOperDate.Text2, out endTime))
        {
            Alert("结束日期有误,请重新输入！", this.Page);
            return;
        }
        if (beginTime > endTime)
        {
            Alert("开始日期不能大于结束日期,请重新输入！", this.Page);
            return;
        }
        // The grid goes back to the first page so a new query does not open on a page number left
        // over from the previous result.
        gvSheetQuery.CurrentPageIndex = 0;
        gvSheetQuery.DataTableBing();
    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // hidVisitNo holds the selected visit number. Convert.ToDecimal throws if it is not
        // numeric.
        if (string.IsNullOrEmpty(hidVisitNo.Text.Trim()))
        {
            Alert("没有回访信息可以删除,请选择一笔再删除！", this.Page);
            return;
        }
        decimal visitNo = Convert.ToDecimal(hidVisitNo.Text.Trim());
        int result = _rmVipVisitBll.Delete(visitNo);
        if (result > 0)
        {
            Alert("删除成功！", this.Page);
        }
        else
        {
            Alert("删除失败！", this.Page);
        }
        // The selection is cleared and the grid is rebound whether the delete succeeded or failed.
        hidVisitNo.Text = "";
        gvSheetQuery.DataTableBing();
    }

    protected void btnSet_Click(object sender, EventArgs e)
    {
        string menuId = Request.QueryString["menuId"].ToString();
        int keyid = 1;
        BasePage.OpenColumnsSettingWindow(menuId, keyid, GVar.OperId, gvSheetQuery, this.Page, btnQuery.ClientID, null);
    }

    protected void btnPrint_Click(object sender, EventArgs e)
    {
        // Nothing is printed when the grid is empty. Under IsDemo or IsNoneDog, printing also
        // requires the print_demo_use setting to be "1".
        if (gvSheetQuery.RowCount == 0)
        {
            Alert("当前列表无数据，不能打印！", this.Page);
            return;
        }
        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            //判断试用版是否可以打印
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }

        //传参数到报表页面
        //1.登录人    2.报表名称   3.查询条件
        CommReport stn = new CommReport();
        // The query string is read as "MenuId" here and "menuId" elsewhere. ASP.NET query string
        // lookups ignore case, so both read the same value.
        string menuId = Request.QueryString["MenuId"].ToString();
        string reportName = "BasicCode";
        ReportParameter p1 = new ReportParameter("inoper_id", GVar.OperName);
        ReportParameter p2 = new ReportParameter("print_title", CommonBLL.GetMenuName(menuId).Trim());
        ReportParameter p3 = new ReportParameter("searchTime", "");

        ReportParameter[] rptParam = { p1, p2, p3 };
        //获得数据
        PagingBase newModel = new PagingBase();
        // A new PagingBase with GeAllData set asks for every matching row, not just the grid's
        // current page. It uses the same conditions as the grid.
        newModel.GeAllData = true;
        stn.menuId = menuId;
        stn.listDf = gvSheetQuery.Columns;
        stn.rptParam = rptParam;
        stn.dtdata = _rmVipVisitBll.GetVisitInfo(newModel, GetConditions()).ResultDt;
        // The report data, the grid columns and the parameters are placed in session before the
        // ReportShow.aspx window is opened.
        Session["pintQryData"] = stn;

        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(),
            "onrptprint", "<script>var win=window.open('../../RdlcDoc/ReportShow.aspx?ReportName=" + reportName + "&menuId=" + ScriptUrlValue(menuId) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');  </script>", false);
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        string[] cards = null;
        // txtVip holds either one card id or several joined by '|'. For example "A|B" goes to the
        // batch insert with ["A","B"], and "A|B|" also passes an empty third entry.
        string cardId = txtVip.Text;
        string visitSubjectno = ddlSubjects.SelectedValue.Trim();

        // The batch insert receives GVar.LoginBranchNo as operId.
        string operId = GVar.LoginBranchNo;
        string visitDate = txtVisitDate.Text.Trim();

        if (txtVisitDate.Text.Trim() == "")
        {
            Alert("请选择回访时间", this.Page);
            return;
        }
        if (cardId == "")
        {
            Alert("请选择会员！", this.Page);
            return;
        }
        if (cardId.Contains("|"))
        {
            cards = cardId.Split('|');
            int result1 = _rmVipVisitBll.InsertVipVisit(cards, visitSubjectno, visitDate, operId);
            if (result1 > 0)
            {
                Alert("会员回访单生成成功！", this.Page);
                txtVip.Text = "";
            }
            else
            {
                Alert("会员回访单生成失败，请检查！", this.Page);
            }
        }
        else if (_rmVipMaster.Exists(cardId))
        {
            t_rm_vip_visit model = new t_rm_vip_visit();
            model.card_id = cardId;
            // The type number is looked up from the chosen subject first, because the type name
            // lookup on the next line depends on it.
            model.visit_typeno = _rmVisitMaster.GetObjectTypeNoByObject(visitSubjectno);
            model.visit_type = _rmVipvisClsBll.GetObjectTypeNameByTypeNo(model.visit_typeno);
            // A new single record gets fixed defaults: visit way 电话, the given satisfaction
            // string, com_flag "0" and visit_status "1". Convert.ToDateTime throws if the visit
            // date is not a valid date.
            model.visit_way = "电话";
            model.satisfaction_degree = "1111111";
            model.visit_oper_id = GVar.OperId;
            model.visit_date = Convert.ToDateTime(visitDate);
            model.com_flag = "0";
            model.branch_no = GVar.LoginBranchNo;
            model.visit_subjectno = visitSubjectno;
            model.visit_status = "1";
            model.visit_subject = _rmVisitMaster.GetObjectNameByObjectNo(visitSubjectno);

            int result1 = _rmVipVisitBll.Insert(model);
            if (result1 > 0)
            {
                Alert("会员回访单生成成功！", this.Page);
                txtVip.Text = "";
            }
            else
            {
                Alert("会员回访单生成失败，请检查！", this.Page);
            }
        }
        else
        {
            Alert("此会员不存在,请重新输入！", this.Page);
            return;
        }

        // Both the batch and the single path reach this point whether the insert succeeded or not.
        // The panel is closed and the grid rebound.
        RegisterJs("closeDiv('" + pnlInsert.ClientID + "');", this.Page);

        gvSheetQuery.DataTableBing();   //刷新表格
    }

    public void GetSubjectMaster()
    {
        // Binds revisit subjects to the drop-down. The value is visit_subjectno, which
        // btnSave_Click reads as the subject key.
        ddlSubjects.DataSource = _rmVisitMaster.GetVipVisitSubjectMaster("");
        ddlSubjects.DataTextField = "visit_subject";
        ddlSubjects.DataValueField = "visit_subjectno";
        ddlSubjects.DataBind();
    }

    public void GetSubjectMaster1()
    {
    }

    /// <summary>
    /// Rebinds the grid with the current filters. This is the button whose client id the dialogs
    /// receive as Refreshid.
    /// </summary>
    public void btnRefresh_Click(object sender, EventArgs e)
    {
        gvSheetQuery.DataTableBing();
    }
    #endregion
}
