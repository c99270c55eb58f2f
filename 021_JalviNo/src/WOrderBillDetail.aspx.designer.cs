public partial class ProCode_Weixin_WOrderBillDetail
{
    protected global::System.Web.UI.WebControls.TextBox txtDate;

    protected global::System.Web.UI.WebControls.TextBox txtSheetNo;

    protected global::System.Web.UI.WebControls.TextBox txtBranch;

    protected global::System.Web.UI.WebControls.TextBox txtStatus;

    protected global::System.Web.UI.WebControls.TextBox txtOrderMan;

    protected global::System.Web.UI.WebControls.TextBox txtOrderTel;

    protected global::System.Web.UI.WebControls.TextBox txtPayState;

    protected global::System.Web.UI.WebControls.TextBox txtAddress;

    protected global::EVMETOR.WebControl.GridViewEx gvRpt;

    protected global::System.Web.UI.WebControls.Button btnPosTypePrint;
}
