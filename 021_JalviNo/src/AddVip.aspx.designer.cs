public partial class ProCode_Visit_AddVip
{
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.ScriptManager ScriptManager1;
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::System.Web.UI.WebControls.TextBox hidItem;
    protected global::System.Web.UI.WebControls.TextBox hidBtnState;
    protected global::System.Web.UI.WebControls.TextBox hidSelect;
    protected global::System.Web.UI.WebControls.TextBox hidCardId;
    protected global::System.Web.UI.WebControls.Button hidBtn;
    protected global::System.Web.UI.WebControls.Label lblTitle;
    protected global::Controls_UCCalendar txtVisitDate;
    protected global::Controls_UCBaseCode ucVisitSubject;
    protected global::EVMETOR.WebControl.GridViewEx gvVipInfo3;
    protected global::System.Web.UI.WebControls.Button btnRefresh;
    protected global::System.Web.UI.WebControls.TextBox hidSelectedRowId;
    protected global::System.Web.UI.WebControls.Button btnInsertVip;
    protected global::System.Web.UI.WebControls.Button btnDelete;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnClose;
}
