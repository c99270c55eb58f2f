//------------------------------------------------------------------------------
// Controls that the code-behind of ProCode_RptPage uses; the markup declares them with these IDs.
//------------------------------------------------------------------------------

public partial class ProCode_RptPage
{
    protected global::System.Web.UI.ScriptManager ScriptManager1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Span1;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnCloseOrder;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnFiltrate;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnOver;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnQuery;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnSend;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnSet;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnStop;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnStopAll;
    protected global::System.Web.UI.WebControls.HiddenField hdTableID;
    protected global::System.Web.UI.WebControls.TextBox hidCurrSelectedRowId;
    protected global::System.Web.UI.WebControls.HiddenField hidFuncName;
    protected global::System.Web.UI.WebControls.Label lblTime;
    protected global::System.Web.UI.WebControls.ContentPlaceHolder rptDetail;
    protected global::System.Web.UI.WebControls.ContentPlaceHolder rptQuery;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl sp_basic;
    protected global::System.Web.UI.WebControls.TextBox txtFiltrate;
    protected global::System.Web.UI.WebControls.TextBox txtFiltrateOther;
}
