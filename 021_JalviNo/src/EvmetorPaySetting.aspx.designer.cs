public partial class ProCode_Adm_EvmetorPaySetting
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel2;

    protected global::System.Web.UI.WebControls.TextBox txtShopno;

    protected global::System.Web.UI.WebControls.CheckBox ckSpayFaceFirst;

    protected global::System.Web.UI.WebControls.Button btnGetShopno;

    protected global::System.Web.UI.WebControls.TextBox txtPayName;

    protected global::System.Web.UI.WebControls.Button btnSave;

    protected global::System.Web.UI.WebControls.Button btnDefault;

    protected global::System.Web.UI.WebControls.Button Button2;

    protected global::System.Web.UI.WebControls.TextBox hidDescription;

    protected global::System.Web.UI.WebControls.TextBox hidModifyValue;

    protected global::System.Web.UI.WebControls.TextBox hidapply;
}
