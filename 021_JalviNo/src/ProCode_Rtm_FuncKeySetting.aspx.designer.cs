public partial class ProCode_Rtm_FuncKeySetting
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::System.Web.UI.HtmlControls.HtmlTable mainTB;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnModify;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnPrint;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnSet;
    protected global::System.Web.UI.WebControls.TextBox hidClsNo;
    protected global::System.Web.UI.WebControls.TextBox hidPayType;
    protected global::System.Web.UI.WebControls.TextBox hidParentCls;
    protected global::System.Web.UI.WebControls.Button btnRefresh;
    protected global::EVMETOR.WebControl.GridViewEx gvItemFabric;
    protected global::System.Web.UI.WebControls.TextBox txtFunId;
    protected global::System.Web.UI.WebControls.TextBox txtFunName;
    protected global::System.Web.UI.WebControls.TextBox txtFunUName;
    protected global::System.Web.UI.WebControls.TextBox txtPosKey;
    protected global::System.Web.UI.WebControls.Label lbInfo;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnBack;
}
