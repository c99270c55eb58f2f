public partial class ProCode_Rtm_SaleManInput
{
    protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
    protected global::System.Web.UI.WebControls.TextBox txtRate;
    protected global::System.Web.UI.WebControls.CheckBox chkInsert;
    protected global::Controls_UCBranchNo txtBranchNo;
    protected global::System.Web.UI.WebControls.TextBox txtCodeID;
    protected global::System.Web.UI.WebControls.TextBox txtName;
    protected global::System.Web.UI.WebControls.TextBox txtMemo;
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
}
