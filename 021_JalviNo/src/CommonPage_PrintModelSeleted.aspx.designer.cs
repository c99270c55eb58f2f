public partial class CommonPage_PrintModelSeleted
{
    protected global::System.Web.UI.WebControls.Literal ltlTitle;

    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.UI.ScriptManager ScriptManager1;

    protected global::System.Web.UI.UpdatePanel UpdatePanel1;

    protected global::System.Web.UI.WebControls.Panel Panel1;

    protected global::System.Web.UI.WebControls.Button btnClose;

    protected global::System.Web.UI.WebControls.Label lblTitle;

    protected global::System.Web.UI.WebControls.DropDownList ddlModel_option;

    protected global::System.Web.UI.WebControls.TextBox hidTransNo;

    protected global::System.Web.UI.WebControls.TextBox hidFrmId;

    protected global::System.Web.UI.WebControls.TextBox hidDefaultPrint;

    protected global::System.Web.UI.WebControls.TextBox hidDisplayHead;

    protected global::System.Web.UI.WebControls.TextBox hidDisplayPageSum;

    protected global::System.Web.UI.WebControls.Button btnPrintView;

    protected global::System.Web.UI.WebControls.Button btnSetting;

    protected global::System.Web.UI.WebControls.Button btnPrint;
}
