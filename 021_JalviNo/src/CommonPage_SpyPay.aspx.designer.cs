public partial class CommonPage_SpyPay
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.ScriptManager ScriptManager1;
    protected global::System.Web.UI.Timer timmer1;
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::System.Web.UI.WebControls.Label lblTips;
    protected global::System.Web.UI.WebControls.TextBox txtAmt;
    protected global::System.Web.UI.WebControls.TextBox txtBarCode;
    protected global::System.Web.UI.WebControls.Button btnOK;
    protected global::System.Web.UI.WebControls.Button btnCancle;
}
