public partial class ProCode_Adm_MobileAdmPictureEdit
{
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.ScriptManager ScriptManager1;
    protected global::System.Web.UI.WebControls.TextBox hidId;
    protected global::System.Web.UI.WebControls.Label lblTitle;
    protected global::System.Web.UI.WebControls.TextBox txtName;
    protected global::System.Web.UI.WebControls.TextBox txtSort;
    protected global::System.Web.UI.WebControls.DropDownList ddlPosition;
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.Image img_UpPic;
    protected global::System.Web.UI.WebControls.TextBox txtPath;
    protected global::System.Web.UI.WebControls.FileUpload fud_UpPic;
    protected global::System.Web.UI.WebControls.Button btnUpPic;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnClose;
}
