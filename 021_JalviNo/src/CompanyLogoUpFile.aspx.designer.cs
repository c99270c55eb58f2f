public partial class ProCode_Adm_CompanyLogoUpFile
{
    protected global::System.Web.UI.WebControls.FileUpload FileUpload1;

    protected global::System.Web.UI.WebControls.TextBox hidUpType;
}
