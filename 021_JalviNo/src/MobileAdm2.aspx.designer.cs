public partial class ProCode_Adm_MobileAdm2
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::System.Web.UI.WebControls.TextBox txtWWW;
    protected global::System.Web.UI.WebControls.TextBox txtActiveServerUrl;
    protected global::System.Web.UI.WebControls.Button btnActiveServerUrl;
    protected global::System.Web.UI.WebControls.Label txtActiveMessage;
    protected global::System.Web.UI.WebControls.Button btnMobile;
    protected global::System.Web.UI.WebControls.Button btnApp;
    protected global::System.Web.UI.WebControls.Label lblAppMessage;
    protected global::System.Web.UI.WebControls.Image imgMobile;
    protected global::System.Web.UI.WebControls.Label lbShow;
    protected global::System.Web.UI.WebControls.Image imgApp;
    protected global::System.Web.UI.WebControls.Label lbShow2;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnInsert;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnModify;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnDelete;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnReturn;
    protected global::System.Web.UI.WebControls.TextBox hidId;
    protected global::System.Web.UI.WebControls.Button btnRefresh;
    protected global::System.Web.UI.WebControls.TextBox txtItemNo;
    protected global::System.Web.UI.WebControls.Button btnQuery;
    protected global::EVMETOR.WebControl.GridViewEx gvOrderList;
}
