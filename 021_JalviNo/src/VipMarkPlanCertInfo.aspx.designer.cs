public partial class ProCode_Vip_VipMarkPlanCertInfo
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;

    protected global::Controls_UCBaseCode ddlCertCode;

    protected global::System.Web.UI.WebControls.Button btnAdd;

    protected global::System.Web.UI.WebControls.Button btnDel;

    protected global::System.Web.UI.WebControls.TextBox txtCertAmt;

    protected global::System.Web.UI.WebControls.TextBox txtSendNum;

    protected global::EVMETOR.WebControl.GridViewEx gvList;

    protected global::System.Web.UI.WebControls.Button hidGetCertCode;

    protected global::System.Web.UI.WebControls.HiddenField hidParentHidId;

    protected global::System.Web.UI.WebControls.HiddenField hidGiftCertList;

    protected global::System.Web.UI.WebControls.HiddenField hidMkPlanInfo;

    protected global::System.Web.UI.WebControls.HiddenField hidParentHidPlanNo;

    protected global::System.Web.UI.WebControls.LinkButton linkCerts;
}
