//------------------------------------------------------------------------------
// Controls that the code-behind of CommonPage_UCBaseCode uses; the markup declares them with these IDs.
//------------------------------------------------------------------------------

public partial class CommonPage_UCBaseCode
{
    protected global::System.Web.UI.WebControls.Button btnClear;
    protected global::System.Web.UI.WebControls.Button btnInsert;
    protected global::System.Web.UI.WebControls.Button btnOK;
    protected global::EVMETOR.WebControl.GridViewEx gvBaseCode;
    protected global::System.Web.UI.WebControls.TextBox hidCondition;
    protected global::System.Web.UI.WebControls.Button hidQuery;
    protected global::System.Web.UI.WebControls.TextBox hidflg;
    protected global::System.Web.UI.WebControls.Label lblDate;
    protected global::System.Web.UI.WebControls.Label lblTitel;
    protected global::System.Web.UI.WebControls.Label lblZhi;
    protected global::System.Web.UI.WebControls.Label lblbranch;
    protected global::System.Web.UI.WebControls.HiddenField txtBeginDate;
    protected global::Controls_UCBranchNo txtBranchNo;
    protected global::System.Web.UI.WebControls.HiddenField txtEndDate;
    protected global::System.Web.UI.WebControls.TextBox txtItemNO;
    protected global::System.Web.UI.WebControls.TextBox txtPageName;
    protected global::System.Web.UI.WebControls.TextBox txtQuery;
    protected global::System.Web.UI.WebControls.TextBox txtUCType;
}
