public partial class CommonPage_ParStopWindow
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.UI.ScriptManager ScriptManager1;

    protected global::System.Web.UI.UpdatePanel UpdatePanel1;

    protected global::System.Web.UI.WebControls.TextBox txtQuery;

    protected global::System.Web.UI.WebControls.Button hidQuery;

    protected global::System.Web.UI.WebControls.RadioButtonList RadioParState;

    protected global::EVMETOR.WebControl.GridViewEx gvItemList;

    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidplanno;

    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidtotype;

    protected global::System.Web.UI.WebControls.Button btnSave;
}
