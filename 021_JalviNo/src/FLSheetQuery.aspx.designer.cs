public partial class ProCode_Fim_FLSheetQuery
{
    protected global::Controls_UCBranchNo txtBranchNo;
    protected global::System.Web.UI.WebControls.RadioButtonList rblStatus_flag;
}
