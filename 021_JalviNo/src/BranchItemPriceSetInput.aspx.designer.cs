public partial class ProCode_Bas_BranchItemPriceSetInput
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::Controls_UCBranchNo ucWarehouse;
    protected global::Controls_UCBaseCode txtItemNo;
    protected global::System.Web.UI.WebControls.TextBox txtMaxPrice;
    protected global::System.Web.UI.WebControls.TextBox txtMinPrice;
    protected global::System.Web.UI.WebControls.TextBox txtMomo;
    protected global::System.Web.UI.WebControls.Button btnInsert;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnClose;
    protected global::System.Web.UI.WebControls.TextBox hidSave;
}
