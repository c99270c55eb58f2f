public partial class CommenPage_SheetList
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
