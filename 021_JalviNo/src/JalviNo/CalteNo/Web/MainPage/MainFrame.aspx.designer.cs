namespace JalviNo.CalteNo.Web.MainPage
{
    public partial class MainFrame
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlImage SiteFavicon;

        protected global::System.Web.UI.HtmlControls.HtmlImage PageLogo;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl evmetorProduceName;

        protected global::System.Web.UI.HtmlControls.HtmlImage EvmetorLogo;
    }
}
