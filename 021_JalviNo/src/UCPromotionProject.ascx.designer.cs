public partial class Controls_UCPromotionProject
{
    protected global::System.Web.UI.WebControls.TextBox txtShow;

    protected global::System.Web.UI.WebControls.Button btnNO;

    protected global::System.Web.UI.WebControls.TextBox txtNO;

    protected global::System.Web.UI.HtmlControls.HtmlImage imgNO;

    protected global::System.Web.UI.WebControls.TextBox txtName;

    protected global::System.Web.UI.WebControls.Button hidQuery;

    protected global::System.Web.UI.WebControls.Button btnOpen;

    protected global::System.Web.UI.WebControls.TextBox HidRoleId;

    protected global::System.Web.UI.WebControls.TextBox HidName;
}
