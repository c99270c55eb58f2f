//------------------------------------------------------------------------------
// Controls that the code-behind of CommonPage_ItemBatchSelect uses; the markup declares them with these IDs.
//------------------------------------------------------------------------------

public partial class CommonPage_ItemBatchSelect
{
    protected global::System.Web.UI.WebControls.Button btnSelectAll;
    protected global::System.Web.UI.WebControls.CheckBox chSelectF;
    protected global::EVMETOR.WebControl.GridViewEx gvItemList;
    protected global::System.Web.UI.WebControls.HiddenField hidCallback;
    protected global::System.Web.UI.WebControls.HiddenField hidCallbackArgs;
    protected global::System.Web.UI.WebControls.HiddenField hidMutilSelectFlag;
    protected global::System.Web.UI.WebControls.TextBox hidPreItem;
    protected global::System.Web.UI.WebControls.HiddenField hidReturnRowData;
    protected global::System.Web.UI.WebControls.HiddenField hidRowCount;
    protected global::System.Web.UI.WebControls.HiddenField hidSelectAllFlag;
    protected global::System.Web.UI.WebControls.HiddenField hidShowColorCol;
    protected global::System.Web.UI.WebControls.TextBox txtQuery;
}
