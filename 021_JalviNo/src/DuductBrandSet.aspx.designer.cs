public partial class ProCode_Rtm_DuductBrandSet
{
    protected global::System.Web.UI.WebControls.TextBox txtCardID;
    protected global::System.Web.UI.WebControls.Button btnQuery;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnDelete;
    protected global::System.Web.UI.WebControls.TextBox hidCardID;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnModify;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnCopy;
    protected global::EVMETOR.WebControl.GridViewEx gvVipInfoList;
    protected global::System.Web.UI.WebControls.TreeView TVVipType;
    protected global::System.Web.UI.WebControls.TextBox hidBranchNo;
    protected global::System.Web.UI.WebControls.Button btnRefresh;
}
