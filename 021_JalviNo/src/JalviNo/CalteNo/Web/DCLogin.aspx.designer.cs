namespace JalviNo.CalteNo.Web
{
    public partial class DCLogin
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
