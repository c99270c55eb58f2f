//------------------------------------------------------------------------------
// Controls that the code-behind of CommonPage_ItemClsSelect uses; the markup declares them with these IDs.
//------------------------------------------------------------------------------

public partial class CommonPage_ItemClsSelect
{
    protected global::System.Web.UI.WebControls.TreeView TVItemType;
    protected global::System.Web.UI.WebControls.Button btnInsert;
    protected global::System.Web.UI.WebControls.Button btnOK1;
    protected global::EVMETOR.WebControl.GridViewEx gvItemList;
    protected global::System.Web.UI.WebControls.Button hidQuery;
    protected global::System.Web.UI.WebControls.TextBox hidflg;
    protected global::System.Web.UI.WebControls.TextBox txtItemNO;
    protected global::System.Web.UI.WebControls.TextBox txtPageName;
    protected global::System.Web.UI.WebControls.TextBox txtQuery;
    protected global::System.Web.UI.WebControls.TextBox txtUCType;
}
