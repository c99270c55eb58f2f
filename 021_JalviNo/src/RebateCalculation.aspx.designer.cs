public partial class ProCode_Fim_RebateCalculation
{
    protected global::Controls_UCBranchNo txtBranchNo;
    protected global::System.Web.UI.WebControls.RadioButton r0;
}
