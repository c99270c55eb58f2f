public partial class ProCode_Adm_BranchPaySetting
{
    protected Controls_UCBaseCode txtBranchNo;
    protected System.Web.UI.WebControls.Button Button1;
    protected System.Web.UI.WebControls.TextBox txtShopno;
    protected System.Web.UI.WebControls.CheckBox ckSpayFaceFirst;
    protected System.Web.UI.WebControls.TextBox txtPayName;
    protected System.Web.UI.WebControls.RadioButton rdoZfb1;
    protected System.Web.UI.WebControls.RadioButton rdoZfb2;
    protected System.Web.UI.WebControls.CheckBox UseAliPayAuthorization;
    protected System.Web.UI.WebControls.TextBox txtPartnerID;
    protected System.Web.UI.WebControls.TextBox txtMD5KEY;
    protected System.Web.UI.WebControls.TextBox txtAppID;
    protected System.Web.UI.WebControls.TextBox txtPrivateKey;
    protected System.Web.UI.WebControls.TextBox txtPublicKey;
    protected System.Web.UI.WebControls.DropDownList ddlDisMode;
    protected System.Web.UI.WebControls.TextBox txtWGZH;
    protected System.Web.UI.WebControls.TextBox txtWSHH;
    protected System.Web.UI.WebControls.TextBox txtWZSHH;
    protected System.Web.UI.WebControls.TextBox txtFaceAppId;
    protected System.Web.UI.WebControls.TextBox txtWAPI;
    protected System.Web.UI.WebControls.TextBox txtWAddr;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Div6;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Div8;
    protected System.Web.UI.WebControls.TextBox txtSYZappid;
    protected System.Web.UI.WebControls.TextBox txtAppsecret;
    protected System.Web.UI.WebControls.TextBox txtOpenid;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Div9;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Div10;
    protected System.Web.UI.WebControls.TextBox txtKEY;
    protected System.Web.UI.WebControls.TextBox txtMD5KEYNew;
    protected System.Web.UI.WebControls.TextBox txtYZFSHH;
    protected System.Web.UI.WebControls.CheckBox cbxISYZFPrint;
    protected System.Web.UI.WebControls.TextBox txtYZFPrintNum;
    protected System.Web.UI.WebControls.Button btnSave;
    protected System.Web.UI.WebControls.Button Button2;
}
