public partial class ProCode_Adm_Increment
{
    protected global::System.Web.UI.WebControls.DropDownList ddlItem;

    protected global::System.Web.UI.HtmlControls.HtmlTableRow trSpecial;

    protected global::Controls_UCBaseCode txtBranch;

    protected global::System.Web.UI.WebControls.TextBox txtSpecialRegInfo;

    protected global::System.Web.UI.WebControls.TextBox txtValidateCode;
}
