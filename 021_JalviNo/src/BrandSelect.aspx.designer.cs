public partial class CommonPage_BrandSelect
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;

    protected global::System.Web.UI.WebControls.TextBox txtQuery;

    protected global::System.Web.UI.WebControls.Button hidQuery;

    protected global::System.Web.UI.WebControls.TextBox hidTypeNo;

    protected global::EVMETOR.WebControl.GridViewEx gvList;

    protected global::System.Web.UI.WebControls.HiddenField hidMutilSelectFlag;

    protected global::System.Web.UI.WebControls.HiddenField hidShowColorCol;
}
