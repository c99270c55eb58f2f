using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;

/// <summary>
/// 会员积分收支 (menu 6521, RptPage.Master): RptQueryBll.GetVipScoreInOut over the branch, card and period asked.
/// </summary>
public class ProCode_Vip_RptVipScoreInOut : BasePage, EVMETOR.Common.ICommPrint
{
    protected GridViewEx gvRpt;
    protected TextBox txtBranchNo;
    protected TextBox txtCardId;
    protected TextBox txtCardType;
    protected Controls_UCOperDate txtOperDate;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            this.txtOperDate.Text = DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd");
            this.txtOperDate.Text2 = DateTime.Now.ToString("yyyy-MM-dd");
            ((HiddenField)Master.FindControl("hidFuncName")).Value = "RptVipScoreInOut";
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
        if (GVar.LoginBranchNo != "0000")
        {
            conditions["branch_no"] = GVar.LoginBranchNo;
        }
        new RptQueryBll().GetVipScoreInOut(queryList, conditions);
        return conditions;
    }

    public void PrintSheet(object printModel)
    {
        PagingBase queryList = ColumnsSetting.GetPagingModel(gvRpt);
        queryList.GeAllData = true;
        Dictionary<string, string> conditions = Query(queryList);
        (printModel as CommReport).dtdata = queryList.ResultDt;
        (printModel as CommReport).rptParam[1].Values[0] = "会员积分收支";
        (printModel as CommReport).OtherShowInfo = "日期:" + conditions["beginDate"] + " 至 " + conditions["endDate"];
    }
}
