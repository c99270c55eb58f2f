public partial class CommenPage_ReportPrint
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
