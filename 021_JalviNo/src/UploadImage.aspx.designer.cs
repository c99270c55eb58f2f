public partial class ProCode_Pur_UploadImage
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.UI.ScriptManager ScriptManager1;

    protected global::System.Web.UI.UpdatePanel UpdatePanel1;

    protected global::System.Web.UI.WebControls.HiddenField PageName;

    protected global::System.Web.UI.WebControls.HiddenField SaveImgPath;

    protected global::Controls_UCPictureUpload upLoadImg;

    protected global::System.Web.UI.WebControls.Button btnSave;

    protected global::System.Web.UI.WebControls.Button btnClose;
}
