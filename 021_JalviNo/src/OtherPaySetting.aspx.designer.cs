public partial class ProCode_Adm_OtherPaySetting
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel2;

    protected global::System.Web.UI.WebControls.TextBox txtKEY;

    protected global::System.Web.UI.WebControls.TextBox txtMD5KEY;

    protected global::System.Web.UI.WebControls.TextBox txtYZFSHH;

    protected global::System.Web.UI.WebControls.CheckBox cbxISYZFPrint;

    protected global::System.Web.UI.WebControls.TextBox txtYZFPrintNum;

    protected global::System.Web.UI.WebControls.Button btnSave;

    protected global::System.Web.UI.WebControls.Button btnDefault;

    protected global::System.Web.UI.WebControls.Button Button2;

    protected global::System.Web.UI.WebControls.TextBox hidDescription;

    protected global::System.Web.UI.WebControls.TextBox hidModifyValue;
}
