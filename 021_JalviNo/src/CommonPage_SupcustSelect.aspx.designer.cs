public partial class CommonPage_SupcustSelect
{
    protected global::System.Web.UI.WebControls.Label lblTitle;
    protected global::System.Web.UI.WebControls.TextBox txtQuery;
    protected global::System.Web.UI.WebControls.Button hidQuery;
    protected global::System.Web.UI.WebControls.Button btnInsert;
    protected global::System.Web.UI.WebControls.Button btnOK1;
    protected global::System.Web.UI.WebControls.TextBox txtPageName;
    protected global::System.Web.UI.WebControls.TextBox txtUCType;
    protected global::System.Web.UI.WebControls.TextBox txtItemNO;
    protected global::System.Web.UI.WebControls.TextBox hidflg;
    protected global::System.Web.UI.WebControls.TreeView TVItemType;
    protected global::EVMETOR.WebControl.GridViewEx gvItemList;
    protected global::System.Web.UI.WebControls.HiddenField hidMutilSelectFlag;
    protected global::System.Web.UI.WebControls.HiddenField hidShowColorCol;
    protected global::System.Web.UI.WebControls.HiddenField hidReturnRowData;
    protected global::System.Web.UI.WebControls.HiddenField hidCallback;
    protected global::System.Web.UI.WebControls.HiddenField hidCallbackArgs;
    protected global::System.Web.UI.WebControls.TextBox hidPreItem;
}
