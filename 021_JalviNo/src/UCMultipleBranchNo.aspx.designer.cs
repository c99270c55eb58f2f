//------------------------------------------------------------------------------
// Controls that the code-behind of CommonPage_UCMultipleBranchNo uses; the markup declares them with these IDs.
//------------------------------------------------------------------------------

public partial class CommonPage_UCMultipleBranchNo
{
    protected global::System.Web.UI.WebControls.TreeView TVItemType;
    protected global::System.Web.UI.WebControls.CheckBox ckbNoStockHouse;
    protected global::EVMETOR.WebControl.GridViewEx gvBaseCode;
    protected global::System.Web.UI.WebControls.TextBox hidParentCls;
    protected global::System.Web.UI.WebControls.TextBox hidflg;
    protected global::System.Web.UI.WebControls.TextBox txtBranchCls;
    protected global::System.Web.UI.WebControls.TextBox txtItemNO;
    protected global::System.Web.UI.WebControls.TextBox txtPageName;
    protected global::System.Web.UI.WebControls.TextBox txtQuery;
    protected global::System.Web.UI.WebControls.TextBox txtUCType;
}
