public partial class MainPage_MainFlow
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
