public partial class RdlcDoc_ReportShow
{
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.UI.WebControls.Label lbrdlcType;

    protected global::System.Web.UI.WebControls.DropDownList rdlcType;

    protected global::System.Web.UI.WebControls.Button Button1;

    protected global::System.Web.UI.WebControls.Button Button2;

    protected global::System.Web.UI.HtmlControls.HtmlInputText hidPrintStatus;

    protected global::Microsoft.Reporting.WebForms.ReportViewer ReportViewer1;

    protected global::System.Web.UI.WebControls.ObjectDataSource ObjectDataSource1;
}
