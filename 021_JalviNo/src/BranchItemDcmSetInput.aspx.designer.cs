public partial class ProCode_Bas_BranchItemDcmSetInput
{
    protected global::Controls_UCBaseCode txtItemNo;

    protected global::System.Web.UI.WebControls.TextBox txtMaxQty;

    protected global::System.Web.UI.WebControls.TextBox txtMinQty;

    protected global::System.Web.UI.WebControls.TextBox txtMomo;

    protected global::Controls_UCBaseCode ucWarehouse;
}
