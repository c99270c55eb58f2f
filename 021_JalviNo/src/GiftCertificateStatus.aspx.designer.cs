public partial class ProCode_Prc_GiftCertificateStatus
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;

    protected global::System.Web.UI.WebControls.TextBox txtOperIdAll;

    protected global::System.Web.UI.WebControls.TextBox txtOperDateAll;

    protected global::System.Web.UI.WebControls.DropDownList ddlStatusAll;

    protected global::Controls_UCCalendar txtValidDateAll;

    protected global::System.Web.UI.WebControls.TextBox txtMemo;

    protected global::System.Web.UI.WebControls.Button btnSaveCreate;

    protected global::System.Web.UI.WebControls.Button btnBackAll;
}
