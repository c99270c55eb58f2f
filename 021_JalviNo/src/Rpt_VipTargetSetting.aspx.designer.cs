public partial class ProCode_Rpt_VipTargetSetting
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::System.Web.UI.HtmlControls.HtmlTable mainTB;
    protected global::System.Web.UI.WebControls.TreeView TVTargetType;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnInsert;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnModify;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnDelete;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnSet;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnExit;
    protected global::System.Web.UI.WebControls.TextBox txtQuery;
    protected global::System.Web.UI.WebControls.Button btnSearch;
    protected global::System.Web.UI.WebControls.Image Image4;
    protected global::EVMETOR.WebControl.GridViewEx gvMsg;
    protected global::System.Web.UI.WebControls.HiddenField Hyearmonth;
    protected global::System.Web.UI.WebControls.HiddenField Hcodeid;
    protected global::System.Web.UI.WebControls.HiddenField Htimetype;
    protected global::System.Web.UI.WebControls.HiddenField Hplantype;
    protected global::System.Web.UI.WebControls.HiddenField Htargettype;
    protected global::System.Web.UI.WebControls.HiddenField Htargetname;
}
