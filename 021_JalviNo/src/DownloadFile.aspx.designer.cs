public partial class CommonPage_DownloadFile
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
