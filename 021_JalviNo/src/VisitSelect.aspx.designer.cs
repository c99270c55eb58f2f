public partial class ProCode_Visit_VisitSelect
{
    protected global::Controls_UCOperDate ucOperDateStart;
    protected global::Controls_UCBranchNo txtBranch;
    protected global::Controls_UCBaseCode ucVisitSubject;
    protected global::System.Web.UI.WebControls.RadioButtonList rdoApproveFlag;
    protected global::EVMETOR.WebControl.GridViewEx gvRpt;
}
