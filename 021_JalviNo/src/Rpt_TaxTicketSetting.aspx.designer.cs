public partial class ProCode_Rpt_TaxTicketSetting
{
    protected global::System.Web.UI.WebControls.HiddenField hId;
    protected global::System.Web.UI.WebControls.TextBox txtTax;
    protected global::System.Web.UI.WebControls.TextBox txtPayer;
    protected global::System.Web.UI.WebControls.TextBox txtChecker;
    protected global::System.Web.UI.WebControls.TextBox txtsaler_addr;
    protected global::System.Web.UI.WebControls.TextBox txtsaler_tel;
    protected global::System.Web.UI.WebControls.TextBox txtsaler_bank;
    protected global::System.Web.UI.WebControls.TextBox txtsaler_account;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button Button2;
}
