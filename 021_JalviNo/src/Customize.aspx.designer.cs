public partial class ProCode_Adm_Customize
{
    protected global::System.Web.UI.WebControls.TextBox IDS;

    protected global::System.Web.UI.WebControls.TextBox IDSNO;

    protected global::System.Web.UI.WebControls.TreeView TVRoles;

    protected global::System.Web.UI.WebControls.Button btnCopySave;

    protected global::System.Web.UI.WebControls.Button btnGrintCoty;

    protected global::System.Web.UI.WebControls.CheckBox cbAll;

    protected global::System.Web.UI.WebControls.DropDownList ddlMoudle;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divHead;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divRight;

    protected global::EVMETOR.WebControl.GridViewEx gvRoleGrant;

    protected global::System.Web.UI.WebControls.TextBox hidIsSave;

    protected global::System.Web.UI.WebControls.TextBox hidParentRole;

    protected global::System.Web.UI.WebControls.TextBox hidRolesNo;

    protected global::System.Web.UI.WebControls.TextBox hidSelectRoleId;

    protected global::System.Web.UI.WebControls.Panel pnlCopy;

    protected global::System.Web.UI.HtmlControls.HtmlTableCell tdRoles;
}
