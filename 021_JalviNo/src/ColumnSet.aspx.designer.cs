public partial class CommonPage_ColumnSet
{
    protected global::System.Web.UI.WebControls.Literal ltlTitle;

    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.UI.ScriptManager ScriptManager1;

    protected global::System.Web.UI.UpdatePanel UpdatePanel1;

    protected global::System.Web.UI.WebControls.Panel Panel1;

    protected global::System.Web.UI.WebControls.Literal Literal1;

    protected global::System.Web.UI.WebControls.TextBox PageSize;

    protected global::System.Web.UI.WebControls.Literal Literal2;

    protected global::System.Web.UI.WebControls.TextBox txtPrintName;

    protected global::EVMETOR.WebControl.GridViewEx gvCol;

    protected global::System.Web.UI.HtmlControls.HtmlTableRow trOther;

    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox chkSummary;

    protected global::System.Web.UI.WebControls.Literal ltlSummary;

    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox chkFooter2;

    protected global::System.Web.UI.WebControls.Literal ltlFooter2;

    protected global::System.Web.UI.WebControls.TextBox txtFooter2;

    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox chkFooter1;

    protected global::System.Web.UI.WebControls.Literal ltlFooter1;

    protected global::System.Web.UI.WebControls.TextBox txtFooter1;

    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox chkFooter3;

    protected global::System.Web.UI.WebControls.Literal ltlFooter3;

    protected global::System.Web.UI.WebControls.TextBox txtFooter3;

    protected global::System.Web.UI.WebControls.Button btnDefaul;

    protected global::System.Web.UI.WebControls.Button btnSave;

    protected global::System.Web.UI.WebControls.Button btnClose;

    protected global::System.Web.UI.WebControls.Label labelinfo;
}
