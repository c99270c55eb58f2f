public partial class ProCode_Adm_JalviNoPayApply
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel2;

    protected global::System.Web.UI.WebControls.TextBox txtno;

    protected global::System.Web.UI.WebControls.TextBox txtproduct;

    protected global::System.Web.UI.WebControls.TextBox txtcustno;

    protected global::System.Web.UI.WebControls.TextBox txtshopname;

    protected global::System.Web.UI.WebControls.TextBox txttype;

    protected global::System.Web.UI.WebControls.TextBox txtserialno;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl returnShow;

    protected global::System.Web.UI.WebControls.Button btnQuery;

    protected global::System.Web.UI.WebControls.Button btnSave;

    protected global::System.Web.UI.WebControls.Button btnDefault;

    protected global::System.Web.UI.WebControls.Button Button2;

    protected global::System.Web.UI.WebControls.TextBox hidDescription;

    protected global::System.Web.UI.WebControls.TextBox hidModifyValue;
}
