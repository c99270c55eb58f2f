public partial class ProCode_Adm_OperatorStop
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;

    protected global::System.Web.UI.HtmlControls.HtmlButton btnQuery;

    protected global::System.Web.UI.HtmlControls.HtmlButton btnDelect;

    protected global::System.Web.UI.WebControls.TextBox hidFlowId;

    protected global::System.Web.UI.WebControls.Image Image3;

    protected global::Controls_UCBaseCode txtOperId;

    protected global::System.Web.UI.WebControls.TextBox txtComputer;

    protected global::System.Web.UI.WebControls.Image Image4;

    protected global::EVMETOR.WebControl.GridViewEx gvRpt;
}
