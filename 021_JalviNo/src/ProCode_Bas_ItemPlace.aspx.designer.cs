public partial class ProCode_Bas_ItemPlace
{
    protected global::System.Web.UI.WebControls.TreeView TVItemType;

    protected global::System.Web.UI.WebControls.Button btnDelete;

    protected global::System.Web.UI.WebControls.Button btnModify;

    protected global::System.Web.UI.WebControls.Button btnQuery;

    protected global::System.Web.UI.WebControls.Button btnRefresh;

    protected global::System.Web.UI.WebControls.FileUpload fileUploadItemNo;

    protected global::EVMETOR.WebControl.GridViewEx gvItemFabric;

    protected global::System.Web.UI.WebControls.TextBox hidClsNo;

    protected global::System.Web.UI.WebControls.HiddenField hidMenuId;

    protected global::System.Web.UI.WebControls.TextBox hidParent;

    protected global::System.Web.UI.WebControls.HiddenField hidTreeSelectedValue;

    protected global::System.Web.UI.WebControls.HiddenField hideFileName;

    protected global::System.Web.UI.WebControls.TextBox txtQuery;
}
