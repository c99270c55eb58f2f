public partial class ProCode_Rtm_DuductBrandInput
{
    protected global::Controls_UCBranchNo ucWarehouse;
    protected global::Controls_UCBaseCode txtItemBrand;
    protected global::System.Web.UI.WebControls.TextBox txtDiscount;
    protected global::System.Web.UI.WebControls.TextBox txtMomo;
}
