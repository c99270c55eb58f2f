namespace JalviNo.CalteNo.Web
{
    public partial class Login
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spProductName;

        protected global::System.Web.UI.HtmlControls.HtmlImage PageLogo;

        protected global::System.Web.UI.HtmlControls.HtmlImage evmetorMainTitlePic;

        protected global::System.Web.UI.HtmlControls.HtmlImage EvmetorLogo;
    }
}
