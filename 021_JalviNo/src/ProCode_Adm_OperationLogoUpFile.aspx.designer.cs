public partial class ProCode_Adm_OperationLogoUpFile
{
    protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
    protected global::System.Web.UI.WebControls.TextBox hidUpType;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton btnUpload;
    protected global::System.Web.UI.WebControls.Button btnClose;
}
