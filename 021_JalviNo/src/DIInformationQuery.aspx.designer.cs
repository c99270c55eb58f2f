public partial class ProCode_Adm_DIInformationQuery
{
    protected global::EVMETOR.WebControl.GridViewEx gvRpt;

    protected global::System.Web.UI.WebControls.DropDownList ddlStatus;

    protected global::Controls_UCBaseCode txtBranchOut;

    protected global::System.Web.UI.WebControls.TextBox txtSheetNo;
}
