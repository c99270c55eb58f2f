public partial class CommonPage_SaleManSelect
{
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.UI.ScriptManager ScriptManager1;

    protected global::System.Web.UI.UpdatePanel UpdatePanel1;

    protected global::EVMETOR.WebControl.GridViewEx gvItemList;

    protected global::System.Web.UI.WebControls.HiddenField hidCallback;

    protected global::System.Web.UI.WebControls.HiddenField hidCallbackArgs;

    protected global::System.Web.UI.WebControls.TextBox hidPreItem;
}
