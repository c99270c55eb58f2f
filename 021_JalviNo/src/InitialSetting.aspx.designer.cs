public partial class ProCode_Adm_InitialSetting
{
    protected global::System.Web.UI.WebControls.DropDownList ddlToolType;

    protected global::System.Web.UI.WebControls.TextBox txtDBIP;

    protected global::System.Web.UI.WebControls.TextBox txtDBName;

    protected global::System.Web.UI.WebControls.TextBox txtDBPort;
}
