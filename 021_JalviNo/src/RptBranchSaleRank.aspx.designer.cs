public partial class ProCode_Rpt_RptBranchSaleRank
{
    protected global::System.Web.UI.WebControls.TextBox txtDate;

    protected global::Controls_UCBranchNo ucbranchNo;

    protected global::Controls_UCBaseCode ucBrachArea;

    protected global::System.Web.UI.WebControls.Button btnCreate;

    protected global::System.Web.UI.WebControls.Label lblnewdate;

    protected global::EVMETOR.WebControl.GridViewEx gvRpt;

    protected global::System.Web.UI.WebControls.HiddenField hidRowClickFlag;

    protected global::System.Web.UI.WebControls.HiddenField hidNo;

    protected global::System.Web.UI.WebControls.HiddenField hidSelectRowNum;
}
