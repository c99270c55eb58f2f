public partial class ProCode_Prc_PromotionItemFilter
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.ScriptManager ScriptManager1;
    protected global::System.Web.UI.WebControls.TextBox txtQuery;
    protected global::System.Web.UI.WebControls.Button hidQuery;
    protected global::EVMETOR.WebControl.GridViewEx gvItemList;
    protected global::System.Web.UI.WebControls.HiddenField hidMutilSelectFlag;
    protected global::System.Web.UI.WebControls.HiddenField hidSelectAllFlag;
    protected global::System.Web.UI.WebControls.HiddenField hidShowColorCol;
    protected global::System.Web.UI.WebControls.HiddenField hidReturnRowData;
    protected global::System.Web.UI.WebControls.HiddenField hidCallback;
    protected global::System.Web.UI.WebControls.HiddenField hidCallbackArgs;
    protected global::System.Web.UI.WebControls.HiddenField hidRowCount;
    protected global::System.Web.UI.WebControls.TextBox hidPreItem;
}
