public partial class ProCode_Adm_MediaSetting
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::System.Web.UI.WebControls.TextBox txtSheetScanSuccessFile;
    protected global::System.Web.UI.WebControls.Label lbSheetScanSuccessFile;
    protected global::System.Web.UI.WebControls.Button btnSheetScanSuccessUpload;
    protected global::System.Web.UI.WebControls.Button btnSheetScanSuccessPlay;
    protected global::System.Web.UI.WebControls.Button btnSheetScanSuccessReset;
    protected global::System.Web.UI.WebControls.TextBox txtSheetScanErrorFile;
    protected global::System.Web.UI.WebControls.Label lbSheetScanErrorFile;
    protected global::System.Web.UI.WebControls.Button btnSheetScanErrorUpload;
    protected global::System.Web.UI.WebControls.Button btnSheetScanErrorPlay;
    protected global::System.Web.UI.WebControls.Button btnSheetScanErrorReset;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnExit;
}
