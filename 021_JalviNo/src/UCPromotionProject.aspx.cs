/*
 * Backs a promotion-plan picker dialog. gvBaseCode is filled from RMPlanMasterBll.GetMasterList
 * through the grid's paging model, optionally filtered by the search box. Each data row gets an
 * onclick script that copies the plan code into the parent dialog's fields and closes the dialog.
 * First load, the hidden query button, sorting and paging all rebind through SetDate.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;

/**********************************************************
 * 名    称：促销方案选择页面后台
 **********************************************************/
public partial class CommonPage_UCPromotionProject : BasePage
{
    private RMPlanMasterBll _planMasterBll = new RMPlanMasterBll();

	protected void Page_Load(object sender, EventArgs e)
	{
		AjaxPro.Utility.RegisterTypeForAjax(typeof(CommonPage_UCPromotionProject), this.Page);
        if (!IsPostBack)
        {
            gvBaseCode.Attributes.Add("style", "word-break:keep-all;word-wrap:normal;white-space:nowrap;text-overflow:clip;");
            SetDate();
        }

        // 页面标题
        Page.Title = "促销方案选择";
	}


    protected void hidQuery_Click(object sender, EventArgs e)
    {
        SetDate();
    }

    public void SetDate()
	{
		gvBaseCode.DataTableBing();
	}

    /// <summary>
    /// Reads the paging model, lets SetDataList fill it, and writes it back, in that order, so the
    /// grid sees the filled model.
    /// </summary>
    protected void gvBaseCode_Bing()
    {
        PagingBase pageModel = ColumnsSetting.GetPagingModel(this.gvBaseCode);
        SetDataList(pageModel);
        ColumnsSetting.SetPagingModel(pageModel, this.gvBaseCode);
    }

    protected void SetDataList(PagingBase pageModel)
    {
        string _branchNo = GVar.LoginBranchNo;
        string _OperId = GVar.OperId;
        string _TradeType = GVar.TradeType;

        var conditions = new Dictionary<string, string>();
        // A keyword condition is added only for non-empty trimmed input, so an empty box passes an
        // empty condition set.
        if (this.txtQuery.Text.Trim() != "")
        {
            conditions.Add("keyword", this.txtQuery.Text.Trim());
        }

        _planMasterBll.GetMasterList(pageModel, conditions);
    }

    protected void gvBaseCode_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            //选择行动作
            string pstrOnclick = " ";
            // Cell text is HTML-decoded and then JavaScript-string encoded before it goes into the
            // quoted script. &nbsp; is stripped first so an empty code cell makes the click do
            // nothing.
            pstrOnclick += " if('" + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlDecode(e.Row.Cells[1].Text.Replace("&nbsp;", ""))) + "'!='') ";
            pstrOnclick += " {";
            pstrOnclick += "Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["txtNO"]) + "').value='" + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlDecode(e.Row.Cells[1].Text.Trim())) + "';";
            if (Request.QueryString["txtShow"] != null && Request.QueryString["txtShow"].ToString().Trim() != "")
            {
                // The display field receives the bare code, without the bracketed name the branch
                // picker adds.
                pstrOnclick += "var retStr='" + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlDecode(e.Row.Cells[1].Text.Trim())) + "'; ";
                pstrOnclick += "Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["txtShow"]) + "').value=retStr; ";
            }
            pstrOnclick += "parent.close();";
            pstrOnclick += " }";

            e.Row.Attributes.Add("onclick", pstrOnclick);

            e.Row.Cells[0].HorizontalAlign = HorizontalAlign.Center;
        }
    }

    protected void gvBaseCode_Sorting(object sender, GridViewSortEventArgs e)
    {
        this.SetDate();
    }

    protected void gvBaseCode_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        this.SetDate();
    }
}
