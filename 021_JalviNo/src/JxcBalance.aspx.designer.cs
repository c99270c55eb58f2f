public partial class ProCode_Rpt_JxcBalance
{
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.ScriptManager ScriptManager1;
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::System.Web.UI.WebControls.Image Image8;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Span1;
    protected global::System.Web.UI.WebControls.DropDownList ddrbranch_no;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtRERUN_DATE;
    protected global::System.Web.UI.WebControls.Button btnJxc;
    protected global::System.Web.UI.WebControls.TextBox hidNOCode;
    protected global::System.Web.UI.WebControls.Label lblToop;
    protected global::System.Web.UI.WebControls.Label lblMsg;
}
