public partial class ProCode_Visit_VisitType
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::System.Web.UI.HtmlControls.HtmlTable mainTB;
    protected global::System.Web.UI.WebControls.TreeView TVItemType;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnInsert;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnModify;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnDelete;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnPrint;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnSet;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnReturn;
    protected global::System.Web.UI.WebControls.TextBox hidClsNo;
    protected global::System.Web.UI.WebControls.TextBox hidParentCls;
    protected global::System.Web.UI.WebControls.TextBox txtQuery;
    protected global::System.Web.UI.WebControls.Button btnQuery;
    protected global::EVMETOR.WebControl.GridViewEx gvItemFabric;
    protected global::System.Web.UI.WebControls.Panel pnlInsert;
    protected global::System.Web.UI.WebControls.Label lblClsTitle;
    protected global::System.Web.UI.WebControls.TextBox txtCodeID;
    protected global::System.Web.UI.WebControls.TextBox txtCodeName;
    protected global::System.Web.UI.WebControls.CheckBox chkInsert;
    protected global::System.Web.UI.WebControls.Label lbInfo;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnBack;
}
