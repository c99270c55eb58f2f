public partial class ProCode_Rtm_GZCustomerDetail
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::System.Web.UI.WebControls.TextBox txtCust_No;
    protected global::System.Web.UI.WebControls.TextBox txtCust_Name;
    protected global::Controls_UCBranchNo txtBranchNo;
    protected global::System.Web.UI.WebControls.TextBox txtCust_Tel;
    protected global::System.Web.UI.WebControls.TextBox txtCust_Man;
    protected global::System.Web.UI.WebControls.TextBox txtCust_Addr;
    protected global::System.Web.UI.WebControls.TextBox txtCust_Memo1;
    protected global::System.Web.UI.WebControls.TextBox txtCust_Memo2;
    protected global::System.Web.UI.WebControls.TextBox hidIsChanged;
    protected global::System.Web.UI.WebControls.CheckBox cbxAdd;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.TextBox hidBranchNo;
}
