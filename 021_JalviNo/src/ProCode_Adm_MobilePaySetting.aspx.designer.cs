public partial class ProCode_Adm_MobilePaySetting
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel2;
    protected global::System.Web.UI.WebControls.RadioButton rdoZfb1;
    protected global::System.Web.UI.WebControls.RadioButton rdoZfb2;
    protected global::System.Web.UI.WebControls.CheckBox UseAliPayAuthorization;
    protected global::System.Web.UI.WebControls.TextBox txtPartnerID;
    protected global::System.Web.UI.WebControls.TextBox txtMD5KEY;
    protected global::System.Web.UI.WebControls.TextBox txtAppID;
    protected global::System.Web.UI.WebControls.TextBox txtPrivateKey;
    protected global::System.Web.UI.WebControls.TextBox txtPublicKey;
    protected global::System.Web.UI.WebControls.DropDownList ddlDisMode;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSetBranch;
    protected global::System.Web.UI.WebControls.TextBox txtWGZH;
    protected global::System.Web.UI.WebControls.TextBox txtWSHH;
    protected global::System.Web.UI.WebControls.TextBox txtWZSHH;
    protected global::System.Web.UI.WebControls.TextBox txtFaceAppId;
    protected global::System.Web.UI.WebControls.TextBox txtWAPI;
    protected global::System.Web.UI.WebControls.TextBox txtWAddr;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div7;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div6;
    protected global::System.Web.UI.WebControls.TextBox txtSYZappid;
    protected global::System.Web.UI.WebControls.TextBox txtAppsecret;
    protected global::System.Web.UI.WebControls.TextBox txtOpenid;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnDefault;
    protected global::System.Web.UI.WebControls.Button Button2;
    protected global::System.Web.UI.WebControls.TextBox hidDescription;
    protected global::System.Web.UI.WebControls.TextBox hidModifyValue;
}
