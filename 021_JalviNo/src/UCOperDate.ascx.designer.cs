public partial class Controls_UCOperDate
{
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtBeginDate;

    protected global::System.Web.UI.HtmlControls.HtmlInputText txtEndDate;

    protected global::System.Web.UI.HtmlControls.HtmlTableCell TDdpTotalDate;

    protected global::System.Web.UI.WebControls.RadioButtonList dpTotalDate;
}
