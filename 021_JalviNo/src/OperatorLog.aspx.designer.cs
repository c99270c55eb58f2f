public partial class ProCode_Adm_OperatorLog
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;

    protected global::System.Web.UI.HtmlControls.HtmlButton btnQuery;

    protected global::System.Web.UI.HtmlControls.HtmlButton btnDelect;

    protected global::System.Web.UI.HtmlControls.HtmlButton btnSet;

    protected global::System.Web.UI.HtmlControls.HtmlButton btnPrint;

    protected global::System.Web.UI.HtmlControls.HtmlButton btnReturn;

    protected global::System.Web.UI.WebControls.TextBox hidFlowId;

    protected global::System.Web.UI.WebControls.Image Image3;

    protected global::Controls_UCOperDate ucDate;

    protected global::Controls_UCBaseCode txtOperId;

    protected global::Controls_UCBaseCode txtBranch;

    protected global::System.Web.UI.WebControls.TextBox txtTranNo;

    protected global::System.Web.UI.WebControls.TextBox txtDescription;

    protected global::System.Web.UI.WebControls.Image Image4;

    protected global::EVMETOR.WebControl.GridViewEx gvRpt;
}
