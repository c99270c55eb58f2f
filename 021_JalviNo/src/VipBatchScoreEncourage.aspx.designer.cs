public partial class ProCode_Vip_VipBatchScoreEncourage
{
    protected global::System.Web.UI.WebControls.Button btnQuery;
    protected global::System.Web.UI.WebControls.CheckBox chkSYJF;
    protected global::System.Web.UI.WebControls.CheckBox chkXFJED;
    protected global::System.Web.UI.WebControls.CheckBox chkXFJEX;
    protected global::System.Web.UI.WebControls.FileUpload fileUploadItemNo;
    protected global::EVMETOR.WebControl.GridViewEx gvVip;
    protected global::System.Web.UI.WebControls.TextBox hidNum;
    protected global::System.Web.UI.WebControls.TextBox hidVipSheet_No;
    protected global::System.Web.UI.WebControls.HiddenField hideFileName;
    protected global::Controls_UCBaseCode txtBranch;
    protected global::System.Web.UI.WebControls.TextBox txtCardId;
    protected global::Controls_UCBaseCode txtCardType;
    protected global::System.Web.UI.WebControls.TextBox txtSYJF;
    protected global::System.Web.UI.WebControls.TextBox txtXFJED;
    protected global::System.Web.UI.WebControls.TextBox txtXFJEX;
}
