public partial class MainPage_MainChart
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.UI.ScriptManager ScriptManager1;

    protected global::System.Web.UI.UpdatePanel UpdatePanel1;

    protected global::System.Web.UI.WebControls.HiddenField hidflag;

    protected global::System.Web.UI.DataVisualization.Charting.Chart chart1;

    protected global::System.Web.UI.WebControls.ImageButton ImgButtonGetData;

    protected global::System.Web.UI.WebControls.Label lbPurchaseMoney;

    protected global::System.Web.UI.WebControls.Label lbPayOutMoney;

    protected global::System.Web.UI.WebControls.Label lbSelfPayMoney;

    protected global::System.Web.UI.WebControls.Label lbPayInMoney;

    protected global::System.Web.UI.WebControls.Label lbstock;

    protected global::System.Web.UI.WebControls.Label lbInStock;

    protected global::System.Web.UI.WebControls.Label lbOutStock;

    protected global::System.Web.UI.WebControls.ImageButton ImgButtonSalesData;

    protected global::EVMETOR.WebControl.GridViewEx gvSalesData;
}
