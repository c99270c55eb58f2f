public partial class ProCode_Adm_macApproval
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnPass;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnSave;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnStop;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnDel;
    protected global::System.Web.UI.WebControls.TextBox txtKeyword;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidSelectedMac;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton btnGvUserBind;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidUsers;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton btnAddUser;
    protected global::System.Web.UI.WebControls.Button btnQuery;
    protected global::EVMETOR.WebControl.GridViewEx gvMac;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnInsert;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnRemove;
    protected global::EVMETOR.WebControl.GridViewEx gvUsers;
}
