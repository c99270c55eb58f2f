public partial class ProCode_Adm_OperationCenter
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel2;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton btnUpload1;
    protected global::System.Web.UI.WebControls.Button btnLoginLogoDel;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton btnUpload2;
    protected global::System.Web.UI.WebControls.Button btnMainLogoDel;
    protected global::System.Web.UI.WebControls.TextBox txtName;
    protected global::System.Web.UI.WebControls.TextBox txtIP;
    protected global::System.Web.UI.WebControls.DropDownList ddlMap;
    protected global::System.Web.UI.WebControls.RadioButton rdoShowMapDataY;
    protected global::System.Web.UI.WebControls.RadioButton rdoShowMapDataN;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button Button2;
    protected global::System.Web.UI.WebControls.TextBox hidDescription;
    protected global::System.Web.UI.WebControls.TextBox hidModifyValue;
}
