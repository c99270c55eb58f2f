public partial class ErrorPage
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.UI.WebControls.Literal ltlPage;

    protected global::System.Web.UI.WebControls.Literal ltlErrorSummary;

    protected global::System.Web.UI.WebControls.TextBox ltlStack;
}
