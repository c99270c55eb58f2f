public partial class ProCode_Adm_PrintSetting
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;

    protected global::System.Web.UI.WebControls.RadioButton rdoPrintAutoWidthY;

    protected global::System.Web.UI.WebControls.RadioButton rdoPrintAutoWidthN;

    protected global::System.Web.UI.WebControls.RadioButton rdoPrintAutoLineY;

    protected global::System.Web.UI.WebControls.RadioButton rdoPrintAutoLineN;

    protected global::System.Web.UI.WebControls.RadioButton rdoSheetPrintY;

    protected global::System.Web.UI.WebControls.RadioButton rdoSheetPrintN;

    protected global::System.Web.UI.WebControls.TextBox txtFontSize;

    protected global::System.Web.UI.WebControls.RadioButton rdoPrintTipsY;

    protected global::System.Web.UI.WebControls.RadioButton rdoPrintTipsN;

    protected global::System.Web.UI.WebControls.RadioButton rdoPrintTipsOnly;

    protected global::System.Web.UI.WebControls.RadioButton rdoPrintTipsLimit;

    protected global::System.Web.UI.WebControls.TextBox txtPrintLimit;

    protected global::System.Web.UI.WebControls.Button btnSave;

    protected global::System.Web.UI.WebControls.Button btnExit;
}
