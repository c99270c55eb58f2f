public partial class ProCode_Bas_ItemPrintSettings
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::System.Web.UI.WebControls.DropDownList ddlTreeSelect;
    protected global::System.Web.UI.WebControls.TreeView TVItemType;
    protected global::System.Web.UI.UpdatePanel UpdatePanel2;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnSaves;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnReturn;
    protected global::System.Web.UI.WebControls.HiddenField hidClsPPSup;
    protected global::System.Web.UI.WebControls.HiddenField hidMenuId;
    protected global::System.Web.UI.WebControls.TextBox txtItemNo;
    protected global::System.Web.UI.WebControls.Button btnQuery;
    protected global::System.Web.UI.WebControls.TextBox hidRolesNo;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divHead;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divRight;
    protected global::System.Web.UI.WebControls.TextBox IDS;
    protected global::System.Web.UI.WebControls.TextBox IDSNO;
}
