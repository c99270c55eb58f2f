public partial class ProCode_Adm_OneCardSetting
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel2;
    protected global::System.Web.UI.WebControls.TextBox txtICId;
    protected global::System.Web.UI.WebControls.TextBox txtICUser;
    protected global::System.Web.UI.WebControls.TextBox txtICPwd;
    protected global::System.Web.UI.WebControls.DropDownList txtICStatus;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnDefault;
    protected global::System.Web.UI.WebControls.Button Button2;
    protected global::System.Web.UI.WebControls.TextBox hidDescription;
    protected global::System.Web.UI.WebControls.TextBox hidModifyValue;
}
