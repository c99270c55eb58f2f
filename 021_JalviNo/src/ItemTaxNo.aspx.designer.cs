public partial class ProCode_Bas_ItemTaxNo
{
    protected global::System.Web.UI.WebControls.Button btnDelete;

    protected global::System.Web.UI.WebControls.Button btnModify;

    protected global::System.Web.UI.WebControls.FileUpload fileUploadItemNo;

    protected global::EVMETOR.WebControl.GridViewEx gvOrderList;

    protected global::System.Web.UI.WebControls.TextBox hidItemN0;

    protected global::System.Web.UI.WebControls.HiddenField hidMenuId;

    protected global::System.Web.UI.WebControls.HiddenField hideFileName;

    protected global::System.Web.UI.WebControls.TextBox txtItemNo;
}
