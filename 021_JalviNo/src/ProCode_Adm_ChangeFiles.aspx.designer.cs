public partial class ProCode_Adm_ChangeFiles
{
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected EVMETOR.WebControl.GridViewEx gvFileList;
    protected System.Web.UI.WebControls.TextBox hidPath;
    protected System.Web.UI.HtmlControls.HtmlInputButton btnUpload3;
    protected System.Web.UI.HtmlControls.HtmlInputButton btnRefresh;
    protected System.Web.UI.HtmlControls.HtmlInputButton btnDelete;
}
