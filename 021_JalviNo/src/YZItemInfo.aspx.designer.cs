public partial class ProCode_Weixin_YZItemInfo
{
    protected global::System.Web.UI.WebControls.TreeView TVItemType;
    protected global::System.Web.UI.WebControls.Button btnPrint;
    protected global::System.Web.UI.WebControls.Button btnQuery;
    protected global::System.Web.UI.WebControls.Button btnReturn;
    protected global::System.Web.UI.WebControls.Button btnSet;
    protected global::EVMETOR.WebControl.GridViewEx gvItemCls;
    protected global::System.Web.UI.WebControls.TextBox hidClsNo;
    protected global::System.Web.UI.WebControls.TextBox hidItemNO;
    protected global::System.Web.UI.WebControls.TextBox hidParentCls;
    protected global::System.Web.UI.WebControls.TextBox hidSheet_No;
    protected global::System.Web.UI.WebControls.TextBox txtQuery;
}
