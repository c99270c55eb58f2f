/*
 * Runs a promotion plan search page. It sets a default date range, turns the search inputs into
 * conditions for RptQueryBll.GetPromotePlanQuery, and shows the result in one grid or hands it to
 * a print model. Each plan number cell becomes a link that opens PromotionGuide.aspx in a modal
 * dialog for that plan.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using JalviNo.CalteNo.Application;
using JalviNo.CalteNo.Common;
using EVMETOR.ISHOP4.BLL;
using System.Collections.Generic;

using EVMETOR.Common;
using EVMETOR.ISHOP4.MODEL;
using AjaxPro;
using EVMETOR.WebControl;
using System.Data.Common;
using SIString = EVMETOR.Common.SIString;

public partial class ProCode_Prc_RptPromotionPlanQuery : BasePage,ICommPrint
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
          
            txtOperDate.Text2 = DateTime.Now.ToShortDateString();
            // The default range is today back by Report_Query_day days, or 30 days when that value
            // is missing or not a number.
            txtOperDate.Text = DateTime.Now.AddDays(-SIString.TryInt(PubClass.GetSystemValue("Report_Query_day","30"), 30)).ToShortDateString();
        }
        RegisterJs("SetDivHegith(5, '', 'SheetDetailDiv');", Page);
    }

    #region 加载查询条件
    /// <summary>
    /// These keys differ from the item report's, such as oper_date_start and item_no. Each text
    /// filter is added whenever it has text, with no Enabled check.
    /// </summary>
    private Dictionary<string, string> GetConditions()
    {
        Dictionary<string, string> Conditions = new Dictionary<string, string>();
        this.txtOperDate.Text = SIString.TryDateTime(this.txtOperDate.Text.Trim(), DateTime.Now.AddDays(-1)).ToString("yyyy-MM-dd");
        this.txtOperDate.Text2 = SIString.TryDateTime(this.txtOperDate.Text2.Trim(), DateTime.Now).ToString("yyyy-MM-dd");
        Conditions.Add("oper_date_start", this.txtOperDate.Text + " 00:00:01");
        Conditions.Add("oper_date_end", this.txtOperDate.Text2 + " 23:59:59");
        if (!string.IsNullOrEmpty(this.txtSheetNo.Text.Trim()))
        {
            Conditions.Add("planNo", this.txtSheetNo.Text.Trim());
        }
        if (!string.IsNullOrEmpty(this.txtItemNo.Text.Trim()))
        {
            Conditions.Add("item_no", this.txtItemNo.Text.Trim());
        }
        if (!string.IsNullOrEmpty(this.ucClsNo.objNo.Text.Trim()))
        {
            Conditions.Add("cls_no",this.ucClsNo.objNo.Text.Trim());
        }
        if (!string.IsNullOrEmpty(this.ucBrand.objNo.Text.Trim()))
        {
            Conditions.Add("brand_no",this.ucBrand.objNo.Text.Trim());
        }
        if (!string.IsNullOrEmpty(this.ucPlanRule.objNo.Text.Trim()))
        {
            Conditions.Add("rule_no",this.ucPlanRule.objNo.Text.Trim());
        }
        if (!string.IsNullOrEmpty(this.ucPlanRange.objNo.Text.Trim()))
        {
            Conditions.Add("range_flag",this.ucPlanRange.objNo.Text.Trim());
        }
        // Only a checked box adds stop_flag, with the value "2"; an unchecked box sends no stop
        // condition at all.
        if (this.chkStop.Checked)
        {
            Conditions.Add("stop_flag", "2");
        }
        GetDataGrantConditions(ref Conditions);

        return Conditions;
    }
    #endregion

    #region 加载GridView
    protected void gvRpt_Bind()
    {
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvRpt);
        PagingBase paging = ColumnsSetting.GetPagingModel(gvRpt);
        TextBox txtFiltrate = Master.FindControl("txtFiltrate") as TextBox;
        if (!string.IsNullOrEmpty(txtFiltrate.Text))
        {
            paging.FiltrateWhere = CreateFiltrateWhere(txtFiltrate.Text);
        }
        Dictionary<string, string> param = GetConditions();
        RptQueryBll BLL = new RptQueryBll();
        BLL.GetPromotePlanQuery(paging, param);
        ColumnsSetting.SetPagingModel(paging, gvRpt);
    }
    #endregion

    /// <summary>
    /// Turns the plan number cell of each data row into a script link; other row types are left
    /// alone. Nothing changes if the grid has no plan_no column, and that cell's first control must
    /// be a HyperLink.
    /// </summary>
    protected void gvRpt_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            int planNoIndex = -1;
            // The 850 by 590 dialog is centered on the available screen; with availHeight 1040,
            // top is (1040-30-590)/2 = 210. The filter value is the current tick count, so each
            // render writes a different URL.
            string planNoUrl = @" var iWidth=850;var iHeight=590;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;
                        window.showModalDialog('PromotionGuide.aspx?operType=3&filter=" + DateTime.Now.Ticks.ToString() + "&menuId=" + EncodeScriptUrlValue(Request.QueryString["menuId"].ToString()) + "&plan_no=" + EncodeScriptUrlValue((e.Row.DataItem as DataRowView)["plan_no"].ToString().Trim()) + @"',window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=促销方案维护;center=yes; scroll=no; resizable=no; status=no');";
            planNoIndex = gvRpt.GetColIndex("plan_no");
            if (planNoIndex >= 0)
            {
                ((HyperLink)e.Row.Cells[planNoIndex].Controls[0]).NavigateUrl = "javascript:" + planNoUrl;
                ((HyperLink)e.Row.Cells[planNoIndex].Controls[0]).Style.Add("text-decoration", "underline");
                ((HyperLink)e.Row.Cells[planNoIndex].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';");
                ((HyperLink)e.Row.Cells[planNoIndex].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");
            }
        }
    }

    /// <summary>
    /// Prepares a value for a quoted URL inside a javascript: link. It applies UrlEncode, then
    /// JavaScriptStringEncode, then turns each % into %25, since a javascript: URL is
    /// percent-decoded once before it runs. For example, "A/1" becomes "A%2f1", then "A%252f1", and
    /// the script receives "A%2f1".
    /// </summary>
    private static string EncodeScriptUrlValue(string value)
    {
        return HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(value)).Replace("%", "%25");
    }

    #region 打印
    /// <summary>
    /// Prints with the same query as gvRpt_Bind but with GeAllData set to true. The rows go into
    /// the CommReport's dtdata rather than the grid, and printModel must be a CommReport.
    /// </summary>
    public void PrintSheet(object printModel)
    {
        PagingBase paging = ColumnsSetting.GetPagingModel(gvRpt);
        paging.GeAllData = true;
        TextBox txtFiltrate = Master.FindControl("txtFiltrate") as TextBox;
        if (!string.IsNullOrEmpty(txtFiltrate.Text))
        {
            paging.FiltrateWhere = CreateFiltrateWhere(txtFiltrate.Text);
        }
        // The caption below is read from param, so it includes the appended times, " 00:00:01"
        // after the start date and " 23:59:59" after the end date.
        Dictionary<string, string> param = GetConditions();
        RptQueryBll BLL = new RptQueryBll();
        BLL.GetPromotePlanQuery(paging, param);
        (printModel as CommReport).dtdata =    paging.ResultDt;
        (printModel as CommReport).OtherShowInfo = "日期:"+ param["oper_date_start"] + " 至 " + param["oper_date_end"];


    }
    #endregion
}
