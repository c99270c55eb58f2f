public partial class ProCode_Rpt_WeekBalance
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.ScriptManager ScriptManager1;
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected System.Web.UI.WebControls.Image Image8;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Span1;
    protected System.Web.UI.WebControls.DropDownList ddrbranch_no;
    protected System.Web.UI.WebControls.TextBox txtweek;
    protected System.Web.UI.WebControls.Label lblError;
    protected System.Web.UI.WebControls.Button btnweekCount;
    protected System.Web.UI.WebControls.DropDownList ddrbegin;
    protected System.Web.UI.WebControls.DropDownList ddrend;
    protected System.Web.UI.WebControls.Label lblweek;
    protected System.Web.UI.WebControls.Button btnWeek;
}
