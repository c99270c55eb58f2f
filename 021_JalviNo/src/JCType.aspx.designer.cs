public partial class ProCode_Vip_JCType
{
    protected global::System.Web.UI.WebControls.TreeView TVItemType;
    protected global::System.Web.UI.WebControls.Button btnDelete;
    protected global::System.Web.UI.WebControls.Button btnModify;
    protected global::System.Web.UI.WebControls.Button btnRefresh;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.CheckBox chkInsert;
    protected global::EVMETOR.WebControl.GridViewEx gvItemFabric;
    protected global::System.Web.UI.WebControls.TextBox hidClsNo;
    protected global::System.Web.UI.WebControls.Label lbItemCls;
    protected global::System.Web.UI.WebControls.TextBox txtCodeID;
    protected global::System.Web.UI.WebControls.TextBox txtCodeName;
    protected global::System.Web.UI.WebControls.TextBox txtMemo;
}
