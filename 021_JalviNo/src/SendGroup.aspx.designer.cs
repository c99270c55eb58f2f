public partial class ProCode_Sms_SendGroup
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;

    protected global::System.Web.UI.HtmlControls.HtmlButton btnAdd;

    protected global::System.Web.UI.HtmlControls.HtmlInputText hideFileName;

    protected global::System.Web.UI.HtmlControls.HtmlInputFile fileUploadVip;

    protected global::System.Web.UI.HtmlControls.HtmlButton btnImport;

    protected global::System.Web.UI.HtmlControls.HtmlButton btnDelete;

    protected global::System.Web.UI.HtmlControls.HtmlButton btnSend;

    protected global::System.Web.UI.HtmlControls.HtmlButton btnReturn;

    protected global::System.Web.UI.WebControls.Button hidBtn;

    protected global::System.Web.UI.WebControls.TextBox hidRowNum;

    protected global::System.Web.UI.WebControls.TextBox hidParentCls;

    protected global::EVMETOR.WebControl.GridViewEx gvPhoneNum;

    protected global::System.Web.UI.WebControls.TextBox txtMemo;

    protected global::System.Web.UI.WebControls.TextBox txtMobile;

    protected global::System.Web.UI.WebControls.TextBox txtContent;

    protected global::System.Web.UI.WebControls.Label lblLen;

    protected global::System.Web.UI.WebControls.TextBox txtEnd;

    protected global::System.Web.UI.WebControls.Button btnSendAF;
}
