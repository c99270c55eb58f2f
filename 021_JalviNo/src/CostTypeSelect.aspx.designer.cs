//------------------------------------------------------------------------------
// Controls that the code-behind of CommonPage_CostTypeSelect uses; the markup declares them with these IDs.
//------------------------------------------------------------------------------

public partial class CommonPage_CostTypeSelect
{
    protected global::System.Web.UI.WebControls.TreeView TVItemType;
    protected global::EVMETOR.WebControl.GridViewEx gvItemList;
    protected global::System.Web.UI.WebControls.HiddenField hidCallback;
    protected global::System.Web.UI.WebControls.HiddenField hidCallbackArgs;
    protected global::System.Web.UI.WebControls.HiddenField hidMutilSelectFlag;
    protected global::System.Web.UI.WebControls.HiddenField hidShowColorCol;
}
