public partial class ProCode_Bas_BranchItemPriceSet
{
    protected global::System.Web.UI.WebControls.TreeView TVVipType;

    protected global::System.Web.UI.WebControls.Button btnCopy;

    protected global::System.Web.UI.WebControls.Button btnDelete;

    protected global::System.Web.UI.WebControls.Button btnModify;

    protected global::System.Web.UI.WebControls.Button btnQuery;

    protected global::System.Web.UI.WebControls.Button btnRefresh;

    protected global::System.Web.UI.WebControls.FileUpload fileUploadItemNo;

    protected global::EVMETOR.WebControl.GridViewEx gvVipInfoList;

    protected global::System.Web.UI.WebControls.TextBox hidBranchNo;

    protected global::System.Web.UI.WebControls.TextBox hidCardID;

    protected global::System.Web.UI.WebControls.HiddenField hideFileName;

    protected global::System.Web.UI.WebControls.TextBox txtCardID;
}
