public partial class ProCode_Fim_FLSheet
{
    protected global::Controls_UCBranchNo txtBranchNo;
    protected global::EVMETOR.WebControl.GridViewEx gvStandard;
    protected global::Controls_UCOperDate txtBeginWithEnd;
    protected global::System.Web.UI.WebControls.TextBox txtMemo;
    protected global::System.Web.UI.WebControls.TextBox hidSheetFLDate;
}
