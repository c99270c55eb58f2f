//------------------------------------------------------------------------------
// Controls that the code-behind of CommonPage_UploadFile uses; the markup declares them with these IDs.
//------------------------------------------------------------------------------

public partial class CommonPage_UploadFile
{
    protected global::System.Web.UI.WebControls.FileUpload fileUpload;
    protected global::System.Web.UI.WebControls.HiddenField hideFileName;
}
