namespace JalviNo.CalteNo.Web.MainPage
{
    public partial class Home
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
