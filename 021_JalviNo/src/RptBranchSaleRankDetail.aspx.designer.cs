public partial class ProCode_Vip_RptBranchSaleRankDetail
{
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.UI.WebControls.Label lblbranch_no;

    protected global::System.Web.UI.WebControls.Label lblquery_month;

    protected global::System.Web.UI.WebControls.Label lblsale_qty;

    protected global::System.Web.UI.WebControls.Label lblsale_amt;

    protected global::System.Web.UI.WebControls.Label lblsamemonth_rat;

    protected global::System.Web.UI.WebControls.Label lblthismonth_rat;

    protected global::System.Web.UI.WebControls.Label lblavg_profit_amt;

    protected global::System.Web.UI.WebControls.Label lblao_amt;

    protected global::System.Web.UI.WebControls.Label lblprofitamt;

    protected global::System.Web.UI.WebControls.Label lblavgrate;

    protected global::System.Web.UI.WebControls.Label lblsale_area_amt;

    protected global::System.Web.UI.WebControls.Label lblday_qty;

    protected global::System.Web.UI.WebControls.Label lblavg_sale_price;

    protected global::System.Web.UI.WebControls.RadioButtonList rblGroupby;

    protected global::System.Web.UI.DataVisualization.Charting.Chart Chart1;

    protected global::EVMETOR.WebControl.GridViewEx gvRpt2;

    protected global::EVMETOR.WebControl.GridViewEx gvRpt3;
}
