/*
 * Shows a monthly branch sales ranking in a paged grid and generates the ranking data for a chosen
 * month on demand. GetConditions collects the filter controls into a dictionary, which both grid
 * binding and the latest-generation-date lookup pass to RptQueryBll. Binding and printing run the
 * same query, then set the avg_rate total to total profit over total sales instead of summing that
 * column. Each branch number becomes a link that opens RptBranchSaleRankDetail in a modal dialog.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using EVMETOR.Common;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.PublicComponent;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.WebControl;


public partial class ProCode_Rpt_RptBranchSaleRank : BasePage, ICommPrint
{
    RptQueryBll bll = new RptQueryBll();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            InitPage();

            // Hides the master page's btnSet control on the first request.
            HtmlContainerControl btnset = (HtmlContainerControl)Master.FindControl("btnSet");
            btnset.Visible = false;

            // Operators outside branch 0000 whose TradeType isn't 1 can't change the area filter.
            if (GVar.LoginBranchNo != "0000" && GVar.TradeType != "1")
            {
                ucBrachArea.ctlEnabled = false;
            }
        }
        // Registered on every request, postbacks included, so the grid container is resized each
        // time the page renders.
        RegisterJs("SetDivHegith(4, '', 'SheetDetailDiv');", Page);
    }

    private void InitPage()
    {
        gvRpt.Visible = true;

        txtDate.Text = DateTime.Now.ToString("yyyy-MM");

        // Shows the date of the latest generated ranking for the default filters.
        string newdate = bll.GetBranchSaleRankDate(GetConditions());

        this.lblnewdate.Text = newdate;
    }

    protected void gvRpt_Bind()
    {
        if (txtDate.Text.Trim() == "")
        {
            Alert("请先选择月份", Page);
            return;
        }

        // Column settings are loaded per menu and operator, so the menuId query parameter must be
        // present.
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvRpt);
        var pageModel = ColumnsSetting.GetPagingModel(gvRpt);

        // Column index 8 has summing switched off and any old avg_rate total is removed before the
        // query. This keeps the BLL from totalling that column and keeps the Add calls below from
        // hitting a duplicate key.
        var columns = gvRpt.Columns[8] as BoundFieldEx;
        columns.IsSum = false;
        if (pageModel.DicSum.ContainsKey("avg_rate"))
        {
            pageModel.DicSum.Remove("avg_rate");
        }

        TextBox tbFiltrate = Master.FindControl("txtFiltrate") as TextBox;
        if (!string.IsNullOrEmpty(tbFiltrate.Text))
        {
            pageModel.FiltrateWhere = CreateFiltrateWhere(tbFiltrate.Text);
        }

        var conditions = this.GetConditions();

        bll.RptBranchSaleRank(pageModel, conditions);

        // The avg_rate total is total avg_profit_amt over total sale_amt, e.g. 1200 / 10000 =
        // 0.12. It is set to 0 when sales total 0, to avoid dividing by zero.
        if (pageModel.DicSum.ContainsKey("avg_profit_amt") && pageModel.DicSum.ContainsKey("sale_amt"))
        {
            if (pageModel.DicSum["sale_amt"] == 0)
            {
                pageModel.DicSum.Add("avg_rate", 0);
            }
            else
            {
                pageModel.DicSum.Add("avg_rate", (pageModel.DicSum["avg_profit_amt"] / pageModel.DicSum["sale_amt"]));
            }
        }
        // Summing is switched back on before the model is applied to the grid.
        columns.IsSum = true;

        ColumnsSetting.SetPagingModel(pageModel, gvRpt);
    }

    protected void gvRpt_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            int iCol = -1;
            iCol = gvRpt.GetColIndex("branch_no");
            string NO = (e.Row.DataItem as System.Data.DataRowView)["branch_no"].ToString().Trim();

            // Rows without a branch number keep plain text.
            if (NO == "")
            {
                return;
            }

            string url = "";
            url = "var iWidth=700;var iHeight=480;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";

            // Math.random adds a changing filter parameter, so each dialog open uses a new URL.
            url += "window.showModalDialog('RptBranchSaleRankDetail.aspx?branch_no=" + NO.ToString() + "&query_month=" + this.txtDate.Text.Trim();
            url += "&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; center=yes; scroll=no; resizable=no; status=no');";
            // The branch_no cell's first control must be a HyperLink, or the casts throw; a
            // negative column index skips the link.
            if (iCol >= 0 && NO.Trim() != "")
            {
                ((HyperLink)e.Row.Cells[iCol].Controls[0]).NavigateUrl = "javascript:" + url;
                ((HyperLink)e.Row.Cells[iCol].Controls[0]).Style.Add("text-decoration", "underline");
                ((HyperLink)e.Row.Cells[iCol].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';");
                ((HyperLink)e.Row.Cells[iCol].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");
            }
        }
    }

    protected void btnCreate_Click(object sender, EventArgs e)
    {
        if (txtDate.Text.Trim() == "")
        {
            Alert("请先选择月份", Page);
            return;
        }

        // A positive result from CreateBranchSaleRank counts as success. The date is then re-read,
        // and an empty date means nothing was produced for that month.
        if (this.bll.CreateBranchSaleRank(this.txtDate.Text) > 0)
        {
            string newdate = bll.GetBranchSaleRankDate(GetConditions());
            if (newdate == "")
            {
                Alert("查无资料可生成！", Page);
                return;
            }
            this.lblnewdate.Text = newdate;
            Alert("生成成功！", Page);
        }
        else
        {
            Alert("生成失败！", Page);
        }
    }

    /// <summary>
    /// Keys are added only for non-empty filters; sub_branch_no comes from the hidden field hidNo
    /// rather than a visible control.
    /// </summary>
    private Dictionary<string, string> GetConditions()
    {
        Dictionary<string, string> conditions = new Dictionary<string, string>();

        if (!string.IsNullOrEmpty(txtDate.Text.Trim()))
        {
            conditions.Add("operdate", txtDate.Text.Trim());
        }

        if (!string.IsNullOrEmpty(this.ucbranchNo.objNo.Text.Trim()))
        {
            conditions.Add("branch_no", this.ucbranchNo.objNo.Text.Trim());
        }
        if (!string.IsNullOrEmpty(this.hidNo.Value.Trim()))
        {
            conditions.Add("sub_branch_no", this.hidNo.Value.Trim());
        }
        if (!string.IsNullOrEmpty(this.ucBrachArea.objNo.Text.Trim()))
        {
            conditions.Add("branch_area", this.ucBrachArea.objNo.Text.Trim());
        }

        if (GVar != null)
        {
            conditions.Add("LoginOperId", GVar.OperId);
        }
        if (GVar != null)
        {
            conditions.Add("TradeType", GVar.TradeType);
        }
        if (GVar != null)
        {
            conditions.Add("BranchHeader", GVar.BranchHeader);
        }
        if (GVar != null)
        {
            conditions.Add("IsBranchLeague", GVar.IsBranchLeague ? "1" : "0");
        }

        // The dictionary is passed by ref so GetDataGrantConditions can add further conditions
        // before it is returned.
        GetDataGrantConditions(ref conditions);
        return conditions;
    }

    /// <summary>
    /// Print path for ICommPrint. It runs the same query as gvRpt_Bind but sets GeAllData so every
    /// row, not only the current page, reaches the report, and it skips the month check and the
    /// txtFiltrate filter. Keep its avg_rate steps in step with gvRpt_Bind.
    /// </summary>
    public void PrintSheet(object printModel)
    {
        (Master.FindControl("hdTableID") as HiddenField).Value = "";
        var model = ColumnsSetting.GetPagingModel(gvRpt);
        model.GeAllData = true;

        var columns = gvRpt.Columns[8] as BoundFieldEx;
        columns.IsSum = false;
        if (model.DicSum.ContainsKey("avg_rate"))
        {
            model.DicSum.Remove("avg_rate");
        }

        var conditions = this.GetConditions();

        bll.RptBranchSaleRank(model, conditions);

        if (model.DicSum.ContainsKey("avg_profit_amt") && model.DicSum.ContainsKey("sale_amt"))
        {
            if (model.DicSum["sale_amt"] == 0)
            {
                model.DicSum.Add("avg_rate", 0);
            }
            else
            {
                model.DicSum.Add("avg_rate", (model.DicSum["avg_profit_amt"] / model.DicSum["sale_amt"]));
            }

        }
        columns.IsSum = true;

        (printModel as CommReport).dtdata = model.ResultDt;
        // Rebinds the grid after the report table has been handed to printModel.
        this.gvRpt.DataTableBing();
    }
}
