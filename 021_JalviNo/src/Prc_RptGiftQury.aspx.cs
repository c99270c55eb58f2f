/*
 * Queries gift records over a date range whose start defaults to Report_Query_day days before
 * today. The grid bind and the print path both combine the master page's free-text filter with the
 * same form conditions and call RptQueryBll.GetGiftSum. The bind fills one page of the grid, while
 * PrintSheet fetches all rows into the CommReport it is given.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using JalviNo.CalteNo.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.WebControl;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.Common;
using SIString = EVMETOR.Common.SIString;

/// <summary>
/// 礼品赠送查询
/// </summary>
public partial class ProCode_Prc_RptGiftQury : BasePage,EVMETOR.Common.ICommPrint
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            this.txtOperDate.Text2 = DateTime.Now.ToShortDateString();
            // For example, a Report_Query_day of "30" puts the start thirty days before today.
            // Both dates use the server culture's short date format.
            this.txtOperDate.Text = DateTime.Now.AddDays(
                -SIString.TryInt(PubClass.GetSystemValue("Report_Query_day", "30"), 30)).ToShortDateString();
           
        }
        RegisterJs("SetDivHegith(7, '', 'SheetDetailDiv');", Page);
    }
    protected void gvRpt_Bind()
    {
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvRpt);
        PagingBase paging = ColumnsSetting.GetPagingModel(gvRpt);

        // Text in the master page's filter box is turned into an extra where clause by
        // CreateFiltrateWhere and applied on top of the form conditions.
        TextBox filtrate = Master.FindControl("txtFiltrate") as TextBox;
        if (!string.IsNullOrEmpty(filtrate.Text))
        {
            paging.FiltrateWhere = CreateFiltrateWhere(filtrate.Text);
        }

        Dictionary<string, string> conditions = GetConditions();
        RptQueryBll bll = new RptQueryBll();
        bll.GetGiftSum(paging, conditions);
        ColumnsSetting.SetPagingModel(paging, gvRpt);
    }

    /// <summary>
    /// Blank inputs add no key, and the data-grant conditions are appended last.
    /// </summary>
    private Dictionary<string, string> GetConditions()
    {
        Dictionary<string, string> conditions = new Dictionary<string, string>();
        if (!string.IsNullOrEmpty(txtOperDate.Text.Trim()))
        {
            conditions.Add("oper_date_start", txtOperDate.Text.Trim());
        }

        if (!string.IsNullOrEmpty(txtOperDate.Text2.Trim()))
        {
            conditions.Add("oper_date_end", txtOperDate.Text2.Trim());
        }
        if (!string.IsNullOrEmpty(rblStatus.SelectedValue))
        {
            conditions.Add("status", rblStatus.SelectedValue);
        }

        if (!string.IsNullOrEmpty(txtOperMan.objNo.Text.Trim()))
        {
            conditions.Add("oper_id", txtOperMan.objNo.Text.Trim());
        }
        if (!string.IsNullOrEmpty(txtGiftNo.Text.Trim()))
        {
            conditions.Add("giftcert_no", txtGiftNo.Text.Trim());
        }
        GetDataGrantConditions(ref conditions);
        return conditions;
    }

    #region 打印
    /// <summary>
    /// All rows are fetched with GeAllData, not just the grid's page. The result and a "日期:start 至
    /// end" line are written into the CommReport passed in, after hdTableID on the master page is
    /// cleared.
    /// </summary>
    public void PrintSheet(object printModel)
    {
        ((HiddenField)Master.FindControl("hdTableID")).Value = "";
        PagingBase paging = ColumnsSetting.GetPagingModel(gvRpt);
        paging.GeAllData = true;
        TextBox filtrate = Master.FindControl("txtFiltrate") as TextBox;
        if (!string.IsNullOrEmpty(filtrate.Text))
        {
            paging.FiltrateWhere = CreateFiltrateWhere(filtrate.Text);
        }

        Dictionary<string, string> conditions = GetConditions();
        RptQueryBll bll = new RptQueryBll();
        bll.GetGiftSum(paging, conditions);

        (printModel as CommReport).dtdata = paging.ResultDt;
        (printModel as CommReport).OtherShowInfo = "日期:" + txtOperDate.Text.Trim() + " 至 " + txtOperDate.Text2.Trim();
    }
    #endregion
}
