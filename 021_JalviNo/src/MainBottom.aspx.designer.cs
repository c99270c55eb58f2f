public partial class MainPage_MainBottom
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
