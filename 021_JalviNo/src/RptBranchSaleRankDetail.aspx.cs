/*
 * Shows one branch's ranking detail for one month, reading branch_no and query_month from the
 * query string that the ranking list's link builds. On first load, a radar chart and summary
 * labels are filled from RptBranchSaleRank_Sub, and the two top-10 item grids are bound but
 * hidden. The radio list rblGroupby then switches which of the chart and the two grids is visible.
 * Both grids use column settings for menu C501 and add a computed share column to their result
 * table.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using System.Collections.Generic;
using EVMETOR.Common;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.PublicComponent;
using EVMETOR.ISHOP4.Entity;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.WebControl;
using System.Web.UI.DataVisualization.Charting;


public partial class ProCode_Vip_RptBranchSaleRankDetail : BasePage
{
    RptQueryBll bll = new RptQueryBll();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            SetChart();
            SetGrid();
            this.gvRpt2.Visible = false;
            this.gvRpt3.Visible = false;
        }

    }

    private Dictionary<string, string> GetConditions()
    {
        Dictionary<string, string> conditions = new Dictionary<string, string>();

        // Both query parameters must be present, because Trim on a missing value throws; empty
        // values just leave their condition out.
        if (!string.IsNullOrEmpty(Request.QueryString["query_month"].Trim()))
        {
            conditions.Add("operdate", Request.QueryString["query_month"].Trim());
        }

        if (!string.IsNullOrEmpty(Request.QueryString["branch_no"].Trim()))
        {
            conditions.Add("sub_branch_no", Request.QueryString["branch_no"].Trim());
        }

        GetDataGrantConditions(ref conditions);
        return conditions;
    }

    protected void gvRpt_Bind2()
    {
        // Uses settings set 2 of menu C501 for this grid; gvRpt3 uses set 3.
        ColumnsSetting.GetSettings("C501", 2, GVar.OperId, gvRpt2);
        var model = ColumnsSetting.GetPagingModel(gvRpt2);
        model.GeAllData = true;
        model.IsNoPrintAllData = true;
        var conditions = this.GetConditions();

        // Requests type 1 here and type 2 in gvRpt_Bind3; all rows are fetched rather than one
        // page.
        bll.RptItemSaleRankTop10(model, "1", conditions);
        // amt_rate is each row's share of the table's total sale_amt, e.g. rows of 300 and 700
        // give 0.3 and 0.7; a row with zero sales gets 0.
        model.ResultDt.Columns.Add("amt_rate", typeof(decimal)," IIF(sale_amt = 0,0,sale_amt / sum(sale_amt)) ");

        ColumnsSetting.SetPagingModel(model, gvRpt2);
    }

    protected void gvRpt_Bind3()
    {
        ColumnsSetting.GetSettings("C501", 3, GVar.OperId, gvRpt3);
        var model = ColumnsSetting.GetPagingModel(gvRpt3);
        model.GeAllData = true;
        model.IsNoPrintAllData = true;
        var conditions = this.GetConditions();

        bll.RptItemSaleRankTop10(model, "2", conditions);
        // profit_rate is the same share, computed over avg_profit_amt.
        model.ResultDt.Columns.Add("profit_rate", typeof(decimal), " IIF(avg_profit_amt = 0,0,avg_profit_amt / sum(avg_profit_amt)) ");
        ColumnsSetting.SetPagingModel(model, gvRpt3);
    }

    protected void rblGroupby_Changed(object sender, EventArgs e)
    {
        // Value 0 shows the chart and rebuilds it through SetChart; values 1 and 2 each show one
        // grid and hide the rest.
        if (this.rblGroupby.SelectedValue == "0")
        {
            this.Chart1.Visible = true;
            this.gvRpt2.Visible = false;
            this.gvRpt3.Visible = false;

            this.SetChart();
        }
        else if (this.rblGroupby.SelectedValue == "1")
        {
            this.gvRpt2.Visible = true;
            this.gvRpt3.Visible = false;
            this.Chart1.Visible = false;
        }
        else if (this.rblGroupby.SelectedValue == "2")
        {
            this.gvRpt2.Visible = false;
            this.gvRpt3.Visible = true;
            this.Chart1.Visible = false;
        }
    }

    private void SetChart()
    {
        RptQueryBll bll = new RptQueryBll();
        DataSet ds = bll.RptBranchSaleRank_Sub(Request.QueryString["branch_no"].Trim(), Request.QueryString["query_month"].Trim());

        // Needs at least two tables: the first holds a row of branch figures for the labels, the
        // second the chart points. With fewer tables, nothing is filled.
        if (ds.Tables.Count > 1)
        {
            DataTable dtInfo = ds.Tables[0];
            DataTable dt = ds.Tables[1];

            //显示机构情报
            if (dtInfo.Rows.Count > 0)
            {
                lblbranch_no.Text = dtInfo.Rows[0]["branch_name"] + "[" + dtInfo.Rows[0]["branch_no"] + "]";
                lblquery_month.Text = dtInfo.Rows[0]["query_month"].ToString();

                lblsale_qty.Text = PubClass.FormatNum(dtInfo.Rows[0]["sale_qty"]).ToString();
                lblsale_amt.Text = PubClass.FormatAmount(dtInfo.Rows[0]["sale_amt"]).ToString();
                lblsamemonth_rat.Text = PubClass.FormatRate(dtInfo.Rows[0]["samemonth_rat"]).ToString();
                lblavg_profit_amt.Text = PubClass.FormatAmount(dtInfo.Rows[0]["avg_profit_amt"]).ToString();

                lblthismonth_rat.Text = PubClass.FormatRate(dtInfo.Rows[0]["thismonth_rat"]).ToString();
                lblao_amt.Text = PubClass.FormatAmount(dtInfo.Rows[0]["ao_amt"]).ToString();
                lblprofitamt.Text = PubClass.FormatAmount(dtInfo.Rows[0]["profitamt"]).ToString();

                lblsale_area_amt.Text = PubClass.FormatAmount(dtInfo.Rows[0]["sale_area_amt"]).ToString();
                lblday_qty.Text = PubClass.FormatNum(dtInfo.Rows[0]["day_qty"]).ToString();
                lblavg_sale_price.Text = PubClass.FormatPrice(dtInfo.Rows[0]["avg_sale_price"]).ToString();

                // avg_rate is a fraction scaled to a percentage: 0.125 becomes 12.5, formatted by
                // FormatPrice and followed by %.
                lblavgrate.Text = PubClass.FormatPrice(SIString.TryDec(dtInfo.Rows[0]["avg_rate"]) * 100).ToString() + "%";
            }

            Series series1 = new Series("能力值");
            series1.ChartType = SeriesChartType.Radar;
            series1.BorderWidth = 2;
            series1.ShadowOffset = 1;
            series1.Label = "#VALY";
            series1.ToolTip = "X value = #VALX \nY value = #VALY";
            series1["DrawingStyle"] = "Cylinder";
            // Each row of the second table becomes one radar point, with rank_type on the X axis
            // and rownum as the value.
            series1.Points.DataBind(dt.DefaultView, "rank_type", "rownum", "");
            // By reassigning the chart area names, 
            // the series are also reassigned.
            series1.ChartArea = "ChartArea1";
            // Add series into the chart's series collection
            this.Chart1.Series.Add(series1);
        }
    }

    private void SetGrid()
    {
        var conditions = this.GetConditions();

        // Binds both grids while they are still hidden, so choosing 1 or 2 in rblGroupby later
        // only changes visibility.
        this.gvRpt2.DataTableBing();
        this.gvRpt3.DataTableBing();
    }
}
