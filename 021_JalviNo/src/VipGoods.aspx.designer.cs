public partial class ProCode_Vip_VipGoods
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::System.Web.UI.HtmlControls.HtmlTable mainTB;
    protected global::System.Web.UI.WebControls.TextBox hidFlowId;
    protected global::System.Web.UI.WebControls.TextBox hidVgNo;
    protected global::System.Web.UI.WebControls.TextBox hidBranchNo;
    protected global::System.Web.UI.WebControls.TextBox hidbdate;
    protected global::System.Web.UI.WebControls.TextBox hidedate;
    protected global::System.Web.UI.WebControls.Button btnRefresh;
    protected global::System.Web.UI.WebControls.TextBox hidParentCls;
    protected global::System.Web.UI.WebControls.TextBox ctl00_hidSheet_No;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnInsert;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnModify;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnCopy;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnDelete;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnPrint;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnSet;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnReturn;
    protected global::System.Web.UI.WebControls.TextBox txtItemNo;
    protected global::System.Web.UI.WebControls.Button btnQuery;
    protected global::EVMETOR.WebControl.GridViewEx gvItemGift;
}
