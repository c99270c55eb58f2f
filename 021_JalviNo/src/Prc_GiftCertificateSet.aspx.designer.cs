public partial class ProCode_Prc_GiftCertificateSet
{
    protected global::Controls_UCOperDate txtOperDate;
    protected global::EVMETOR.WebControl.GridViewEx gvList;
    protected global::System.Web.UI.WebControls.TextBox txtCertCode;
    protected global::System.Web.UI.WebControls.DropDownList ddlSendStatus;
    protected global::System.Web.UI.WebControls.DropDownList ddlUsedScene;
    protected global::System.Web.UI.WebControls.TextBox txtMemo;
    protected global::System.Web.UI.WebControls.TreeView TVItemType;
    protected global::System.Web.UI.WebControls.TextBox hidGiftNo;
    protected global::System.Web.UI.WebControls.Button btnQuery;
}
