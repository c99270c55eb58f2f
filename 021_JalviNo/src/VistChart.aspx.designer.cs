public partial class ProCode_Visit_VistChart
{
    protected global::Controls_UCOperDate ucOperDateStart;
    protected global::Controls_UCBranchNo txtBranch;
    protected global::Controls_UCBaseCode ucVisitSubject;
    protected global::System.Web.UI.WebControls.RadioButtonList rdoApproveFlag;
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::EVMETOR.WebControl.GridViewEx gvRpt;
    protected global::System.Web.UI.DataVisualization.Charting.Chart Chart1;
    protected global::System.Web.UI.DataVisualization.Charting.Chart Chart8;
    protected global::System.Web.UI.DataVisualization.Charting.Chart Chart2;
    protected global::System.Web.UI.DataVisualization.Charting.Chart Chart3;
    protected global::System.Web.UI.DataVisualization.Charting.Chart Chart4;
    protected global::System.Web.UI.DataVisualization.Charting.Chart Chart5;
    protected global::System.Web.UI.DataVisualization.Charting.Chart Chart6;
    protected global::System.Web.UI.DataVisualization.Charting.Chart Chart7;
}
