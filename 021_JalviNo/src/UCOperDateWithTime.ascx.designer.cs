public partial class Controls_UCOperDateWithTime
{
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtBeginDate;

    protected global::System.Web.UI.HtmlControls.HtmlInputText txtEndDate;

    protected global::System.Web.UI.WebControls.RadioButtonList dpTotalDate;
}
