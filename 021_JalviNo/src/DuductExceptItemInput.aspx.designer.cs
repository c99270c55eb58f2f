public partial class ProCode_Rtm_DuductExceptItemInput
{
    protected global::Controls_UCBranchNo ucWarehouse;
    protected global::Controls_UCBaseCode txtItemNo;
    protected global::System.Web.UI.WebControls.TextBox txtMomo;
}
