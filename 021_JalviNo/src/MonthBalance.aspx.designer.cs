public partial class ProCode_Rpt_MonthBalance
{
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.UI.ScriptManager ScriptManager1;

    protected global::System.Web.UI.UpdatePanel UpdatePanel1;

    protected global::System.Web.UI.WebControls.Image Image8;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Span1;

    protected global::System.Web.UI.WebControls.DropDownList ddrbranch_no;

    protected global::System.Web.UI.WebControls.TextBox txtmonth;

    protected global::System.Web.UI.WebControls.Label lblError;

    protected global::System.Web.UI.WebControls.Button btnmonthCount;

    protected global::System.Web.UI.WebControls.DropDownList ddrbegin;

    protected global::System.Web.UI.WebControls.DropDownList ddrend;

    protected global::System.Web.UI.WebControls.Label lblmonth;

    protected global::System.Web.UI.WebControls.Button btnMonth;
}
