public partial class ProCode_Vip_VipScoreRuleSheet
{
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.UI.ScriptManager ScriptManager1;

    protected global::System.Web.UI.UpdatePanel UpdatePanel1;

    protected global::System.Web.UI.HtmlControls.HtmlButton btnQuery;

    protected global::System.Web.UI.HtmlControls.HtmlButton btnInsert;

    protected global::System.Web.UI.HtmlControls.HtmlButton btnCopy;

    protected global::System.Web.UI.HtmlControls.HtmlButton btnDelete;

    protected global::System.Web.UI.HtmlControls.HtmlButton btnApprove;

    protected global::System.Web.UI.HtmlControls.HtmlButton btnStop;

    protected global::System.Web.UI.HtmlControls.HtmlButton btnPrint;

    protected global::System.Web.UI.HtmlControls.HtmlButton btnSet;

    protected global::System.Web.UI.HtmlControls.HtmlButton btnReturn;

    protected global::System.Web.UI.WebControls.TextBox ctl00_hidSheet_No;

    protected global::System.Web.UI.WebControls.Image Image3;

    protected global::Controls_UCOperDate txtOperDate;

    protected global::Controls_UCBaseCode txtVipType;

    protected global::Controls_UCBaseCode txtOperID;

    protected global::System.Web.UI.WebControls.TextBox txtSheetNo;

    protected global::System.Web.UI.WebControls.RadioButtonList rblApproveFlag;

    protected global::System.Web.UI.WebControls.Image Image4;

    protected global::EVMETOR.WebControl.GridViewEx gvSheetQuery;
}
