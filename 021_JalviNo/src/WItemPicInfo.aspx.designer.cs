public partial class ProCode_Weixin_WItemPicInfo
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.UI.ScriptManager ScriptManager1;

    protected global::System.Web.UI.UpdatePanel UpdatePanel1;

    protected global::System.Web.UI.WebControls.Panel pnlData;

    protected global::System.Web.UI.WebControls.Button btn1bigpic;

    protected global::System.Web.UI.WebControls.Button btn1smallpic;

    protected global::Controls_UCPictureUpload bigImg;

    protected global::Controls_UCPictureUpload smallImg;

    protected global::System.Web.UI.WebControls.Button btnConfirm;

    protected global::System.Web.UI.WebControls.Button btnCancel;
}
