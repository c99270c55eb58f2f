public partial class ProCode_Rtm_DuductItemInput
{
    protected global::Controls_UCBranchNo ucWarehouse;
    protected global::Controls_UCBaseCode txtItemNo;
    protected global::System.Web.UI.WebControls.TextBox txtDiscount;
    protected global::System.Web.UI.WebControls.TextBox txtMomo;
    protected global::System.Web.UI.WebControls.RadioButton rdoDpfmTypeB;
    protected global::System.Web.UI.WebControls.RadioButton rdoDpfmTypeJ;
}
