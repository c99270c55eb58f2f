/*
 * Gives the member period reports their shared page behaviour, while each report class supplies
 * its name, title and query through FuncName, ReportTitle and RunQuery. On first load Page_Load
 * fills in a default date range and passes FuncName to the master page. gvRpt_Bind reads the
 * grid's paging model and passes it to Query, then writes the filled model back to the grid.
 * PrintSheet uses the same Query path to fill the print model.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;

/// <summary>
/// The member reports of RptPage.Master over a branch, card, card type and period (RptVipScoreInOut,
/// RptVipLoyaltyAnalysis): each names its report and its RptQueryBll query.
/// </summary>
public abstract class ProCode_Vip_RptVipPeriodPage : BasePage, EVMETOR.Common.ICommPrint
{
    /// <summary>The page's name (the master's hidFuncName) and its printed title.</summary>
    protected abstract string FuncName { get; }
    protected abstract string ReportTitle { get; }

    protected abstract void RunQuery(PagingBase queryList, Dictionary<string, string> conditions);

    protected GridViewEx gvRpt;
    protected TextBox txtBranchNo;
    protected TextBox txtCardId;
    protected TextBox txtCardType;
    protected Controls_UCOperDate txtOperDate;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // On first load the period runs from the same day one month back through today, both
            // written as yyyy-MM-dd.
            this.txtOperDate.Text = DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd");
            this.txtOperDate.Text2 = DateTime.Now.ToString("yyyy-MM-dd");
            ((HiddenField)Master.FindControl("hidFuncName")).Value = FuncName;
        }
    }

    protected void gvRpt_Bind()
    {
        PagingBase queryList = ColumnsSetting.GetPagingModel(gvRpt);
        Query(queryList);
        ColumnsSetting.SetPagingModel(queryList, gvRpt);
    }

    private Dictionary<string, string> Query(PagingBase queryList)
    {
        // When the master page's free-text filter is non-empty, it becomes FiltrateWhere. When it
        // is empty, the paging model keeps whatever filter it already held.
        TextBox filt = (Master.FindControl("txtFiltrate") as TextBox);
        if (!string.IsNullOrEmpty(filt.Text))
        {
            queryList.FiltrateWhere = CreateFiltrateWhere(filt.Text);
        }
        Dictionary<string, string> conditions = new Dictionary<string, string>
        {
            { "branch_no", txtBranchNo.Text.Trim() }, { "card_id", txtCardId.Text.Trim() }, { "card_type", txtCardType.Text.Trim() },
            { "beginDate", txtOperDate.Text.Trim() }, { "endDate", txtOperDate.Text2.Trim() }
        };
        // Any login branch other than "0000" replaces the typed branch, so those users only query
        // their own branch.
        if (GVar.LoginBranchNo != "0000")
        {
            conditions["branch_no"] = GVar.LoginBranchNo;
        }
        // The conditions are returned so that PrintSheet can put the same dates in its header.
        RunQuery(queryList, conditions);
        return conditions;
    }

    public void PrintSheet(object printModel)
    {
        PagingBase queryList = ColumnsSetting.GetPagingModel(gvRpt);
        // GeAllData is set before Query runs, so RunQuery sees it for printing while normal grid
        // binding leaves it as the grid had it.
        queryList.GeAllData = true;
        Dictionary<string, string> conditions = Query(queryList);
        (printModel as CommReport).dtdata = queryList.ResultDt;
        (printModel as CommReport).rptParam[1].Values[0] = ReportTitle;
        (printModel as CommReport).OtherShowInfo = "日期:" + conditions["beginDate"] + " 至 " + conditions["endDate"];
    }
}
